/*
 * protobuf-net message with a building id (field 1) and its furniture layout as repeated
 * FurnitureData messages (field 2), plus a store for undeclared fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SApartmentLayout")]
    [Serializable]
    public class C2SApartmentLayout : IExtensible
    {
        private int _buildingId;

        /// <summary>
        /// Readonly and never null. Callers fill it through the getter, and decoding appends to it.
        /// </summary>
        private readonly List<FurnitureData> _layout = new List<FurnitureData>();

        private IExtension extensionObject;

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
        /// Getter-only, so protobuf-net reads into the existing list. An empty layout writes no
        /// field 2.
        /// </summary>
        [ProtoMember(2, Name = "layout", DataFormat = DataFormat.Default)]
        public List<FurnitureData> layout
        {
            get
            {
                return _layout;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
