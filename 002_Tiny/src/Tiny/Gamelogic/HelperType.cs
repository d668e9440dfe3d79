/*
 * Eight helper subtypes, valued 0 to 7 in order, with Default first.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// HelperConfig.SubType
    /// </summary>
    public enum HelperType
    {
        Default,
        DevelopNode,
        DevelopStage,
        Buildable,
        Recruit,
        SeeOff,
        Service,
        DevelopTask
    }
}
