/*
 * Connection events the network layer reports, with None as the default value.
 */
namespace Tiny.Network
{
    public enum NetEventType
    {
        None,
        Connected,
        ConnectTimeOut
    }
}
