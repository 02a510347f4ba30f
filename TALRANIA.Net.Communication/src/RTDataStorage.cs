using System.Collections.Concurrent;
using TALRANIA.ProtocolFraming.RemoteTrading;

namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// Store of the remote trading channel's data: it keeps a copy of each order sent.
    /// </summary>
    public class RTDataStorage
    {
        public ConcurrentQueue<RTOrderSaveDataRequest> OrderSaves { get; private set; } = new ConcurrentQueue<RTOrderSaveDataRequest>();

        public void InsertNewOrderSave(RTOrderSaveDataRequest data)
        {
            OrderSaves.Enqueue(data);
        }
    }
}
