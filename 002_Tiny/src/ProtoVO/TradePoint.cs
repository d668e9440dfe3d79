/*
 * Trade point state received from the server, plus fields used only by the client. Fields 1 to 6
 * are protobuf-net members: id, progress, personnel id list, inventory, current output and start
 * time. The public fields after them have no ProtoMember attribute, so protobuf-net ignores them
 * and they hold only what client code sets. The displayed output is computed on each read by
 * passing currentOutput and this point to the BusinessManager singleton.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TradePoint")]
    public class TradePoint : global::ProtoBuf.IExtensible {
        private int _tradePointId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"tradePointId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tradePointId
        {
            get { return _tradePointId; }
            set { _tradePointId = value; }
        }
        private int _progress;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int progress
        {
            get { return _progress; }
            set { _progress = value; }
        }
        private readonly global::System.Collections.Generic.List<int> _personnels = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Repeated int field 3 with no setter, so the list always exists and decoded ids are
        /// appended to it. It is not packed, so each id is written with its own tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"personnels", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> personnels
        {
            get { return _personnels; }
        }

        private int _inventory;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"inventory", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int inventory
        {
            get { return _inventory; }
            set { _inventory = value; }
        }
        private int _currentOutput;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"currentOutput", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currentOutput
        {
            get { return _currentOutput; }
            set { _currentOutput = value; }
        }
        private int _startTime;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds fields the contract does not declare and is created only when protobuf-net asks
        /// with createIfMissing true. This lets unknown server fields survive re-serialization.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Not part of the wire contract: these stay at their defaults after deserialization until
        /// client code fills them.
        /// </summary>
        public int refreshOutputTime;
        public int endTime;
        public int totalTime;

        /// <summary>
        /// Float companions to the integer progress; they are likewise never serialized.
        /// </summary>
        public float clientProgress;
        public float progressPerSec;

        /// <summary>
        /// 当前产量展示
        /// </summary>
        public int currentOutputShow => Tiny.Singleton<global::Tiny.Gamelogic.BusinessManager>.Instance.GetTradePointOutputWithBuff(currentOutput, this);

        private int m_currentOutputShow = 0;
    }
}
