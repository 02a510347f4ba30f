/*
 * Typed view of a portfolio-header request whose single field, at position 0, is the client id.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request for the portfolio header of one client.
    /// </summary>
    public class RTClientPortfolioHeaderDataRequest : RTData
    {
        /// <summary>
        /// Retags the source as ClientPortfolioHeader; a source with any count other than 1,
        /// including none, throws ArgumentException.
        /// </summary>
        public RTClientPortfolioHeaderDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ClientPortfolioHeader, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)1);
        }
        public RTClientPortfolioHeaderDataRequest() : base((int)1, EnumRemoteTradingFrame.ClientPortfolioHeader)
        { }

        public string ClientId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
    }
}
