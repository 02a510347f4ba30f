using System.Globalization;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// Quote subscription: its stocks in the order subscribed, then its field ids, each list
    /// written comma-separated.
    /// </summary>
    public class SubscribtionFrameData : IqpFrameData
    {
        public SubscribtionFrameData() : base("SUB", 2)
        { }

        /// <summary>
        /// Drops both the stocks and the field ids.
        /// </summary>
        public void Clear()
        {
            Fields[(int)0] = "";
            Fields[(int)1] = "";
        }

        public void ClearStock()
        {
            Fields[(int)0] = "";
        }

        public void SubscribeField(EnumQuoteFieldIdCode field)
        {
            Fields[(int)1] = Append(Fields[(int)1], ((int)field).ToString(CultureInfo.InvariantCulture));
        }

        public void SubscribeStock(string code)
        {
            Fields[(int)0] = Append(Fields[(int)0], code);
        }

        private static string Append(string list, string item)
        {
            return list.Length == 0 ? item : list + "," + item;
        }
    }

    /// <summary>
    /// One-off request for a stock's best-quote order book.
    /// </summary>
    public class RequestBestQuoteOrderBookFrameData : IqpFrameData
    {
        public RequestBestQuoteOrderBookFrameData() : base("RBQ", 1)
        { }

        public string StockCode { get { return Fields[(int)0]; } set { Fields[(int)0] = value; } }
    }

    /// <summary>
    /// One-off request for a top-20 ranking; the type goes out as its one-character id and starts
    /// as ByVolume.
    /// </summary>
    public class RequestTop20FrameData : IqpFrameData
    {
        public RequestTop20FrameData() : base("RT2", 1)
        {
            Top20Type = EnumTop20Type.ByVolume;
        }

        public EnumTop20Type Top20Type
        {
            get { return (EnumTop20Type)Fields[(int)0][0]; }
            set { Fields[(int)0] = ((char)(byte)value).ToString(); }
        }
    }

    /// <summary>
    /// Starts (Status "1") or stops (Status "0") the quote feed of one stock or index.
    /// </summary>
    public class SubsQuoteFrameData : IqpFrameData
    {
        public SubsQuoteFrameData() : base("SQT", 2)
        { }

        public string QuoteId { get { return Fields[(int)0]; } set { Fields[(int)0] = value; } }
        public string Status { get { return Fields[(int)1]; } set { Fields[(int)1] = value; } }
    }

    /// <summary>
    /// Starts (Status "1") or stops (Status "0") the order-book feed of one stock.
    /// </summary>
    public class SubsOrderBookFrameData : IqpFrameData
    {
        public SubsOrderBookFrameData() : base("SOB", 2)
        { }

        public string StockId { get { return Fields[(int)0]; } set { Fields[(int)0] = value; } }
        public string Status { get { return Fields[(int)1]; } set { Fields[(int)1] = value; } }
    }

    /// <summary>
    /// Starts (Status "1") or stops (Status "0") the feed of one top-20 ranking; Top20Id is the
    /// ranking's one-character id.
    /// </summary>
    public class SubsTop20FrameData : IqpFrameData
    {
        public SubsTop20FrameData() : base("ST2", 2)
        { }

        public string Top20Id { get { return Fields[(int)0]; } set { Fields[(int)0] = value; } }
        public string Status { get { return Fields[(int)1]; } set { Fields[(int)1] = value; } }
    }

    /// <summary>
    /// Starts (Status "1") or stops (Status "0") the live-trade feed.
    /// </summary>
    public class SubsLiveTradeFrameData : IqpFrameData
    {
        public SubsLiveTradeFrameData() : base("SLT", 1)
        { }

        public string Status { get { return Fields[(int)0]; } set { Fields[(int)0] = value; } }
    }

    /// <summary>
    /// Starts (Status "1") or stops (Status "0") the live-order feed.
    /// </summary>
    public class SubsLiveOrderFrameData : IqpFrameData
    {
        public SubsLiveOrderFrameData() : base("SLO", 1)
        { }

        public string Status { get { return Fields[(int)0]; } set { Fields[(int)0] = value; } }
    }
}
