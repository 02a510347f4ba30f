/*
 * Tests how IqpCommunication routes incoming IQP frames and what it writes to its socket. Feed
 * initialises a communication object on a socket aimed at port 1, where no server listens, and
 * pushes text straight into its framing through IqpProtocolFramingTests.Feed, so the incoming
 * paths are tested without a network. IqpServer instead connects a real SecureClientSocket to a
 * loopback listener and decodes each block the socket writes, so outgoing requests can be compared
 * exactly. Tests that write frames open their own server inside a using block.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using TALRANIA.Net.Common;
using TALRANIA.Net.Communication;
using TALRANIA.ProtocolFraming.IqpFraming;
using TALRANIA.SecureMultiSocket;
using Xunit;

namespace TALRANIA.Tests
{
    public class IqpCommunicationTests
    {
        /// <summary>
        /// ORD frames reach the DataQueue set on the communication object rather than a queue of
        /// its own, so this class records them for the assertions.
        /// </summary>
        private class OrderQueue : IS21NetQueueData
        {
            public readonly List<OrderFrameData> Orders = new List<OrderFrameData>();

            public void PushQueueOrder(OrderFrameData orderData)
            {
                Orders.Add(orderData);
            }
        }

        /// <summary>
        /// A listener on 127.0.0.1 with one SecureClientSocket connected to it; reads the blocks
        /// the socket sends.
        /// </summary>
        private sealed class IqpServer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly TcpClient _client;
            private readonly NetworkStream _stream;

            public IqpServer()
            {
                _listener.Start();
                // The accept is started before Connect so that the connection is picked up, and it
                // is given 10 seconds to complete.
                Task<TcpClient> accept = _listener.AcceptTcpClientAsync();
                Socket = new SecureClientSocket("127.0.0.1", ((IPEndPoint)_listener.LocalEndpoint).Port);
                Socket.Connect();
                Assert.True(accept.Wait(10000));
                _client = accept.Result;
                _stream = _client.GetStream();
                _stream.ReadTimeout = 10000;
            }

            public SecureClientSocket Socket { get; private set; }

            /// <summary>
            /// The payload of the next block as text; the block must be on the IQP channel.
            /// </summary>
            public string ReadIqp()
            {
                // A block as read here is one channel byte (1 for IQP), a 4-byte big-endian
                // payload length, then the payload; for example "#SOB|DSPA|1\n" has 12 bytes, so
                // the head is 01 00 00 00 0C.
                byte[] head = new byte[5];
                _stream.ReadExactly(head, 0, 5);
                Assert.Equal(1, head[0]);
                byte[] payload = new byte[BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(1))];
                _stream.ReadExactly(payload, 0, payload.Length);
                return Encoding.UTF8.GetString(payload);
            }

            public void Dispose()
            {
                Socket.Dispose();
                _client.Dispose();
                _listener.Stop();
            }
        }

        private static IqpCommunication Feed(string text, OrderQueue orders = null)
        {
            // DataQueue is set before Initialize; it is null when the test has no orders to check.
            IqpCommunication comm = new IqpCommunication { DataQueue = orders };
            comm.Initialize(new SecureClientSocket("127.0.0.1", 1));
            IqpProtocolFramingTests.Feed(comm.IQPlusFraming, text);
            return comm;
        }

        [Fact]
        public void EachIncomingKindGoesToItsOwnQueue()
        {
            OrderQueue orders = new OrderQueue();
            // One frame of each kind, each ending in a newline: CTL, QUO, TRD, T20 and BQO each
            // land in their own receive queue, and ORD lands in the order queue.
            IqpCommunication comm = Feed("#CTL|SESSION OPEN\n#QUO|0=BBCA\n#TRD|N|TLKM\n#T20|A|1|UNVR\n#BQO|B|ASII\n#ORD|O|BBRI\n", orders);

            Assert.Equal("SESSION OPEN", Assert.Single(comm.SessionFrameRecv));
            Assert.Equal("BBCA", Assert.Single(comm.QuoteFrameRecv).QuoteData[0].FieldValue);
            Assert.Equal("TLKM", Assert.Single(comm.TradeFrameRecv).Code);
            Assert.Equal("UNVR", Assert.Single(comm.Top20FrameRecv).Top1);
            Assert.Equal("ASII", Assert.Single(comm.BestQuoteFrameRecv).Value.Code);
            Assert.Equal("BBRI", Assert.Single(orders.Orders).Code);
            // Every receive queue also sets its event once a frame has arrived.
            Assert.True(comm.SessionFrameRecvEvent.WaitOne(0) && comm.QuoteFrameRecvEvent.WaitOne(0) && comm.TradeFrameRecvEvent.WaitOne(0)
                && comm.Top20FrameRecvEvent.WaitOne(0) && comm.BestQuoteFrameRecvEvent.WaitOne(0));
        }

        [Fact]
        public void OrderBookFramesAreKeyedOnTypeAndCodeAndTheNewestReplacesAHeldEntry()
        {
            // Entries are keyed on the hash of side plus code, so the third frame (B, BBCA)
            // replaces the first and the count stays 2; the fourth field is read as IEP.
            IqpCommunication comm = Feed("#BQO|B|BBCA|1\n#BQO|S|BBCA|2\n#BQO|B|BBCA|3\n");

            Assert.Equal(2, comm.BestQuoteFrameRecv.Count);
            Assert.Equal("3", comm.BestQuoteFrameRecv[("B" + "BBCA").GetHashCode()].IEP);
            Assert.Equal("2", comm.BestQuoteFrameRecv[("S" + "BBCA").GetHashCode()].IEP);
        }

        [Fact]
        public void SendsNothingAfterDispose()
        {
            using (IqpServer server = new IqpServer())
            {
                IqpCommunication comm = new IqpCommunication();
                comm.Initialize(server.Socket);
                comm.InterestingOnOrderBook("DSPA");
                Assert.Equal("#SOB|DSPA|1\n", server.ReadIqp());

                comm.Dispose();
                comm.InterestingOnOrderBook("DSPB");
                comm.DeinterestingOnOrderBook("DSPA");
                // Blocks are read in order, so reading the marker as the very next block shows
                // that neither the DSPB nor the DSPA request was written after Dispose.
                server.Socket.SendDataIqp(Encoding.UTF8.GetBytes("marker"));

                Assert.Equal("marker", server.ReadIqp());
            }
        }

        [Fact]
        public void RequestQuoteDataSendsFortyFiveCodesInFramesOfTwentyTwentyAndFive()
        {
            // 45 codes give three SUB frames of 20, 20 and 5 codes plus one SQT frame per code, 48
            // blocks in all. Filtering by prefix checks order within each kind, not how the two
            // kinds interleave.
            List<string> codes = Enumerable.Range(0, 45).Select(i => "RQD" + i).ToList();
            using (IqpServer server = new IqpServer())
            {
                IqpCommunication comm = new IqpCommunication();
                comm.Initialize(server.Socket);

                comm.RequestQuoteData(codes);
                List<string> frames = Enumerable.Range(0, 48).Select(i => server.ReadIqp()).ToList();

                List<string[]> subs = frames.Where(f => f.StartsWith("#SUB|")).Select(f => f.Split('|')[1].Split(',')).ToList();
                Assert.Equal(new[] { 20, 20, 5 }, subs.Select(s => s.Length));
                Assert.Equal(codes, subs.SelectMany(s => s));
                Assert.Equal(codes.Select(c => "#SQT|" + c + "|1\n"), frames.Where(f => f.StartsWith("#SQT|")));
            }
        }
    }
}
