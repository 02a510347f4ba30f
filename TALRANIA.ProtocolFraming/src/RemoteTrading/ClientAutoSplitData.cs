/*
 * Gives typed access to the client auto split frame, whose data is a list of positional string
 * slots. The request has one slot, the user id. The reply has five slots, indexes 0 to 4. A reply
 * can be built empty or re-wrapped from RTData that was already received; re-wrapping restamps the
 * frame code and asserts five slots.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    public class RTClientAutoSplitRequest : RTData
    {
        public RTClientAutoSplitRequest() :
            base((int)1, EnumRemoteTradingFrame.ClientAutoSplit)
        {
        }
        public string UserId
        {
            get { return this.Fields[(int)0]; }
            set { this.Fields[(int)0] = value; }
        }
    }

    public class RTClientAutoSplitData : RTData
    {
        public RTClientAutoSplitData(RTData source) : base(source)
        {
            // The auto split code is written as a decimal string with the invariant culture, so
            // the text does not depend on the thread's culture. It replaces whatever code
            // base(source) copied.
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ClientAutoSplit, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)5);
        }

        public RTClientAutoSplitData() : base((int)5, EnumRemoteTradingFrame.ClientAutoSplit)
        {

        }
        public string ClientID
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
        public string GroupID
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
        public string Percent
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }
        public string Priority
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }
        public string Record
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }
    }
}
