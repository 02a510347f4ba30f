namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// Kinds of IQP feed data that a subscription is kept for; the name is part of its key.
    /// </summary>
    public enum IQPDataTypeEnum
    {
        QuoteData,
        IndexData,
        BestQuoteData,
        TradeData,
        OrderData,
        Top20Data,
        SystemMessage
    }
}
