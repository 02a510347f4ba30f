/*
 * Describes the PriceFraksi frame. The request has no slots and carries only its frame code. Each
 * reply row has eight string slots: a price range, its fraksi, record and total record values, and
 * the BatasAtas, BatasBawah and Threshold values. Replies can be built empty or re-wrapped from
 * received RTData.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    public class RTPriceFraksiRequest : RTData
    {
        /// <summary>
        /// The base gets a count of 0, so this request has no properties. Unlike the reply, it has
        /// no constructor that takes a source.
        /// </summary>
        public RTPriceFraksiRequest() : base(0, EnumRemoteTradingFrame.PriceFraksi)
        { }
    }

    public class RTPriceFraksiData : RTData
    {
        public RTPriceFraksiData(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.PriceFraksi, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)8);
        }
        public RTPriceFraksiData() : base((int)8, EnumRemoteTradingFrame.PriceFraksi)
        { }

        public string PriceFrom
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
        public string PriceTo
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
        public string Fraksi
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }
        public string Record
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }
        public string TotalRecord
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }
        public string BatasAtas
        {
            get { return Fields[(int)5]; }
            set { Fields[(int)5] = value; }
        }
        public string BatasBawah
        {
            get { return Fields[(int)6]; }
            set { Fields[(int)6] = value; }
        }
        public string Threshold
        {
            get { return Fields[(int)7]; }
            set { Fields[(int)7] = value; }
        }
    }
}
