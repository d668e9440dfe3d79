/*
 * Carries a repeated list of HouseRent messages at tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CAllTimedRent")]
    [Serializable]
    public class S2CAllTimedRent : IExtensible
    {
        /// <summary>
        /// Filled in place by protobuf-net because there is no setter. Each HouseRent on the wire
        /// becomes one list entry, in arrival order.
        /// </summary>
        private readonly List<HouseRent> _houseRents = new List<HouseRent>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "houseRents", DataFormat = DataFormat.Default)]
        public List<HouseRent> houseRents
        {
            get
            {
                return _houseRents;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
