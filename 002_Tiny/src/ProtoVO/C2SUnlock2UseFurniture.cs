/*
 * Protobuf-net message carrying a single optional int, furnitureId, at tag 1, with an extension
 * store for fields this contract does not declare.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SUnlock2UseFurniture")]
    [Serializable]
    public class C2SUnlock2UseFurniture : IExtensible
    {
        private int _furnitureId;

        private IExtension extensionObject;

        /// <summary>
        /// A furnitureId of 0 equals the default, so it is not serialized and decodes as 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "furnitureId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int furnitureId
        {
            get
            {
                return _furnitureId;
            }
            set
            {
                _furnitureId = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
