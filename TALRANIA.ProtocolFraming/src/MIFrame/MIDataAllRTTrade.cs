/*
 * Names the 29 string fields of a frame with packet type "11" and sequence number "0". Properties
 * read and write fixed slots through the base Fields wrapper, and MIFraming writes those slots in
 * index order. The parameterless constructor creates slots 0 to 28; the copy constructor keeps the
 * source's fields and replaces only the sequence number and packet type, so the source must
 * already carry at least 29 fields.
 */
using System;

namespace TALRANIA.ProtocolFraming.MIFrame
{
    public class MIDataAllRTTrade : MIData
    {
        #region Constructor
        /// <summary>
        /// Any sequence number or packet type the source had is replaced, so a parsed frame is
        /// relabelled as sequence "0", type "11".
        /// </summary>
        public MIDataAllRTTrade(MIData source) :
            base(source)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(11, System.Globalization.CultureInfo.InvariantCulture);
        }
        public MIDataAllRTTrade() : base(29)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(11, System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion //Constructor
        #region Properties

        /// <summary>
        /// Slot 0 is the first field after the packet type.
        /// </summary>
        public string MarketTradeId
        {
            get { return Fields[0]; }
            set { Fields[0] = value; }
        }

        public string TradeTime
        {
            get { return Fields[1]; }
            set { Fields[1] = value; }
        }

        public string OrderTime
        {
            get { return Fields[2]; }
            set { Fields[2] = value; }
        }

        public string BoardId
        {
            get { return Fields[3]; }
            set { Fields[3] = value; }
        }

        /// <summary>
        /// The counterpart broker is slot 4, apart from this side's BrokerId at slot 16.
        /// </summary>
        public string CounterpartBrokerId
        {
            get { return Fields[4]; }
            set { Fields[4] = value; }
        }

        public string BuySell
        {
            get { return Fields[5]; }
            set { Fields[5] = value; }
        }

        public string StockId
        {
            get { return Fields[6]; }
            set { Fields[6] = value; }
        }

        public string InvestorType
        {
            get { return Fields[7]; }
            set { Fields[7] = value; }
        }

        /// <summary>
        /// Slots 8 to 11 hold price, lot, volume and amount as text, with no parsing here.
        /// </summary>
        public string TradePrice
        {
            get { return Fields[8]; }
            set { Fields[8] = value; }
        }

        public string TradeLot
        {
            get { return Fields[9]; }
            set { Fields[9] = value; }
        }

        public string TradeVolume
        {
            get { return Fields[10]; }
            set { Fields[10] = value; }
        }

        public string Amount
        {
            get { return Fields[11]; }
            set { Fields[11] = value; }
        }

        public string MarketReference
        {

            get { return Fields[12]; }
            set { Fields[12] = value; }
        }

        /// <summary>
        /// MarketOrderId at slot 13 and OrderID at slot 20 are separate fields.
        /// </summary>
        public string MarketOrderId
        {
            get { return Fields[13]; }
            set { Fields[13] = value; }
        }

        public string TradeStatus
        {
            get { return Fields[14]; }
            set { Fields[14] = value; }
        }

        public string MarketId
        {
            get { return Fields[15]; }
            set { Fields[15] = value; }
        }

        public string BrokerId
        {
            get { return Fields[16]; }
            set { Fields[16] = value; }
        }

        public string RecordCount
        {
            get { return Fields[17]; }
            set { Fields[17] = value; }
        }

        public string ComplianceID
        {
            get { return Fields[18]; }
            set { Fields[18] = value; }
        }

        /// <summary>
        /// ClientID2 at slot 19 and ClientID at slot 24 are separate slots, so setting one does not
        /// change the other.
        /// </summary>
        public string ClientID2
        {
            get { return Fields[19]; }
            set { Fields[19] = value; }
        }

        public string OrderID
        {
            get { return Fields[20]; }
            set { Fields[20] = value; }
        }

        /// <summary>
        /// Client and sales details take slots 21 to 25: name, sales person, alternate code, id and
        /// sales name.
        /// </summary>
        public string ClientName
        {

            get { return Fields[21]; }
            set { Fields[21] = value; }
        }

        public string SalesPersonID
        {
            get { return Fields[22]; }
            set { Fields[22] = value; }
        }

        public string ClientALT
        {
            get { return Fields[23]; }
            set { Fields[23] = value; }
        }

        public string ClientID
        {
            get { return Fields[24]; }
            set { Fields[24] = value; }
        }

        public string SalesName
        {
            get { return Fields[25]; }
            set { Fields[25] = value; }
        }

        public string EntryBy
        {
            get { return Fields[26]; }
            set { Fields[26] = value; }
        }

        /// <summary>
        /// TradeId at slot 27 is separate from MarketTradeId at slot 0.
        /// </summary>
        public string TradeId
        {
            get { return Fields[27]; }
            set { Fields[27] = value; }
        }

        /// <summary>
        /// Slot 28 is the last of the 29 slots.
        /// </summary>
        public string TrChannel
        {
            get { return Fields[28]; }
            set { Fields[28] = value; }
        }
        #endregion
    }
}
