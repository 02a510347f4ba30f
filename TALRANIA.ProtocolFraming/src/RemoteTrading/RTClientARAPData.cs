/*
 * Models the ClientARAP exchange. The request has one slot, a user id. Each reply row has nine
 * slots: a dealer, a client, an ArAp value, three amounts T1 to T3 and their three dates. The
 * request is only built fresh. The reply can also re-wrap received RTData, which restamps the
 * ClientARAP code and asserts nine slots.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    public class RTClientARAPDataRequest : RTData
    {
        public RTClientARAPDataRequest() :
            base((int)1, EnumRemoteTradingFrame.ClientARAP)
        {
        }
        public string UserId
        {
            get { return this.Fields[(int)0]; }
            set { this.Fields[(int)0] = value; }
        }
    }

    public class RTClientARAPData : RTData
    {
        public RTClientARAPData(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ClientARAP, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)9);
        }

        public RTClientARAPData() : base((int)9, EnumRemoteTradingFrame.ClientARAP)
        {

        }
        public string DealerId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
        public string ClientId
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
        public string ArAp
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }
        /// <summary>
        /// Amount slots 3, 4 and 5 line up with date slots 6, 7 and 8, three places later. For
        /// example, T2 in slot 4 pairs with T2_Date in slot 7, so moving one index without the
        /// other breaks the pairing.
        /// </summary>
        public string T1
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }
        public string T2
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }
        public string T3
        {
            get { return Fields[(int)5]; }
            set { Fields[(int)5] = value; }
        }
        public string T1_Date
        {
            get { return Fields[(int)6]; }
            set { Fields[(int)6] = value; }
        }
        public string T2_Date
        {
            get { return Fields[(int)7]; }
            set { Fields[(int)7] = value; }
        }
        public string T3_Date
        {
            get { return Fields[(int)8]; }
            set { Fields[(int)8] = value; }
        }
    }
}
