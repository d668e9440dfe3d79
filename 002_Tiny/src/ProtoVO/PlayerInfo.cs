/*
 * Groups name, level, exp, coin, diamond, fairCoin and offlineTime into one protobuf-net message
 * under tags 1 to 7. Every field is optional and declares a default of 0 or the empty string. A
 * field holding its default is left out when serialized and comes back as that default when read.
 * The peer must use the same tag numbers and wire types; the property names only label the schema.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "PlayerInfo")]
    [Serializable]
    public class PlayerInfo : IExtensible
    {
        /// <summary>
        /// Initialised to "" so a freshly built message and one read without tag 1 both give an
        /// empty name, never null.
        /// </summary>
        private string _name = "";

        private int _level;

        private int _exp;

        /// <summary>
        /// coin, diamond and fairCoin are longs, so unlike level and exp they can hold amounts
        /// above int.MaxValue (2,147,483,647).
        /// </summary>
        private long _coin;

        private long _diamond;

        private long _fairCoin;

        private int _offlineTime;

        private IExtension extensionObject;

        /// <summary>
        /// An empty name equals the declared default and is not written, so an empty name and an
        /// unsent one look the same to the reader.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        [ProtoMember(3, IsRequired = false, Name = "exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int exp
        {
            get
            {
                return _exp;
            }
            set
            {
                _exp = value;
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "coin", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public long coin
        {
            get
            {
                return _coin;
            }
            set
            {
                _coin = value;
            }
        }

        [ProtoMember(5, IsRequired = false, Name = "diamond", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public long diamond
        {
            get
            {
                return _diamond;
            }
            set
            {
                _diamond = value;
            }
        }

        [ProtoMember(6, IsRequired = false, Name = "fairCoin", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public long fairCoin
        {
            get
            {
                return _fairCoin;
            }
            set
            {
                _fairCoin = value;
            }
        }

        /// <summary>
        /// Written as a varint like the other ints and skipped when 0; a negative value would take
        /// ten bytes because no zigzag encoding is used.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = "offlineTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int offlineTime
        {
            get
            {
                return _offlineTime;
            }
            set
            {
                _offlineTime = value;
            }
        }

        /// <summary>
        /// Keeps fields with undeclared tags so they are written back out unchanged.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
