/*
 * Typed views for the CurrentRatio frame: a one-slot request naming a client, and a three-slot
 * reply with that client's current ratio and bid credit limit. All values stay unparsed strings.
 * Each class either builds an empty frame with its own slot count or re-wraps received RTData,
 * restamping the code and asserting the count.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    public class RTCurrentRatioRequest : RTData
    {
        public RTCurrentRatioRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.CurrentRatio, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)1);
        }
        public RTCurrentRatioRequest() : base((int)1, EnumRemoteTradingFrame.CurrentRatio)
        { }

        public string ClientID
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
    }
    public class RTCurrentRatioData : RTData
    {
        public RTCurrentRatioData(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.CurrentRatio, System.Globalization.CultureInfo.InvariantCulture);
            // A received reply must have three slots: ClientID at index 0, CurrentRatio at 1 and
            // BidCreditLimit at 2.
            AssertFieldCount((int)3);
        }
        public RTCurrentRatioData() : base((int)3, EnumRemoteTradingFrame.CurrentRatio)
        { }

        public string ClientID
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
        public string CurrentRatio
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
        public string BidCreditLimit
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }
    }
}
