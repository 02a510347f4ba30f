/*
 * Turns a framed quote message into a typed snapshot. InitFromFraming copies each numerically
 * keyed field of an IqpFraming.QuoteFrameData into a private map of raw strings. It then refills
 * the properties from that map, parsing some as invariant-culture doubles and copying the rest as
 * text. The map is not cleared between calls, so each frame is merged over the values kept from
 * earlier frames, and fields a frame does not mention keep their previous raw text. The outer
 * IQP_OrderEntity is a separate flat set of order properties passed as EventArgs.
 */
using IqpFraming = TALRANIA.ProtocolFraming.IqpFraming;
using TALRANIA.Net.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TALRANIA.ProtocolFraming;

namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// Plain order record carried as EventArgs; no member of this class parses or validates
    /// anything, so callers fill every property themselves.
    /// </summary>
    public class IQP_OrderEntity : EventArgs
    {
        public string Status { get; set; }
        public string Code { get; set; }
        public string Time { get; set; }
        public string OrderNumber { get; set; }
        public string OrderCommand { get; set; }
        public double Price { get; set; }
        public double Volume { get; set; }
        public string Broker { get; set; }
        public double Balance { get; set; }
        public string Investor { get; set; }
        /// <summary>
        /// BrowsableAttribute(false) hides RowVersion from designers and property grids that honour
        /// the attribute, while leaving it readable and writable in code.
        /// </summary>
        [Browsable(false)]
        public long RowVersion { get; set; }

        /// <summary>
        /// Quote snapshot nested in the order type, so outside code names it
        /// IQP_OrderEntity.IQP_QuoteEntity. Being EventArgs, it can be raised directly as event
        /// data. Being ICloneable, it can be copied, but only shallowly.
        /// </summary>
        public class IQP_QuoteEntity : EventArgs, ICloneable
        {
            /// <summary>
            /// Raw field text keyed by numeric field id, filled by SetDataValue and read by every
            /// getter below. InitFromFraming never empties it, so it accumulates values across
            /// frames. MemberwiseClone copies only the reference, so a clone and its source share
            /// this one map.
            /// </summary>
            private readonly Dictionary<int, string> _dataValues = new Dictionary<int, string>();

            /// <summary>
            /// Starts string properties as empty strings and numeric ones as 0, so a quote that has
            /// not yet been filled gives no null text to display or bind code.
            /// </summary>
            public IQP_QuoteEntity()
            {
                this.Code = "";
                this.Name = "";
                this.ShortName = "";
                this.Status = "";
                this.ListingDate = "";
                this.Group = "";
                this.Subgroup = "";
                this.ListedShares = "";
                this.TradableShares = "";
                this.Ipo = "";
                this.ParValue = "";
                this.BasePrice = "";
                this.OwnByForeign = "";
                this.Remark = "";
                this.EarningPerShare = "";
                this.ExDate = "";
                this.PayDate = "";
                this.Dividend = "";
                this.DividendPerShare = "";
                this.CumDate = "";
                this.DividendType = "";
                this.NetTangibleAsset = "";
                this.PriceToBookValue = "";
                this.Underwriter = "";
                // BidPrice is one of the properties typed as double; the matching line in
                // InitFromFraming uses getDataDblValue, while string-typed neighbours use
                // getValue.
                this.BidPrice = 0;
                this.OpenBidPrice = "";
                this.TimeOpenBidPrice = "";
                this.HighBidPrice = "";
                this.TimeHighBidPrice = "";
                this.LowBidPrice = "";
                this.TimeLowBidPrice = "";
                this.BidVolume = "";
                this.OpenBidVolume = "";
                this.TimeOpenBidVolume = "";
                this.HighBidVolume = "";
                this.TimeHighBidVolume = "";
                this.LowBidVolume = "";
                this.TimeLowBidVolume = "";
                this.NumberOfOfferOrders = "";
                this.OfferPrice = 0;
                this.OpenOfferPrice = "";
                this.TimeOpenOfferPrice = "";
                this.HighOfferPrice = "";
                this.TimeHighOfferPrice = "";
                this.LowOfferPrice = "";
                this.TimeLowOfferPrice = "";
                this.OfferVolume = "";
                this.OpenOfferVolume = "";
                this.TimeOpenOfferVolume = "";
                this.HighOfferVolume = "";
                this.TimeHighOfferVolume = "";
                this.LowOfferVolume = "";
                this.TimeLowOfferVolume = "";
                this.NumberOfBidOrders = "";
                this.OpenPrice = 0;
                this.TimeOpenPrice = "";
                this.LastTradedPrice = 0;
                this.HighTradedPrice = 0;
                this.TimeHighTradePrice = "";
                this.LowTradePrice = 0;
                this.TimeLowTradePrice = "";
                this.ClosePrice = 0;
                this.TimeClosePrice = "";
                this.DateClosePrice = "";
                this.TradableVolume = 0;
                this.TradableValue = 0;
                this.BoughtValue = 0;
                this.SoldValue = 0;
                this.BoughtFrequency = 0;
                this.SoldFrequency = 0;
                this.TotalFrequency = 0;
                this.ExchangeBaseValue = "";
                this.ExchangeBaseMarket = "";
                this.LastIndex = 0;
                this.OpenIndex = 0;
                this.TimeOpenIndex = "";
                this.HighIndex = 0;
                this.TimeHighIndex = "";
                this.LowIndex = 0;
                this.TimeLowIndex = "";
                this.CloseIndex = 0;
                this.TimeCloseIndex = "";
                this.PriceChange = 0;
                this.IndexChange = 0;
                this.ExercisePrice = "";
                this.TheoreticalPrice = "";
                this.EndTrade = "";
                this.Ratio = "";
                this.RecordingDate = "";
                this.BoardCode = "";
                this.LastTradedVolume = "";
                this.AlertDateTime = "";
                this.Source = "";
                this.Crossing = "";
                this.CloseVolume = "";
                this.SharePerLot = "";
                this.DistributionDate = "";
                this.CorporateActionType = "";
                this.PreviousPrice = "";
                this.PreviousVolume = "";
                this.BuyerCode = "";
                this.SellerCode = "";
                this.BrokerForeignBuyerValue = "";
                this.BrokerForeignSellerValue = "";
                this.BrokerDomesticBuyerValue = "";
                this.BrokerDomesticSellerValue = "";
                this.BidLot = 0;
                this.OpenBidLot = "";
                this.HighBidLot = "";
                this.LowBidLot = "";
                this.OfferLot = 0;
                this.OpenOfferLot = "";
                this.HighOfferLot = "";
                this.LowOfferLot = "";
                this.TradableLot = 0;
                this.Capitalization = "";
                this.AveragePrice = 0;
                this.PercentageChange = 0;
                this.DividendYield = "";
                this.PriceEarningRatio = "";
                this.LastTradedValue = 0;
                this.LastTradedLot = "";
                this.CloseLot = "";
                this.PreviousLot = "";
                this.NotUsed1 = "";
                this.NotUsed2 = "";
                this.NotUsed3 = "";
                this.AveragePriceForAllBoard = "";
                // These start as "", but InitFromFraming replaces them with "0" when the combined
                // field is absent, so a filled quote and a fresh one differ here.
                this.IEP = "";
                this.IEV = "";
                this.CrossType = "";
                this.RowVersion = 0;
            }

            public string Code { get; set; }
            public string Name { get; set; }
            public string ShortName { get; set; }
            public string Status { get; set; }
            public string ListingDate { get; set; }
            public string Group { get; set; }
            public string Subgroup { get; set; }
            public string ListedShares { get; set; }
            public string TradableShares { get; set; }
            public string Ipo { get; set; }
            public string ParValue { get; set; }
            public string BasePrice { get; set; }
            public string OwnByForeign { get; set; }
            public string Remark { get; set; }
            public string EarningPerShare { get; set; }
            public string ExDate { get; set; }
            public string PayDate { get; set; }
            public string Dividend { get; set; }
            public string DividendPerShare { get; set; }
            public string CumDate { get; set; }
            public string DividendType { get; set; }
            public string NetTangibleAsset { get; set; }
            public string PriceToBookValue { get; set; }
            public string Underwriter { get; set; }
            /// <summary>
            /// Only a few price, volume, lot and index properties are doubles; the rest keep the
            /// feed's text as is. Changing a property's type means switching its line in
            /// InitFromFraming between getValue and getDataDblValue.
            /// </summary>
            public double BidPrice { get; set; }
            public string OpenBidPrice { get; set; }
            public string TimeOpenBidPrice { get; set; }
            public string HighBidPrice { get; set; }
            public string TimeHighBidPrice { get; set; }
            public string LowBidPrice { get; set; }
            public string TimeLowBidPrice { get; set; }
            public string BidVolume { get; set; }
            public string OpenBidVolume { get; set; }
            public string TimeOpenBidVolume { get; set; }
            public string HighBidVolume { get; set; }
            public string TimeHighBidVolume { get; set; }
            public string LowBidVolume { get; set; }
            public string TimeLowBidVolume { get; set; }
            public string NumberOfOfferOrders { get; set; }
            public double OfferPrice { get; set; }
            public string OpenOfferPrice { get; set; }
            public string TimeOpenOfferPrice { get; set; }
            public string HighOfferPrice { get; set; }
            public string TimeHighOfferPrice { get; set; }
            public string LowOfferPrice { get; set; }
            public string TimeLowOfferPrice { get; set; }
            public string OfferVolume { get; set; }
            public string OpenOfferVolume { get; set; }
            public string TimeOpenOfferVolume { get; set; }
            public string HighOfferVolume { get; set; }
            public string TimeHighOfferVolume { get; set; }
            public string LowOfferVolume { get; set; }
            public string TimeLowOfferVolume { get; set; }
            public string NumberOfBidOrders { get; set; }
            public double OpenPrice { get; set; }
            public string TimeOpenPrice { get; set; }
            public double LastTradedPrice { get; set; }
            public double HighTradedPrice { get; set; }
            public string TimeHighTradePrice { get; set; }
            public double LowTradePrice { get; set; }
            public string TimeLowTradePrice { get; set; }
            public double ClosePrice { get; set; }
            public string TimeClosePrice { get; set; }
            public string DateClosePrice { get; set; }
            public double TradableVolume { get; set; }
            public double TradableValue { get; set; }
            public double BoughtValue { get; set; }
            public double SoldValue { get; set; }
            public double BoughtFrequency { get; set; }
            public double SoldFrequency { get; set; }
            public double TotalFrequency { get; set; }
            public string ExchangeBaseValue { get; set; }
            public string ExchangeBaseMarket { get; set; }
            public double LastIndex { get; set; }
            public double OpenIndex { get; set; }
            public string TimeOpenIndex { get; set; }
            public double HighIndex { get; set; }
            public string TimeHighIndex { get; set; }
            public double LowIndex { get; set; }
            public string TimeLowIndex { get; set; }
            public double CloseIndex { get; set; }
            public string TimeCloseIndex { get; set; }
            public double PriceChange { get; set; }
            public double IndexChange { get; set; }
            public string ExercisePrice { get; set; }
            public string TheoreticalPrice { get; set; }
            public string EndTrade { get; set; }
            public string Ratio { get; set; }
            public string RecordingDate { get; set; }
            public string BoardCode { get; set; }
            public string LastTradedVolume { get; set; }
            public string AlertDateTime { get; set; }
            public string Source { get; set; }
            public string Crossing { get; set; }
            public string CloseVolume { get; set; }
            public string SharePerLot { get; set; }
            public string DistributionDate { get; set; }
            public string CorporateActionType { get; set; }
            public string PreviousPrice { get; set; }
            public string PreviousVolume { get; set; }
            public string BuyerCode { get; set; }
            public string SellerCode { get; set; }
            public string BrokerForeignBuyerValue { get; set; }
            public string BrokerForeignSellerValue { get; set; }
            public string BrokerDomesticBuyerValue { get; set; }
            public string BrokerDomesticSellerValue { get; set; }
            public double BidLot { get; set; }
            public string OpenBidLot { get; set; }
            public string HighBidLot { get; set; }
            public string LowBidLot { get; set; }
            public double OfferLot { get; set; }
            public string OpenOfferLot { get; set; }
            public string HighOfferLot { get; set; }
            public string LowOfferLot { get; set; }
            public double TradableLot { get; set; }
            public string Capitalization { get; set; }
            public double AveragePrice { get; set; }
            public double PercentageChange { get; set; }
            public string DividendYield { get; set; }
            public string PriceEarningRatio { get; set; }
            public double LastTradedValue { get; set; }
            public string LastTradedLot { get; set; }
            public string CloseLot { get; set; }
            public string PreviousLot { get; set; }
            /// <summary>
            /// These three are filled from the OrderSide, OrderCount and OrderQueue field ids in
            /// InitFromFraming, not from fields of matching names.
            /// </summary>
            public string NotUsed1 { get; set; }
            public string NotUsed2 { get; set; }
            public string NotUsed3 { get; set; }
            public string AveragePriceForAllBoard { get; set; }
            /// <summary>
            /// IEP and IEV are strings cut from one dash-separated field by GetValueFromDictionary,
            /// and read "0" rather than "" when that field or its part is missing.
            /// </summary>
            public string IEP { get; set; }
            public string IEV { get; set; }
            public string CrossType { get; set; }
            /// <summary>
            /// Only the constructor and outside callers set RowVersion; InitFromFraming leaves it
            /// unchanged.
            /// </summary>
            public long RowVersion { get; set; }

            /// <summary>
            /// Two passes. The first loop stores each frame unit's text in _dataValues under its
            /// parsed id. The assignments then re-derive properties from the whole map, not just
            /// from this frame. With wsType true, the seven price fields in the guarded block keep
            /// their current property values, yet ClosePrice is still reassigned later from the
            /// map.
            /// </summary>
            public void InitFromFraming(IqpFraming.QuoteFrameData quoteData, bool wsType = false)
            {

                // TryParse sets id to 0 on failure, so the explicit -1 below is what keeps a
                // failed parse from landing on field 0.
                int id = 0;
                foreach (IqpFraming.QuoteUnitData quoteUnit in quoteData.QuoteData)
                {
                    // An id such as "abc" or "" fails to parse and is skipped. A parsed negative
                    // id such as "-3" is skipped by the check below as well.
                    if (int.TryParse(quoteUnit.FieldId, out id) == false)
                    {
                        id = -1;
                    }
                    if (id >= 0)
                    {
                        // The indexer overwrites, so if a frame repeats an id, the last unit wins.
                        // An id already stored from an earlier frame is replaced rather than
                        // duplicated.
                        this.SetDataValue(id, quoteUnit.FieldValue);
                    }
                }
                // Missing fields read as 0 here. For example, a map holding only "1,250.50" under
                // the LastTradedPrice id sets LastTradedPrice to 1250.5 and the other six to 0.
                if (!wsType)
                {
                    this.OpenPrice = getDataDblValue((int)Enums.FieldId.OpenPrice);
                    this.LastTradedPrice = getDataDblValue((int)Enums.FieldId.LastTradedPrice);
                    this.HighTradedPrice = getDataDblValue((int)Enums.FieldId.HighTradePrice);
                    this.LowTradePrice = getDataDblValue((int)Enums.FieldId.LowTradePrice);
                    this.ClosePrice = getDataDblValue((int)Enums.FieldId.ClosePrice);
                    this.PriceChange = getDataDblValue((int)Enums.FieldId.PriceChange);
                    this.PercentageChange = getDataDblValue((int)Enums.FieldId.PercentageChange);
                }

                // From here on, string properties take "" for an absent id via getValue, and
                // double properties take 0 via getDataDblValue. A stored text that fails to parse
                // as a number also yields 0.
                this.Code = getValue((int)Enums.FieldId.Code);
                this.Name = getValue((int)Enums.FieldId.Name);
                this.ShortName = getValue((int)Enums.FieldId.ShortName);
                this.Status = getValue((int)Enums.FieldId.Status);
                this.ListingDate = getValue((int)Enums.FieldId.ListingDate);
                this.Group = getValue((int)Enums.FieldId.Group);
                this.Subgroup = getValue((int)Enums.FieldId.Subgroup);
                this.ListedShares = getValue((int)Enums.FieldId.ListedShares);
                this.TradableShares = getValue((int)Enums.FieldId.TradebleShares);
                this.Ipo = getValue((int)Enums.FieldId.Ipo);
                this.ParValue = getValue((int)Enums.FieldId.ParValue);
                this.BasePrice = getValue((int)Enums.FieldId.BasePrice);
                this.OwnByForeign = getValue((int)Enums.FieldId.OwnByForeign);
                this.Remark = getValue((int)Enums.FieldId.Remark);
                this.EarningPerShare = getValue((int)Enums.FieldId.EarningPerShare);
                this.ExDate = getValue((int)Enums.FieldId.ExDate);
                this.PayDate = getValue((int)Enums.FieldId.PayDate);
                this.Dividend = getValue((int)Enums.FieldId.Dividend);
                this.DividendPerShare = getValue((int)Enums.FieldId.DividendPerShare);
                this.CumDate = getValue((int)Enums.FieldId.CumDate);
                this.DividendType = getValue((int)Enums.FieldId.DividendType);
                this.NetTangibleAsset = getValue((int)Enums.FieldId.NetTangibleAsset);
                this.PriceToBookValue = getValue((int)Enums.FieldId.PriceToBookValue);
                this.Underwriter = getValue((int)Enums.FieldId.Underwriter);
                this.BidPrice = getDataDblValue((int)Enums.FieldId.BidPrice);
                this.OpenBidPrice = getValue((int)Enums.FieldId.OpenBidPrice);
                this.TimeOpenBidPrice = getValue((int)Enums.FieldId.TimeOpenBidPrice);
                this.HighBidPrice = getValue((int)Enums.FieldId.HighBidPrice);
                this.TimeHighBidPrice = getValue((int)Enums.FieldId.TimeHighBidPrice);
                this.LowBidPrice = getValue((int)Enums.FieldId.LowBidPrice);
                this.TimeLowBidPrice = getValue((int)Enums.FieldId.TimeLowBidPrice);
                this.BidVolume = getValue((int)Enums.FieldId.BidVolume);
                this.OpenBidVolume = getValue((int)Enums.FieldId.OpenBidVolume);
                this.TimeOpenBidVolume = getValue((int)Enums.FieldId.TimeOpenBidVolume);
                this.HighBidVolume = getValue((int)Enums.FieldId.HighBidVolume);
                this.TimeHighBidVolume = getValue((int)Enums.FieldId.TimeHighBidVolume);
                this.LowBidVolume = getValue((int)Enums.FieldId.LowBidVolume);
                this.TimeLowBidVolume = getValue((int)Enums.FieldId.TimeLowBidVolume);
                this.NumberOfOfferOrders = getValue((int)Enums.FieldId.NumberOfOfferOrders);
                this.OfferPrice = getDataDblValue((int)Enums.FieldId.OfferPrice);
                this.OpenOfferPrice = getValue((int)Enums.FieldId.OpenOfferPrice);
                this.TimeOpenOfferPrice = getValue((int)Enums.FieldId.TimeOpenOfferPrice);
                this.HighOfferPrice = getValue((int)Enums.FieldId.HighOfferPrice);
                this.TimeHighOfferPrice = getValue((int)Enums.FieldId.TimeHighOfferPrice);
                this.LowOfferPrice = getValue((int)Enums.FieldId.LowOfferPrice);
                this.TimeLowOfferPrice = getValue((int)Enums.FieldId.TimeLowOfferPrice);
                this.OfferVolume = getValue((int)Enums.FieldId.OfferVolume);
                this.OpenOfferVolume = getValue((int)Enums.FieldId.OpenOfferVolume);
                this.TimeOpenOfferVolume = getValue((int)Enums.FieldId.TimeOpenOfferVolume);
                this.HighOfferVolume = getValue((int)Enums.FieldId.HighOfferVolume);
                this.TimeHighOfferVolume = getValue((int)Enums.FieldId.TimeHighOfferVolume);
                this.LowOfferVolume = getValue((int)Enums.FieldId.LowOfferVolume);
                this.TimeLowOfferVolume = getValue((int)Enums.FieldId.TimeLowOfferVolume);
                this.NumberOfBidOrders = getValue((int)Enums.FieldId.NumberOfBidOrders);
                this.TimeOpenPrice = getValue((int)Enums.FieldId.TimeOpenPrice);
                this.TimeHighTradePrice = getValue((int)Enums.FieldId.TimeHighTradePrice);
                this.TimeLowTradePrice = getValue((int)Enums.FieldId.TimeLowTradePrice);
                // This assignment runs whatever wsType is, so ClosePrice always reflects the map
                // after this call.
                this.ClosePrice = getDataDblValue((int)Enums.FieldId.ClosePrice);
                this.TimeClosePrice = getValue((int)Enums.FieldId.TimeClosePrice);
                this.DateClosePrice = getValue((int)Enums.FieldId.DateClosePrice);
                this.TradableVolume = getDataDblValue((int)Enums.FieldId.TradableVolume);
                this.TradableValue = getDataDblValue((int)Enums.FieldId.TradableValue);
                this.BoughtValue = getDataDblValue((int)Enums.FieldId.BoughtValue);
                this.SoldValue = getDataDblValue((int)Enums.FieldId.SoldValue);
                this.BoughtFrequency = getDataDblValue((int)Enums.FieldId.BoughtFrequency);
                this.SoldFrequency = getDataDblValue((int)Enums.FieldId.SoldFrequency);
                this.TotalFrequency = getDataDblValue((int)Enums.FieldId.TotalFrequency);
                this.ExchangeBaseValue = getValue((int)Enums.FieldId.ExchangeBaseValue);
                this.ExchangeBaseMarket = getValue((int)Enums.FieldId.ExchangeBaseMarket);
                this.LastIndex = getDataDblValue((int)Enums.FieldId.LastIndex);
                this.OpenIndex = getDataDblValue((int)Enums.FieldId.OpenIndex);
                this.TimeOpenIndex = getValue((int)Enums.FieldId.TimeOpenIndex);
                this.HighIndex = getDataDblValue((int)Enums.FieldId.HighIndex);
                this.TimeHighIndex = getValue((int)Enums.FieldId.TimeHighIndex);
                this.LowIndex = getDataDblValue((int)Enums.FieldId.LowIndex);
                this.TimeLowIndex = getValue((int)Enums.FieldId.TimeLowIndex);
                this.CloseIndex = getDataDblValue((int)Enums.FieldId.CloseIndex);
                this.TimeCloseIndex = getValue((int)Enums.FieldId.TimeCloseIndex);
                this.IndexChange = getDataDblValue((int)Enums.FieldId.IndexChange);
                this.ExercisePrice = getValue((int)Enums.FieldId.ExercisePrice);
                this.TheoreticalPrice = getValue((int)Enums.FieldId.TheoreticalPrice);
                this.EndTrade = getValue((int)Enums.FieldId.EndTrade);
                this.Ratio = getValue((int)Enums.FieldId.Ratio);
                this.RecordingDate = getValue((int)Enums.FieldId.RecordingDate);
                this.BoardCode = getValue((int)Enums.FieldId.BoardCode);
                this.LastTradedVolume = getValue((int)Enums.FieldId.LastTradedVolume);
                this.AlertDateTime = getValue((int)Enums.FieldId.AlertDateTime);
                this.Source = getValue((int)Enums.FieldId.Source);
                this.Crossing = getValue((int)Enums.FieldId.Crossing);
                this.CloseVolume = getValue((int)Enums.FieldId.CloseVolume);
                this.SharePerLot = getValue((int)Enums.FieldId.SharePerLot);
                this.DistributionDate = getValue((int)Enums.FieldId.DistributionDate);
                this.CorporateActionType = getValue((int)Enums.FieldId.CorporateActionType);
                this.PreviousPrice = getValue((int)Enums.FieldId.PreviousPrice);
                this.PreviousVolume = getValue((int)Enums.FieldId.PreviousVolume);
                this.BuyerCode = getValue((int)Enums.FieldId.BuyerCode);
                this.SellerCode = getValue((int)Enums.FieldId.SellerCode);
                this.BrokerForeignBuyerValue = getValue((int)Enums.FieldId.BrokerForeignBuyerValue);
                this.BrokerForeignSellerValue = getValue((int)Enums.FieldId.BrokerForeignSellerValue);
                this.BrokerDomesticBuyerValue = getValue((int)Enums.FieldId.BrokerDomesticBuyerValue);
                this.BrokerDomesticSellerValue = getValue((int)Enums.FieldId.BrokerDomesticSellerValue);
                this.BidLot = getDataDblValue((int)Enums.FieldId.BidLot);
                this.OpenBidLot = getValue((int)Enums.FieldId.OpenBidLot);
                this.HighBidLot = getValue((int)Enums.FieldId.HighBidLot);
                this.LowBidLot = getValue((int)Enums.FieldId.LowBidLot);
                this.OfferLot = getDataDblValue((int)Enums.FieldId.OfferLot);
                this.OpenOfferLot = getValue((int)Enums.FieldId.OpenOfferLot);
                this.HighOfferLot = getValue((int)Enums.FieldId.HighOfferLot);
                this.LowOfferLot = getValue((int)Enums.FieldId.LowOfferLot);
                this.TradableLot = getDataDblValue((int)Enums.FieldId.TradableLot);
                this.Capitalization = getValue((int)Enums.FieldId.Capitalization);
                this.AveragePrice = getDataDblValue((int)Enums.FieldId.AveragePrice);
                this.DividendYield = getValue((int)Enums.FieldId.DividendYield);
                this.PriceEarningRatio = getValue((int)Enums.FieldId.PriceEarningRatio);
                this.LastTradedValue = getDataDblValue((int)Enums.FieldId.LastTradedValue);
                this.LastTradedLot = getValue((int)Enums.FieldId.LastTradedLot);
                this.CloseLot = getValue((int)Enums.FieldId.CloseLot);
                this.PreviousLot = getValue((int)Enums.FieldId.PreviousLot);
                this.NotUsed1 = getValue((int)Enums.FieldId.OrderSide);
                this.NotUsed2 = getValue((int)Enums.FieldId.OrderCount);
                this.NotUsed3 = getValue((int)Enums.FieldId.OrderQueue);
                this.AveragePriceForAllBoard = getValue((int)Enums.FieldId.AveragePriceForAllBoard);
                // Both calls read the same raw IepIev field, splitting it on "-" and taking parts
                // 0 and 1 respectively.
                this.IEP = getIEP();
                this.IEV = getIEV();
                this.CrossType = getValue((int)Enums.FieldId.CrossType);

            }

            /// <summary>
            /// Stores or replaces the raw text for one id; a null value is stored as is and then
            /// reads back as absent through getValue.
            /// </summary>
            public void SetDataValue(int fieldId, string value)
            {
                _dataValues[fieldId] = value;
            }

            public string GetDataValue(int fieldId)
            {
                // Returns null for an id never stored, which lets getValue and getDataDblValue
                // substitute their defaults. Checking first avoids the KeyNotFoundException the
                // indexer would throw.
                if (!_dataValues.ContainsKey(fieldId))
                {
                    return null;
                }
                return _dataValues[fieldId];
            }

            /// <summary>
            /// Parses the feed's dot-decimal text whatever the culture. A missing, null or
            /// unparsable value returns defaultValue, so the result is never NaN from a missing
            /// field.
            /// </summary>
            public double getDataDblValue(int fieldId, double defaultValue = 0)
            {
                double value = defaultValue;
                string strValue = GetDataValue(fieldId);

                // NumberStyles.Float with AllowThousands under InvariantCulture accepts a comma
                // group separator, a dot decimal and an exponent. For example, "1,250.50" gives
                // 1250.5 and "1.2E3" gives 1200. A null strValue makes TryParse return false, so
                // defaultValue is returned.
                if (double.TryParse(strValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out value) == false)
                {
                    return defaultValue;
                }

                return value;
            }

            /// <summary>
            /// Same parsing rules as getDataDblValue, but applied to text the caller supplies
            /// instead of a stored field. An unparsable or null value gives defaultValue, for
            /// example "12.5x" gives 0.
            /// </summary>
            public double getDblValue(string value, double defaultValue = 0)
            {
                double number = defaultValue;

                if (double.TryParse(value, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out number) == false)
                {
                    return defaultValue;
                }

                return number;
            }

            /// <summary>
            /// The null-coalescing default also applies when an id was stored with a null value,
            /// since GetDataValue returns that null.
            /// </summary>
            public string getValue(int fieldId, string defaultValue = "")
            {
                return GetDataValue(fieldId) ?? defaultValue;
            }

            private string getIEP()
            {
                return GetValueFromDictionary((int)Enums.FieldId.IepIev, 0);
            }

            private string getIEV()
            {
                return GetValueFromDictionary((int)Enums.FieldId.IepIev, 1);
            }

            /// <summary>
            /// Returns "0" as text when the key is absent, empty, or has too few parts. For
            /// example, "1500-20000" gives "1500" for index 0 and "20000" for index 1. "1500" alone
            /// gives "0" for index 1. "-20000" splits into "" and "20000", so index 0 gives "0".
            /// </summary>
            private string GetValueFromDictionary(int key, int splitIndex)
            {

                if (!_dataValues.ContainsKey(key) || string.IsNullOrEmpty(_dataValues[key]))
                {
                    return "0";
                }

                // StringSplitOptions.None keeps empty parts, so part positions stay fixed even
                // when a side is blank, as in "1500-", where index 1 is "" and yields "0".
                string[] parts = _dataValues[key].Split(new[] { "-" }, StringSplitOptions.None);
                if (parts.Length <= splitIndex || string.IsNullOrEmpty(parts[splitIndex]))
                {
                    return "0";
                }

                return parts[splitIndex];
            }

            /// <summary>
            /// Shallow copy: value-typed properties and string references are copied, but
            /// _dataValues is shared. Calling InitFromFraming or SetDataValue on the clone
            /// therefore also changes the raw values behind the original.
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }
        }
    }
}
