/*
 * A serializable config row for one card level, found by CardConfig through CardId and Level.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class CardUpgradeConfig : ConfigBase
    {
        public int TypeId;
        public int CardId;
        public int Level;
        public int Nums;
        public string Cost;
        public int BuffId;
    }
}
