/*
 * Returns a repeated list of ApartmentData at tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CApartmentList")]
    [Serializable]
    public class S2CApartmentList : IExtensible
    {
        /// <summary>
        /// Created with the object and never replaced, so a held reference to apartmentList stays
        /// valid. Merging a second payload into the same instance appends rather than clears.
        /// </summary>
        private readonly List<ApartmentData> _apartmentList = new List<ApartmentData>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "apartmentList", DataFormat = DataFormat.Default)]
        public List<ApartmentData> apartmentList
        {
            get
            {
                return _apartmentList;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
