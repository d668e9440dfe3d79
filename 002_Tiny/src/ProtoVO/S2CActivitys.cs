/*
 * Wraps a repeated list of ActivityInfo messages at tag 1 so a batch of them travels as one
 * protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CActivitys")]
    [Serializable]
    public class S2CActivitys : IExtensible
    {
        /// <summary>
        /// Never null: the list exists from construction and the deserializer adds to it, so an
        /// empty reply yields an empty list.
        /// </summary>
        private readonly List<ActivityInfo> _activityInfos = new List<ActivityInfo>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "activityInfos", DataFormat = DataFormat.Default)]
        public List<ActivityInfo> activityInfos
        {
            get
            {
                return _activityInfos;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
