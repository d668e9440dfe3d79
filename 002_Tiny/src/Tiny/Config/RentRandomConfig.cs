/*
 * Serializable ConfigBase subclass of plain fields whose string fields stay as raw text, since
 * nothing here parses them.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class RentRandomConfig : ConfigBase
    {
        public int TypeId;

        public int DevelopId;

        public int Sequence;

        public int IfLackMaterial;

        public string RentStarRandom;

        public int DecorateRequireRandom;

        public string BuildingRandom;
    }
}
