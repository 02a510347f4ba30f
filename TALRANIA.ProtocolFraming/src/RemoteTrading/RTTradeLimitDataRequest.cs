/*
 * Typed view of a four-field trade-limit request. Liquidity sits between the stock and the board,
 * so the wire order is client, stock, liquidity, board.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request for a client's trade limit on one stock and board.
    /// </summary>
    public class RTTradeLimitDataRequest : RTData
    {
        /// <summary>
        /// Retags the source as TradeLimit and throws ArgumentException unless it holds exactly 4
        /// fields.
        /// </summary>
        public RTTradeLimitDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.TradeLimit, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)4);
        }
        public RTTradeLimitDataRequest() : base((int)4, EnumRemoteTradingFrame.TradeLimit)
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

        /// <summary>
        /// Sent as text; the order save request has a field of the same name, but at position 29.
        /// </summary>
        public string Liquidity
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }

        public string BoardID
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }
    }
}
