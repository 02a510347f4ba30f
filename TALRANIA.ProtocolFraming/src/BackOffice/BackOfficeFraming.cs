using TALRANIA.ProtocolFraming.MIFrame;
using TALRANIA.ProtocolFraming.RemoteTrading;

namespace TALRANIA.ProtocolFraming.BackOffice
{
    /// <summary>
    /// Framer of the back-office channel: the remote trading framer, raising each whole frame as
    /// a BackOfficeData.
    /// </summary>
    public class BackOfficeFraming : RemoteTradingFraming
    {
        protected override IFramingData WrapFrame(MIData data)
        {
            return new BackOfficeData(data);
        }
    }
}
