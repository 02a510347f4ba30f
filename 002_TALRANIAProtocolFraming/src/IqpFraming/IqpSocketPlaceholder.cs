// PLACEHOLDER until the IQP socket issue lands: declarations only, so that the library builds.
using System;
using System.Collections.Generic;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    public enum EnumQuoteFieldIdCode { Code = 0 }
    public enum EnumTop20Type { ByVolume = 65, ByValue, ByFrequency, ByGainUp, ByGainDn, ByGainUpPct, ByGainDnPct }

    public class QuoteUnitData { public string FieldId { get; set; } public string FieldValue { get; set; } }
    public class QuoteFrameData { public List<QuoteUnitData> QuoteData { get; } = new List<QuoteUnitData>(); }
    public class TradeFrameData { }
    public class Top20FrameData { }
    public class OrderFrameData { }
    public class ControlFrameData { public string Data { get; set; } }
    public class BestQuoteOrderBookFrameData { public string OrderBookType { get; set; } public string Code { get; set; } }

    public class SubscribtionFrameData
    {
        public void Clear() { }
        public void ClearStock() { }
        public void SubscribeField(EnumQuoteFieldIdCode field) { }
        public void SubscribeStock(string code) { }
    }
    public class RequestBestQuoteOrderBookFrameData { public string StockCode { get; set; } }
    public class RequestTop20FrameData { public EnumTop20Type Top20Type { get; set; } }
    public class SubsQuoteFrameData { public string QuoteId { get; set; } public string Status { get; set; } }
    public class SubsOrderBookFrameData { public string StockId { get; set; } public string Status { get; set; } }
    public class SubsTop20FrameData { public string Top20Id { get; set; } public string Status { get; set; } }
    public class SubsLiveTradeFrameData { public string Status { get; set; } }
    public class SubsLiveOrderFrameData { public string Status { get; set; } }

    public class ControlEventArgs : EventArgs { public ControlFrameData ControlMessage { get; set; } }
    public class QuoteEventArgs : EventArgs { public QuoteFrameData QuoteData { get; set; } }
    public class OrderEventArgs : EventArgs { public OrderFrameData OrderData { get; set; } }
    public class TradeEventArgs : EventArgs { public TradeFrameData TradeData { get; set; } }
    public class Top20EventArgs : EventArgs { public Top20FrameData Top20Data { get; set; } }
    public class BestQuoteOrderBookEventArgs : EventArgs { public BestQuoteOrderBookFrameData BestQuoteOrderBookData { get; set; } }

    public class IqpProtocolFraming
    {
        public event EventHandler<ControlEventArgs> OnControlFrame;
        public event EventHandler<QuoteEventArgs> OnQuoteFrame;
        public event EventHandler<OrderEventArgs> OnOrderFrame;
        public event EventHandler<TradeEventArgs> OnTradeFrame;
        public event EventHandler<Top20EventArgs> OnTop20Frame;
        public event EventHandler<BestQuoteOrderBookEventArgs> OnBestQuoteOrderBookFrame;
        public bool ProcessStream(char dataByte) { return true; }
        public string CreateFrame(object frame) { return ""; }
    }
}
