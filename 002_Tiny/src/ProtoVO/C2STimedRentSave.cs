/*
 * Protobuf message holding a list of HouseRent sub-messages under the repeated tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2STimedRentSave")]
    public class C2STimedRentSave : global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// The list is readonly and getter-only, so it is never null. On decode, protobuf-net
        /// appends each HouseRent it reads, in wire order, into this instance, and an empty list
        /// writes no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<HouseRent> _houseRents = new global::System.Collections.Generic.List<HouseRent>();
        [global::ProtoBuf.ProtoMember(1, Name = @"houseRents", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<HouseRent> houseRents
        {
            get { return _houseRents; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
