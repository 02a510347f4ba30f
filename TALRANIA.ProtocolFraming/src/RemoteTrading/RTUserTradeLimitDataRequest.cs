/*
 * Typed view of a user trade-limit request: field 0 is the user id and field 1 the side.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request for a user's own trade limit on one side.
    /// </summary>
    public class RTUserTradeLimitDataRequest : RTData
    {
        /// <summary>
        /// Retags the source as UserTradeLimit, then throws ArgumentException unless it holds
        /// exactly 2 fields.
        /// </summary>
        public RTUserTradeLimitDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.UserTradeLimit, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)2);
        }
        public RTUserTradeLimitDataRequest() : base((int)2, EnumRemoteTradingFrame.UserTradeLimit)
        { }

        public string UserId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        /// <summary>
        /// No value is checked here; the example marks a buy with "B" in the order save request's
        /// own BuySell.
        /// </summary>
        public string BuySell
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
    }
}
