/*
 * Builds a one-field client-list request, or converts another RTData into one, stamped with packet
 * type AllClient.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request for the clients a user may trade for.
    /// </summary>
    public class RTAllClientDataRequest : RTData
    {
        /// <summary>
        /// Sets PacketType to "57", the invariant decimal text of AllClient, then calls
        /// AssertFieldCount with 1, matching the parameterless constructor.
        /// </summary>
        public RTAllClientDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.AllClient, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)1);
        }
        public RTAllClientDataRequest() : base((int)1, EnumRemoteTradingFrame.AllClient)
        { }

        public string UserId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
    }
}
