/*
 * A serializable config row for messages, with a NextMessage id list and presentation fields such
 * as BGM and FlyIcon.
 */
using System.Collections.Generic;

namespace Tiny.Config
{
    [System.Serializable]
    public class MessageConfig : ConfigBase
    {
        public int TypeId;
        public int SenderType;
        public int MessageType;
        public int Satisfaction;
        public string Text;
        public List<int> NextMessage;
        public string BGM;
        public int FlyIcon;
    }
}
