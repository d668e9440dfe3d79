/*
 * Protobuf message exposing a repeated list of ServiceData at field 1, with each entry decoded as
 * a nested message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CServiceInfoList")]
    [Serializable]
    public class S2CServiceInfoList : IExtensible
    {
        /// <summary>
        /// Created at construction and never reassigned, so callers can iterate without a null
        /// check. An empty list sends nothing.
        /// </summary>
        private readonly List<ServiceData> _activeServiceList = new List<ServiceData>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "activeServiceList", DataFormat = DataFormat.Default)]
        public List<ServiceData> activeServiceList
        {
            get
            {
                return _activeServiceList;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
