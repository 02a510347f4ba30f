/*
 * Typed view of the seven-field order auto-update frames. Unlike the request classes, it keeps the
 * packet type the source frame came with.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// An order's change of state, carried by the order auto-updates (AutoUpdateOrder,
    /// AutoUpdateTrade, AutoUpdateOrderAmend and AutoUpdateOrderWithdraw); the packet type
    /// of the source frame is kept.
    /// </summary>
    public class RTOrderChangedData : RTData
    {
        /// <summary>
        /// No PacketType is set here, so one class reads AutoUpdateOrder, AutoUpdateTrade,
        /// AutoUpdateOrderAmend and AutoUpdateOrderWithdraw frames alike. Only the count is
        /// checked: anything but 7 fields throws ArgumentException.
        /// </summary>
        public RTOrderChangedData(RTData source) : base(source)
        {
            AssertFieldCount((int)7);
        }
        /// <summary>
        /// A new instance is tagged AutoUpdateOrder and has 7 empty fields.
        /// </summary>
        public RTOrderChangedData() : base((int)7, EnumRemoteTradingFrame.AutoUpdateOrder)
        { }

        public string MarketOrderId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        public string OrderStatus
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }

        public string WClOrdID
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }

        public string Note
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }

        /// <summary>
        /// Every value here, counts included, stays a string; this class parses nothing.
        /// </summary>
        public string MatchQty
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }

        public string NegDealVolume
        {
            get { return Fields[(int)5]; }
            set { Fields[(int)5] = value; }
        }

        public string LastUpdate
        {
            get { return Fields[(int)6]; }
            set { Fields[(int)6] = value; }
        }
    }
}
