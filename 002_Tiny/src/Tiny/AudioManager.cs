/*
 * The game's sound player. There is no sound device, so nothing is heard: it keeps the music that
 * plays, the looping effect that plays and the last one-shot effect asked for.
 */
namespace Tiny
{
    public class AudioManager : Singleton<AudioManager>
    {
        public string curBg { get; private set; }

        public string curEffectLoop { get; private set; }

        public string lastEffect { get; private set; }

        public void PlayBg(string bgName)
        {
            curBg = bgName;
        }

        public void PlayEffect(string effectName, float delay = 0f)
        {
            lastEffect = effectName;
        }

        /// <summary>
        /// An effect named by its asset key.
        /// </summary>
        public void PlayEffect(uint effectKey)
        {
            lastEffect = effectKey.ToString();
        }

        public void PlayEffectSingle(string effectName, float delay = 0f)
        {
            lastEffect = effectName;
        }

        public void PlayEffectLoop(string effectName)
        {
            curEffectLoop = effectName;
        }

        public void StopEffectLoop()
        {
            curEffectLoop = null;
        }
    }
}
