namespace Tiny.Gamelogic
{
    /// <summary>
    /// State of a tenant demand (DemandDetail.state): waiting in a queue, then being served.
    /// </summary>
    public enum DemandState
    {
        Processing = 0,
        Executing = 1,
    }
}
