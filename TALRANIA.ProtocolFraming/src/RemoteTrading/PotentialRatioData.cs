/*
 * Request and reply views that share the NewCurrentRatio frame code. The request sends a client id
 * with withdraw and liquidity values in three slots. The reply returns the client id and a
 * potential ratio in two. Values stay strings; nothing here parses or checks them.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    public class RTPotentialRatioRequest : RTData
    {
        public RTPotentialRatioRequest(RTData source) : base(source)
        {
            // This request stamps NewCurrentRatio, the same code its reply uses, so only the
            // asserted slot count (3 here, 2 for the reply) separates the two.
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.NewCurrentRatio, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)3);
        }
        public RTPotentialRatioRequest() : base((int)3, EnumRemoteTradingFrame.NewCurrentRatio)
        { }

        public string ClientID
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
        public string Withdraw
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
        public string Liquidity
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }
    }
    public class RTPotentialRatioData : RTData
    {
        public RTPotentialRatioData(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.NewCurrentRatio, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)2);
        }
        public RTPotentialRatioData() : base((int)2, EnumRemoteTradingFrame.NewCurrentRatio)
        { }

        public string ClientID
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
        public string PotentialRatio
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
    }
}
