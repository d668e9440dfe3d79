/*
 * Stages of a network connection, from Default through reconnecting to Stop.
 */
namespace Tiny.Network
{
    public enum NetState
    {
        Default,
        Connect,
        Connecting,
        Runing,
        Disconnect,
        Reconnect,
        Reconnecting,
        Stop
    }
}
