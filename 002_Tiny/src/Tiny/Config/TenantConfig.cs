/*
 * A serializable config row for a tenant: name, job, sex, icon and model CRC strings. Technology,
 * entertainment, natural, art, sport, wealth and satisfaction each have a Min/Max pair, and the
 * satisfaction pair is float.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class TenantConfig : ConfigBase
    {
        public int TypeId;
        public string Name;
        public string Job;
        public int Sex;
        public string Icon;
        public string IconCRC;
        public string ModelCRC;
        public int SenderType;
        public int TechnologyMin;
        public int TechnologyMax;
        public int EntertainmentMin;
        public int EntertainmentMax;
        public int NaturalMin;
        public int NaturalMax;
        public int ArtMin;
        public int ArtMax;
        public int SportMin;
        public int SportMax;
        public int WealthMin;
        public int WealthMax;
        public float SatisfactionMin;
        public float SatisfactionMax;
    }
}
