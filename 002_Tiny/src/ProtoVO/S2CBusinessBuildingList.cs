/*
 * Returns a list of BusinessBuildingData entries as a repeated field at tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CBusinessBuildingList")]
    [Serializable]
    public class S2CBusinessBuildingList : IExtensible
    {
        /// <summary>
        /// The readonly list belongs to the message. Callers fill it with Add before serializing,
        /// since there is no setter to assign a prepared list.
        /// </summary>
        private readonly List<BusinessBuildingData> _businessBuildingList = new List<BusinessBuildingData>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "businessBuildingList", DataFormat = DataFormat.Default)]
        public List<BusinessBuildingData> businessBuildingList
        {
            get
            {
                return _businessBuildingList;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
