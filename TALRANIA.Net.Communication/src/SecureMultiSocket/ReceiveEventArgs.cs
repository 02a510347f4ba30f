using System;
using System.Collections.Generic;

namespace TALRANIA.SecureMultiSocket
{
    /// <summary>
    /// The payload of one block received on a SecureClientSocket channel.
    /// </summary>
    public class ReceiveEventArgs : EventArgs
    {
        public List<byte> ReceivedData { get; set; }
    }
}
