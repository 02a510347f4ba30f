/*
 * Typed view of a four-field withdraw request naming the order to withdraw, a status, and the user
 * and terminal asking for it.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request to withdraw an open order; the server answers with an order withdraw auto-update.
    /// </summary>
    public class RTOrderWithdrawData : RTData
    {
        /// <summary>
        /// Retags the source as OrderWithdraw and throws ArgumentException unless it holds exactly
        /// 4 fields.
        /// </summary>
        public RTOrderWithdrawData(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.OrderWithdraw, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)4);
        }
        public RTOrderWithdrawData() : base((int)4, EnumRemoteTradingFrame.OrderWithdraw)
        { }

        public string OrderId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        /// <summary>
        /// Nothing in this class sets or checks the status, so an unset value goes out as an empty
        /// field.
        /// </summary>
        public string Status
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }

        public string UserId
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }

        public string TerminalId
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }
    }
}
