/*
 * Pairs a ResultData outcome at tag 1 with an ApartmentData payload at tag 2, both optional
 * sub-messages.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CApartmentLayout")]
    [Serializable]
    public class S2CApartmentLayout : IExtensible
    {
        /// <summary>
        /// Both references start null and stay null when the sender omits them. A reply carrying
        /// only resultData leaves apartment null, so readers check each before use.
        /// </summary>
        private ResultData _resultData = null;

        private ApartmentData _apartment = null;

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

        [ProtoMember(2, IsRequired = false, Name = "apartment", DataFormat = DataFormat.Default)]
        public ApartmentData apartment
        {
            get
            {
                return _apartment;
            }
            set
            {
                _apartment = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
