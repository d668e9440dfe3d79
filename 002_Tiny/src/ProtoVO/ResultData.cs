/*
 * Carries a result code and an error code as varint ints at tags 1 and 2. S2CApartmentLayout,
 * S2CApartmentUpgrade, S2CBoxOpen and the other replies below nest it as their resultData field.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "ResultData")]
    [Serializable]
    public class ResultData : IExtensible
    {
        private int _result;

        private int _errorCode;

        private IExtension extensionObject;

        /// <summary>
        /// A result of 0 equals the declared default and is not written. A ResultData with result 0
        /// and errorCode 0 therefore serializes to zero bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "errorCode", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int errorCode
        {
            get
            {
                return _errorCode;
            }
            set
            {
                _errorCode = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
