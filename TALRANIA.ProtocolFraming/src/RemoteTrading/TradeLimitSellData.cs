/*
 * Request and reply views for the TradeLimitSell frame. Each has two string slots, with the client
 * id in slot 0. Both can be built empty or re-wrapped from received RTData.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    public class RTTradeLimitSellDataRequest : RTData
    {
        public RTTradeLimitSellDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.TradeLimitSell, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)2);
        }
        public RTTradeLimitSellDataRequest() : base((int)2, EnumRemoteTradingFrame.TradeLimitSell)
        { }

        public string ClientId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
        public string StockID
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
    }
    public class RTTradeLimitSellData : RTData
    {
        public RTTradeLimitSellData(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.TradeLimitSell, System.Globalization.CultureInfo.InvariantCulture);
            // The reply asserts the same count of two as the request and stamps the same code, so
            // neither code nor count tells them apart. Slot 1 holds a stock id in the request but
            // a trade limit here.
            AssertFieldCount((int)2);
        }
        public RTTradeLimitSellData() : base((int)2, EnumRemoteTradingFrame.TradeLimitSell)
        { }

        public string ClientId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
        public string TradeLimit
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
    }
}
