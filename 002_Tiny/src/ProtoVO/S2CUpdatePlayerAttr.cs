/*
 * Protobuf message carrying a repeated PlayerAttribute list, resData, at field 1, with unknown
 * fields kept in the extension store.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CUpdatePlayerAttr")]
    [Serializable]
    public class S2CUpdatePlayerAttr : IExtensible
    {
        /// <summary>
        /// Created once and exposed without a setter, so the serializer fills it in place.
        /// </summary>
        private readonly List<PlayerAttribute> _resData = new List<PlayerAttribute>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "resData", DataFormat = DataFormat.Default)]
        public List<PlayerAttribute> resData
        {
            get
            {
                return _resData;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
