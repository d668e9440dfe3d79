/*
 * Attribute names; vitality is the only member, with value 0.
 */
namespace ProtoVO
{
    public enum AttrName
    {
        vitality
    }
}
