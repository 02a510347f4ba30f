using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// This class represents the data portion of a client stock data frame.
    /// </summary>
    public class RTClientStockData : RTData
    {
        /// <summary>
        /// Initializes a new instance of the RTClientStockData class from the data
        /// portion of an existing frame.
        /// </summary>
        /// <param name="source">The data portion of an existing client stock data frame.</param>
        public RTClientStockData(RTData source) : base(source)
        {
            // The packet type is rewritten so a frame built from generic data is tagged as client
            // stock data.
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ClientStock, System.Globalization.CultureInfo.InvariantCulture);
            // The 29 here must equal the count passed by the parameterless constructor and exceed
            // the highest index used, 28.
            AssertFieldCount((int)29);
        }

        /// <summary>
        /// Initializes a new instance of the RTClientStockData class.
        /// </summary>
        public RTClientStockData() : base((int)29, EnumRemoteTradingFrame.ClientStock)
        {
        }

        /// <summary>
        /// Gets or sets the ClientId field of the data portion of a client stock data frame.
        /// </summary>
        public string ClientId
        {
            // Indexes 0 to 28 fix the order of fields on the wire; renaming a property is
            // harmless, but changing its index is not.
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        /// <summary>
        /// Gets or sets the StockId field of the data portion of a client stock data frame.
        /// </summary>
        public string StockId
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }

        /// <summary>
        /// Gets or sets the CurrencyId field of the data portion of a client stock data frame.
        /// </summary>
        public string CurrencyId
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }

        /// <summary>
        /// Gets or sets the CurrencyRate field of the data portion of a client stock data frame.
        /// </summary>
        public string CurrencyRate
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }

        /// <summary>
        /// Gets or sets the AvgPrice field of the data portion of a client stock data frame.
        /// </summary>
        public string AvgPrice
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }

        /// <summary>
        /// Gets or sets the Bebas field of the data portion of client stock data frame.
        /// </summary>
        public string Bebas
        {
            get { return Fields[(int)5]; }
            set { Fields[(int)5] = value; }
        }
        /// <summary>
        /// Jaminan sits at index 6, between Bebas and Buy.
        /// </summary>
        public string Jaminan
        {
            get { return Fields[(int)6]; }
            set { Fields[(int)6] = value; }
        }
        /// <summary>
        /// Gets or sets the Buy field of the data portion of a client stock data frame.
        /// </summary>
        public string Buy
        {
            get { return Fields[(int)7]; }
            set { Fields[(int)7] = value; }
        }

        /// <summary>
        /// Gets or sets the Sell field of the data portion of client stock data frame.
        /// </summary>
        public string Sell
        {
            get { return Fields[(int)8]; }
            set { Fields[(int)8] = value; }
        }
        public string Bid
        {
            get { return Fields[(int)9]; }
            set { Fields[(int)9] = value; }
        }
        public string Offer
        {
            get { return Fields[(int)10]; }
            set { Fields[(int)10] = value; }
        }
        /// <summary>
        /// Balance at 11 and Balance2 at 24 are separate fields with distinct positions.
        /// </summary>
        public string Balance
        {
            get { return Fields[(int)11]; }
            set { Fields[(int)11] = value; }
        }
        public string Profit
        {
            get { return Fields[(int)12]; }
            set { Fields[(int)12] = value; }
        }
        public string MarketPrice
        {
            get { return Fields[(int)13]; }
            set { Fields[(int)13] = value; }
        }
        public string ClosePrice
        {
            get { return Fields[(int)14]; }
            set { Fields[(int)14] = value; }
        }
        public string Liquidity
        {
            get { return Fields[(int)15]; }
            set { Fields[(int)15] = value; }
        }
        public string Haircut
        {
            get { return Fields[(int)16]; }
            set { Fields[(int)16] = value; }
        }
        public string Box
        {
            get { return Fields[(int)17]; }
            set { Fields[(int)17] = value; }
        }
        public string Lpp
        {
            get { return Fields[(int)18]; }
            set { Fields[(int)18] = value; }
        }
        public string Bae
        {
            get { return Fields[(int)19]; }
            set { Fields[(int)19] = value; }
        }
        public string Borrow
        {
            get { return Fields[(int)20]; }
            set { Fields[(int)20] = value; }
        }
        public string Lend
        {
            get { return Fields[(int)21]; }
            set { Fields[(int)21] = value; }
        }
        public string Deliver
        {
            get { return Fields[(int)22]; }
            set { Fields[(int)22] = value; }
        }
        public string Receive
        {
            get { return Fields[(int)23]; }
            set { Fields[(int)23] = value; }
        }
        public string Balance2
        {
            get { return Fields[(int)24]; }
            set { Fields[(int)24] = value; }
        }
        public string OnHand
        {
            get { return Fields[(int)25]; }
            set { Fields[(int)25] = value; }
        }
        public string FullSubscribed
        {
            get { return Fields[(int)26]; }
            set { Fields[(int)26] = value; }
        }
        /// <summary>
        /// RecordCount is passed through as text and is not compared with the number of frames by
        /// this class.
        /// </summary>
        public string RecordCount
        {
            get { return Fields[(int)27]; }
            set { Fields[(int)27] = value; }
        }
        /// <summary>
        /// StockName is the last field, at index 28; a field added after it needs the count raised
        /// to 30 in both constructors.
        /// </summary>
        public string StockName
        {
            get { return Fields[(int)28]; }
            set { Fields[(int)28] = value; }
        }
    }
}
