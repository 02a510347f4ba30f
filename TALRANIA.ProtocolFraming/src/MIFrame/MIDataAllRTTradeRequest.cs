/*
 * Names the 13 fields of a frame with packet type "11", the same packet type as MIDataAllRTTrade
 * but with a different layout. Slots 0 to 10 match MIDataAllRTOrderRequest in order, and
 * WithOutCPFirm and TradeId follow at 11 and 12. Both constructors set the sequence number to "0";
 * the parameterless one creates 13 empty slots, and the copy constructor takes the source's fields
 * as they are.
 */
using System;

namespace TALRANIA.ProtocolFraming.MIFrame
{
    public class MIDataAllRTTradeRequest : MIData
    {
        #region Constructor
        /// <summary>
        /// The source needs at least 13 fields, or properties from the first missing slot upward
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public MIDataAllRTTradeRequest(MIData source) :
            base(source)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(11, System.Globalization.CultureInfo.InvariantCulture);
        }
        public MIDataAllRTTradeRequest() : base(13)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(11, System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion //Constructor
        #region Properties
        /// <summary>
        /// Slot 0 is the first field after the packet type.
        /// </summary>
        public string MarketId
        {
            get { return Fields[0]; }
            set { Fields[0] = value; }
        }


        public string BoardId
        {
            get { return Fields[1]; }
            set { Fields[1] = value; }
        }


        public string BuySell
        {
            get { return Fields[2]; }
            set { Fields[2] = value; }
        }


        public string StockId
        {
            get { return Fields[3]; }
            set { Fields[3] = value; }
        }


        public string Price
        {
            get { return Fields[4]; }
            set { Fields[4] = value; }
        }


        public string Custom
        {
            get { return Fields[5]; }
            set { Fields[5] = value; }
        }


        /// <summary>
        /// Slots 5 and 6 are plain strings like all the others; no values are checked here.
        /// </summary>
        public string RTOnly
        {
            get { return Fields[6]; }
            set { Fields[6] = value; }
        }


        public string UserId
        {
            get { return Fields[7]; }
            set { Fields[7] = value; }
        }


        public string ClientId
        {
            get { return Fields[8]; }
            set { Fields[8] = value; }
        }


        public string ConnNo
        {
            get { return Fields[9]; }
            set { Fields[9] = value; }
        }


        public string MarketOrderId
        {
            get { return Fields[10]; }
            set { Fields[10] = value; }
        }


        /// <summary>
        /// Slot 11 is the first of the two fields that MIDataAllRTOrderRequest lacks.
        /// </summary>
        public string WithOutCPFirm
        {
            get { return Fields[11]; }
            set { Fields[11] = value; }
        }


        /// <summary>
        /// Slot 12 is the last of the 13 slots.
        /// </summary>
        public string TradeId
        {
            get { return Fields[12]; }
            set { Fields[12] = value; }
        }
        #endregion
    }
}
