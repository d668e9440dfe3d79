/*
 * Parses an unlock entry's two '#'-separated texts into Desc1 to Desc4. An int extension maps a
 * wealth value to the description of a matching TenantWealthConfig range.
 */
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class DevelopUnlockConfig : ConfigBase
    {
        public int TypeId;
        public string UnlockDec;
        public string AfterUnlockDec;
        public string UnlockICON;
        public int UnlockSkipID;
        public string Desc1;
        public string Desc2;
        public string Desc3;
        public string Desc4;
        public override void ParseField()
        {
            base.ParseField();
            // Keeps parts 0 and 2 and skips part 1, so each text needs at least two '#'. For
            // example, "a#b#c" gives Desc1 "a" and Desc2 "c"; fewer parts make the indexing throw.
            var array = UnlockDec.Split('#');
            Desc1 = array[0];
            Desc2 = array[2];

            array = AfterUnlockDec.Split('#');
            Desc3 = array[0];
            Desc4 = array[2];
        }
    }

    public static class ConfigEx
    {
        /// <summary>
        /// Returns the Dec of the first entry, in Datas iteration order, whose inclusive
        /// WealthLimit1 to WealthLimit2 range holds the value. With no match it returns an empty
        /// string.
        /// </summary>
        public static string GetWealthDec(this int wealthValue)
        {
            foreach (var item in ConfigDataList<TenantWealthConfig>.Instance.Datas)
            {
                if (wealthValue >= item.Value.WealthLimit1 && wealthValue <= item.Value.WealthLimit2)
                {
                    return item.Value.Dec;
                }
            }

            return "";
        }
    }
}
