/*
 * Serializable ConfigBase subclass of plain fields; BuildItemType stays unparsed text.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class TaskMainConfig : ConfigBase
    {
        public int TypeId;

        public int MainTaskExpand;

        public string BuildItemType;

        public int Count;
    }
}
