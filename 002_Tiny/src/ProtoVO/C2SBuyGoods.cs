/*
 * Protobuf message holding four integers (stallId, gridIndex, furnitureGoodsId and discount) under
 * tags 1 to 4, each varint-encoded. protobuf-net serializes the properties by tag and ignores the
 * backing field names, and unknown tags are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SBuyGoods")]
    public class C2SBuyGoods : global::ProtoBuf.IExtensible
    {
        
        private int _stallId;
        /// <summary>
        /// Fields are identified on the wire by tag number, not property name. Renaming a property
        /// leaves the encoding unchanged, but renumbering breaks agreement with any peer built on
        /// the other numbering.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"stallId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int stallId
        {
            get { return _stallId; }
            set { _stallId = value; }
        }

        private int _gridIndex;
        /// <summary>
        /// A gridIndex of 0 is skipped when writing because it equals the DefaultValue. The reader
        /// cannot tell it from an absent field, since both give 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"gridIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gridIndex
        {
            get { return _gridIndex; }
            set { _gridIndex = value; }
        }

        private int _furnitureGoodsId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"furnitureGoodsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int furnitureGoodsId
        {
            get { return _furnitureGoodsId; }
            set { _furnitureGoodsId = value; }
        }

        private int _discount;
        /// <summary>
        /// discount is a plain varint, so a negative value is encoded in ten bytes and still
        /// decodes to the same int.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"discount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int discount
        {
            get { return _discount; }
            set { _discount = value; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
