/*
 * Lists the ShowItemInfo entries for one box type: boxTypeId at tag 1 and a repeated showItems
 * list at tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CBoxShowItems")]
    [Serializable]
    public class S2CBoxShowItems : IExtensible
    {
        /// <summary>
        /// A boxTypeId of 0 is not written and reads back as 0, so 0 cannot be told apart from an
        /// absent id.
        /// </summary>
        private int _boxTypeId;

        private readonly List<ShowItemInfo> _showItems = new List<ShowItemInfo>();

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "boxTypeId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int boxTypeId
        {
            get
            {
                return _boxTypeId;
            }
            set
            {
                _boxTypeId = value;
            }
        }

        /// <summary>
        /// Each ShowItemInfo is written as its own length-prefixed entry under tag 2, in list
        /// order.
        /// </summary>
        [ProtoMember(2, Name = "showItems", DataFormat = DataFormat.Default)]
        public List<ShowItemInfo> showItems
        {
            get
            {
                return _showItems;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
