/*
 * Builds an order-list request of 25 text filter fields, or converts another RTData into one,
 * under packet type AllOrder, the same number RTAllOrderData uses. In the code shown, the two
 * classes differ by field count: 25 here and 77 there. Each property reads or writes one fixed
 * slot of Fields and does no conversion or validation.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request for the order list; the role fields and Custom select which orders are sent, each as an RTAllOrderData frame.
    /// </summary>
    public class RTAllOrderDataRequest : RTData
    {
        /// <summary>
        /// Stamps PacketType as "66", the decimal text of AllOrder, and calls AssertFieldCount with
        /// 25, the count the parameterless constructor passes to the base.
        /// </summary>
        public RTAllOrderDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.AllOrder, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)25);
        }
        public RTAllOrderDataRequest() : base((int)25, EnumRemoteTradingFrame.AllOrder)
        { }

        /// <summary>
        /// Slot order here differs from RTAllOrderData: MarketId is slot 0 here but 44 there, and
        /// ClientId is 5 here but 12 there. Fields must therefore be copied between the two by
        /// property, never by index.
        /// </summary>
        public string MarketId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        public string BoardId
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }

        public string ControllerId
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }

        public string DealerId
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }

        public string SalesId
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }

        public string ClientId
        {
            get { return Fields[(int)5]; }
            set { Fields[(int)5] = value; }
        }

        /// <summary>
        /// BuySell, StockId and OrderPrice sit at 6, 7 and 8, the same slots as in RTAllOrderData;
        /// the other names both classes share sit at different slots.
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

        public string Custom
        {
            get { return Fields[(int)9]; }
            set { Fields[(int)9] = value; }
        }

        public string OrderExpire
        {
            get { return Fields[(int)10]; }
            set { Fields[(int)10] = value; }
        }

        public string Advertising
        {
            get { return Fields[(int)11]; }
            set { Fields[(int)11] = value; }
        }

        /// <summary>
        /// OrderId at 12 and OrderLot at 14 map to slots 0 and 10 in RTAllOrderData, another case
        /// where copying by index would misplace values.
        /// </summary>
        public string OrderId
        {
            get { return Fields[(int)12]; }
            set { Fields[(int)12] = value; }
        }

        public string Session
        {
            get { return Fields[(int)13]; }
            set { Fields[(int)13] = value; }
        }

        public string OrderLot
        {
            get { return Fields[(int)14]; }
            set { Fields[(int)14] = value; }
        }

        public string RowVersion
        {
            get { return Fields[(int)15]; }
            set { Fields[(int)15] = value; }
        }

        public string ViewOrder
        {
            get { return Fields[(int)16]; }
            set { Fields[(int)16] = value; }
        }

        public string CheckRTOT
        {
            get { return Fields[(int)17]; }
            set { Fields[(int)17] = value; }
        }

        public string OfficeID
        {
            get { return Fields[(int)18]; }
            set { Fields[(int)18] = value; }
        }

        public string Cyber
        {
            get { return Fields[(int)19]; }
            set { Fields[(int)19] = value; }
        }

        public string HendleInst
        {
            get { return Fields[(int)20]; }
            set { Fields[(int)20] = value; }
        }

        public string ParentOrderID
        {
            get { return Fields[(int)21]; }
            set { Fields[(int)21] = value; }
        }

        public string OnBehalf
        {
            get { return Fields[(int)22]; }
            set { Fields[(int)22] = value; }
        }

        public string DeliveryTo
        {
            get { return Fields[(int)23]; }
            set { Fields[(int)23] = value; }
        }

        /// <summary>
        /// RequestID at 24 is the last slot, so adding a filter after it means raising 25 in both
        /// constructors.
        /// </summary>
        public string RequestID
        {
            get { return Fields[(int)24]; }
            set { Fields[(int)24] = value; }
        }
    }
}
