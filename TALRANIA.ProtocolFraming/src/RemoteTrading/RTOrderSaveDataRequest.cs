/*
 * Typed view of the 38-field order entry frame. Each property maps one fixed position in the
 * inherited field list, so the index order here is the wire order, and changing one index shifts
 * that value in every frame sent or read. A request is filled through its properties, sent, and
 * may be copied into another request with InitData. Fields the caller leaves unset stay as the
 * empty fields the base constructor created.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request to enter a new order; the server answers with an order auto-update.
    /// </summary>
    public class RTOrderSaveDataRequest : RTData
    {
        /// <summary>
        /// Retags the source as OrderSave and throws ArgumentException unless it holds exactly 38
        /// fields, so a frame of 37 or 39 fields is refused rather than read with shifted
        /// positions.
        /// </summary>
        public RTOrderSaveDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.OrderSave, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)38);
        }
        /// <summary>
        /// Creates 38 empty fields and sequence number "0". The example program sets 15 of them
        /// with an object initializer and sends the rest empty.
        /// </summary>
        public RTOrderSaveDataRequest() : base((int)38, EnumRemoteTradingFrame.OrderSave)
        { }

        public string BoardId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        public string Advertisement
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }

        public string BasketOrder
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }

        /// <summary>
        /// The example sends "B" for a buy. The feeds in this program compare against "B" and treat
        /// any other value as a sell, both when sorting an order into bids or offers and when
        /// writing trade frames.
        /// </summary>
        public string BuySell
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }

        public string StockId
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }

        /// <summary>
        /// Sent as text in whatever form the caller gives, such as "9050"; no number formatting or
        /// culture handling happens in this class.
        /// </summary>
        public string OrderPrice
        {
            get { return Fields[(int)5]; }
            set { Fields[(int)5] = value; }
        }

        public string OrderType
        {
            get { return Fields[(int)6]; }
            set { Fields[(int)6] = value; }
        }

        public string OrderLot
        {
            get { return Fields[(int)7]; }
            set { Fields[(int)7] = value; }
        }

        public string LotInShare
        {
            get { return Fields[(int)8]; }
            set { Fields[(int)8] = value; }
        }

        public string ClientId
        {
            get { return Fields[(int)9]; }
            set { Fields[(int)9] = value; }
        }

        public string InvestorType
        {
            get { return Fields[(int)10]; }
            set { Fields[(int)10] = value; }
        }

        public string DoneVolume
        {
            get { return Fields[(int)11]; }
            set { Fields[(int)11] = value; }
        }

        public string OrderStatus
        {
            get { return Fields[(int)12]; }
            set { Fields[(int)12] = value; }
        }

        /// <summary>
        /// The example leaves this empty on entry and reads the market order id back from the
        /// RTOrderChangedData replies it receives afterwards.
        /// </summary>
        public string MarketOrderId
        {
            get { return Fields[(int)13]; }
            set { Fields[(int)13] = value; }
        }

        public string OverLimit
        {
            get { return Fields[(int)14]; }
            set { Fields[(int)14] = value; }
        }

        public string Short
        {
            get { return Fields[(int)15]; }
            set { Fields[(int)15] = value; }
        }

        public string TradeLimit
        {
            get { return Fields[(int)16]; }
            set { Fields[(int)16] = value; }
        }

        public string StockBalance
        {
            get { return Fields[(int)17]; }
            set { Fields[(int)17] = value; }
        }

        /// <summary>
        /// In a trade frame, the feed writes BrokerId and InvestorType into the buyer columns when
        /// BuySell is "B" and into the seller columns otherwise.
        /// </summary>
        public string BrokerId
        {
            get { return Fields[(int)18]; }
            set { Fields[(int)18] = value; }
        }

        public string PrevOrderId
        {
            get { return Fields[(int)19]; }
            set { Fields[(int)19] = value; }
        }

        public string OrderExpire
        {
            get { return Fields[(int)20]; }
            set { Fields[(int)20] = value; }
        }

        public string EntryBy
        {
            get { return Fields[(int)21]; }
            set { Fields[(int)21] = value; }
        }

        public string EntryTerminal
        {
            get { return Fields[(int)22]; }
            set { Fields[(int)22] = value; }
        }

        public string ClientOfficeId
        {
            get { return Fields[(int)23]; }
            set { Fields[(int)23] = value; }
        }

        public string SalesId
        {
            get { return Fields[(int)24]; }
            set { Fields[(int)24] = value; }
        }

        public string DealerId
        {
            get { return Fields[(int)25]; }
            set { Fields[(int)25] = value; }
        }

        public string ControllerId
        {
            get { return Fields[(int)26]; }
            set { Fields[(int)26] = value; }
        }

        public string MarketId
        {
            get { return Fields[(int)27]; }
            set { Fields[(int)27] = value; }
        }

        public string CurrencyId
        {
            get { return Fields[(int)28]; }
            set { Fields[(int)28] = value; }
        }

        public string Liquidity
        {
            get { return Fields[(int)29]; }
            set { Fields[(int)29] = value; }
        }

        public string CurrentRatio
        {
            get { return Fields[(int)30]; }
            set { Fields[(int)30] = value; }
        }

        public string ComplianceID
        {
            get { return Fields[(int)31]; }
            set { Fields[(int)31] = value; }
        }

        public string BasketSendTime
        {
            get { return Fields[(int)32]; }
            set { Fields[(int)32] = value; }
        }

        public string ClientOrderId
        {
            get { return Fields[(int)33]; }
            set { Fields[(int)33] = value; }
        }

        public string TWAP
        {
            get { return Fields[(int)34]; }
            set { Fields[(int)34] = value; }
        }

        public string ExpireTime
        {
            get { return Fields[(int)35]; }
            set { Fields[(int)35] = value; }
        }

        public string HandlInst
        {
            get { return Fields[(int)36]; }
            set { Fields[(int)36] = value; }
        }

        public string ExecInst
        {
            get { return Fields[(int)37]; }
            set { Fields[(int)37] = value; }
        }

        /// <summary>
        /// Copies every field of another order save request into this one.
        /// </summary>
        public void InitData(RTOrderSaveDataRequest source)
        {
            // Copies position by position up to the source's DataLength. Both frames hold 38
            // fields when built by this class's constructors, because the copy constructor refuses
            // any other count.
            for (int i = 0; i < source.DataLength; i++)
            {
                // Only the field strings are copied; this frame's sequence number and packet type
                // stay as they were.
                Fields[i] = source.Fields[i];
            }
        }
    }
}
