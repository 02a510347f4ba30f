/*
 * Holds one live trade as fourteen text fields under the frame code "TRD". Every property maps to
 * one fixed slot of the base Fields list and stores text unparsed, so numeric fields such as Price
 * and Volume stay strings.
 */
using System.Collections.Generic;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// One live trade, with the fields of an IQP_TradeEntity as text.
    /// </summary>
    public class TradeFrameData : IqpFrameData
    {
        /// <summary>
        /// There are fourteen slots, with Status at 0 through AveragePrice at 13; the optional
        /// fields list is passed on to the base unchanged.
        /// </summary>
        public TradeFrameData(IList<string> fields = null) : base("TRD", 14, fields)
        { }

        public string Status { get { return Fields[(int)0]; } set { Fields[(int)0] = value; } }
        public string Code { get { return Fields[(int)1]; } set { Fields[(int)1] = value; } }
        public string Date { get { return Fields[(int)2]; } set { Fields[(int)2] = value; } }
        public string Time { get { return Fields[(int)3]; } set { Fields[(int)3] = value; } }
        public string TradeNumber { get { return Fields[(int)4]; } set { Fields[(int)4] = value; } }
        public string TradeCommand { get { return Fields[(int)5]; } set { Fields[(int)5] = value; } }
        public string Price { get { return Fields[(int)6]; } set { Fields[(int)6] = value; } }
        public string Volume { get { return Fields[(int)7]; } set { Fields[(int)7] = value; } }
        /// <summary>
        /// Buyer and BuyerType at 8 and 9 are followed by Seller and SellerType at 10 and 11; each
        /// setter writes only its own slot.
        /// </summary>
        public string Buyer { get { return Fields[(int)8]; } set { Fields[(int)8] = value; } }
        public string BuyerType { get { return Fields[(int)9]; } set { Fields[(int)9] = value; } }
        public string Seller { get { return Fields[(int)10]; } set { Fields[(int)10] = value; } }
        public string SellerType { get { return Fields[(int)11]; } set { Fields[(int)11] = value; } }
        public string Change { get { return Fields[(int)12]; } set { Fields[(int)12] = value; } }
        public string AveragePrice { get { return Fields[(int)13]; } set { Fields[(int)13] = value; } }
    }
}
