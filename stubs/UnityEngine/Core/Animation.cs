// Stands in for Unity's Animator, ParticleSystem, AudioSource and AudioListener: they keep their state, draw and play nothing.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float time;
        public int shortNameHash => hash;
        public int fullPathHash => hash;
        public float normalizedTime => time;
        /// <summary>
        /// Fixed at 1 second, while Unity gives the length of the state's clip.
        /// </summary>
        public float length => 1f;
        public bool IsName(string name) => Animator.StringToHash(name) == hash;
    }

    public class Animator : Behaviour
    {
        private readonly System.Collections.Generic.Dictionary<int, object> parameters = new System.Collections.Generic.Dictionary<int, object>();
        private int state;
        private float stateTime;
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public static int StringToHash(string name)
        {
            // FNV-1a, stable across runs
            unchecked
            {
                var h = (int)2166136261;
                foreach (var c in name ?? "") h = (h ^ c) * 16777619;
                return h;
            }
        }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { state = stateNameHash; stateTime = normalizedTime; }
        /// <summary>
        /// Jumps to the state at once and ignores the transition duration, while Unity blends
        /// between states.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f) => Play(stateName, layer, normalizedTimeOffset);
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f) => Play(stateHashName, layer, normalizedTimeOffset);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { hash = state, time = stateTime };
        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => parameters[id] = value;
        public bool GetBool(string name) => parameters.TryGetValue(StringToHash(name), out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => parameters[id] = value;
        public float GetFloat(string name) => parameters.TryGetValue(StringToHash(name), out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => parameters[id] = value;
        public int GetInteger(string name) => parameters.TryGetValue(StringToHash(name), out var v) && v is int i ? i : 0;
        /// <summary>
        /// A trigger stays set until ResetTrigger or Rebind, while Unity clears it once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[StringToHash(name)] = true;
        public void SetTrigger(int id) => parameters[id] = true;
        public void ResetTrigger(string name) => parameters.Remove(StringToHash(name));
        public void Rebind() { parameters.Clear(); state = 0; }
        public void Update(float deltaTime) => stateTime += deltaTime * speed;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// A paused system counts as stopped here, unlike Unity, where isStopped is false while
        /// paused.
        /// </summary>
        public bool isStopped => !isPlaying;
        public bool isPaused { get; private set; }
        public float time { get; set; }
        /// <summary>
        /// Always 0, and Clear and Simulate emit nothing.
        /// </summary>
        public int particleCount => 0;
        public void Play() => Play(true);
        public void Play(bool withChildren) { isPlaying = true; isPaused = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { isPlaying = false; time = 0f; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(false); }
        public void Pause() { isPaused = true; isPlaying = false; }
        public void Clear() { }
        public void Simulate(float t) => time += t;
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or Pause, even for a clip that does not loop, while
        /// Unity clears it when the clip ends. PlayDelayed ignores its delay.
        /// </summary>
        public void Play() { isPlaying = clip != null; time = 0f; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }
}
