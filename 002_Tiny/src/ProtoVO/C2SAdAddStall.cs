/*
 * Protobuf message holding a single integer, adType, at tag 1, plus storage for unrecognised
 * fields.
 */
using System;
using ProtoBuf;

namespace ProtoVO
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SAdAddStall")]
    public class C2SAdAddStall : global::ProtoBuf.IExtensible
    {
        
        private int _adType;
        /// <summary>
        /// With IsRequired false and a default of 0, an adType of 0 is not written. An empty
        /// message and one with adType 0 therefore encode to the same bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"adType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int adType
        {
            get { return _adType; }
            set { _adType = value; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
