using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request that starts the broker interface; it has no fields.
    /// </summary>
    public class RTInitBrokerInterfaceDataRequest : RTData
    {
        public RTInitBrokerInterfaceDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.InitBrokerInterface, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)0);
        }
        public RTInitBrokerInterfaceDataRequest() : base((int)0, EnumRemoteTradingFrame.InitBrokerInterface)
        { }
    }
}
