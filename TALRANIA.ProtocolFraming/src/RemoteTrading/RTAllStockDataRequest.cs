/*
 * Builds a one-field stock-list request, or converts another RTData into one, under packet type
 * AllStock. The field is read and written as a single string, so the caller joins its parts.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request for the stock list; VersionRevision carries "revision;start;count".
    /// </summary>
    public class RTAllStockDataRequest : RTData
    {
        /// <summary>
        /// Sets PacketType to "54", the invariant decimal text of AllStock, then calls
        /// AssertFieldCount with 1, matching the parameterless constructor.
        /// </summary>
        public RTAllStockDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.AllStock, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)1);
        }
        public RTAllStockDataRequest() : base((int)1, EnumRemoteTradingFrame.AllStock)
        { }

        public string VersionRevision
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
    }
}
