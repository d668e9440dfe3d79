/*
 * Serializable ConfigBase subclass whose ParseField override pulls two numbers out of the
 * SpecialRent text for the entry keyed by MoneyId.
 */
using System.Collections.Generic;

namespace Tiny.Config
{
    [System.Serializable]
    public class RentTenantConfig : ConfigBase
    {
        public int MoneyId = 98000;

        public int Constant;

        public int NowMoney;

        public int TypeId;

        public int RentType;

        public string RentIcon;

        public string RentBust;

        public string RentModel;

        public int UnlockLevel;

        public int FixStar;

        public string FixRequire;

        public int SpecialRequireCount;

        public string SpecialRent;

        public Dictionary<int, string> Tips = new Dictionary<int, string>();

        public override void ParseField()
        {
            base.ParseField();
            if (!string.IsNullOrEmpty(SpecialRent))
            {
                // Entries are comma-separated and each splits on underscores; with MoneyId 98000
                // and SpecialRent "1_2_3,98000_50_4", the second entry matches, giving NowMoney 50
                // and Constant 4.
                string[] rents = SpecialRent.Split(',');
                foreach (var rent in rents)
                {
                    string[] specialRent = rent.Split('_');
                    if (specialRent[0] == MoneyId.ToString())
                    {
                        NowMoney = int.Parse(specialRent[1]);
                        Constant = int.Parse(specialRent[2]);
                        // Stops at the first match, so later entries with the same id are ignored;
                        // with no match, NowMoney and Constant keep their current values.
                        return;
                    }
                }
            }
        }
    }
}
