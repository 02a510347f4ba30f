using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request for the server's date; it has no fields.
    /// </summary>
    public class RTServerDateDataRequest : RTData
    {
        public RTServerDateDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ServerDate, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)0);
        }
        public RTServerDateDataRequest() : base((int)0, EnumRemoteTradingFrame.ServerDate)
        { }
    }
}
