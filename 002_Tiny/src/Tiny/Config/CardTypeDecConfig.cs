/*
 * Plain data row giving a name and description for a TypeId.
 */
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class CardTypeDecConfig : ConfigBase
    {
        public int TypeId;
        public string Name;
        public string Dec;
    }
}
