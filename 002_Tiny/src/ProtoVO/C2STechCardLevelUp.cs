/*
 * Protobuf message holding one integer, cardId, at tag 1, plus storage for unrecognised fields.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2STechCardLevelUp")]
    public class C2STechCardLevelUp : global::ProtoBuf.IExtensible
    {
        
        private int _cardId;
        /// <summary>
        /// A cardId of 0 equals the DefaultValue and is left out when writing. In that case the
        /// whole message serializes to zero bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cardId
        {
            get { return _cardId; }
            set { _cardId = value; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
