/*
 * Serializable ConfigBase subclass carrying pavilion challenge fields as plain public integers and
 * strings; it overrides nothing, so ConfigBase's own behaviour applies unchanged.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class PavilionConfig : ConfigBase
    {
        public int TypeId;

        public int ChallengeType;

        public int ActivateState;

        public int NextChallengeId;

        public int UnlockType;

        public int UnlockCond;

        public string UnlockDec;

        public int SkipId;

        public int LinkTask;

        public string ChallengeTitle;

        public string ChallengeDec;

        public int Sequence;

        public string OnceReward;

        public int IdleReward;
    }
}
