/*
 * Log levels, numbered in declaration order from 0 (None) to 2 (Debug).
 */
namespace FenvaDex.Union
{
    public enum BUAdSDKLogLevel
    {
        BUAdSDKLogLevelNone,
        BUAdSDKLogLevelError,
        BUAdSDKLogLevelDebug
    }
}
