/*
 * Protobuf message returning a repeated list of PavilionData at field 1 and a long chargeTime at
 * field 2. The list is exposed without a setter and is filled in place during deserialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CPavilionList")]
    [Serializable]
    public class S2CPavilionList : IExtensible
    {
        /// <summary>
        /// Created eagerly and never replaced, so the getter never returns null. An empty list
        /// writes nothing for field 1.
        /// </summary>
        private readonly List<PavilionData> _pavilionList = new List<PavilionData>();

        private long _chargeTime;

        private IExtension extensionObject;

        [ProtoMember(1, Name = "pavilionList", DataFormat = DataFormat.Default)]
        public List<PavilionData> pavilionList
        {
            get
            {
                return _pavilionList;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "chargeTime", DataFormat = DataFormat.TwosComplement)]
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
