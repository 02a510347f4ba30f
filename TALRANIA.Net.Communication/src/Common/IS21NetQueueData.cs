using TALRANIA.ProtocolFraming.IqpFraming;

namespace TALRANIA.Net.Common
{
    /// <summary>
    /// Where a channel hands data that it does not queue itself. The library's caller implements
    /// it and sets it as the channel's DataQueue.
    /// </summary>
    public interface IS21NetQueueData
    {
        void PushQueueOrder(OrderFrameData orderData);
    }
}
