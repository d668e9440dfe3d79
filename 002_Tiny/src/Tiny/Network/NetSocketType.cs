/*
 * Socket transport choice, TCP or UDP; Tcp is the default value.
 */
namespace Tiny.Network
{
    public enum NetSocketType
    {
        Tcp,
        Udp
    }
}
