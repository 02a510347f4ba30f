using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// A web-socket client that connects in the background as soon as it is made and connects
    /// again about a second after every drop, until it is disposed. Each whole received message
    /// is raised as text or binary; Send writes one text message and drops it while offline.
    /// </summary>
    public class S21WebSocket : IDisposable
    {
        private const int RetryDelay = 1000;

        private readonly Uri url;
        private readonly CancellationTokenSource stopSource = new CancellationTokenSource();
        private readonly object sendLock = new object();
        private readonly Task runTask;
        private volatile ClientWebSocket socket;

        public event EventHandler<RawReceivedDataArgs<byte[]>> OnBinaryReceived;
        public event EventHandler<RawReceivedDataArgs<string>> OnTextReceived;
        public event EventHandler<SocketErrorData> OnSocketError;
        public event EventHandler OnConnected;
        public event EventHandler OnDisConnected;

        public S21WebSocket(string url)
        {
            this.url = new Uri(url);
            runTask = Task.Run(RunAsync);
        }

        public bool IsConnected()
        {
            ClientWebSocket current = socket;
            return current != null && current.State == WebSocketState.Open;
        }

        /// <summary>
        /// Sends one text message. The lock keeps to one send at a time, as ClientWebSocket asks.
        /// </summary>
        public void Send(byte[] data)
        {
            lock (sendLock)
            {
                ClientWebSocket current = socket;
                if (current == null || current.State != WebSocketState.Open)
                {
                    return;
                }
                try
                {
                    current.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Text, true, stopSource.Token).GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    RaiseError(ex);
                }
            }
        }

        /// <summary>
        /// Stops the background work, which aborts the connection, and waits briefly for it to end.
        /// </summary>
        public void Dispose()
        {
            stopSource.Cancel();
            runTask.Wait(3000);
        }

        /// <summary>
        /// One pass per connection: connect, receive until it drops, report the drop, then wait
        /// before trying again.
        /// </summary>
        private async Task RunAsync()
        {
            CancellationToken stop = stopSource.Token;
            while (!stop.IsCancellationRequested)
            {
                ClientWebSocket current = new ClientWebSocket();
                try
                {
                    await current.ConnectAsync(url, stop);
                    socket = current;
                    OnConnected?.Invoke(this, EventArgs.Empty);
                    await ReceiveAsync(current, stop);
                }
                catch (Exception ex)
                {
                    if (!stop.IsCancellationRequested)
                    {
                        RaiseError(ex);
                    }
                }
                if (socket == current)
                {
                    socket = null;
                    OnDisConnected?.Invoke(this, EventArgs.Empty);
                }
                current.Dispose();
                try
                {
                    await Task.Delay(RetryDelay, stop);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// Joins frames until EndOfMessage, so each event carries a whole message. Returns when
        /// the server closes the connection.
        /// </summary>
        private async Task ReceiveAsync(ClientWebSocket current, CancellationToken stop)
        {
            byte[] buffer = new byte[8192];
            MemoryStream message = new MemoryStream();
            while (true)
            {
                WebSocketReceiveResult result = await current.ReceiveAsync(new ArraySegment<byte>(buffer), stop);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await current.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, stop);
                    return;
                }
                message.Write(buffer, 0, result.Count);
                if (!result.EndOfMessage)
                {
                    continue;
                }
                byte[] data = message.ToArray();
                message.SetLength(0);
                if (result.MessageType == WebSocketMessageType.Text)
                {
                    OnTextReceived?.Invoke(this, new RawReceivedDataArgs<string> { Data = Encoding.UTF8.GetString(data) });
                }
                else
                {
                    OnBinaryReceived?.Invoke(this, new RawReceivedDataArgs<byte[]> { Data = data });
                }
            }
        }

        private void RaiseError(Exception ex)
        {
            OnSocketError?.Invoke(this, new SocketErrorData { ErrorMessage = ex.Message });
        }
    }
}
