using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace TALRANIA.SecureMultiSocket
{
    /// <summary>
    /// One TCP connection carrying four channels (IQP, MI, RT, RTBO). Every block on the wire is
    /// one channel byte, a 4-byte big-endian payload length, then the payload. Sends are dropped
    /// while the connection is down; a reader thread raises one event per received block.
    /// </summary>
    public class SecureClientSocket : IDisposable
    {
        private const byte ChannelIqp = 1;
        private const byte ChannelMI = 2;
        private const byte ChannelRT = 3;
        private const byte ChannelRtbo = 4;
        private const int HeaderLength = 5;

        private readonly string host;
        private readonly int port;
        private readonly object sendLock = new object();
        private volatile TcpClient client;

        public event EventHandler<ReceiveEventArgs> OnReceiveDataIqp;
        public event EventHandler<ReceiveEventArgs> OnReceiveDataMI;
        public event EventHandler<ReceiveEventArgs> OnReceiveDataRT;
        public event EventHandler<ReceiveEventArgs> OnReceiveDataRtbo;

        public SecureClientSocket(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        /// <summary>
        /// Blocks until connected (throws if the host cannot be reached), then starts the reader
        /// thread. A previous connection is closed first.
        /// </summary>
        public void Connect()
        {
            Close();
            TcpClient tcp = new TcpClient();
            tcp.Connect(host, port);
            client = tcp;
            Thread reader = new Thread(() => ReadBlocks(tcp.GetStream()));
            reader.IsBackground = true;
            reader.Start();
        }

        public void Close()
        {
            TcpClient old = client;
            client = null;
            if (old != null)
            {
                old.Close();
            }
        }

        public void Dispose()
        {
            Close();
        }

        public void SendDataIqp(byte[] data)
        {
            SendBlock(ChannelIqp, data);
        }

        public void SendDataMI(byte[] data)
        {
            SendBlock(ChannelMI, data);
        }

        public void SendDataRT(byte[] data)
        {
            SendBlock(ChannelRT, data);
        }

        /// <summary>
        /// Writes the whole block under the lock, so blocks sent from different threads never
        /// interleave. A failed write means the connection is gone; the block is dropped.
        /// </summary>
        private void SendBlock(byte channel, byte[] data)
        {
            byte[] block = new byte[HeaderLength + data.Length];
            block[0] = channel;
            BinaryPrimitives.WriteInt32BigEndian(block.AsSpan(1), data.Length);
            data.CopyTo(block, HeaderLength);
            lock (sendLock)
            {
                TcpClient tcp = client;
                if (tcp == null || !tcp.Connected)
                {
                    return;
                }
                try
                {
                    tcp.GetStream().Write(block, 0, block.Length);
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                }
            }
        }

        /// <summary>
        /// Reads header and payload exactly, so a block split across reads is joined and two
        /// blocks in one read are parted. Ends quietly when the connection drops or is closed,
        /// whatever the stream throws then.
        /// </summary>
        private void ReadBlocks(Stream stream)
        {
            BufferedStream input = new BufferedStream(stream);
            byte[] header = new byte[HeaderLength];
            try
            {
                while (true)
                {
                    input.ReadExactly(header, 0, HeaderLength);
                    int length = BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(1));
                    if (length < 0)
                    {
                        break;
                    }
                    byte[] payload = new byte[length];
                    input.ReadExactly(payload, 0, length);
                    RaiseBlock(header[0], new ReceiveEventArgs { ReceivedData = new List<byte>(payload) });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A block on an unknown channel is skipped. A handler's exception is written out and does
        /// not stop the reader.
        /// </summary>
        private void RaiseBlock(byte channel, ReceiveEventArgs args)
        {
            EventHandler<ReceiveEventArgs> handler = null;
            switch (channel)
            {
                case ChannelIqp: handler = OnReceiveDataIqp; break;
                case ChannelMI: handler = OnReceiveDataMI; break;
                case ChannelRT: handler = OnReceiveDataRT; break;
                case ChannelRtbo: handler = OnReceiveDataRtbo; break;
            }
            try
            {
                handler?.Invoke(this, args);
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: channel " + channel + " handler: " + ex.Message);
            }
        }
    }
}
