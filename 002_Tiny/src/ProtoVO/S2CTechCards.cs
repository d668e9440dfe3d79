/*
 * Protobuf message carrying a repeated TechCardInfo list at field 1. It has the same shape as the
 * update-tech-cards message but a different contract name.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoVO
{
    [ProtoContract(Name = "S2CTechCards")]
    [Serializable]
    public class S2CTechCards : IExtensible
    {
        /// <summary>
        /// Filled in place on read and never replaced.
        /// </summary>
        private readonly List<TechCardInfo> _cardInfos = new List<TechCardInfo>();

        private IExtension extensionObject;

        [ProtoMember(1, Name = "cardInfos", DataFormat = DataFormat.Default)]
        public List<TechCardInfo> cardInfos
        {
            get
            {
                return _cardInfos;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
