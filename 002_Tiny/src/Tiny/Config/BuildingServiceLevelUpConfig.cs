/*
 * Plain data row for one level of a building service, with proficiency and unlock buff fields; it
 * holds fields only and parses nothing.
 */
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class BuildingServiceLevelUpConfig : ConfigBase
    {
        public int TypeId;
        public int ServiceID;
        public int Level;
        public int NextTypeId;
        public int Proficiency;
        public int UnlockBUFFId;
        public string UnlockBUFFICON;
        public string ServiceName;
        public string UnlockBUFFDec;
    }
}
