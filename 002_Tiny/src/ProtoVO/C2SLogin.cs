/*
 * A protobuf-net message with four string fields and one int: account (1), connectKey (2), platId
 * (3), platToken (4) and clientVersion (5). The strings start as "" rather than null. Like platId
 * at 0, each is left out of the output while it holds its default, so an untouched instance
 * serializes to zero bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "C2SLogin")]
    [Serializable]
    public class C2SLogin : IExtensible
    {
        private string _account = "";

        private string _connectKey = "";

        private int _platId;

        private string _platToken = "";

        private string _clientVersion = "";

        private IExtension extensionObject;

        /// <summary>
        /// Strings are written as length-prefixed UTF-8, so an account of "ab" gives 0A 02 61 62.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "account", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string account
        {
            get
            {
                return _account;
            }
            set
            {
                _account = value;
            }
        }

        /// <summary>
        /// An empty connectKey matches DefaultValue("") and is skipped, so the reader gets "" from
        /// the field initializer.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "connectKey", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string connectKey
        {
            get
            {
                return _connectKey;
            }
            set
            {
                _connectKey = value;
            }
        }

        /// <summary>
        /// platId is the only numeric field, written as a varint under tag byte 0x18.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "platId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int platId
        {
            get
            {
                return _platId;
            }
            set
            {
                _platId = value;
            }
        }

        /// <summary>
        /// Tag byte 0x22 marks field 4 as length-delimited.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "platToken", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string platToken
        {
            get
            {
                return _platToken;
            }
            set
            {
                _platToken = value;
            }
        }

        /// <summary>
        /// Field 5 uses tag byte 0x2A and is left out when equal to "".
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = "clientVersion", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string clientVersion
        {
            get
            {
                return _clientVersion;
            }
            set
            {
                _clientVersion = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
