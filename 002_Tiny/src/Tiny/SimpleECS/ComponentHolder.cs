/*
 * Slot object that links an entity to a component, with its life state and enable flag.
 */
namespace Tiny.SimpleECS
{
    public class ComponentHolder
    {
        public ComponentBase Component;
        public ComponentLifeStateType LifeState;
        public bool Enable;
    }
}
