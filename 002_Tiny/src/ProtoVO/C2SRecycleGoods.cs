/*
 * Protobuf message with five integers. stallId, gridIndex and furnitureGoodsId sit at tags 1 to 3,
 * followed by adType at 4 and recycleCoins at 5. Each is a varint that protobuf-net drops from
 * output when it is 0. The first three tags carry the same numbers, names and formats as in
 * C2SBuyGoods.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SRecycleGoods")]
    public class C2SRecycleGoods : global::ProtoBuf.IExtensible
    {
        
        private int _stallId;
        /// <summary>
        /// Tags 1 to 3 match C2SBuyGoods exactly, and changing them here alone makes the two
        /// layouts differ.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"stallId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int stallId
        {
            get { return _stallId; }
            set { _stallId = value; }
        }

        private int _gridIndex;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"gridIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gridIndex
        {
            get { return _gridIndex; }
            set { _gridIndex = value; }
        }

        private int _furnitureGoodsId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"furnitureGoodsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int furnitureGoodsId
        {
            get { return _furnitureGoodsId; }
            set { _furnitureGoodsId = value; }
        }

        private int _adType;
        /// <summary>
        /// Tag 4 is adType here, whereas C2SBuyGoods uses tag 4 for discount. The two messages
        /// therefore cannot be decoded as each other without misreading that field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"adType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int adType
        {
            get { return _adType; }
            set { _adType = value; }
        }

        private int _recycleCoins;
        /// <summary>
        /// A recycleCoins of 0 is not sent, and receivers see 0 either way, so 0 cannot stand for
        /// "not provided".
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"recycleCoins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int recycleCoins
        {
            get { return _recycleCoins; }
            set { _recycleCoins = value; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
