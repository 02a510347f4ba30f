/*
 * Carries the TradeLimitDeriv query and answer. The request sends client, stock, side, order price
 * and a previous order id in five slots; the reply returns a trade limit in three. Both stamp the
 * same frame code and differ only by slot count, 5 against 3. Each can be built empty or
 * re-wrapped from received RTData.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    public class RTTradeLimitDerivatifDataRequest : RTData
    {
        public RTTradeLimitDerivatifDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.TradeLimitDeriv, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)5);
        }
        public RTTradeLimitDerivatifDataRequest() : base((int)5, EnumRemoteTradingFrame.TradeLimitDeriv)
        { }
        public string ClientID
        {
            get { return this.Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
        public string StockID
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
        public string Side
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }
        public string OrderPrice
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }
        public string PrevOrderID
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }
    }
    public class RTTradeLimitDerivatifData : RTData
    {
        public RTTradeLimitDerivatifData(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.TradeLimitDeriv, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)3);
        }
        public RTTradeLimitDerivatifData() : base((int)3, EnumRemoteTradingFrame.TradeLimitDeriv)
        {
        }
        public string ClientID
        {
            get { return this.Fields[(int)0]; }
            set { this.Fields[(int)0] = value; }
        }
        /// <summary>
        /// Slot order differs from the request: the reply puts TradeLimit at 1 and StockID at 2,
        /// while the request keeps StockID at 1. Copying slots by index between the two would mix
        /// them up.
        /// </summary>
        public string TradeLimit
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
        public string StockID
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }
    }

}
