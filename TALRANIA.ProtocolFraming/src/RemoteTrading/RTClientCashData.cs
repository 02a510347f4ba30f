using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// This class represents the data portion of a client cash data frame.
    /// </summary>
    public class RTClientCashData : RTData
    {
        /// <summary>
        /// Initializes a new instance of the RTClientCashData class from the data
        /// portion of an existing frame.
        /// </summary>
        /// <param name="source">The data portion of an existing client cash data frame.</param>
        public RTClientCashData(RTData source) : base(source)
        {
            // Setting the packet type from an existing frame's data gives it the same code this
            // frame type uses, so it is recognised as client cash data whatever the source
            // carried.
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ClientCash, System.Globalization.CultureInfo.InvariantCulture);
            // Stops the wrapper if the source does not carry exactly the 17 fields the properties
            // below index, so no getter or setter reads past the field list.
            AssertFieldCount((int)17);
        }

        /// <summary>
        /// Initializes a new instance of the RTClientCashData class.
        /// </summary>
        public RTClientCashData() : base((int)17, EnumRemoteTradingFrame.ClientCash)
        {
        }

        /// <summary>
        /// Gets or sets the ClientId field of the data portion of a client cash data frame.
        /// </summary>
        public string ClientId
        {
            // Each property maps to one fixed position in Fields, so the order of indexes 0 to 16
            // is the wire layout and must match the peer.
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        /// <summary>
        /// Gets or sets the CurrencyId field of the data portion of a client cash data frame.
        /// </summary>
        public string CurrencyId
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }

        /// <summary>
        /// Gets or sets the CurencyRate field of the data portion of a client cash data frame.
        /// </summary>
        public string CurencyRate
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }

        /// <summary>
        /// Gets or sets the Deposit field of the data portion of a client cash data frame.
        /// </summary>
        public string Deposit
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }

        /// <summary>
        /// Gets or sets the AC field of the data portion of a client cash data frame.
        /// </summary>
        public string AC
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }

        /// <summary>
        /// Gets or sets the AR field of the data portion of client cash data frame.
        /// </summary>
        public string AR
        {
            get { return Fields[(int)5]; }
            set { Fields[(int)5] = value; }
        }
        /// <summary>
        /// AP sits at index 6, between AR and Buy, so inserting a field here shifts every later
        /// index.
        /// </summary>
        public string AP
        {
            get { return Fields[(int)6]; }
            set { Fields[(int)6] = value; }
        }
        /// <summary>
        /// Gets or sets the Buy field of the data portion of a client cash data frame.
        /// </summary>
        public string Buy
        {
            get { return Fields[(int)7]; }
            set { Fields[(int)7] = value; }
        }

        /// <summary>
        /// Gets or sets the Sell field of the data portion of client cash data frame.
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
        public string TradeLimit
        {
            get { return Fields[(int)11]; }
            set { Fields[(int)11] = value; }
        }
        public string FullSubscribed
        {
            get { return Fields[(int)12]; }
            set { Fields[(int)12] = value; }
        }
        /// <summary>
        /// RecordCount is carried as text, like every field here, and is not checked against
        /// anything by this class.
        /// </summary>
        public string RecordCount
        {
            get { return Fields[(int)13]; }
            set { Fields[(int)13] = value; }
        }
        public string Interest
        {
            get { return Fields[(int)14]; }
            set { Fields[(int)14] = value; }
        }
        /// <summary>
        /// BeginBuy and BeginSell take the last two positions, 15 and 16, which the count of 17 in
        /// both constructors must cover.
        /// </summary>
        public string BeginBuy
        {
            get { return Fields[(int)15]; }
            set { Fields[(int)15] = value; }
        }
        public string BeginSell
        {
            get { return Fields[(int)16]; }
            set { Fields[(int)16] = value; }
        }
    }
}
