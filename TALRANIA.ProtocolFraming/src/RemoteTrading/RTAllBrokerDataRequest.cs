/*
 * Builds a one-field broker-list request, or converts another RTData into one, stamped with packet
 * type AllBroker.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request for the broker list from a version revision on.
    /// </summary>
    public class RTAllBrokerDataRequest : RTData
    {
        /// <summary>
        /// Sets PacketType to "56", the invariant decimal text of AllBroker, then calls
        /// AssertFieldCount with 1, the same count the parameterless constructor passes.
        /// </summary>
        public RTAllBrokerDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.AllBroker, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)1);
        }
        public RTAllBrokerDataRequest() : base((int)1, EnumRemoteTradingFrame.AllBroker)
        { }

        public string VersionRevision
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
    }
}
