/*
 * A serializable config row giving a Sequence and UIType per TypeId.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class TaskTypeConfig : ConfigBase
    {
        public int TypeId;
        public int Sequence;
        public int UIType;
    }
}
