/*
 * Typed view of an IPO confirmation frame: field 0 holds the order id and field 1 the user id.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request to confirm an IPO order by its id.
    /// </summary>
    public class RTConfirmIPORequest : RTData
    {
        /// <summary>
        /// Retags the source as ConfirmIPO, then requires exactly 2 fields or throws
        /// ArgumentException.
        /// </summary>
        public RTConfirmIPORequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ConfirmIPO, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)2);
        }
        /// <summary>
        /// Two empty fields, sequence number "0", tagged ConfirmIPO.
        /// </summary>
        public RTConfirmIPORequest() : base((int)2, EnumRemoteTradingFrame.ConfirmIPO)
        { }

        public string OrderID
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        public string UserID
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
    }
}
