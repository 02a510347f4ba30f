/*
 * Typed view of a portfolio-detail request: field 0 is the date and field 1 the client id, so the
 * date goes first on the wire.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request for the portfolio detail of one client on one date (MM/dd/yy).
    /// </summary>
    public class RTClientPortfolioDetailDataRequest : RTData
    {
        /// <summary>
        /// Retags the source as ClientPortfolioDetail and throws ArgumentException unless it has
        /// exactly 2 fields.
        /// </summary>
        public RTClientPortfolioDetailDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ClientPortfolioDetail, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)2);
        }
        public RTClientPortfolioDetailDataRequest() : base((int)2, EnumRemoteTradingFrame.ClientPortfolioDetail)
        { }

        /// <summary>
        /// Plain text; nothing here checks or converts the MM/dd/yy form.
        /// </summary>
        public string Date
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        public string ClientId
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
    }
}
