/*
 * Protobuf message combining a ResultData object, an int id, a repeated PavilionData list and a
 * long chargeTime at fields 1 to 4. Scalar fields at their defaults and a null resultData are left
 * out when written. The list has no setter, and items read from the wire are appended to the
 * existing instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CPavilionRewards")]
    [Serializable]
    public class S2CPavilionRewards : IExtensible
    {
        /// <summary>
        /// Null until assigned or read from the wire, so callers must check it before use. A null
        /// value is simply not written.
        /// </summary>
        private ResultData _resultData = null;

        private int _id;

        private readonly List<PavilionData> _pavilionList = new List<PavilionData>();

        private long _chargeTime;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "resultData", DataFormat = DataFormat.Default)]
        public ResultData resultData
        {
            get
            {
                return _resultData;
            }
            set
            {
                _resultData = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        [ProtoMember(3, Name = "pavilionList", DataFormat = DataFormat.Default)]
        public List<PavilionData> pavilionList
        {
            get
            {
                return _pavilionList;
            }
        }

        /// <summary>
        /// Same type and format as the chargeTime field in the pavilion-list message, but numbered
        /// 4 here.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "chargeTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public long chargeTime
        {
            get
            {
                return _chargeTime;
            }
            set
            {
                _chargeTime = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
