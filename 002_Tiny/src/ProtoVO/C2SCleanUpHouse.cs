/*
 * Clean-up request with the same wire shape as the buy request: a single optional int houseId as
 * field 1, with unknown fields kept in the extension object.
 */
using System;
using ProtoBuf;
namespace ProtoVO
{
    [global::ProtoBuf.ProtoContract(Name=@"C2SCleanUpHouse")]
    [Serializable]
    public class C2SCleanUpHouse : global::ProtoBuf.IExtensible
    {
        public C2SCleanUpHouse() {}
        
        private int _houseId;
        /// <summary>
        /// Encoded as a varint; 0 is the default and is not written, so a missing field and a
        /// houseId of 0 read back the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"houseId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int houseId
        {
            get { return _houseId; }
            set { _houseId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
