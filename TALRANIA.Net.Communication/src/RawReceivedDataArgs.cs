using System;

namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// One whole message received on an S21WebSocket: text as a string, binary as bytes.
    /// </summary>
    public class RawReceivedDataArgs<T> : EventArgs
    {
        public T Data { get; set; }
    }

    /// <summary>
    /// The text of an error met by an S21WebSocket while connecting, receiving or sending.
    /// </summary>
    public class SocketErrorData : EventArgs
    {
        public string ErrorMessage { get; set; }
    }
}
