/*
 * Rent requirement data row. ParseField takes the amount from the first reward pair of
 * RequireReward into ComoneRequireMoney, and from SpecialReward into NowRequireMoney.
 */
using System;
using Tiny.Utility;

namespace Tiny.Config
{
    [System.Serializable]
    public class RentRequireConfig : ConfigBase
    {
        /// <summary>
        /// Each money field keeps its prior value when its source string is null or empty.
        /// </summary>
        public int ComoneRequireMoney;
        public int NowRequireMoney;
        public int TypeId;
        public string RequireName;
        public string RequireIcon;
        public int RequireType;
        public int BelongBuilding;
        public int IfInsertRequire;
        public int UnlockOrder;
        public string RequireRandom;
        public string RequireCount;
        public int FinishTime;
        public string RequireConsume;
        public int ConsumeJump;
        public string RequireReward;
        public string SpecialReward;
        public int SpecialCoinMultiple;
        public int SpecialTenantId;
        public int ExtraRequireRandom;
        public int ExtraBuildingId;
        public string ExtraRequireIdEmoji;
        public string ExtraEmojiFlow;
        public string TenantSpeak1;
        public string TenantSpeak2;
        public string TenantSpeak3;
        public string TenantSpeak4;
        public string ExtraRequireTitleIcon;
        public string ExtraRequireTitleText;
        public string UnlockText;

        public override void ParseField()
        {
            base.ParseField();

            if (!string.IsNullOrEmpty(RequireReward))
            {
                // Only the first comma entry and its second '_' part count. For example,
                // "1_300,2_5" gives 300; the first part is not checked.
                string[] array = RequireReward.Split(',')[0].Split('_');
                ComoneRequireMoney = int.Parse(array[1]);
            }

            if (!string.IsNullOrEmpty(SpecialReward))
            {
                // Same rule for SpecialReward: "1_80,4_2" gives NowRequireMoney 80.
                string[] array = SpecialReward.Split(',')[0].Split('_');
                NowRequireMoney = int.Parse(array[1]);
            }
        }
    }
}
