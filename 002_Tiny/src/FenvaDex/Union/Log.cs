/*
 * The SDK's log lines: debug to Debug.Log, errors to Debug.LogError.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public static class Log
    {
        public static void D(string message)
        {
            Debug.Log(message);
        }

        public static void E(string message)
        {
            Debug.LogError(message);
        }
    }
}
