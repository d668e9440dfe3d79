/*
 * A serializable config row of coin reward values and an ad flag.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class TaskQuestConfig : ConfigBase
    {
        public int TypeId;
        public int CoinReward;
        public int CoinValue;
        public bool IfAD;
    }
}
