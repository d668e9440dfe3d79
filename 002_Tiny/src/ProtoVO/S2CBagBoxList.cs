/*
 * Sends a list of BagBoxData entries at tag 1 together with an int type at tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CBagBoxList")]
    [Serializable]
    public class S2CBagBoxList : IExtensible
    {
        private readonly List<BagBoxData> _boxList = new List<BagBoxData>();

        /// <summary>
        /// type is a varint omitted while 0. protobuf-net writes fields in tag order, so the box
        /// entries come first on the wire and type follows them.
        /// </summary>
        private int _type;

        private IExtension extensionObject;

        /// <summary>
        /// Readonly and getter-only, so entries are added to the existing list; an absent tag 1
        /// leaves it empty, not null.
        /// </summary>
        [ProtoMember(1, Name = "boxList", DataFormat = DataFormat.Default)]
        public List<BagBoxData> boxList
        {
            get
            {
                return _boxList;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
