/*
 * A serializable config row of Exp and RewardPer values per TypeId.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class ExpConfig : ConfigBase
    {
        public int TypeId;
        public int Exp;
        public int RewardPer;
    }
}
