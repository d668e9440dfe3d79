/*
 * Server-to-client message holding a TradePoint, a ShowItemInfo reward and a startOff flag as
 * fields 1 to 3. The two objects are written as nested length-prefixed messages and the flag as a
 * varint.
 */
using System;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CAssignPersonnel")]
    public class S2CAssignPersonnel : global::ProtoBuf.IExtensible {
        private TradePoint _tradePoint;
        /// <summary>
        /// Defaults to null, and a null submessage is not written. A reader must therefore check
        /// tradePoint and rewardInfo for null before using them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"tradePoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TradePoint tradePoint
        {
            get { return _tradePoint; }
            set { _tradePoint = value; }
        }
        private ShowItemInfo _rewardInfo;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rewardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ShowItemInfo rewardInfo
        {
            get { return _rewardInfo; }
            set { _rewardInfo = value; }
        }
        private bool _startOff;
        /// <summary>
        /// False is the default and is not written, so a received message without field 3 reads as
        /// false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"startOff", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool startOff
        {
            get { return _startOff; }
            set { _startOff = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
