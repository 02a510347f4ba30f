/*
 * Tests IqpCommunicationWS against a local web-socket server: connecting, sending requests queued
 * before the connection, rebuilding messages split over frames, reporting a drop and reconnecting,
 * and restarting after Stop. Each test gets a fresh server and client from the constructor, and
 * status collects every OnConnectionStatusChanged value in order, so a test can wait for true and
 * false in turn. Blocking collections with a 10-second limit turn the asynchronous events into
 * assertions that fail instead of hanging.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TALRANIA.Net.Communication;
using TALRANIA.ProtocolFraming.IqpFraming;
using Xunit;

namespace TALRANIA.Tests
{
    public class IqpCommunicationWSTests : IDisposable
    {
        /// <summary>
        /// In milliseconds; used by every wait in these tests.
        /// </summary>
        private const int Timeout = 10000;

        private readonly WebSocketServer server = new WebSocketServer();
        private readonly IqpCommunicationWS comm;
        private readonly BlockingCollection<bool> status = new BlockingCollection<bool>();

        public IqpCommunicationWSTests()
        {
            comm = new IqpCommunicationWS(server.Url);
            // The handler is attached before any Start, so the first status change is not missed.
            comm.OnConnectionStatusChanged += (s, connected) => status.Add(connected);
        }

        public void Dispose()
        {
            comm.Dispose();
            server.Dispose();
        }

        /// <summary>
        /// A web-socket server on a free loopback port that keeps every accepted connection and
        /// every text message received on any of them.
        /// </summary>
        private sealed class WebSocketServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            private readonly BlockingCollection<(WebSocket Ws, HttpListenerContext Context)> connections = new BlockingCollection<(WebSocket, HttpListenerContext)>();
            private readonly BlockingCollection<string> messages = new BlockingCollection<string>();

            public string Url { get; }

            public WebSocketServer()
            {
                // Binding a probe listener to port 0 yields a free port, which is released and
                // then given to HttpListener.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                // The listener takes the http prefix and the client dials ws on the same port;
                // /WssConnect falls under the root prefix.
                Url = $"ws://127.0.0.1:{port}/WssConnect";
                Task.Run(AcceptAsync);
            }

            private async Task AcceptAsync()
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = await listener.GetContextAsync();
                        WebSocket ws = (await context.AcceptWebSocketAsync(null)).WebSocket;
                        // The context is kept with the socket so a test can abort the HTTP
                        // response and drop the connection without a close handshake.
                        connections.Add((ws, context));
                        // Each connection gets its own receive loop, but all loops feed one shared
                        // collection, so NextMessage does not say which connection a message came
                        // on.
                        _ = Task.Run(() => ReceiveAsync(ws));
                    }
                }
                catch (Exception)
                {
                    // The listener was closed.
                }
            }

            private async Task ReceiveAsync(WebSocket ws)
            {
                byte[] buffer = new byte[4096];
                try
                {
                    WebSocketReceiveResult result;
                    while ((result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None)).MessageType != WebSocketMessageType.Close)
                    {
                        // Every receive result is stored as a message of its own, without checking
                        // EndOfMessage, so a request longer than the 4096-byte buffer would show
                        // up as several messages.
                        messages.Add(Encoding.ASCII.GetString(buffer, 0, result.Count));
                    }
                }
                catch (Exception)
                {
                    // The connection was dropped.
                }
            }

            public (WebSocket Ws, HttpListenerContext Context) NextConnection()
            {
                Assert.True(connections.TryTake(out var connection, Timeout), "no connection");
                return connection;
            }

            public string NextMessage()
            {
                Assert.True(messages.TryTake(out string message, Timeout), "no message");
                return message;
            }

            public void Dispose()
            {
                // Closing the listener makes GetContextAsync throw, which ends AcceptAsync.
                listener.Close();
            }
        }

        private bool NextStatus()
        {
            Assert.True(status.TryTake(out bool connected, Timeout), "no status change");
            return connected;
        }

        /// <summary>
        /// Passing false for endOfMessage sends a fragment, which lets a test split one text
        /// message across two frames.
        /// </summary>
        private static void Send(WebSocket ws, string text, WebSocketMessageType type, bool endOfMessage)
        {
            ws.SendAsync(new ArraySegment<byte>(Encoding.ASCII.GetBytes(text)), type, endOfMessage, CancellationToken.None).Wait(Timeout);
        }

        private void AssertSendReaches()
        {
            // Sending after a reconnect or restart shows that the current connection carries
            // requests.
            comm.SentData(Encoding.ASCII.GetBytes("PRC\tAAA"));
            Assert.Equal("PRC\tAAA", server.NextMessage());
        }

        [Fact]
        public void Start_ConnectsSendsQueuedRequestAndQueuesWholeMessages()
        {
            // Sent before Start, so the request is held until the connection opens.
            comm.SentData(Encoding.ASCII.GetBytes("RNK\tTOP"));

            comm.Start();

            Assert.True(NextStatus());
            Assert.True(comm.IsConnected);
            Assert.Equal("RNK\tTOP", server.NextMessage());

            // A text message in two frames, then a binary one.
            WebSocket ws = server.NextConnection().Ws;
            // The two fragments join into "PRC\tAAA\t100", parsed as code AAA with OpenPx 100; the
            // binary frame that follows is parsed as text too.
            Send(ws, "PRC\tAA", WebSocketMessageType.Text, false);
            Send(ws, "A\t100", WebSocketMessageType.Text, true);
            Send(ws, "TRD\t0930\tBBB", WebSocketMessageType.Binary, true);

            Assert.True(comm.QuoteFrameRecvEvent.WaitOne(Timeout));
            Assert.True(comm.QuoteFrameRecv.TryDequeue(out IqpPriceData price));
            Assert.Equal(("AAA", "100"), (price.Code, price.OpenPx));
            Assert.True(comm.TradeFrameRecvEvent.WaitOne(Timeout));
            Assert.True(comm.TradeFrameRecv.TryDequeue(out IqpTradeData trade));
            Assert.Equal("BBB", trade.Code);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task ServerDrop_ReportsDisconnectedThenReconnects(bool closeHandshake)
        {
            comm.Start();
            Assert.True(NextStatus());

            var connection = server.NextConnection();
            // True closes with a close frame; false aborts the HTTP response and drops the
            // connection without one. Either way the client must report false, then true once
            // reconnected.
            if (closeHandshake)
            {
                await connection.Ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "bye", CancellationToken.None);
            }
            else
            {
                connection.Context.Response.Abort();
            }

            Assert.False(NextStatus());
            Assert.True(NextStatus());
            // The reconnect opens a new server-side connection, and the send below travels over
            // it.
            server.NextConnection();
            AssertSendReaches();
        }

        [Fact]
        public void StartAfterStop_ConnectsAndSendsAgain()
        {
            comm.Start();
            server.NextConnection();

            // Start follows Stop at once, and the server must accept a new connection for it.
            comm.Stop();
            comm.Start();

            server.NextConnection();
            AssertSendReaches();
        }

        [Fact]
        public void InterestingOnSessionInfo_SubscribesAndDeinterestingUnsubscribes()
        {
            // Session subscriptions go out over IqpInfoCommWS as "EVT" with an empty code; the
            // unsubscribe is the same request prefixed with "!".
            IqpCommunication iqp = new IqpCommunication { IqpInfoCommWS = comm };
            comm.Start();
            try
            {
                iqp.InterestingOnSessionInfo();
                Assert.Equal("EVT\t", server.NextMessage());
            }
            finally
            {
                // The subscription count is process-wide, so it is released here.
                iqp.DeinterestingOnSessionInfo();
            }
            // This is checked after the finally block, so the unsubscribe runs even if the first
            // assertion fails.
            Assert.Equal("!EVT\t", server.NextMessage());
        }
    }
}
