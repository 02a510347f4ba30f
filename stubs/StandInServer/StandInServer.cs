// STAND-IN for the trading servers (market data, MI, remote trading, back office and the IQP web
// socket), for tests and the example only: it speaks the library's own frame layouts on
// 127.0.0.1 and answers from standin-data.json and what it books while running.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace TALRANIA.StandIn
{
    /// <summary>
    /// STAND-IN for the trading servers. One TCP port carries SecureClientSocket's channel blocks
    /// (1 channel byte, 4-byte big-endian length, payload); one HTTP port serves the IQP web socket
    /// at /WssConnect. Port 0 picks a free port; TcpPort and HttpPort tell which.
    /// </summary>
    public class StandInServer : IDisposable
    {
        public const byte ChannelIqp = 1;
        public const byte ChannelMI = 2;
        public const byte ChannelRT = 3;
        public const byte ChannelRtbo = 4;
        public const int DefaultTcpPort = 5500;
        public const int DefaultHttpPort = 5501;

        private readonly CancellationTokenSource _stop = new CancellationTokenSource();
        private TcpListener _tcp;
        private HttpListener _http;

        public MarketState State { get; private set; }
        public IqpFeed Iqp { get; private set; }
        public TradingDesk Desk { get; private set; }
        public WebSocketFeed Feed { get; private set; }
        public int TcpPort { get; private set; }
        public int HttpPort { get; private set; }
        public string WebSocketUrl { get { return "ws://127.0.0.1:" + HttpPort + "/WssConnect"; } }

        public StandInServer(string dataFile = null)
        {
            State = new MarketState(dataFile ?? Path.Combine(AppContext.BaseDirectory, "standin-data.json"));
            Iqp = new IqpFeed(State);
            Desk = new TradingDesk(State);
            Feed = new WebSocketFeed(State);
        }

        public void Start(int tcpPort = 0, int httpPort = 0)
        {
            _tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            _tcp.Start();
            TcpPort = ((IPEndPoint)_tcp.LocalEndpoint).Port;

            HttpPort = httpPort != 0 ? httpPort : FreePort();
            _http = new HttpListener();
            _http.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
            _http.Start();

            Task.Run(AcceptTcp);
            Task.Run(AcceptHttp);
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task AcceptTcp()
        {
            while (!_stop.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await _tcp.AcceptTcpClientAsync(_stop.Token);
                }
                catch (Exception)
                {
                    return;
                }
                ClientConnection connection = new ClientConnection(client);
                _ = Task.Run(() => Serve(connection));
            }
        }

        /// <summary>
        /// Reads the connection's blocks and hands each payload to its channel's handler.
        /// </summary>
        private void Serve(ClientConnection connection)
        {
            Iqp.OnConnected(connection);
            try
            {
                byte channel;
                byte[] payload;
                while (connection.Read(out channel, out payload))
                {
                    try
                    {
                        switch (channel)
                        {
                            case ChannelIqp: Iqp.OnIqp(connection, payload); break;
                            case ChannelMI: Desk.OnMI(connection, payload); break;
                            case ChannelRT: Desk.OnRT(connection, payload); break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("stand-in: channel " + channel + ": " + ex.Message);
                    }
                }
            }
            finally
            {
                Iqp.OnDisconnected(connection);
                connection.Close();
            }
        }

        private async Task AcceptHttp()
        {
            while (!_stop.IsCancellationRequested)
            {
                HttpListenerContext context;
                try
                {
                    context = await _http.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                if (context.Request.Url.AbsolutePath == "/WssConnect" && context.Request.IsWebSocketRequest)
                {
                    _ = Task.Run(async () =>
                    {
                        var webSocket = await context.AcceptWebSocketAsync(null);
                        await Feed.Serve(webSocket.WebSocket, _stop.Token);
                    });
                }
                else
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                }
            }
        }

        public void Dispose()
        {
            _stop.Cancel();
            _tcp?.Stop();
            if (_http != null && _http.IsListening)
            {
                _http.Close();
            }
        }

        /// <summary>
        /// Usage: StandInServer [tcpPort [httpPort [dataFile]]]; runs until Ctrl+C.
        /// </summary>
        public static void Main(string[] args)
        {
            int tcpPort = args.Length > 0 ? int.Parse(args[0]) : DefaultTcpPort;
            int httpPort = args.Length > 1 ? int.Parse(args[1]) : DefaultHttpPort;
            using (StandInServer server = new StandInServer(args.Length > 2 ? args[2] : null))
            {
                server.Start(tcpPort, httpPort);
                Console.WriteLine("Stand-in for the trading servers: tcp 127.0.0.1:" + server.TcpPort + ", web socket " + server.WebSocketUrl);
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
        }
    }

    /// <summary>
    /// One client's TCP connection: reads and writes whole channel blocks.
    /// </summary>
    public class ClientConnection
    {
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly object _sendLock = new object();

        public ClientConnection(TcpClient client)
        {
            _client = client;
            _stream = client.GetStream();
        }

        /// <summary>
        /// Writes one block; a send on a closed connection is dropped.
        /// </summary>
        public void Send(byte channel, byte[] payload)
        {
            byte[] block = new byte[5 + payload.Length];
            block[0] = channel;
            block[1] = (byte)(payload.Length >> 24);
            block[2] = (byte)(payload.Length >> 16);
            block[3] = (byte)(payload.Length >> 8);
            block[4] = (byte)payload.Length;
            Buffer.BlockCopy(payload, 0, block, 5, payload.Length);
            lock (_sendLock)
            {
                try
                {
                    _stream.Write(block, 0, block.Length);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reads the next whole block; false once the connection has ended.
        /// </summary>
        public bool Read(out byte channel, out byte[] payload)
        {
            channel = 0;
            payload = null;
            byte[] header = new byte[5];
            if (!ReadExactly(header))
            {
                return false;
            }
            channel = header[0];
            payload = new byte[(header[1] << 24) | (header[2] << 16) | (header[3] << 8) | header[4]];
            return ReadExactly(payload);
        }

        private bool ReadExactly(byte[] buffer)
        {
            try
            {
                _stream.ReadExactly(buffer, 0, buffer.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Close()
        {
            _client.Close();
        }
    }
}
