/*
 * Sends a single bool, success, at tag 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CAdvertisingIncome")]
    [Serializable]
    public class S2CAdvertisingIncome : IExtensible
    {
        private bool _success;

        private IExtension extensionObject;

        /// <summary>
        /// false equals the declared default and is not written, so a false reply is an empty
        /// message. A reader sees false both when the sender set false and when tag 1 is missing.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "success", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool success
        {
            get
            {
                return _success;
            }
            set
            {
                _success = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
