using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// This class represents the data portion of a client position portfolio request frame
    /// sent by a remote trading client to a remote trading server.
    /// </summary>
    public class RTClientPositionPortfolioDataRequest : RTData
    {
        /// <summary>
        /// Initializes a new instance of the RTClientPositionPortfolioDataRequest class from the data portion of 
        /// an existing frame.
        /// </summary>
        /// <param name="source">The data portion of an existing client position portfolio data request frame.</param>
        public RTClientPositionPortfolioDataRequest(RTData source) : base(source)
        {
            // The request uses the same packet type code as the data frame below, so the field
            // count, 9 here against 76 there, is what tells the two apart when wrapping.
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ClientPositionPortfolio, System.Globalization.CultureInfo.InvariantCulture);
            // Rejects a source that does not have exactly the 9 request fields, so a 76-field data
            // frame cannot be wrapped as a request.
            AssertFieldCount((int)9);
        }

        /// <summary>
        /// Initializes a new instance of the RTClientPositionPortfolioDataRequest class.
        /// </summary>
        public RTClientPositionPortfolioDataRequest() : base((int)9, EnumRemoteTradingFrame.ClientPositionPortfolio) { }

        /// <summary>
        /// Gets or sets the Date field of the data portion
        /// of a client position portfolio request frame.
        /// </summary>
        public string Date
        {
            // Indexes 0 to 8 form the request layout; the server reads them by position.
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        /// <summary>
        /// Gets or sets the UserId field of the data portion
        /// of a client position portfolio request frame.
        /// </summary>
        public string UserId
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }

        /// <summary>
        /// Gets or sets the AsSales field of the data portion 
        /// of a client position portfolio request frame.
        /// </summary>
        public string AsSales
        {
            // AsSales, AsDealer and AsController are plain text fields; this class puts no rule on
            // their values.
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }

        /// <summary>
        /// Gets or sets the AsDealer field of the data portion
        /// of a client position portfolio request frame.
        /// </summary>
        public string AsDealer
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }

        /// <summary>
        /// Gets or sets the AsController field of the data portion
        /// of a client position portfolio request frame.
        /// </summary>
        public string AsController
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }

        /// <summary>
        /// Gets or sets the Margin field of the data portion of 
        /// a client position portfolio request frame.
        /// </summary>
        public string Margin
        {
            get { return Fields[(int)5]; }
            set { Fields[(int)5] = value; }
        }
        /// <summary>
        /// NonMargin follows Margin at index 6, with ClientId and OfficeId after it at 7 and 8.
        /// </summary>
        public string NonMargin
        {
            get { return Fields[(int)6]; }
            set { Fields[(int)6] = value; }
        }
        public string ClientId
        {
            get { return Fields[(int)7]; }
            set { Fields[(int)7] = value; }
        }
        public string OfficeId
        {
            get { return Fields[(int)8]; }
            set { Fields[(int)8] = value; }

        }
    }

    /// <summary>
    /// This class represents the data portion of a client position portfolio data frame.
    /// </summary>
    public class RTClientPositionPortfolioData : RTData
    {
        /// <summary>
        /// Initializes a new instance of the RTClientPositionPortfolioData class from the data
        /// portion of an existing frame.
        /// </summary>
        /// <param name="source">The data portion of an existing client position portfolio data frame.</param>
        public RTClientPositionPortfolioData(RTData source) : base(source)
        {
            // Shares its packet type code with the portfolio request; only the 76-field check
            // below separates the two shapes.
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ClientPositionPortfolio, System.Globalization.CultureInfo.InvariantCulture);
            // All 76 positions, indexes 0 to 75, are used by the properties below, so the count
            // and the highest index must change together.
            AssertFieldCount((int)76);
        }

        /// <summary>
        /// Initializes a new instance of the RTClientPositionPortfolioData class.
        /// </summary>
        public RTClientPositionPortfolioData() : base((int)76, EnumRemoteTradingFrame.ClientPositionPortfolio) { }

        /// <summary>
        /// Gets or sets the Date field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string Date
        {
            // The order of these 76 properties is the wire order; a peer expecting another order
            // reads values in the wrong slots.
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        /// <summary>
        /// Gets or sets the ClientId field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string ClientId
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }

        /// <summary>
        /// Gets or sets the ClientName field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string ClientName
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }

        /// <summary>
        /// Gets or sets the CurrencyId field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string CurrencyId
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }

        /// <summary>
        /// Gets or sets the CreditLimit field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string CreditLimit
        {
            // Every amount, ratio and date in this frame is carried as text, with no parsing or
            // range check here.
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }

        /// <summary>
        /// Gets or sets the AC field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string AC
        {
            get { return Fields[(int)5]; }
            set { Fields[(int)5] = value; }
        }

        /// <summary>
        /// Gets or sets the Buy field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string Buy
        {
            get { return Fields[(int)6]; }
            set { Fields[(int)6] = value; }
        }

        /// <summary>
        /// Gets or sets the Sell field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string Sell
        {
            get { return Fields[(int)7]; }
            set { Fields[(int)7] = value; }
        }

        /// <summary>
        /// Gets or sets the Bid field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string Bid
        {
            get { return Fields[(int)8]; }
            set { Fields[(int)8] = value; }
        }

        /// <summary>
        /// Gets or sets the Offer field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string Offer
        {
            get { return Fields[(int)9]; }
            set { Fields[(int)9] = value; }
        }

        /// <summary>
        /// Gets or sets the MarketValue field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string MarketValue
        {
            get { return Fields[(int)10]; }
            set { Fields[(int)10] = value; }
        }

        /// <summary>
        /// Gets or sets the LQValue field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string LQValue
        {
            get { return Fields[(int)11]; }
            set { Fields[(int)11] = value; }
        }

        /// <summary>
        /// Gets or sets the Deposit field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string Deposit
        {
            get { return Fields[(int)12]; }
            set { Fields[(int)12] = value; }
        }

        /// <summary>
        /// Gets or sets the TradeLimit field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string TradeLimit
        {
            get { return Fields[(int)13]; }
            set { Fields[(int)13] = value; }
        }

        /// <summary>
        /// Gets or sets the OfficeId field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string OfficeId
        {
            get { return Fields[(int)14]; }
            set { Fields[(int)14] = value; }
        }

        /// <summary>
        /// Gets or sets the SalesId field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string SalesId
        {
            get { return Fields[(int)15]; }
            set { Fields[(int)15] = value; }
        }

        /// <summary>
        /// Gets or sets the CashMargin field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string CashMargin
        {
            get { return Fields[(int)16]; }
            set { Fields[(int)16] = value; }
        }

        /// <summary>
        /// Gets or sets the StockMargin field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string StockMargin
        {
            get { return Fields[(int)17]; }
            set { Fields[(int)17] = value; }
        }

        /// <summary>
        /// Gets or sets the MarginRatio field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string MarginRatio
        {
            // MarginRatio, TopUpRatio and ForceSellRatio occupy 18 to 20, next to each other.
            get { return Fields[(int)18]; }
            set { Fields[(int)18] = value; }
        }

        /// <summary>
        /// Gets or sets the TopUpRatio field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string TopUpRatio
        {
            get { return Fields[(int)19]; }
            set { Fields[(int)19] = value; }
        }

        /// <summary>
        /// Gets or sets the ForceSellRatio field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string ForceSellRatio
        {
            get { return Fields[(int)20]; }
            set { Fields[(int)20] = value; }
        }

        /// <summary>
        /// Gets or sets the Interest field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string Interest
        {
            get { return Fields[(int)21]; }
            set { Fields[(int)21] = value; }
        }

        /// <summary>
        /// Gets or sets the BuyRT field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string BuyRT
        {
            get { return Fields[(int)22]; }
            set { Fields[(int)22] = value; }
        }

        /// <summary>
        /// Gets or sets the SellRT field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string SellRT
        {
            get { return Fields[(int)23]; }
            set { Fields[(int)23] = value; }
        }

        /// <summary>
        /// Gets or sets the Loan field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string Loan
        {
            get { return Fields[(int)24]; }
            set { Fields[(int)24] = value; }
        }

        /// <summary>
        /// Gets or sets the InterestDue field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string InterestDue
        {
            get { return Fields[(int)25]; }
            set { Fields[(int)25] = value; }
        }

        /// <summary>
        /// Gets or sets the Tplus1 field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string Tplus1
        {
            // Settlement buckets are not in day order: Tplus1 and Tplus2 are at 26 and 27, while
            // Tmin1 to Tmin3, T0 and Tplus3 come later at 46 to 50.
            get { return Fields[(int)26]; }
            set { Fields[(int)26] = value; }
        }

        /// <summary>
        /// Gets or sets the Tplus2 field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string Tplus2
        {
            get { return Fields[(int)27]; }
            set { Fields[(int)27] = value; }
        }

        /// <summary>
        /// Gets or sets the ARplus1 field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string ARplus1
        {
            // Receivable and payable buckets follow the same split, ARplus1 and APplus1 here, with
            // the plus-3 and minus buckets from 51 to 58.
            get { return Fields[(int)28]; }
            set { Fields[(int)28] = value; }
        }

        /// <summary>
        /// Gets or sets the ARplus2 field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string ARplus2
        {
            get { return Fields[(int)29]; }
            set { Fields[(int)29] = value; }
        }

        /// <summary>
        /// Gets or sets the APplus1 field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string APplus1
        {
            get { return Fields[(int)30]; }
            set { Fields[(int)30] = value; }
        }

        /// <summary>
        /// Gets or sets the APplus2 field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string APplus2
        {
            get { return Fields[(int)31]; }
            set { Fields[(int)31] = value; }
        }

        /// <summary>
        /// Gets or sets the DueDate1 field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string DueDate1
        {
            get { return Fields[(int)32]; }
            set { Fields[(int)32] = value; }
        }

        /// <summary>
        /// Gets or sets the DueDate2 field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string DueDate2
        {
            get { return Fields[(int)33]; }
            set { Fields[(int)33] = value; }
        }

        /// <summary>
        /// Gets or sets the WithdrawCash field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string WithdrawCash
        {
            get { return Fields[(int)34]; }
            set { Fields[(int)34] = value; }
        }


        /// <summary>
        /// Gets or sets the ARtoday field of the data portion of a client position portfolio data frame.
        /// </summary>
        public string ARtoday
        {
            get { return Fields[(int)35]; }
            set { Fields[(int)35] = value; }
        }

        /// <summary>
        /// APtoday at 36 pairs with ARtoday at 35.
        /// </summary>
        public string APtoday
        {
            get { return Fields[(int)36]; }
            set { Fields[(int)36] = value; }
        }
        public string Collateral
        {
            get { return Fields[(int)37]; }
            set { Fields[(int)37] = value; }
        }
        /// <summary>
        /// Derivative fields start at 38; indexes 38 to 45 belong to them, and two more sit at 66
        /// and 67.
        /// </summary>
        public string Derivatif_NeedColl
        {
            get { return Fields[(int)38]; }
            set { Fields[(int)38] = value; }
        }
        public string Derivatif_Realized
        {
            get { return Fields[(int)39]; }
            set { Fields[(int)39] = value; }
        }
        public string Derivatif_Unrealized
        {
            get { return Fields[(int)40]; }
            set { Fields[(int)40] = value; }
        }
        public string Derivatif_Position
        {
            get { return Fields[(int)41]; }
            set { Fields[(int)41] = value; }
        }
        public string Derivatif_Open
        {
            get { return Fields[(int)42]; }
            set { Fields[(int)42] = value; }
        }
        public string Derivatif_Ratio
        {
            get { return Fields[(int)43]; }
            set { Fields[(int)43] = value; }
        }
        public string Derivatif_TopUpValue
        {
            get { return Fields[(int)44]; }
            set { Fields[(int)44] = value; }
        }
        public string Derivatif_ForceLQValue
        {
            get { return Fields[(int)45]; }
            set { Fields[(int)45] = value; }
        }
        /// <summary>
        /// From here on the layout continues from index 46; each property's index is one more than
        /// the one before it up to 75.
        /// </summary>
        public string Tmin1
        {
            get { return Fields[(int)46]; }
            set { Fields[(int)46] = value; }
        }
        public string Tmin2
        {
            get { return Fields[(int)47]; }
            set { Fields[(int)47] = value; }
        }
        public string Tmin3
        {
            get { return Fields[(int)48]; }
            set { Fields[(int)48] = value; }
        }
        public string T0
        {
            get { return Fields[(int)49]; }
            set { Fields[(int)49] = value; }
        }
        public string Tplus3
        {
            get { return Fields[(int)50]; }
            set { Fields[(int)50] = value; }
        }
        public string ARPlus3
        {
            get { return Fields[(int)51]; }
            set { Fields[(int)51] = value; }
        }
        public string ARMin1
        {
            get { return Fields[(int)52]; }
            set { Fields[(int)52] = value; }
        }
        public string ARMin2
        {
            get { return Fields[(int)53]; }
            set { Fields[(int)53] = value; }
        }
        public string ARMin3
        {
            get { return Fields[(int)54]; }
            set { Fields[(int)54] = value; }
        }
        public string APPlus3
        {
            get { return Fields[(int)55]; }
            set { Fields[(int)55] = value; }
        }
        public string APMin1
        {
            get { return Fields[(int)56]; }
            set { Fields[(int)56] = value; }
        }
        public string APMin2
        {
            get { return Fields[(int)57]; }
            set { Fields[(int)57] = value; }
        }
        public string APMin3
        {
            get { return Fields[(int)58]; }
            set { Fields[(int)58] = value; }
        }
        /// <summary>
        /// The balance buckets run from T0 at 59 to TMin3 at 65, in the order T0, plus 1 to 3, then
        /// minus 1 to 3.
        /// </summary>
        public string BalanceT0
        {
            get { return Fields[(int)59]; }
            set { Fields[(int)59] = value; }
        }
        public string BalanceTPlus1
        {
            get { return Fields[(int)60]; }
            set { Fields[(int)60] = value; }
        }
        public string BalanceTPlus2
        {
            get { return Fields[(int)61]; }
            set { Fields[(int)61] = value; }
        }
        public string BalanceTPlus3
        {
            get { return Fields[(int)62]; }
            set { Fields[(int)62] = value; }
        }
        public string BalanceTMin1
        {
            get { return Fields[(int)63]; }
            set { Fields[(int)63] = value; }
        }
        public string BalanceTMin2
        {
            get { return Fields[(int)64]; }
            set { Fields[(int)64] = value; }
        }
        public string BalanceTMin3
        {
            get { return Fields[(int)65]; }
            set { Fields[(int)65] = value; }
        }

        /// <summary>
        /// Derivatif_PotentialRatio and Derivatif_PotentialTopUp come after the balance buckets,
        /// not with the other derivative fields.
        /// </summary>
        public string Derivatif_PotentialRatio
        {
            get { return Fields[(int)66]; }
            set { Fields[(int)66] = value; }
        }
        public string Derivatif_PotentialTopUp
        {
            get { return Fields[(int)67]; }
            set { Fields[(int)67] = value; }
        }
        public string NetCollateral
        {
            get { return Fields[(int)68]; }
            set { Fields[(int)68] = value; }
        }
        public string NetPosition
        {
            get { return Fields[(int)69]; }
            set { Fields[(int)69] = value; }
        }
        public string Remaining
        {
            get { return Fields[(int)70]; }
            set { Fields[(int)70] = value; }
        }
        public string PotentialFee
        {
            get { return Fields[(int)71]; }
            set { Fields[(int)71] = value; }
        }
        /// <summary>
        /// The four sub-account figures close the frame at 72 to 75; index 75 is the last one
        /// allowed by the count of 76.
        /// </summary>
        public string BidSubAcc
        {
            get { return Fields[(int)72]; }
            set { Fields[(int)72] = value; }
        }
        public string OfferSubAcc
        {
            get { return Fields[(int)73]; }
            set { Fields[(int)73] = value; }
        }
        public string BuySubAcc
        {
            get { return Fields[(int)74]; }
            set { Fields[(int)74] = value; }
        }
        public string SellSubAcc
        {
            get { return Fields[(int)75]; }
            set { Fields[(int)75] = value; }
        }
    }
}
