/*
 * Names the 36 string fields of a frame with packet type "5" and sequence number "0". Slots 0 to
 * 32 have the same names and order as in MIDataOrderList, and AltCode, TradeId and TrChannel
 * follow at 33, 34 and 35. Properties read and write their slots through the base Fields wrapper.
 * The parameterless constructor creates 36 empty slots; the copy constructor keeps the source's
 * fields and only resets the sequence number and packet type.
 */
using System;

namespace TALRANIA.ProtocolFraming.MIFrame
{
    public class MIDataTradeList : MIData
    {

        /// <summary>
        /// The source needs at least 36 fields; a 33-field order list copied here fails on AltCode,
        /// TradeId and TrChannel with ArgumentOutOfRangeException.
        /// </summary>
        public MIDataTradeList(MIData source) :
            base(source)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(5, System.Globalization.CultureInfo.InvariantCulture);
        }
        public MIDataTradeList() : base(36)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(5, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Slot 0 is the first STX-terminated field after the packet type.
        /// </summary>
        public string UserId
        {
            get { return Fields[0]; }
            set { Fields[0] = value; }
        }
        public string ClientId
        {
            get { return Fields[1]; }
            set { Fields[1] = value; }
        }
        /// <summary>
        /// OrderId at slot 2 and MarketOrderId at slot 5 are separate fields.
        /// </summary>
        public string OrderId
        {
            get { return Fields[2]; }
            set { Fields[2] = value; }
        }
        public string StockId
        {
            get { return Fields[3]; }
            set { Fields[3] = value; }
        }
        /// <summary>
        /// MarketTradeId is slot 4, apart from TradeId at slot 34.
        /// </summary>
        public string MarketTradeId
        {
            get { return Fields[4]; }
            set { Fields[4] = value; }
        }
        public string MarketOrderId
        {
            get { return Fields[5]; }
            set { Fields[5] = value; }
        }
        public string MarketReference
        {
            get { return Fields[6]; }
            set { Fields[6] = value; }
        }
        public string PrevMarketReference
        {
            get { return Fields[7]; }
            set { Fields[7] = value; }
        }
        public string MarketUserId
        {
            get { return Fields[8]; }
            set { Fields[8] = value; }
        }
        public string BrokerId
        {
            get { return Fields[9]; }
            set { Fields[9] = value; }
        }
        /// <summary>
        /// Date and time arrive as separate strings in slots 10 and 11, with no parsing here.
        /// </summary>
        public string MarketDate
        {
            get { return Fields[10]; }
            set { Fields[10] = value; }
        }
        public string MarketTime
        {
            get { return Fields[11]; }
            set { Fields[11] = value; }
        }
        public string MarketStatus
        {
            get { return Fields[12]; }
            set { Fields[12] = value; }
        }
        public string EntryBy
        {
            get { return Fields[13]; }
            set { Fields[13] = value; }
        }
        public string InvestorType
        {
            get { return Fields[14]; }
            set { Fields[14] = value; }
        }
        public string BoardId
        {
            get { return Fields[15]; }
            set { Fields[15] = value; }
        }
        /// <summary>
        /// The counterpart broker and user at slots 16 and 17 mirror this side's BrokerId and
        /// MarketUserId at 9 and 8.
        /// </summary>
        public string CounterpartBrokerId
        {
            get { return Fields[16]; }
            set { Fields[16] = value; }
        }
        public string CounterpartMarketUserId
        {
            get { return Fields[17]; }
            set { Fields[17] = value; }
        }
        /// <summary>
        /// SecurityId at slot 18 is separate from StockId at slot 3.
        /// </summary>
        public string SecurityId
        {
            get { return Fields[18]; }
            set { Fields[18] = value; }
        }
        public string BuySell
        {
            get { return Fields[19]; }
            set { Fields[19] = value; }
        }
        public string MarketPrice
        {
            get { return Fields[20]; }
            set { Fields[20] = value; }
        }
        /// <summary>
        /// Slots 21 to 24 hold order lot, order volume, done lot and done volume, in that order.
        /// </summary>
        public string MarketOrderLot
        {
            get { return Fields[21]; }
            set { Fields[21] = value; }
        }
        public string MarketOrderVolume
        {
            get { return Fields[22]; }
            set { Fields[22] = value; }
        }
        public string MarketDoneLot
        {
            get { return Fields[23]; }
            set { Fields[23] = value; }
        }
        public string MarketDoneVolume
        {
            get { return Fields[24]; }
            set { Fields[24] = value; }
        }
        public string OrderType
        {
            get { return Fields[25]; }
            set { Fields[25] = value; }
        }
        public string OrderExpire
        {
            get { return Fields[26]; }
            set { Fields[26] = value; }
        }
        /// <summary>
        /// Slots 27 and 28 are the last ones before the compliance and client block at 29 to 32.
        /// </summary>
        public string ExpireDate
        {
            get { return Fields[27]; }
            set { Fields[27] = value; }
        }
        public string ConfirmTime
        {
            get { return Fields[28]; }
            set { Fields[28] = value; }
        }
        public string ComplianceID
        {
            get { return Fields[29]; }
            set { Fields[29] = value; }
        }
        public string ClientName
        {
            get { return Fields[30]; }
            set { Fields[30] = value; }
        }
        public string SalesPersonID
        {
            get { return Fields[31]; }
            set { Fields[31] = value; }
        }
        /// <summary>
        /// Slot 32 is where MIDataOrderList ends; the slots below exist only in this type.
        /// </summary>
        public string SalesName
        {
            get { return Fields[32]; }
            set { Fields[32] = value; }
        }
        /// <summary>
        /// Slot 33, the first of the three fields added on top of the order-list layout.
        /// </summary>
        public string AltCode
        {
            get { return Fields[33]; }
            set { Fields[33] = value; }
        }
        public string TradeId
        {
            get { return Fields[34]; }
            set { Fields[34] = value; }
        }
        /// <summary>
        /// Slot 35 is the last of the 36 slots.
        /// </summary>
        public string TrChannel
        {
            get { return Fields[35]; }
            set { Fields[35] = value; }
        }
    }
}
