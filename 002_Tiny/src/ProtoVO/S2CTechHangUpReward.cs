/*
 * Protobuf message pairing hangupStartTime (tag 1, a varint int) with an optional ShowItemInfo
 * sub-message (tag 2).
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CTechHangUpReward")]
    public class S2CTechHangUpReward : global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Tag 1 matches S2CTechCardHangUpTime. Bytes of that message therefore decode here with
        /// hangupStartTime filled and rewardInfo left null.
        /// </summary>
        private int _hangupStartTime;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"hangupStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hangupStartTime
        {
            get { return _hangupStartTime; }
            set { _hangupStartTime = value; }
        }

        /// <summary>
        /// This is null by default and not written when null. After decoding it is non-null only if
        /// tag 2 was present.
        /// </summary>
        private ShowItemInfo _rewardInfo = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rewardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ShowItemInfo rewardInfo
        {
            get { return _rewardInfo; }
            set { _rewardInfo = value; }
        }
        
        /// <summary>
        /// This is allocated only when GetExtensionObject is called with createIfMissing true, for
        /// example when fields with undeclared tags arrive.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
