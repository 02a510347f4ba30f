/*
 * Holds one order record of 77 text fields under packet type AllOrder, built either empty through
 * the parameterless constructor or from another RTData. Every property passes through to one fixed
 * slot of the base Fields list, from OrderId at 0 to RowVersion at 76. No property parses,
 * converts or cross-checks values, so related fields such as lots and volumes agree only if
 * callers set each one.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// One full order record, the reply to RTAllOrderDataRequest.
    /// </summary>
    public class RTAllOrderData : RTData
    {
        /// <summary>
        /// Stamps PacketType with "66", the invariant decimal text of AllOrder, whatever the source
        /// carried, then calls AssertFieldCount with 77. Both constructors must keep the same
        /// count.
        /// </summary>
        public RTAllOrderData(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.AllOrder, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)77);
        }
        /// <summary>
        /// 77 is one past the highest slot used, RowVersion at 76. Adding a field means placing it
        /// at slot 77 and raising this number and the one in the other constructor together.
        /// </summary>
        public RTAllOrderData() : base((int)77, EnumRemoteTradingFrame.AllOrder)
        { }

        /// <summary>
        /// OrderId is slot 0 here but slot 12 in RTAllOrderDataRequest, so values must be moved
        /// between these two classes by property name, not by index.
        /// </summary>
        public string OrderId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        /// <summary>
        /// EntryTime at 1 and MatchTime at 2 stay as text; no parsing into a time value happens
        /// here.
        /// </summary>
        public string EntryTime
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }

        public string MatchTime
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }

        public string BoardID
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }

        public string Advertisement
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }

        public string BasketOrder
        {
            get { return Fields[(int)5]; }
            set { Fields[(int)5] = value; }
        }

        /// <summary>
        /// BuySell, StockId and OrderPrice at 6, 7 and 8 are the only fields that share both name
        /// and slot with RTAllOrderDataRequest.
        /// </summary>
        public string BuySell
        {
            get { return Fields[(int)6]; }
            set { Fields[(int)6] = value; }
        }

        public string StockId
        {
            get { return Fields[(int)7]; }
            set { Fields[(int)7] = value; }
        }

        public string OrderPrice
        {
            get { return Fields[(int)8]; }
            set { Fields[(int)8] = value; }
        }

        public string OrderType
        {
            get { return Fields[(int)9]; }
            set { Fields[(int)9] = value; }
        }

        /// <summary>
        /// OrderLot at 10 and OrderVolume at 11 are independent slots; setting one leaves the other
        /// as it was.
        /// </summary>
        public string OrderLot
        {
            get { return Fields[(int)10]; }
            set { Fields[(int)10] = value; }
        }

        public string OrderVolume
        {
            get { return Fields[(int)11]; }
            set { Fields[(int)11] = value; }
        }

        /// <summary>
        /// ClientId at 12 is distinct from ClientID2 at 55 and Clientid1 at 71. Each name reads its
        /// own slot even though the names differ only in suffix and case.
        /// </summary>
        public string ClientId
        {
            get { return Fields[(int)12]; }
            set { Fields[(int)12] = value; }
        }

        public string InvestorType
        {
            get { return Fields[(int)13]; }
            set { Fields[(int)13] = value; }
        }

        /// <summary>
        /// OutstandingLot, DoneLot and DoneVolume at 14 to 16 and OutstandingVolume at 20 are not
        /// adjacent; index order decides each slot, not grouping by meaning.
        /// </summary>
        public string OutstandingLot
        {
            get { return Fields[(int)14]; }
            set { Fields[(int)14] = value; }
        }

        public string DoneLot
        {
            get { return Fields[(int)15]; }
            set { Fields[(int)15] = value; }
        }

        public string DoneVolume
        {
            get { return Fields[(int)16]; }
            set { Fields[(int)16] = value; }
        }

        public string PrevDoneVolume
        {
            get { return Fields[(int)17]; }
            set { Fields[(int)17] = value; }
        }

        /// <summary>
        /// OrderStatus at 18 holds the status as raw text, and nothing here maps it to a fixed set
        /// of values.
        /// </summary>
        public string OrderStatus
        {
            get { return Fields[(int)18]; }
            set { Fields[(int)18] = value; }
        }

        public string MarketOrderId
        {
            get { return Fields[(int)19]; }
            set { Fields[(int)19] = value; }
        }

        public string OutstandingVolume
        {
            get { return Fields[(int)20]; }
            set { Fields[(int)20] = value; }
        }

        /// <summary>
        /// OverLimit at 21 and Short at 22 are text slots with no flag type attached, so whatever
        /// text a caller writes is what the getter returns.
        /// </summary>
        public string OverLimit
        {
            get { return Fields[(int)21]; }
            set { Fields[(int)21] = value; }
        }

        public string Short
        {
            get { return Fields[(int)22]; }
            set { Fields[(int)22] = value; }
        }

        public string Amount
        {
            get { return Fields[(int)23]; }
            set { Fields[(int)23] = value; }
        }

        public string TradeLimit
        {
            get { return Fields[(int)24]; }
            set { Fields[(int)24] = value; }
        }

        public string StockBalance
        {
            get { return Fields[(int)25]; }
            set { Fields[(int)25] = value; }
        }

        public string BrokerId
        {
            get { return Fields[(int)26]; }
            set { Fields[(int)26] = value; }
        }

        /// <summary>
        /// PrevOrderId and NextOrderId at 27 and 28, like PrevMarketOrderId and NextMarketOrderId
        /// at 37 and 38, are plain strings; nothing in this class resolves them to other records.
        /// </summary>
        public string PrevOrderId
        {
            get { return Fields[(int)27]; }
            set { Fields[(int)27] = value; }
        }

        public string NextOrderId
        {
            get { return Fields[(int)28]; }
            set { Fields[(int)28] = value; }
        }

        public string OrderExpire
        {
            get { return Fields[(int)29]; }
            set { Fields[(int)29] = value; }
        }

        /// <summary>
        /// EntryBy through SplitBy occupy the six consecutive slots 30 to 35, each written and read
        /// independently.
        /// </summary>
        public string EntryBy
        {
            get { return Fields[(int)30]; }
            set { Fields[(int)30] = value; }
        }

        public string OpenBy
        {
            get { return Fields[(int)31]; }
            set { Fields[(int)31] = value; }
        }

        public string RejectBy
        {
            get { return Fields[(int)32]; }
            set { Fields[(int)32] = value; }
        }

        public string AmmendBy
        {
            get { return Fields[(int)33]; }
            set { Fields[(int)33] = value; }
        }

        public string WithdrawBy
        {
            get { return Fields[(int)34]; }
            set { Fields[(int)34] = value; }
        }

        public string SplitBy
        {
            get { return Fields[(int)35]; }
            set { Fields[(int)35] = value; }
        }

        public string Liquidity
        {
            get { return Fields[(int)36]; }
            set { Fields[(int)36] = value; }
        }

        public string PrevMarketOrderId
        {
            get { return Fields[(int)37]; }
            set { Fields[(int)37] = value; }
        }

        public string NextMarketOrderId
        {
            get { return Fields[(int)38]; }
            set { Fields[(int)38] = value; }
        }

        public string ClientOfficeId
        {
            get { return Fields[(int)39]; }
            set { Fields[(int)39] = value; }
        }

        /// <summary>
        /// SalesId, DealerId and ControllerId take slots 40, 41 and 42 here, while
        /// RTAllOrderDataRequest holds them at 4, 3 and 2, in the reverse order.
        /// </summary>
        public string SalesId
        {
            get { return Fields[(int)40]; }
            set { Fields[(int)40] = value; }
        }

        public string DealerId
        {
            get { return Fields[(int)41]; }
            set { Fields[(int)41] = value; }
        }

        public string ControllerId
        {
            get { return Fields[(int)42]; }
            set { Fields[(int)42] = value; }
        }

        /// <summary>
        /// LotInShare at 43 is stored as text like the rest; no property here multiplies it into a
        /// lot or volume field.
        /// </summary>
        public string LotInShare
        {
            get { return Fields[(int)43]; }
            set { Fields[(int)43] = value; }
        }

        /// <summary>
        /// MarketId at 44 matches slot 0 of RTAllOrderDataRequest by name only.
        /// </summary>
        public string MarketId
        {
            get { return Fields[(int)44]; }
            set { Fields[(int)44] = value; }
        }

        public string CurrencyId
        {
            get { return Fields[(int)45]; }
            set { Fields[(int)45] = value; }
        }

        public string CurrentRatio
        {
            get { return Fields[(int)46]; }
            set { Fields[(int)46] = value; }
        }

        public string Note
        {
            get { return Fields[(int)47]; }
            set { Fields[(int)47] = value; }
        }

        public string LastUpdate
        {
            get { return Fields[(int)48]; }
            set { Fields[(int)48] = value; }
        }

        /// <summary>
        /// RecordCount at 49 is its own slot inside each record; this class neither sets nor reads
        /// it while building the record.
        /// </summary>
        public string RecordCount
        {
            get { return Fields[(int)49]; }
            set { Fields[(int)49] = value; }
        }

        public string DiffPrice
        {
            get { return Fields[(int)50]; }
            set { Fields[(int)50] = value; }
        }

        public string ComplianceID
        {
            get { return Fields[(int)51]; }
            set { Fields[(int)51] = value; }
        }

        public string ApproveBy
        {
            get { return Fields[(int)52]; }
            set { Fields[(int)52] = value; }
        }

        public string BasketSendTime
        {
            get { return Fields[(int)53]; }
            set { Fields[(int)53] = value; }
        }

        public string ClientOrderID
        {
            get { return Fields[(int)54]; }
            set { Fields[(int)54] = value; }
        }

        public string ClientID2
        {
            get { return Fields[(int)55]; }
            set { Fields[(int)55] = value; }
        }

        public string TWAP
        {
            get { return Fields[(int)56]; }
            set { Fields[(int)56] = value; }
        }

        public string ExpireTime
        {
            get { return Fields[(int)57]; }
            set { Fields[(int)57] = value; }
        }

        public string AltCode
        {
            get { return Fields[(int)58]; }
            set { Fields[(int)58] = value; }
        }

        public string ClientName
        {
            get { return Fields[(int)59]; }
            set { Fields[(int)59] = value; }
        }

        /// <summary>
        /// HendleInst at 60, ExcuteVolume at 62 and Audittrial at 72 are used under these exact
        /// names; RTAllOrderDataRequest exposes its own HendleInst at slot 20.
        /// </summary>
        public string HendleInst
        {
            get { return Fields[(int)60]; }
            set { Fields[(int)60] = value; }
        }

        public string ParentID
        {
            get { return Fields[(int)61]; }
            set { Fields[(int)61] = value; }
        }

        public string ExcuteVolume
        {
            get { return Fields[(int)62]; }
            set { Fields[(int)62] = value; }
        }

        public string OnBehalfCode
        {
            get { return Fields[(int)63]; }
            set { Fields[(int)63] = value; }
        }

        public string DeliveryToCode
        {
            get { return Fields[(int)64]; }
            set { Fields[(int)64] = value; }
        }

        public string ExecInst
        {
            get { return Fields[(int)65]; }
            set { Fields[(int)65] = value; }
        }

        /// <summary>
        /// RequestID at 66 corresponds by name to slot 24 of RTAllOrderDataRequest.
        /// </summary>
        public string RequestID
        {
            get { return Fields[(int)66]; }
            set { Fields[(int)66] = value; }
        }

        public string AvgPx
        {
            get { return Fields[(int)67]; }
            set { Fields[(int)67] = value; }
        }

        public string MktTradeVal
        {
            get { return Fields[(int)68]; }
            set { Fields[(int)68] = value; }
        }

        public string MktTradeVol
        {
            get { return Fields[(int)69]; }
            set { Fields[(int)69] = value; }
        }

        public string LockUserCode
        {
            get { return Fields[(int)70]; }
            set { Fields[(int)70] = value; }
        }

        public string Clientid1
        {
            get { return Fields[(int)71]; }
            set { Fields[(int)71] = value; }
        }

        public string Audittrial
        {
            get { return Fields[(int)72]; }
            set { Fields[(int)72] = value; }
        }

        public string SettleDate
        {
            get { return Fields[(int)73]; }
            set { Fields[(int)73] = value; }
        }

        public string SettleDeliveryType
        {
            get { return Fields[(int)74]; }
            set { Fields[(int)74] = value; }
        }

        public string TRChannel
        {
            get { return Fields[(int)75]; }
            set { Fields[(int)75] = value; }
        }

        /// <summary>
        /// RowVersion at 76 is the last slot; the request's RowVersion lives at slot 15 of
        /// RTAllOrderDataRequest instead.
        /// </summary>
        public string RowVersion
        {
            get { return Fields[(int)76]; }
            set { Fields[(int)76] = value; }
        }
    }
}
