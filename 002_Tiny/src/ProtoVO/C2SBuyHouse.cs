/*
 * Request message carrying one house id, serialized by protobuf-net as field 1; unknown fields met
 * while reading are kept in the extension object rather than dropped.
 */
using System;
using ProtoBuf;
namespace ProtoVO
{
    [global::ProtoBuf.ProtoContract(Name=@"C2SBuyHouse")]
    [Serializable]
    public class C2SBuyHouse : global::ProtoBuf.IExtensible
    {
        public C2SBuyHouse() {}
        
        private int _houseId;
        /// <summary>
        /// Plain varint field; because the default is 0, a houseId of 0 is left out of the encoded
        /// bytes.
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
