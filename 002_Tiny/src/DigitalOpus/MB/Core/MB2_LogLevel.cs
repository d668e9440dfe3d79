namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Mesh Baker log levels
    /// </summary>
    public enum MB2_LogLevel
    {
        /// <summary>
        /// Does not report error warn or info
        /// </summary>
        none,
        /// <summary>
        /// Prints error messages about things that are likely to result in undefined behaviors or do not allow Mesh Baker
        /// to continue.
        /// </summary>
        error,
        /// <summary>
        /// Reports potential problems that may cause unexpected behaviors
        /// </summary>
        warn,
        /// <summary>
        /// Basic progress information
        /// </summary>
        info,
        /// <summary>
        /// More detailed information that may be useful for debugging
        /// </summary>
        debug,
        /// <summary>
        /// Very verbose debugging messages
        /// </summary>
        trace
    }
}
