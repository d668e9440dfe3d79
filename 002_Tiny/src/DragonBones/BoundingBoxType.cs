/**
 * The type of the bounding box.
 * @version DragonBones 5.5
 * @language en_US
 */

namespace DragonBones
{
    /// <summary>
    /// None is -1, so default(BoundingBoxType) is Rectangle.
    /// </summary>
    public enum BoundingBoxType
    {
        None = -1,
        Rectangle = 0,
        Ellipse = 1,
        Polygon = 2
    }
}
