/*
 * A protobuf-net message describing one demand with ten wire fields: nine ints numbered 1 to 9,
 * from demandId to totalCount, and the bool extraDemand at 10. Every wire field is optional with a
 * zero or false default, so only values that differ from it are written, and absent ones read back
 * as the default. The public isComplete field sits beside them but is not part of the wire format.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "DemandDetail")]
    [Serializable]
    public class DemandDetail : IExtensible
    {
        private int _demandId;

        private int _demandConfId;

        private int _demandType;

        private int _buildingId;

        private int _decorationId;

        private int _state;

        private int _startTime;

        private int _demandCount;

        private int _totalCount;

        private bool _extraDemand;

        private IExtension extensionObject;

        /// <summary>
        /// isComplete has no ProtoMember attribute, so protobuf-net neither writes nor reads it.
        /// After deserializing it is false until local code sets it.
        /// </summary>
        public bool isComplete;

        /// <summary>
        /// Field numbers 1 to 10 fix the wire layout, and changing one breaks compatibility with
        /// peers that use the existing numbering.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "demandId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int demandId
        {
            get
            {
                return _demandId;
            }
            set
            {
                _demandId = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "demandConfId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int demandConfId
        {
            get
            {
                return _demandConfId;
            }
            set
            {
                _demandConfId = value;
            }
        }

        [ProtoMember(3, IsRequired = false, Name = "demandType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int demandType
        {
            get
            {
                return _demandType;
            }
            set
            {
                _demandType = value;
            }
        }

        /// <summary>
        /// Field 4 uses tag byte 0x20 and is omitted when 0.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "buildingId", DataFormat = DataFormat.TwosComplement)]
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
        /// Field 5 uses tag byte 0x28.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = "decorationId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int decorationId
        {
            get
            {
                return _decorationId;
            }
            set
            {
                _decorationId = value;
            }
        }

        /// <summary>
        /// Field 6 uses tag byte 0x30. A state of 0 is not sent, so it cannot be told apart from a
        /// missing field.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = "state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int state
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        /// <summary>
        /// startTime is a plain 32-bit varint. This type fixes no unit for it, and a negative value
        /// takes ten bytes.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = "startTime", DataFormat = DataFormat.TwosComplement)]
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

        /// <summary>
        /// demandCount and totalCount are independent fields, and nothing here enforces that
        /// demandCount stays at or below totalCount.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = "demandCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int demandCount
        {
            get
            {
                return _demandCount;
            }
            set
            {
                _demandCount = value;
            }
        }

        /// <summary>
        /// Field 9 uses tag byte 0x48.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = "totalCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int totalCount
        {
            get
            {
                return _totalCount;
            }
            set
            {
                _totalCount = value;
            }
        }

        /// <summary>
        /// Bools are varints of 0 or 1. Only true is written, as 50 01, since false matches
        /// DefaultValue(false).
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = "extraDemand", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool extraDemand
        {
            get
            {
                return _extraDemand;
            }
            set
            {
                _extraDemand = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
