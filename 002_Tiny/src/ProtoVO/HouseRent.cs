/*
 * Protobuf sub-message of three integers (houseId, accumulativeRent and rentUnit) at tags 1 to 3.
 * It is the repeated element of C2STimedRentSave.houseRents.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    /// <summary>
    /// 房屋租金结构体
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HouseRent")]
    public class HouseRent : global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Every field is omitted when 0. A HouseRent with all zeros still counts as one entry in
        /// the enclosing list but carries no fields.
        /// </summary>
        private int _houseId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"houseId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int houseId
        {
            get { return _houseId; }
            set { _houseId = value; }
        }

        private int _accumulativeRent;
        /// <summary>
        /// Values are plain int varints. An accumulated rent above int.MaxValue cannot be held, and
        /// a negative one takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"accumulativeRent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int accumulativeRent
        {
            get { return _accumulativeRent; }
            set { _accumulativeRent = value; }
        }

        private int _rentUnit;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"rentUnit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rentUnit
        {
            get { return _rentUnit; }
            set { _rentUnit = value; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
