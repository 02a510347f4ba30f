/*
 * Tests RTCommunication, which parses frames from its RTFraming and sorts them into three receive
 * queues, each with its own wait handle. Most tests never connect: NewSocket gives a socket aimed
 * at a loopback port that was just released, and frames are pushed straight into
 * RTFraming.ProcessStream, so only the routing runs. The trade-limit test connects to a real
 * listener and reads the bytes sent, to show that the liquidity is written with a dot even under a
 * comma culture. The last test checks that a new order save is stored as a separate copy and
 * counted as queued.
 */
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using TALRANIA.Net.Communication;
using TALRANIA.ProtocolFraming.RemoteTrading;
using TALRANIA.SecureMultiSocket;
using Xunit;

namespace TALRANIA.Tests
{
    public class RTCommunicationTests
    {
        private static SecureClientSocket NewSocket()
        {
            // Port 0 lets the system pick a free port, and stopping the listener leaves an address
            // with nothing accepting on it. Tests using this socket never call Connect.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return new SecureClientSocket("127.0.0.1", port);
        }

        private static void Feed(RTCommunication comm, RTData data)
        {
            // The frame is created and parsed by the same framer, which raises it inside comm, as
            // if it had arrived from the server.
            foreach (byte c in comm.RTFraming.CreateFrame(data))
            {
                comm.RTFraming.ProcessStream((char)c);
            }
        }

        [Theory]
        [InlineData(EnumRemoteTradingFrame.AutoUpdateStock, "hi")]
        [InlineData(EnumRemoteTradingFrame.AutoUpdateBoard, "hi")]
        [InlineData(EnumRemoteTradingFrame.AutoUpdateBroker, "hi")]
        [InlineData(EnumRemoteTradingFrame.AutoUpdateFrontTrading, "hi")]
        [InlineData(EnumRemoteTradingFrame.AutoUpdateIndex, "hi")]
        [InlineData(EnumRemoteTradingFrame.AutoUpdateOrder, "order")]
        [InlineData(EnumRemoteTradingFrame.AutoUpdateTrade, "order")]
        [InlineData(EnumRemoteTradingFrame.AutoUpdateOrderAmend, "order")]
        [InlineData(EnumRemoteTradingFrame.AutoUpdateOrderWithdraw, "order")]
        [InlineData(EnumRemoteTradingFrame.AllOrder, "general")]
        [InlineData(EnumRemoteTradingFrame.ClientCash, "general")]
        [InlineData((EnumRemoteTradingFrame)999, "general")]
        public void ReceivedFrame_GoesToTheQueueOfItsKind(EnumRemoteTradingFrame type, string queue)
        {
            using (SecureClientSocket socket = NewSocket())
            using (RTCommunication comm = new RTCommunication())
            {
                comm.Initialize(socket);
                RTData data = new RTData(2, type);
                data.Fields[0] = "a";
                data.Fields[1] = "b";

                Feed(comm, data);

                Assert.Equal(queue == "general" ? 1 : 0, comm.rxQueueRT.Count);
                Assert.Equal(queue == "hi" ? 1 : 0, comm.rxQueueHiRT.Count);
                Assert.Equal(queue == "order" ? 1 : 0, comm.rxQueueOrderRT.Count);
                // WaitOne(0) tests a handle without blocking, so exactly the handle of the chosen
                // queue must be set.
                Assert.Equal(queue == "general", comm.rxQueueRTEvent.WaitOne(0));
                Assert.Equal(queue == "hi", comm.rxQueueHiRTEvent.WaitOne(0));
                Assert.Equal(queue == "order", comm.rxQueueOrderRTEvent.WaitOne(0));
                RTData got;
                // TryPeek reads the frame while leaving it queued.
                Assert.True((queue == "general" ? comm.rxQueueRT : queue == "hi" ? comm.rxQueueHiRT : comm.rxQueueOrderRT).TryPeek(out got));
                Assert.Equal(((int)type).ToString(), got.PacketType);
                Assert.Equal(new[] { "a", "b" }, got.Fields);
            }
        }

        [Fact]
        public void ReceivedFrame_WithNonNumericPacketType_IsDropped()
        {
            using (SecureClientSocket socket = NewSocket())
            using (RTCommunication comm = new RTCommunication())
            {
                comm.Initialize(socket);
                RTData data = new RTData(1, EnumRemoteTradingFrame.AllOrder);
                // "6x" cannot be parsed as a packet number, so the frame must reach no queue.
                data.PacketType = "6x";

                Feed(comm, data);

                Assert.Empty(comm.rxQueueRT);
                Assert.Empty(comm.rxQueueHiRT);
                Assert.Empty(comm.rxQueueOrderRT);
            }
        }

        [Fact]
        public void RequestTradeLimitClient_SendsTheLiquidityWithADotUnderACommaCulture()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                using (SecureClientSocket socket = new SecureClientSocket("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port))
                using (RTCommunication comm = new RTCommunication())
                {
                    socket.Connect();
                    comm.Initialize(socket);
                    using (TcpClient server = listener.AcceptTcpClient())
                    {
                        // Under id-ID the decimal separator is a comma, so formatting 1.5 with the
                        // current culture would give "1,5".
                        CultureInfo.CurrentCulture = new CultureInfo("id-ID");
                        comm.RequestTradeLimitClient("C001", 1.5, "AGRO", "RG");

                        RTTradeLimitDataRequest expected = new RTTradeLimitDataRequest { ClientId = "C001", StockID = "AGRO", Liquidity = "1.5", BoardID = "RG" };
                        byte[] want = comm.RTFraming.CreateFrame(expected);
                        // The first five bytes are the socket's block header, so only the rest is
                        // compared with the expected frame.
                        byte[] got = new byte[5 + want.Length];
                        server.GetStream().ReadExactly(got, 0, got.Length);
                        Assert.Equal(want, got.Skip(5));
                    }
                }
            }
            finally
            {
                // The culture is restored in finally so later tests do not run under id-ID.
                CultureInfo.CurrentCulture = culture;
                listener.Stop();
            }
        }

        [Fact]
        public void RequestNewOrderSave_StoresACopyOfEveryField()
        {
            using (SecureClientSocket socket = NewSocket())
            using (RTCommunication comm = new RTCommunication())
            {
                comm.Initialize(socket);
                // A new storage makes OrderSaves start empty, so Assert.Single counts only this
                // request.
                comm.RTData = new RTDataStorage();
                RTOrderSaveDataRequest req = new RTOrderSaveDataRequest();
                for (int i = 0; i < req.DataLength; i++)
                {
                    // Each field holds its own index, so a lost or shifted field changes the
                    // stored list.
                    req.Fields[i] = "f" + i;
                }

                comm.RequestNewOrderSave(req);
                // Changing the request after the call must not reach the stored entry. NotSame and
                // the unchanged field list together show that a copy was stored.
                req.StockId = "changed";

                RTOrderSaveDataRequest stored = Assert.Single(comm.RTData.OrderSaves);
                Assert.NotSame(req, stored);
                Assert.Equal(Enumerable.Range(0, 38).Select(i => "f" + i), stored.Fields);
                Assert.Equal("50", stored.PacketType);
                // queSendOrder counts the one order waiting to be sent.
                Assert.Equal(1, comm.queSendOrder);
            }
        }
    }
}
