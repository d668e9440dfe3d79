/*
 * Counter for a tenant's behaviour choice; its limit defaults to ten tries.
 */
namespace Tiny.Gamelogic
{
    using Tiny.SimpleECS;

    public class CTenantBehaviour : ComponentData<CTenantBehaviour>
    {
        public int FindBehaviourTimecounter;
        /// <summary>
        /// 随机下一个不同行为的最多次数
        /// </summary>
        public int FindBehaviourMaxtime = 10;
    }
}
