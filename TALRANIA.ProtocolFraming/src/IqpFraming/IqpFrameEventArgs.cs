using System;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// Carries a control frame read by IqpProtocolFraming.
    /// </summary>
    public class ControlEventArgs : EventArgs
    {
        public ControlFrameData ControlMessage { get; set; }
    }

    /// <summary>
    /// Carries a quote frame read by IqpProtocolFraming.
    /// </summary>
    public class QuoteEventArgs : EventArgs
    {
        public QuoteFrameData QuoteData { get; set; }
    }

    /// <summary>
    /// Carries a live-order frame read by IqpProtocolFraming.
    /// </summary>
    public class OrderEventArgs : EventArgs
    {
        public OrderFrameData OrderData { get; set; }
    }

    /// <summary>
    /// Carries a live-trade frame read by IqpProtocolFraming.
    /// </summary>
    public class TradeEventArgs : EventArgs
    {
        public TradeFrameData TradeData { get; set; }
    }

    /// <summary>
    /// Carries a top-20 frame read by IqpProtocolFraming.
    /// </summary>
    public class Top20EventArgs : EventArgs
    {
        public Top20FrameData Top20Data { get; set; }
    }

    /// <summary>
    /// Carries an order-book frame read by IqpProtocolFraming.
    /// </summary>
    public class BestQuoteOrderBookEventArgs : EventArgs
    {
        public BestQuoteOrderBookFrameData BestQuoteOrderBookData { get; set; }
    }
}
