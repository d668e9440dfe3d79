/*
 * Base for systems: EcsManager calls Init once on adding, then UpdateComonent on each UpdateSystem
 * call while Enable is true.
 */
namespace Tiny.SimpleECS
{
    public abstract class EntitySystem
    {
        public bool Enable = true;

        public abstract void Init();

        public abstract void UpdateComonent(float deltaTime);
    }
}
