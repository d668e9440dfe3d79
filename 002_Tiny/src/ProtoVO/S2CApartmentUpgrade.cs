/*
 * Combines a ResultData outcome, an ApartmentData, a repeated ServiceData list and an int action
 * under tags 1 to 4. The two sub-messages are null when not sent, while newServiceList always
 * exists and may be empty. S2CBusinessBuildingUpgrade uses the same tags and types except that tag
 * 2 holds a BusinessBuildingData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CApartmentUpgrade")]
    [Serializable]
    public class S2CApartmentUpgrade : IExtensible
    {
        private ResultData _resultData = null;

        private ApartmentData _apartment = null;

        private readonly List<ServiceData> _newServiceList = new List<ServiceData>();

        /// <summary>
        /// action defaults to 0 and is skipped when 0, so a reader cannot tell an action of 0 from
        /// one that was not sent.
        /// </summary>
        private int _action;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "resultData", DataFormat = DataFormat.Default)]
        public ResultData resultData
        {
            get
            {
                return _resultData;
            }
            set
            {
                _resultData = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "apartment", DataFormat = DataFormat.Default)]
        public ApartmentData apartment
        {
            get
            {
                return _apartment;
            }
            set
            {
                _apartment = value;
            }
        }

        /// <summary>
        /// Getter-only list at tag 3; the deserializer adds each ServiceData it reads, keeping wire
        /// order.
        /// </summary>
        [ProtoMember(3, Name = "newServiceList", DataFormat = DataFormat.Default)]
        public List<ServiceData> newServiceList
        {
            get
            {
                return _newServiceList;
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "action", DataFormat = DataFormat.TwosComplement)]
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
