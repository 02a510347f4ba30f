/*
 * Typed view of a stock-balance request with three positional fields: client id, then stock id,
 * then board id.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request for a client's balance of one stock on one board.
    /// </summary>
    public class RTStockBalanceDataRequest : RTData
    {
        /// <summary>
        /// Retags the source as StockBalance, then throws ArgumentException unless it holds exactly
        /// 3 fields.
        /// </summary>
        public RTStockBalanceDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.StockBalance, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)3);
        }
        public RTStockBalanceDataRequest() : base((int)3, EnumRemoteTradingFrame.StockBalance)
        { }

        public string ClientId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        public string StockId
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }

        /// <summary>
        /// Spelled BoardID here but BoardId on the order save request; both are plain positional
        /// strings.
        /// </summary>
        public string BoardID
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }
    }
}
