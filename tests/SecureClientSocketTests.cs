/*
 * Tests SecureClientSocket's block protocol against a real loopback server. Each test instance
 * connects a fresh client to a listener and keeps the accepted server stream; the client's four
 * receive events push (channel, bytes) pairs into a blocking collection that tests wait on. A
 * block is a channel byte, two bytes written as zero here, a big-endian 16-bit length and the
 * payload, as Block builds it. The tests check that each send method writes one such block, that
 * receiving joins blocks split across reads and separates blocks sent together, and that sending
 * unconnected or after the server closes does not throw.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TALRANIA.SecureMultiSocket;
using Xunit;

namespace TALRANIA.Tests
{
    public class SecureClientSocketTests : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly SecureClientSocket socket;
        private readonly TcpClient serverClient;
        private readonly NetworkStream server;
        /// <summary>
        /// A blocking collection lets a test wait, with a timeout, for an event raised after the
        /// server writes, instead of checking a list that may not be filled yet.
        /// </summary>
        private readonly BlockingCollection<(int Channel, byte[] Data)> received = new BlockingCollection<(int, byte[])>();

        public SecureClientSocketTests()
        {
            listener.Start();
            socket = new SecureClientSocket("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            // Channels 1 to 4 tag the four receive events, and ToArray stores a separate array of
            // the received bytes.
            socket.OnReceiveDataIqp += (s, e) => received.Add((1, e.ReceivedData.ToArray()));
            socket.OnReceiveDataMI += (s, e) => received.Add((2, e.ReceivedData.ToArray()));
            socket.OnReceiveDataRT += (s, e) => received.Add((3, e.ReceivedData.ToArray()));
            socket.OnReceiveDataRtbo += (s, e) => received.Add((4, e.ReceivedData.ToArray()));
            socket.Connect();
            serverClient = listener.AcceptTcpClient();
            server = serverClient.GetStream();
            // The read timeout makes a missing block fail the test after ten seconds instead of
            // hanging it.
            server.ReadTimeout = 10000;
        }

        public void Dispose()
        {
            socket.Dispose();
            serverClient.Dispose();
            listener.Stop();
        }

        private static byte[] Block(int channel, byte[] payload)
        {
            // For 300 bytes the length is 0x012C, written as 1 then 44. The cast to byte keeps
            // only the low eight bits.
            return new byte[] { (byte)channel, 0, 0, (byte)(payload.Length >> 8), (byte)payload.Length }.Concat(payload).ToArray();
        }

        private void AssertReceived(int channel, byte[] data)
        {
            Assert.True(received.TryTake(out var item, 10000), "no block raised");
            Assert.Equal(channel, item.Channel);
            Assert.Equal(data, item.Data);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void SendData_WritesOneBlockOnItsChannel(int channel)
        {
            // 300 bytes, so the length needs two bytes of the big-endian field.
            byte[] payload = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            // Channel 4 has no send method here and is covered only by the receive tests.
            Action<byte[]> send = channel == 1 ? socket.SendDataIqp : channel == 2 ? socket.SendDataMI : socket.SendDataRT;

            send(payload);

            byte[] block = new byte[5 + payload.Length];
            server.ReadExactly(block, 0, block.Length);
            Assert.Equal(Block(channel, payload), block);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void Receive_BlockSplitAcrossReads_RaisesItsChannelOnce(int channel)
        {
            byte[] block = Block(channel, new byte[] { 10, 20, 30, 40 });

            // Pieces cut inside the header and inside the payload; the pauses keep them in
            // separate reads on the client.
            foreach (int[] piece in new[] { new[] { 0, 3 }, new[] { 3, 3 }, new[] { 6, 1 }, new[] { 7, 2 } })
            {
                server.Write(block, piece[0], piece[1]);
                server.Flush();
                Thread.Sleep(50);
            }

            AssertReceived(channel, new byte[] { 10, 20, 30, 40 });
            // Once the block is taken, the collection must be empty, so the block raised its event
            // only once.
            Assert.Empty(received);
        }

        [Fact]
        public void Receive_TwoBlocksInOneRead_RaisesBothInOrder()
        {
            // A two-byte block on channel 2 followed by a one-byte block on channel 4, written in
            // a single call.
            byte[] both = Block(2, new byte[] { 1, 2 }).Concat(Block(4, new byte[] { 3 })).ToArray();

            server.Write(both, 0, both.Length);

            AssertReceived(2, new byte[] { 1, 2 });
            AssertReceived(4, new byte[] { 3 });
        }

        [Fact]
        public void Send_WhenNotConnectedOrDropped_IsDroppedWithoutThrowing()
        {
            // This socket never connects, so the send has nowhere to go and must simply return.
            new SecureClientSocket("127.0.0.1", 1).SendDataIqp(new byte[] { 1 });

            serverClient.Close();
            // The sends are repeated so that some follow the client noticing the server's close.
            // The test passes as long as none of them throws.
            for (int i = 0; i < 20; i++)
            {
                socket.SendDataMI(new byte[1000]);
            }
        }
    }
}
