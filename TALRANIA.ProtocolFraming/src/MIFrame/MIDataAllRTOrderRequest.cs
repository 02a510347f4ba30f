/*
 * Names the 11 fields of a frame that has the same packet type, "10", as MIDataAllRTOrder but a
 * different count and order of fields. The parameterless constructor creates 11 slots; the copy
 * constructor keeps the source's fields and resets the sequence number to "0" and the packet type
 * to "10".
 */
using System;

namespace TALRANIA.ProtocolFraming.MIFrame
{
    public class MIDataAllRTOrderRequest : MIData
    {

        /// <summary>
        /// A source with fewer than 11 fields leaves the higher-index properties throwing
        /// ArgumentOutOfRangeException.
        /// </summary>
        public MIDataAllRTOrderRequest(MIData source) :
            base(source)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(10, System.Globalization.CultureInfo.InvariantCulture);
        }
        public MIDataAllRTOrderRequest() : base(11)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(10, System.Globalization.CultureInfo.InvariantCulture);
        }

        #region Properties
        /// <summary>
        /// Slots 0 to 10 follow the same order as in MIDataAllRTTradeRequest, which adds two more
        /// fields after them.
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


        /// <summary>
        /// Slot 10, the last of the 11 slots this type creates.
        /// </summary>
        public string MarketOrderId
        {
            get { return Fields[10]; }
            set { Fields[10] = value; }
        }

        #endregion

    }
}
