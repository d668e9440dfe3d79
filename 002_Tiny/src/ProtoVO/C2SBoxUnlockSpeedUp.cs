/*
 * A protobuf-net message carrying boxId (field 1) and adTypeId (field 2) as varints, with zero
 * values left out of the output.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SBoxUnlockSpeedUp")]
    [Serializable]
    public class C2SBoxUnlockSpeedUp : IExtensible
    {
        private int _boxId;

        private int _adTypeId;

        private IExtension extensionObject;

        /// <summary>
        /// A boxId of 300 needs two varint bytes: 08 AC 02.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "boxId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int boxId
        {
            get
            {
                return _boxId;
            }
            set
            {
                _boxId = value;
            }
        }

        /// <summary>
        /// An adTypeId of 1 alongside a boxId of 300 gives the full message 08 AC 02 10 01. With an
        /// adTypeId of 0, only the first three bytes appear.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "adTypeId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int adTypeId
        {
            get
            {
                return _adTypeId;
            }
            set
            {
                _adTypeId = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
