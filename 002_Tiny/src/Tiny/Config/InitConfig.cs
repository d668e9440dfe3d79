/*
 * Key/Value config rows that fill static settings. When a row is parsed, ParseField looks for a
 * public static field of InitConfig whose name equals Key and stores Value there, converted to
 * that field's type. The statics then act as global settings. They hold their default of zero
 * until their row is parsed. Rows whose Key matches no field are ignored.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Tiny.Config
{
    [System.Serializable]
    public class InitConfig : ConfigBase
    {
        public int TypeId;
        public string Key;
        public string Value;

        /// <summary>
        /// Field names must match the Key text exactly, because GetField is case-sensitive; a field
        /// whose name differs stays at zero without any error.
        /// </summary>
        public static int player_init_reset_time;
        public static int player_init_cycle;
        public static int player_OfflineRewardLimit;
        public static int player_taskRefreshLimit;
        public static float player_LowerLimit_Satisfaction;
        public static float player_UpperLimit_Technology;
        public static float player_UpperLimit_Entertainment;
        public static float player_UpperLimit_Natural;
        public static float player_UpperLimit_Art;
        public static float player_UpperLimit_Sport;
        public static float formula_par01;
        public static float formula_par02;
        public static float formula_par11;
        public static float formula_par21;
        public static float formula_par22;
        public static float formula_par23;
        public static float formula_par24;
        public static float formula_par31;
        public static float formula_par32;
        public static float formula_par33;
        public static float formula_par41;
        public static int vitality_max;
        public static int vitality_recover_time;
        public static int ad_rent_require_count;
        public static int furniturefair_par;
        public static int furnitureFair_Bargain;
        public static int furnitureFair_Bargain_Time;
        public static int furnitureFair_Bargain_Turn;
        public static int furnitureFair_Bargain_AD_Turn;
        public static float FurnitureFair_Bargain_Scale1_percent;
        public static float FurnitureFair_Bargain_Scale1_scale;
        public static float FurnitureFair_Bargain_Scale2_percent;
        public static float FurnitureFair_Bargain_Scale2_scale;
        public static float FurnitureFair_Bargain_Scale3_percent;
        public static float FurnitureFair_Bargain_Scale3_scale;

        public override void ParseField()
        {
            base.ParseField();
            FieldInfo field = typeof(InitConfig).GetField(Key, BindingFlags.Public | BindingFlags.Static);
            if (field != null)
            {
                // With the invariant culture, "0.5" parses to 0.5f whatever the device locale. A
                // Value that cannot convert to the field type makes Convert.ChangeType throw, for
                // example a FormatException for "1.5" into an int field.
                field.SetValue(null, Convert.ChangeType(Value, field.FieldType, CultureInfo.InvariantCulture));
            }
        }
    }
}
