/*
 * Typed view of a connection-check frame with two fields, user id at position 0 and terminal id at
 * position 1.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Connection check for one user and terminal.
    /// </summary>
    public class RTCheckConnectDataRequest : RTData
    {
        /// <summary>
        /// The source is retagged CheckConnect whatever its type was, then must hold exactly 2
        /// fields or an ArgumentException is thrown.
        /// </summary>
        public RTCheckConnectDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.CheckConnect, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)2);
        }
        public RTCheckConnectDataRequest() : base((int)2, EnumRemoteTradingFrame.CheckConnect)
        { }

        public string UserId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        public string TerminalId
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
    }
}
