/*
 * Carries a repeated list of OneStall messages at tag 1 as its only field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CAdAddStall")]
    [Serializable]
    public class S2CAdAddStall : IExtensible
    {
        /// <summary>
        /// Getter-only and created up front. Callers add to it before serializing, and readers find
        /// an empty list, never null, when no stalls were sent.
        /// </summary>
        private readonly List<OneStall> _stall = new List<OneStall>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "stall", DataFormat = DataFormat.Default)]
        public List<OneStall> stall
        {
            get
            {
                return _stall;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
