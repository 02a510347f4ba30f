/*
 * Gives names to the numeric field ids sent in a #SUB frame's id list and read before '=' in #QUO
 * fields. Every value is written out, so the numbers, not the order of the members, are what goes
 * on the wire. Changing a value changes the field asked for.
 */
namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// The field ids that IqpCommunication subscribes to; the same numbering as
    /// TALRANIA.Net.Common.Enums.FieldId, which names every field of a quote frame.
    /// </summary>
    public enum EnumQuoteFieldIdCode
    {
        /// <summary>
        /// Code is 0, the enum's default, so an unset value of this type reads as Code.
        /// </summary>
        Code = 0,
        Name = 1,
        Status = 3,
        Remark = 13,
        BidPrice = 24,
        BidVolume = 31,
        OfferPrice = 39,
        OfferVolume = 46,
        OpenPrice = 54,
        LastTradedPrice = 56,
        HighTradePrice = 57,
        LowTradePrice = 59,
        ClosePrice = 61,
        TradableVolume = 64,
        TradableValue = 65,
        BoughtValue = 66,
        SoldValue = 67,
        BoughtFrequency = 68,
        SoldFrequency = 69,
        TotalFrequency = 70,
        LastIndex = 73,
        OpenIndex = 74,
        HighIndex = 76,
        LowIndex = 78,
        CloseIndex = 80,
        PriceChange = 82,
        IndexChange = 83,
        AlertDateTime = 91,
        BrokerForeignBuyerValue = 102,
        BrokerForeignSellerValue = 103,
        BrokerDomesticBuyerValue = 104,
        BrokerDomesticSellerValue = 105,
        BidLot = 106,
        OfferLot = 110,
        TradableLot = 114,
        AveragePrice = 116,
        PercentageChange = 117,
        CloseLot = 122,
        IepIev = 150
    }
}
