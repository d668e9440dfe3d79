/*
 * A serializable config row for a module: level, develop-stage and develop-point unlock
 * thresholds, display text, icon and SkipID.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class ModuleUnlockConfig : ConfigBase
    {
        public int TypeId;
        public int FID;
        public int Type;
        public int LevelUnlock;
        public int DevelopStageUnlock;
        public int DevelopPointUnlock;
        public string Name;
        public string Dec;
        public string Icon;
        public int SkipID;
    }
}
