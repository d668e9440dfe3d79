/*
 * A protobuf-net message with the same layout as C2SApartmentUpgrade: buildingId as field 1 and
 * action as field 2, both varints skipped when zero.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SBusinessBuildingUpgrade")]
    [Serializable]
    public class C2SBusinessBuildingUpgrade : IExtensible
    {
        private int _buildingId;

        private int _action;

        private IExtension extensionObject;

        /// <summary>
        /// A buildingId of 2 with an action of 1 serializes to 08 02 10 01.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "buildingId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int buildingId
        {
            get
            {
                return _buildingId;
            }
            set
            {
                _buildingId = value;
            }
        }

        /// <summary>
        /// Because 0 equals DefaultValue and is not sent, an action of 0 cannot be told apart from
        /// an unset field on the receiving side.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "action", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
