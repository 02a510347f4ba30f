/*
 * Names the 28 string fields of a frame with packet type "10" and sequence number "0". Each
 * property reads and writes its slot through the base Fields wrapper, so changes land in the field
 * list that MIFraming writes in index order. The parameterless constructor creates all 28 slots;
 * the copy constructor keeps the source's fields as they are and then replaces its sequence number
 * and packet type.
 */
using System;

namespace TALRANIA.ProtocolFraming.MIFrame
{
    public class MIDataAllRTOrder : MIData
    {

        /// <summary>
        /// The source needs at least 28 fields for every property to work; with fewer, the higher
        /// slots throw ArgumentOutOfRangeException, and any fields beyond 28 are kept but have no
        /// name.
        /// </summary>
        public MIDataAllRTOrder(MIData source) :
            base(source)
        {
            SequenceNumber = "0";
            // Invariant culture formats 10 as the digits "10" whatever the thread culture is.
            PacketType = Convert.ToString(10, System.Globalization.CultureInfo.InvariantCulture);
        }
        public MIDataAllRTOrder() : base(28)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(10, System.Globalization.CultureInfo.InvariantCulture);
        }

        #region Properties

        /// <summary>
        /// Slot 0, which is the first STX-terminated field after the packet type on the wire.
        /// </summary>
        public string MarketOrderId
        {
            get { return Fields[0]; }
            set { Fields[0] = value; }
        }

        public string MarketReference
        {
            get { return Fields[1]; }
            set { Fields[1] = value; }
        }

        public string OrderTime
        {
            get { return Fields[2]; }
            set { Fields[2] = value; }
        }

        public string OrderStatus
        {
            get { return Fields[3]; }
            set { Fields[3] = value; }
        }

        public string InvestorType
        {
            get { return Fields[4]; }
            set { Fields[4] = value; }
        }

        public string BoardId
        {
            get { return Fields[5]; }
            set { Fields[5] = value; }
        }

        public string StockId
        {
            get { return Fields[6]; }
            set { Fields[6] = value; }
        }

        /// <summary>
        /// BuySell is slot 7 here, slot 5 in MIDataAllRTTrade, slot 2 in the request types and slot
        /// 19 in the list types, so values cannot be moved between these types by index.
        /// </summary>
        public string BuySell
        {
            get { return Fields[7]; }
            set { Fields[7] = value; }
        }

        /// <summary>
        /// Slots 8 to 13 hold price, lot, volume, outstanding, done volume and amount as text;
        /// nothing here parses or checks them.
        /// </summary>
        public string OrderPrice
        {
            get { return Fields[8]; }
            set { Fields[8] = value; }
        }

        public string OrderLot
        {
            get { return Fields[9]; }
            set { Fields[9] = value; }
        }

        public string OrderVolume
        {
            get { return Fields[10]; }
            set { Fields[10] = value; }
        }

        public string Outstanding
        {
            get { return Fields[11]; }
            set { Fields[11] = value; }
        }

        public string DoneVolume
        {
            get { return Fields[12]; }
            set { Fields[12] = value; }
        }

        public string OrderAmount
        {
            get { return Fields[13]; }
            set { Fields[13] = value; }
        }

        public string MarketUserId
        {
            get { return Fields[14]; }
            set { Fields[14] = value; }
        }

        /// <summary>
        /// Slot 15, kept apart from MarketReference at slot 1.
        /// </summary>
        public string PrevMarketReference
        {

            get { return Fields[15]; }
            set { Fields[15] = value; }
        }

        public string OrderType
        {
            get { return Fields[16]; }
            set { Fields[16] = value; }
        }

        public string OrderExpire
        {
            get { return Fields[17]; }
            set { Fields[17] = value; }
        }

        /// <summary>
        /// MarketId and BrokerId are slots 18 and 19, late in this layout, while MarketId is slot 0
        /// in the request types.
        /// </summary>
        public string MarketId
        {
            get { return Fields[18]; }
            set { Fields[18] = value; }
        }

        public string BrokerId
        {
            get { return Fields[19]; }
            set { Fields[19] = value; }
        }

        public string SplitVolume
        {
            get { return Fields[20]; }
            set { Fields[20] = value; }
        }

        public string RecordCount
        {
            get { return Fields[21]; }
            set { Fields[21] = value; }
        }

        public string ComplianceID
        {

            get { return Fields[22]; }
            set { Fields[22] = value; }
        }

        public string ClientId
        {
            get { return Fields[23]; }
            set { Fields[23] = value; }
        }

        public string ClientName
        {
            get { return Fields[24]; }
            set { Fields[24] = value; }
        }

        public string ClientAlt
        {
            get { return Fields[25]; }
            set { Fields[25] = value; }
        }

        public string SPID
        {
            get { return Fields[26]; }
            set { Fields[26] = value; }
        }

        /// <summary>
        /// Slot 27 is the last one the parameterless constructor creates.
        /// </summary>
        public string SalesName
        {
            get { return Fields[27]; }
            set { Fields[27] = value; }
        }
        #endregion

    }
}
