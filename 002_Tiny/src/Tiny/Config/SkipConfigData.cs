/*
 * Serializable ConfigBase subclass of plain integer and string fields; it adds no logic.
 */
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class SkipConfigData : ConfigBase
    {
        public int TypeId;

        public int ModuleId;

        public int ModuleUnlockId;

        public string Par;

        public string SkipDec;
    }
}
