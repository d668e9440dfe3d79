/*
 * These tests check the message framing and the game's socket without the running game.
 * ProtoUtil.Encode writes a header of an int message id and a short sequence number, then the
 * protobuf body. The tests read the header off the ByteBuf themselves, so ProtoUtil.Decode starts
 * at the body. The socket test puts a loopback TcpListener in the server's place. It reads the
 * bytes the socket writes, then closes the connection to see it reported.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using cocosocket4unity;
using ProtoVO;
using Tiny.Network;
using Xunit;

namespace Tiny.Tests
{
    public class ProtoTests
    {
        // A request is framed as message id, sequence number, protobuf body; the body decodes back.
        [Fact]
        public void RequestFrameCarriesIdSequenceAndBody()
        {
            C2SOperateDemand request = new C2SOperateDemand();
            request.tenantId = 7;
            request.demandId = 2;
            request.state = 1;
            request.count = 1;

            // Without a sequence argument, Encode gives the request a positive number and also
            // stores it on the buffer as BufNo.
            ByteBuf first = ProtoUtil.Encode(Game.DEMAND_OPERATE_DEMAND, request);
            Assert.Equal((int)Game.DEMAND_OPERATE_DEMAND, first.ReadInt());
            short sequence = first.ReadShort();
            Assert.True(sequence > 0);
            Assert.Equal(sequence, first.BufNo);

            // The id and sequence reads above have moved the read position past the header, so
            // Decode sees only the body.
            C2SOperateDemand decoded = ProtoUtil.Decode<C2SOperateDemand>(first);
            Assert.Equal(7, decoded.tenantId);
            Assert.Equal(2, decoded.demandId);
            Assert.Equal(1, decoded.state);
            Assert.Equal(1, decoded.count);

            // The heartbeat goes out without a sequence number.
            C2SHeartbeat heartbeat = new C2SHeartbeat();
            heartbeat.serverSequenceNO.Add(3);
            // The explicit 0 replaces the sequence number. The header then reads back as the
            // heartbeat id, checked as the literal 1101, followed by a zero short.
            ByteBuf beat = ProtoUtil.Encode(Game.GT_PLAYER_HEARTBEAT, heartbeat, 0);
            Assert.Equal(1101, beat.ReadInt());
            Assert.Equal(0, beat.ReadShort());
            Assert.Equal(new[] { 3 }, ProtoUtil.Decode<C2SHeartbeat>(beat).serverSequenceNO);
        }

        // The game's socket sends a message longer than its write buffer whole, and a server closing the
        // connection is reported as the connection lost.
        [Fact]
        public void SocketSendsALongMessageAndSeesTheServerClose()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the connect.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpSocket socket = new TcpSocket();
            ManualResetEventSlim lost = new ManualResetEventSlim();
            socket.OnConnectDisable = lost.Set;
            socket.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, true);
            // AcceptTcpClient blocks until the socket's connect reaches the listener.
            using (TcpClient server = listener.AcceptTcpClient())
            {
                socket.Send(new ByteBuf(new byte[13000]));
                server.ReceiveTimeout = 3000;
                // A 4-byte length prefix is followed by the 13000-byte body.
                byte[] frame = new byte[4 + 13000];
                int read = 0;
                // A single Read may return fewer bytes than asked for, so reading repeats until
                // the whole frame is in.
                while (read < frame.Length)
                {
                    read += server.GetStream().Read(frame, read, frame.Length - read);
                }
                // The prefix is big-endian, so it is converted to host order and must equal the
                // body length, 13000.
                Assert.Equal(13000, IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(frame, 0)));
            }
            // Leaving the using block disposes the server's client and closes the connection. The
            // socket must report it within 3 seconds.
            Assert.True(lost.Wait(3000));
            socket.Dispose();
            listener.Stop();
        }

        // Replies nest lists of messages, longs, strings and bytes; all survive the round trip.
        [Fact]
        public void NestedReplyBodiesRoundTrip()
        {
            S2CTenantDemands tenants = new S2CTenantDemands();
            TenantDemand tenant = new TenantDemand();
            tenant.tenantId = 1;
            tenant.tenantConfId = 110001;
            tenant.belongsBuilding = 152001;
            DemandDetail demand = new DemandDetail();
            demand.demandId = 1;
            demand.demandConfId = 200001;
            demand.demandType = 2000;
            demand.buildingId = 151001;
            demand.extraDemand = true;
            tenant.demands.Add(demand);
            tenants.tenantDemand.Add(tenant);

            // Each reply below is encoded, its header skipped with ReadInt and ReadShort, and then
            // decoded.
            ByteBuf buf = ProtoUtil.Encode(Game.DEMAND_TENANTS_LIST, tenants);
            buf.ReadInt();
            buf.ReadShort();
            TenantDemand back = ProtoUtil.Decode<S2CTenantDemands>(buf).tenantDemand[0];
            Assert.Equal(110001, back.tenantConfId);
            Assert.Equal(152001, back.belongsBuilding);
            Assert.Equal(200001, back.demands[0].demandConfId);
            Assert.True(back.demands[0].extraDemand);

            S2CPlayerInfo info = new S2CPlayerInfo();
            info.playerInfo = new PlayerInfo();
            info.playerInfo.name = "p1";
            info.playerInfo.level = 3;
            // 5000000000 is beyond the int range, so this checks that the coin field keeps all 64
            // bits.
            info.playerInfo.coin = 5000000000L;
            buf = ProtoUtil.Encode(Game.GT_PLAYER_INFO, info);
            buf.ReadInt();
            buf.ReadShort();
            PlayerInfo player = ProtoUtil.Decode<S2CPlayerInfo>(buf).playerInfo;
            Assert.Equal("p1", player.name);
            Assert.Equal(3, player.level);
            Assert.Equal(5000000000L, player.coin);

            S2CQuestList quests = new S2CQuestList();
            QuestData quest = new QuestData();
            quest.questId = 9;
            quest.typeId = 2001;
            // The bytes field is written and read back with the same Encoding.Default, so the
            // string compares equal.
            quest.data = Encoding.Default.GetBytes("2");
            quests.questList.Add(quest);
            buf = ProtoUtil.Encode(Game.QUEST_LIST, quests);
            buf.ReadInt();
            buf.ReadShort();
            Assert.Equal("2", Encoding.Default.GetString(ProtoUtil.Decode<S2CQuestList>(buf).questList[0].data));
        }
    }
}
