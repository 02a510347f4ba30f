// PLACEHOLDER until the sockets issue lands: declarations only, so that the library builds.
using System;
using System.Collections.Generic;

namespace TALRANIA.SecureMultiSocket
{
    public class ReceiveEventArgs : EventArgs
    {
        public List<byte> ReceivedData { get; set; } = new List<byte>();
    }

    public class SecureClientSocket : IDisposable
    {
        public SecureClientSocket(string host, int port) { }
        public event EventHandler<ReceiveEventArgs> OnReceiveDataIqp;
        public event EventHandler<ReceiveEventArgs> OnReceiveDataMI;
        public event EventHandler<ReceiveEventArgs> OnReceiveDataRT;
        public event EventHandler<ReceiveEventArgs> OnReceiveDataRtbo;
        public void Connect() { }
        public void Close() { }
        public void Dispose() { }
        public void SendDataIqp(byte[] data) { }
        public void SendDataMI(byte[] data) { }
        public void SendDataRT(byte[] data) { }
    }
}

namespace TALRANIA.Net.Communication
{
    public class RawReceivedDataArgs<T> : EventArgs
    {
        public T Data { get; set; }
    }

    public class SocketErrorData : EventArgs
    {
        public string ErrorMessage { get; set; }
    }

    public class S21WebSocket : IDisposable
    {
        public S21WebSocket(string url) { }
        public event EventHandler<RawReceivedDataArgs<byte[]>> OnBinaryReceived;
        public event EventHandler<RawReceivedDataArgs<string>> OnTextReceived;
        public event EventHandler<SocketErrorData> OnSocketError;
        public event EventHandler OnConnected;
        public event EventHandler OnDisConnected;
        public bool IsConnected() { return false; }
        public void Send(byte[] data) { }
        public void Dispose() { }
    }
}
