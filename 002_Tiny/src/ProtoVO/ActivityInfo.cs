/*
 * protobuf-net message for an activity: its config id in field 1 and its start time in field 2,
 * both 32-bit ints. It also keeps a store for undeclared fields, so they survive a read and
 * re-write.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "ActivityInfo")]
    [Serializable]
    public class ActivityInfo : IExtensible
    {
        private int _activityConfId;

        private int _startTime;

        private IExtension extensionObject;

        /// <summary>
        /// With DefaultValue 0 and not required, a 0 is left out of the output. A value of 150 is
        /// written as the two varint bytes 0x96 0x01.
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

        [ProtoMember(2, IsRequired = false, Name = "startTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int startTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
