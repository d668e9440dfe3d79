// Stands in for the game's server: the reconnect after a dropped connection. The client's new
// connection asks (1102) with its player and reconnect key; the answer (1103) gives the result and
// a new key, and the connection then serves that player.
using System;
using ProtoVO;

namespace GameServer
{
    internal sealed partial class Handlers
    {
        private const int ReconnectRequest = 1102;
        private const int ReconnectConfirm = 1103;

        private void RegisterReconnect()
        {
            On<C2SReconnect>((Game)ReconnectRequest, OnReconnect);
        }

        private void OnReconnect(Request req, C2SReconnect msg)
        {
            S2CReconnect reply = new S2CReconnect();
            Player p = req.Session.Reconnect(msg.playerId, msg.reconnectKey);
            if (p == null)
            {
                Console.WriteLine("[GameServer] reconnect refused for player " + msg.playerId);
                reply.reconnectResult = -1;
                req.Reply((Game)ReconnectConfirm, reply);
                return;
            }
            lock (p)
            {
                req.Session.Player = p;
                p.Session = req.Session;
                p.ConnectKey = Guid.NewGuid().ToString("N");
                reply.reconnectKey = p.ConnectKey;
                req.Reply((Game)ReconnectConfirm, reply);
            }
        }
    }
}
