/*
 * Holds a repeated list of AdInfo messages at tag 1 and nothing else.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CAdWatchTimes")]
    [Serializable]
    public class S2CAdWatchTimes : IExtensible
    {
        /// <summary>
        /// An empty list produces no bytes, so the whole message can be zero bytes long and still
        /// read back as an object with an empty adInfo.
        /// </summary>
        private readonly List<AdInfo> _adInfo = new List<AdInfo>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "adInfo", DataFormat = DataFormat.Default)]
        public List<AdInfo> adInfo
        {
            get
            {
                return _adInfo;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
