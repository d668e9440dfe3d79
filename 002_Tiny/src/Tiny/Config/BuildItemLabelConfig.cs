/*
 * A serializable config row linking a SortType1/SortType2 pair to SortType2Name.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class BuildItemLabelConfig : ConfigBase
    {
        public int TypeId;
        public int SortType1;
        public int SortType2;
        public string SortType2Name;
    }
}
