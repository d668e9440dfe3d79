/*
 * A protobuf-net message with one varint field, activityConfId at number 1. It has the same shape
 * as C2SEnterActivity, so equal values give identical serialized bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SFinishActivity")]
    [Serializable]
    public class C2SFinishActivity : IExtensible
    {
        private int _activityConfId;

        private IExtension extensionObject;

        /// <summary>
        /// Negative ids are sign-extended to ten varint bytes, and 0 is not written at all.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "activityConfId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int activityConfId
        {
            get
            {
                return _activityConfId;
            }
            set
            {
                _activityConfId = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
