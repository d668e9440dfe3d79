/*
 * Serializable ConfigBase subclass with three plain integer fields and no logic.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class PavilionHomeConfig : ConfigBase
    {
        public int TypeId;
        public int IdleRewardCon1;
        public int IdleRewardCon2;
    }
}
