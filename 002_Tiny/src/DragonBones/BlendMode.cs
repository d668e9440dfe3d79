/**
 * The blend mode to be applied to the display object.
 * @version DragonBones 5.0
 * @language en_US
 */

namespace DragonBones
{
    /// <summary>
    /// Blend modes with explicit values 0 to 13, so reordering members does not change their stored
    /// numbers.
    /// </summary>
    public enum BlendMode
    {
        Normal = 0,
        Add = 1,
        Alpha = 2,
        Darken = 3,
        Difference = 4,
        Erase = 5,
        HardLight = 6,
        Invert = 7,
        Layer = 8,
        Lighten = 9,
        Multiply = 10,
        Overlay = 11,
        Screen = 12,
        Subtract = 13
    }
}
