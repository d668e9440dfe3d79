/*
 * Protobuf message holding one integer, hangupStartTime, at tag 1. It has the same tag layout as
 * the first field of S2CTechHangUpReward.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CTechCardHangUpTime")]
    public class S2CTechCardHangUpTime : global::ProtoBuf.IExtensible
    {
        
        private int _hangupStartTime;
        /// <summary>
        /// A start time of 0 is not written and reads back as 0. An unset time and a time of 0
        /// therefore look the same to the receiver.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"hangupStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hangupStartTime
        {
            get { return _hangupStartTime; }
            set { _hangupStartTime = value; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
