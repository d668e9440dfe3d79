/*
 * A serializable config row for furniture-fair goods: display text and icon, a HomeExpoLevelType,
 * and several price fields.
 */
using Tiny.Gamelogic;

namespace Tiny.Config
{
    [System.Serializable]
    public class FurnitureFairConfig : ConfigBase
    {
        public int TypeId;
        public string Name;
        public string Description;
        public string Icon;
        public HomeExpoLevelType HomeExpoLevel;
        public int Identify;
        public int Price;
        public int Discount;
        public int MoneyPrice;
    }
}
