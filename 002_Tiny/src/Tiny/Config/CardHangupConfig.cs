/*
 * Plain data row pairing a MinLevel to MaxLevel range with RewardPer.
 */
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class CardHangupConfig : ConfigBase
    {
        public int TypeId;
        public int MinLevel;
        public int MaxLevel;
        public int RewardPer;
    }
}
