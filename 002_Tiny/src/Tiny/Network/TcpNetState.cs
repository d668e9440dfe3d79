/*
 * Stages of a TCP connection, with waiting steps before connecting and reconnecting, ending at
 * Exit.
 */
namespace Tiny.Network
{
    public enum TcpNetState
    {
        None,
        WaitingConnect,
        Connect,
        Connecting,
        Connected,
        Runing,
        Disconnect,
        WaitingReconnect,
        Reconnect,
        Exit
    }
}
