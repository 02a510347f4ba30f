using TALRANIA.SecureMultiSocket;

namespace TALRANIA.Net.Common
{
    /// <summary>
    /// What every channel on the secure socket offers: it is initialized on a socket and hands
    /// what it receives to a data queue.
    /// </summary>
    public interface IS21NetCommunication
    {
        void Initialize(SecureClientSocket clientSocket);
        IS21NetQueueData DataQueue { get; set; }
        SecureClientSocket ClientSocket { get; }
        void Dispose();
    }
}
