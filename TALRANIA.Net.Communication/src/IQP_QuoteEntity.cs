/*
 * Holds one quote record for a stock or index and fills its typed properties from incoming market
 * data in one of two ways. InitFromFraming takes a QuoteFrameData field list, stores each field's
 * raw text in _dataValues under its numeric id, and then copies those texts into the properties
 * through getValue, getDataDblValue, getIEP and getIEV. The three InitFrom...WS methods instead
 * set a small group of properties straight from IqpPriceData or IqpVVFData text, without touching
 * the dictionary. The wsType flag on InitFromFraming keeps a frame from overwriting the price,
 * index and volume values that those methods set. Clone gives a shallow copy, so the copy and the
 * original share one _dataValues dictionary.
 */
using System;
using System.Collections.Generic;
using TALRANIA.Net.Common;
using TALRANIA.Net.Common.Data;
using TALRANIA.Net.Common.Modal;
using TALRANIA.Net.Common.MsgControl;
using TALRANIA.ProtocolFraming;
using TALRANIA.ProtocolFraming.IqpFraming;

namespace TALRANIA.Net.Communication
{

    /// <summary>
    /// As an EventArgs, an instance can be the argument of an event handler. Properties typed
    /// double hold parsed numbers, defaulting to 0 when the text is missing or cannot be parsed.
    /// Properties typed string keep the field text exactly as received, defaulting to "".
    /// </summary>
    public class IQP_QuoteEntity : EventArgs, ICloneable
    {
        // 0~11 於StockWatch 的資料
        public string Code { set; get; }
        /// <summary>
        /// Like the other string properties, these hold raw field text and are never parsed in this
        /// class, so "" means the field was absent.
        /// </summary>
        public string Name { set; get; }
        public string ShortName { set; get; }
        public string Status { set; get; }
        public string ListingDate { set; get; }
        public string Group { set; get; }
        public string Subgroup { set; get; }

        public string ListedShares { set; get; }
        public string TradableShares { set; get; }
        public string Ipo { set; get; }
        public string ParValue { set; get; }

        // 12~28 股票個股資料，16~18 除權、除息 預先休市關係
        public string BasePrice { set; get; }
        public string OwnByForeign { set; get; }
        public string Remark { set; get; }
        public string EarningPerShare { set; get; }
        public string ExDate { set; get; }
        public string PayDate { set; get; }
        public string Dividend { set; get; }
        public string DividendPerShare { set; get; }
        public string CumDate { set; get; }
        public string DividendType { set; get; }
        public string NetTangibleAsset { set; get; }
        public string PriceToBookValue { set; get; }
        public string Underwriter { set; get; }

        //委買價格 ~ 委賣單量 行情報價資料
        //[24~53] 買0.1.2價格 、買0.1.2價格人工輸入時間、買0.1.2量、買0.1.2量人工輸入時間、委買筆數、委賣0.1.2價、委賣0.1.2價格人工輸入時間、委賣0.1.2量、委賣0.1.2量人工輸入時間、委賣筆數
        public double BidPrice { set; get; }
        /// <summary>
        /// BidPrice is parsed to a double, but the open, high and low bid prices, volumes and their
        /// times stay as strings, so callers must parse these themselves.
        /// </summary>
        public string OpenBidPrice { set; get; }
        public string TimeOpenBidPrice { set; get; }
        public string HighBidPrice { set; get; }
        public string TimeHighBidPrice { set; get; }
        public string LowBidPrice { set; get; }
        public string TimeLowBidPrice { set; get; }
        public string BidVolume { set; get; }
        public string OpenBidVolume { set; get; }
        public string TimeOpenBidVolume { set; get; }
        public string HighBidVolume { set; get; }
        public string TimeHighBidVolume { set; get; }
        public string LowBidVolume { set; get; }
        public string TimeLowBidVolume { set; get; }
        public string NumberOfOfferOrders { set; get; }

        /// <summary>
        /// OfferPrice mirrors BidPrice: it is numeric and is read from the frame whatever the value
        /// of wsType.
        /// </summary>
        public double OfferPrice { set; get; }
        public string OpenOfferPrice { set; get; }
        public string TimeOpenOfferPrice { set; get; }
        public string HighOfferPrice { set; get; }
        public string TimeHighOfferPrice { set; get; }
        public string LowOfferPrice { set; get; }
        public string TimeLowOfferPrice { set; get; }
        public string OfferVolume { set; get; }
        public string OpenOfferVolume { set; get; }
        public string TimeOpenOfferVolume { set; get; }
        public string HighOfferVolume { set; get; }
        public string TimeHighOfferVolume { set; get; }
        public string LowOfferVolume { set; get; }
        public string TimeLowOfferVolume { set; get; }
        public string NumberOfBidOrders { set; get; }

        // 54~82資料
        // 54查價人工輸入揭示 55人工輸入揭示時 56最近成交價 57最高成交價 58最高人工輸入時 59最低成交價 60最低人工輸入時 61收盤價 62收盤價人工輸入時 63收盤價人工日期
        // 64成交量 65成交值 66買進成交金額 67賣出成交金額 68買進成交筆數 69賣出成交筆數 70成交筆數 71(國A)匯率成交值 72(國A)匯率市場 73主板最近指數 74主板開盤指數
        // 75主板開盤指數人工輸入時 76主板最高指數 77主板最高指數人工輸入時 78主板最低指數 79主板最低指數人工輸入時 80主板收盤指數 81主板收盤指數人工輸入時 82漲跌(價)
        public double OpenPrice { set; get; }
        /// <summary>
        /// The Time... and Date... companions of the numeric price and index properties are strings
        /// and are always refreshed by InitFromFraming, even when wsType leaves the numeric values
        /// untouched.
        /// </summary>
        public string TimeOpenPrice { set; get; }
        public double LastTradedPrice { set; get; }
        public double HighTradedPrice { set; get; }
        public string TimeHighTradePrice { set; get; }
        public double LowTradePrice { set; get; }
        public string TimeLowTradePrice { set; get; }
        public double ClosePrice { set; get; }
        public string TimeClosePrice { set; get; }
        public string DateClosePrice { set; get; }
        public double TradableVolume { set; get; }
        public double TradableValue { set; get; }
        public double BoughtValue { set; get; }
        public double SoldValue { set; get; }
        public double BoughtFrequency { set; get; }
        public double SoldFrequency { set; get; }
        public double TotalFrequency { set; get; }
        /// <summary>
        /// Kept as text even though it sits among numeric trade totals, so a non-numeric value
        /// passes through unchanged.
        /// </summary>
        public string ExchangeBaseValue { set; get; }
        public string ExchangeBaseMarket { set; get; }
        public double LastIndex { set; get; }
        public double OpenIndex { set; get; }
        public string TimeOpenIndex { set; get; }
        public double HighIndex { set; get; }
        public string TimeHighIndex { set; get; }
        public double LowIndex { set; get; }
        public string TimeLowIndex { set; get; }
        public double CloseIndex { set; get; }
        public string TimeCloseIndex { set; get; }
        public double PriceChange { set; get; }

        // 83 ~ 99
        // 83主板漲跌(指數) 84協商成交履約價 85協商成交理論價格 86揭示價跟隨「否」 87協商成交換股比例 88除權、息記錄日期 89買賣方造市者論別 90最近一次揭示成交量
        // 91參考價揭示日期時間 92報價來源或揭示種類 93改量改價揭示 94已收盤揭示成交量 95每一基本買賣單位股數 96轉換起始時間 97權息、標的類別(一般 除權 除息 轉換標的) 98前次揭示價 99前次揭示量
        public double IndexChange { set; get; }
        /// <summary>
        /// From here on, the fields up to PreviousVolume are copied from the frame as raw strings
        /// with "" for missing ids.
        /// </summary>
        public string ExercisePrice { set; get; }
        public string TheoreticalPrice { set; get; }
        public string EndTrade { set; get; }
        public string Ratio { set; get; }
        public string RecordingDate { set; get; }
        public string BoardCode { set; get; }
        public string LastTradedVolume { set; get; }
        public string AlertDateTime { set; get; }
        public string Source { set; get; }
        public string Crossing { set; get; }
        public string CloseVolume { set; get; }
        public string SharePerLot { set; get; }
        public string DistributionDate { set; get; }
        public string CorporateActionType { set; get; }
        public string PreviousPrice { set; get; }
        public string PreviousVolume { set; get; }

        // 100 ~ 116
        // 100買方券商代號 101賣方券商代號 102買方外資成交金額 103賣方外資成交金額 104買方自資成交金額 105賣方自資成交金額 106買進最近揭示單量(股數) 107委買0最高單量 108委買0最低單量
        // 109委買0單量最高執行時間 110委買0單量最低執行時間 111賣出最近揭示單量(股數) 112賣出最高單量 113賣出最低單量 114賣出最高單量時間 115賣出最低單量時間 116平均成交價
        public string BuyerCode { set; get; }
        public string SellerCode { set; get; }
        public string BrokerForeignBuyerValue { set; get; }
        public string BrokerForeignSellerValue { set; get; }
        public string BrokerDomesticBuyerValue { set; get; }
        public string BrokerDomesticSellerValue { set; get; }
        /// <summary>
        /// BidLot, OfferLot and TradableLot are the only lot fields parsed to double; the Open,
        /// High and Low lot fields stay as text.
        /// </summary>
        public double BidLot { set; get; }
        public string OpenBidLot { set; get; }
        public string HighBidLot { set; get; }
        public string LowBidLot { set; get; }
        public double OfferLot { set; get; }
        public string OpenOfferLot { set; get; }
        public string HighOfferLot { set; get; }
        public string LowOfferLot { set; get; }
        public double TradableLot { set; get; }
        public string Capitalization { set; get; }
        /// <summary>
        /// Set from its own frame field in InitFromFraming, or computed as value divided by volume
        /// in InitFromVVFDataWS, whichever runs last.
        /// </summary>
        public double AveragePrice { set; get; }

        // 117 ~ 120
        // 漲跌百分比 118殖利率 119本益比 120最近成交值元
        public double PercentageChange { set; get; }
        /// <summary>
        /// PercentageChange is numeric and guarded by wsType, while DividendYield and
        /// PriceEarningRatio are plain text read every time.
        /// </summary>
        public string DividendYield { set; get; }
        public string PriceEarningRatio { set; get; }
        public double LastTradedValue { set; get; }

        // 121 ~ 127
        // 121最近成交單量(張) 122最近收盤量(股) 123本日初次揭示價發送時間 124 尚未啟用 125 尚未啟用 126 尚未啟用 127當盤成交均價(保留二位小數)
        public string LastTradedLot { set; get; }
        public string CloseLot { set; get; }
        public string PreviousLot { set; get; }
        /// <summary>
        /// Filled from field ids 124, 125 and 126 written as literal numbers rather than through
        /// Enums.FieldId.
        /// </summary>
        public string NotUsed1 { set; get; }
        public string NotUsed2 { set; get; }
        public string NotUsed3 { set; get; }
        public string AveragePriceForAllBoard { set; get; }

        // 128 ~ 156
        // 029當盤試搓成交均價(四位小數) 30~35 尚未啟用 150集合競價預估成交價 151揭示種類 152 可轉讓次數 153 年度最高 154 年度最低 155 参考價來源 156 選用類別
        public string IEP { set; get; }
        public string IEV { set; get; }
        public string CrossType { set; get; }

        // 服務器自定義欄位
        /// <summary>
        /// 大盤漲跌百分比
        /// </summary>
        public double IndexPercentageChange { get; set; }

        /// <summary>
        /// 版本號 - 解決交易明細帶入問題
        /// </summary>
        public long RowVersion { get; set; }

        /// <summary>
        /// Raw field text keyed by numeric field id. It is written by SetDataValue and read by
        /// GetDataValue and the helpers built on it. It is never cleared, so ids from an earlier
        /// frame stay and are read again by a later InitFromFraming unless the new frame overwrites
        /// them.
        /// </summary>
        private readonly Dictionary<int, string> _dataValues = new Dictionary<int, string>();

        /// <summary>
        /// Sets every string property to "" and every numeric one to 0, so no property is null
        /// before any InitFrom... call.
        /// </summary>
        public IQP_QuoteEntity()
        {
            Code = "";
            Name = "";
            ShortName = "";
            Status = "";
            ListingDate = "";
            Group = "";
            Subgroup = "";
            ListedShares = "";
            TradableShares = "";
            Ipo = "";
            ParValue = "";
            BasePrice = "";
            OwnByForeign = "";
            Remark = "";
            EarningPerShare = "";
            ExDate = "";
            PayDate = "";
            Dividend = "";
            DividendPerShare = "";
            CumDate = "";
            DividendType = "";
            NetTangibleAsset = "";
            PriceToBookValue = "";
            Underwriter = "";
            // Numeric defaults of 0 match what getDataDblValue returns for a missing field.
            // Because of this, an unfilled entity and one filled from a frame without the field
            // read the same.
            BidPrice = 0.0D;
            OpenBidPrice = "";
            TimeOpenBidPrice = "";
            HighBidPrice = "";
            TimeHighBidPrice = "";
            LowBidPrice = "";
            TimeLowBidPrice = "";
            BidVolume = "";
            OpenBidVolume = "";
            TimeOpenBidVolume = "";
            HighBidVolume = "";
            TimeHighBidVolume = "";
            LowBidVolume = "";
            TimeLowBidVolume = "";
            NumberOfOfferOrders = "";
            OfferPrice = 0.0D;
            OpenOfferPrice = "";
            TimeOpenOfferPrice = "";
            HighOfferPrice = "";
            TimeHighOfferPrice = "";
            LowOfferPrice = "";
            TimeLowOfferPrice = "";
            OfferVolume = "";
            OpenOfferVolume = "";
            TimeOpenOfferVolume = "";
            HighOfferVolume = "";
            TimeHighOfferVolume = "";
            LowOfferVolume = "";
            TimeLowOfferVolume = "";
            NumberOfBidOrders = "";
            OpenPrice = 0.0D;
            TimeOpenPrice = "";
            LastTradedPrice = 0.0D;
            HighTradedPrice = 0.0D;
            TimeHighTradePrice = "";
            LowTradePrice = 0.0D;
            TimeLowTradePrice = "";
            ClosePrice = 0.0D;
            TimeClosePrice = "";
            DateClosePrice = "";
            TradableVolume = 0.0D;
            TradableValue = 0.0D;
            BoughtValue = 0.0D;
            SoldValue = 0.0D;
            BoughtFrequency = 0.0D;
            SoldFrequency = 0.0D;
            TotalFrequency = 0.0D;
            ExchangeBaseValue = "";
            ExchangeBaseMarket = "";
            LastIndex = 0.0D;
            OpenIndex = 0.0D;
            TimeOpenIndex = "";
            HighIndex = 0.0D;
            TimeHighIndex = "";
            LowIndex = 0.0D;
            TimeLowIndex = "";
            CloseIndex = 0.0D;
            TimeCloseIndex = "";
            PriceChange = 0.0D;
            IndexChange = 0.0D;
            ExercisePrice = "";
            TheoreticalPrice = "";
            EndTrade = "";
            Ratio = "";
            RecordingDate = "";
            BoardCode = "";
            LastTradedVolume = "";
            AlertDateTime = "";
            Source = "";
            Crossing = "";
            CloseVolume = "";
            SharePerLot = "";
            DistributionDate = "";
            CorporateActionType = "";
            PreviousPrice = "";
            PreviousVolume = "";
            BuyerCode = "";
            SellerCode = "";
            BrokerForeignBuyerValue = "";
            BrokerForeignSellerValue = "";
            BrokerDomesticBuyerValue = "";
            BrokerDomesticSellerValue = "";
            BidLot = 0.0D;
            OpenBidLot = "";
            HighBidLot = "";
            LowBidLot = "";
            OfferLot = 0.0D;
            OpenOfferLot = "";
            HighOfferLot = "";
            LowOfferLot = "";
            TradableLot = 0.0D;
            Capitalization = "";
            AveragePrice = 0.0D;
            PercentageChange = 0.0D;
            DividendYield = "";
            PriceEarningRatio = "";
            LastTradedValue = 0.0D;
            LastTradedLot = "";
            CloseLot = "";
            PreviousLot = "";
            NotUsed1 = "";
            NotUsed2 = "";
            NotUsed3 = "";
            AveragePriceForAllBoard = "";
            IEP = "";
            IEV = "";
            CrossType = "";
            IndexPercentageChange = 0.0D;
            RowVersion = 0L;

        }

        /// <summary>
        /// Works in two passes. The loop first records every usable field into _dataValues, and
        /// only after that are the properties read from the dictionary. This means a property
        /// reflects the whole frame plus anything left from earlier frames, not the field order
        /// within the frame.
        /// </summary>
        public void InitFromFraming(QuoteFrameData quoteData, bool wsType = false)
        {
            // TryParse sets its out value to 0 when it fails. The -1 assignment below keeps an
            // unparsable id from being stored as field 0. For example, "abc" becomes -1 and is
            // skipped, "-3" is skipped by the < 0 check, and "12" is stored under 12.
            var fieldIdInt = 0;
            foreach (var data in quoteData.QuoteData)
            {
                if (!int.TryParse(data.FieldId, out fieldIdInt))
                {
                    fieldIdInt = -1;
                }

                if (fieldIdInt < 0)
                {
                    continue;
                }

                // The indexer assignment overwrites, so if a frame repeats an id, the last
                // occurrence is the one kept.
                SetDataValue(fieldIdInt, data.FieldValue);
            }

            // 當WsType為true時，跳過部份參數。
            // 因為WebScoket同時會帶入多種類型行情進來，為了防止往後編號有修正時，造成舊行情資料被覆蓋。
            if (!wsType)
            {
                // When wsType is true, these sixteen numeric values keep their current contents,
                // which may have been set by InitFromQuoteDataWS, InitFromQuoteIDXDataWS or
                // InitFromVVFDataWS. All other properties below are still refreshed from the
                // dictionary.
                OpenPrice = this.getDataDblValue((int)Enums.FieldId.OpenPrice);
                LastTradedPrice = this.getDataDblValue((int)Enums.FieldId.LastTradedPrice);
                HighTradedPrice = this.getDataDblValue((int)Enums.FieldId.HighTradePrice);
                LowTradePrice = this.getDataDblValue((int)Enums.FieldId.LowTradePrice);
                ClosePrice = this.getDataDblValue((int)Enums.FieldId.ClosePrice);
                PriceChange = this.getDataDblValue((int)Enums.FieldId.PriceChange);
                PercentageChange = this.getDataDblValue((int)Enums.FieldId.PercentageChange);
                TradableVolume = this.getDataDblValue((int)Enums.FieldId.TradableVolume);
                TradableValue = this.getDataDblValue((int)Enums.FieldId.TradableValue);
                TotalFrequency = this.getDataDblValue((int)Enums.FieldId.TotalFrequency);
                LastIndex = this.getDataDblValue((int)Enums.FieldId.LastIndex);
                OpenIndex = this.getDataDblValue((int)Enums.FieldId.OpenIndex);
                HighIndex = this.getDataDblValue((int)Enums.FieldId.HighIndex);
                LowIndex = this.getDataDblValue((int)Enums.FieldId.LowIndex);
                CloseIndex = this.getDataDblValue((int)Enums.FieldId.CloseIndex);
                IndexChange = this.getDataDblValue((int)Enums.FieldId.IndexChange);
            }

            // getValue returns "" for an id that is absent or stored as null, so string properties
            // fall back to the same value the constructor gives them.
            Code = this.getValue((int)Enums.FieldId.Code, "");
            Name = this.getValue((int)Enums.FieldId.Name, "");
            ShortName = this.getValue((int)Enums.FieldId.ShortName, "");
            Status = this.getValue((int)Enums.FieldId.Status, "");
            ListingDate = this.getValue((int)Enums.FieldId.ListingDate, "");
            Group = this.getValue((int)Enums.FieldId.Group, "");
            Subgroup = this.getValue((int)Enums.FieldId.Subgroup, "");
            ListedShares = this.getValue((int)Enums.FieldId.ListedShares, "");
            TradableShares = this.getValue((int)Enums.FieldId.TradebleShares, "");
            Ipo = this.getValue((int)Enums.FieldId.Ipo, "");
            ParValue = this.getValue((int)Enums.FieldId.ParValue, "");
            BasePrice = this.getValue((int)Enums.FieldId.BasePrice, "");
            OwnByForeign = this.getValue((int)Enums.FieldId.OwnByForeign, "");
            Remark = this.getValue((int)Enums.FieldId.Remark, "");
            EarningPerShare = this.getValue((int)Enums.FieldId.EarningPerShare, "");
            ExDate = this.getValue((int)Enums.FieldId.ExDate, "");
            PayDate = this.getValue((int)Enums.FieldId.PayDate, "");
            Dividend = this.getValue((int)Enums.FieldId.Dividend, "");
            DividendPerShare = this.getValue((int)Enums.FieldId.DividendPerShare, "");
            CumDate = this.getValue((int)Enums.FieldId.CumDate, "");
            DividendType = this.getValue((int)Enums.FieldId.DividendType, "");
            NetTangibleAsset = this.getValue((int)Enums.FieldId.NetTangibleAsset, "");
            PriceToBookValue = this.getValue((int)Enums.FieldId.PriceToBookValue, "");
            Underwriter = this.getValue((int)Enums.FieldId.Underwriter, "");
            // Parsed with invariant culture and thousands separators allowed. For example,
            // "1,234.5" gives 1234.5 and "abc" gives 0.
            BidPrice = this.getDataDblValue((int)Enums.FieldId.BidPrice);
            OpenBidPrice = this.getValue((int)Enums.FieldId.OpenBidPrice, "");
            TimeOpenBidPrice = this.getValue((int)Enums.FieldId.TimeOpenBidPrice, "");
            HighBidPrice = this.getValue((int)Enums.FieldId.HighBidPrice, "");
            TimeHighBidPrice = this.getValue((int)Enums.FieldId.TimeHighBidPrice, "");
            LowBidPrice = this.getValue((int)Enums.FieldId.LowBidPrice, "");
            TimeLowBidPrice = this.getValue((int)Enums.FieldId.TimeLowBidPrice, "");
            BidVolume = this.getValue((int)Enums.FieldId.BidVolume, "");
            OpenBidVolume = this.getValue((int)Enums.FieldId.OpenBidVolume, "");
            TimeOpenBidVolume = this.getValue((int)Enums.FieldId.TimeOpenBidVolume, "");
            HighBidVolume = this.getValue((int)Enums.FieldId.HighBidVolume, "");
            TimeHighBidVolume = this.getValue((int)Enums.FieldId.TimeHighBidVolume, "");
            LowBidVolume = this.getValue((int)Enums.FieldId.LowBidVolume, "");
            TimeLowBidVolume = this.getValue((int)Enums.FieldId.TimeLowBidVolume, "");
            NumberOfOfferOrders = this.getValue((int)Enums.FieldId.NumberOfOfferOrders, "");
            OfferPrice = this.getDataDblValue((int)Enums.FieldId.OfferPrice);
            OpenOfferPrice = this.getValue((int)Enums.FieldId.OpenOfferPrice, "");
            TimeOpenOfferPrice = this.getValue((int)Enums.FieldId.TimeOpenOfferPrice, "");
            HighOfferPrice = this.getValue((int)Enums.FieldId.HighOfferPrice, "");
            TimeHighOfferPrice = this.getValue((int)Enums.FieldId.TimeHighOfferPrice, "");
            LowOfferPrice = this.getValue((int)Enums.FieldId.LowOfferPrice, "");
            TimeLowOfferPrice = this.getValue((int)Enums.FieldId.TimeLowOfferPrice, "");
            OfferVolume = this.getValue((int)Enums.FieldId.OfferVolume, "");
            OpenOfferVolume = this.getValue((int)Enums.FieldId.OpenOfferVolume, "");
            TimeOpenOfferVolume = this.getValue((int)Enums.FieldId.TimeOpenOfferVolume, "");
            HighOfferVolume = this.getValue((int)Enums.FieldId.HighOfferVolume, "");
            TimeHighOfferVolume = this.getValue((int)Enums.FieldId.TimeHighOfferVolume, "");
            LowOfferVolume = this.getValue((int)Enums.FieldId.LowOfferVolume, "");
            TimeLowOfferVolume = this.getValue((int)Enums.FieldId.TimeLowOfferVolume, "");
            NumberOfBidOrders = this.getValue((int)Enums.FieldId.NumberOfBidOrders, "");
            TimeOpenPrice = this.getValue((int)Enums.FieldId.TimeOpenPrice, "");
            TimeHighTradePrice = this.getValue((int)Enums.FieldId.TimeHighTradePrice, "");
            TimeLowTradePrice = this.getValue((int)Enums.FieldId.TimeLowTradePrice, "");
            TimeClosePrice = this.getValue((int)Enums.FieldId.TimeClosePrice, "");
            DateClosePrice = this.getValue((int)Enums.FieldId.DateClosePrice, "");
            BoughtValue = this.getDataDblValue((int)Enums.FieldId.BoughtValue);
            SoldValue = this.getDataDblValue((int)Enums.FieldId.SoldValue);
            BoughtFrequency = this.getDataDblValue((int)Enums.FieldId.BoughtFrequency);
            SoldFrequency = this.getDataDblValue((int)Enums.FieldId.SoldFrequency);
            ExchangeBaseValue = this.getValue((int)Enums.FieldId.ExchangeBaseValue, "");
            ExchangeBaseMarket = this.getValue((int)Enums.FieldId.ExchangeBaseMarket, "");
            TimeOpenIndex = this.getValue((int)Enums.FieldId.TimeOpenIndex, "");
            TimeHighIndex = this.getValue((int)Enums.FieldId.TimeHighIndex, "");
            TimeLowIndex = this.getValue((int)Enums.FieldId.TimeLowIndex, "");
            TimeCloseIndex = this.getValue((int)Enums.FieldId.TimeCloseIndex, "");
            ExercisePrice = this.getValue((int)Enums.FieldId.ExercisePrice, "");
            TheoreticalPrice = this.getValue((int)Enums.FieldId.TheoreticalPrice, "");
            EndTrade = this.getValue((int)Enums.FieldId.EndTrade, "");
            Ratio = this.getValue((int)Enums.FieldId.Ratio, "");
            RecordingDate = this.getValue((int)Enums.FieldId.RecordingDate, "");
            BoardCode = this.getValue((int)Enums.FieldId.BoardCode, "");
            LastTradedVolume = this.getValue((int)Enums.FieldId.LastTradedVolume, "");
            AlertDateTime = this.getValue((int)Enums.FieldId.AlertDateTime, "");
            Source = this.getValue((int)Enums.FieldId.Source, "");
            Crossing = this.getValue((int)Enums.FieldId.Crossing, "");
            CloseVolume = this.getValue((int)Enums.FieldId.CloseVolume, "");
            SharePerLot = this.getValue((int)Enums.FieldId.SharePerLot, "");
            DistributionDate = this.getValue((int)Enums.FieldId.DistributionDate, "");
            CorporateActionType = this.getValue((int)Enums.FieldId.CorporateActionType, "");
            PreviousPrice = this.getValue((int)Enums.FieldId.PreviousPrice, "");
            PreviousVolume = this.getValue((int)Enums.FieldId.PreviousVolume, "");
            BuyerCode = this.getValue((int)Enums.FieldId.BuyerCode, "");
            SellerCode = this.getValue((int)Enums.FieldId.SellerCode, "");
            BrokerForeignBuyerValue = this.getValue((int)Enums.FieldId.BrokerForeignBuyerValue, "");
            BrokerForeignSellerValue = this.getValue((int)Enums.FieldId.BrokerForeignSellerValue, "");
            BrokerDomesticBuyerValue = this.getValue((int)Enums.FieldId.BrokerDomesticBuyerValue, "");
            BrokerDomesticSellerValue = this.getValue((int)Enums.FieldId.BrokerDomesticSellerValue, "");
            BidLot = this.getDataDblValue((int)Enums.FieldId.BidLot);
            OpenBidLot = this.getValue((int)Enums.FieldId.OpenBidLot, "");
            HighBidLot = this.getValue((int)Enums.FieldId.HighBidLot, "");
            LowBidLot = this.getValue((int)Enums.FieldId.LowBidLot, "");
            OfferLot = this.getDataDblValue((int)Enums.FieldId.OfferLot);
            OpenOfferLot = this.getValue((int)Enums.FieldId.OpenOfferLot, "");
            HighOfferLot = this.getValue((int)Enums.FieldId.HighOfferLot, "");
            LowOfferLot = this.getValue((int)Enums.FieldId.LowOfferLot, "");
            TradableLot = this.getDataDblValue((int)Enums.FieldId.TradableLot);
            Capitalization = this.getValue((int)Enums.FieldId.Capitalization, "");
            // AveragePrice is read here regardless of wsType, so it replaces any value
            // InitFromVVFDataWS computed, and becomes 0 if the field is absent.
            AveragePrice = this.getDataDblValue((int)Enums.FieldId.AveragePrice);
            DividendYield = this.getValue((int)Enums.FieldId.DividendYield, "");
            PriceEarningRatio = this.getValue((int)Enums.FieldId.PriceEarningRatio, "");
            LastTradedValue = this.getDataDblValue((int)Enums.FieldId.LastTradedValue);
            LastTradedLot = this.getValue((int)Enums.FieldId.LastTradedLot, "");
            CloseLot = this.getValue((int)Enums.FieldId.CloseLot, "");
            PreviousLot = this.getValue((int)Enums.FieldId.PreviousLot, "");
            // These ids are looked up as the literal numbers 124, 125 and 126.
            NotUsed1 = this.getValue(124, "");
            NotUsed2 = this.getValue(125, "");
            NotUsed3 = this.getValue(126, "");
            AveragePriceForAllBoard = this.getValue((int)Enums.FieldId.AveragePriceForAllBoard, "");
            // Both come from the same IepIev dictionary entry: IEP is the part before the first
            // "-" and IEV the part after it.
            IEP = this.getIEP();
            IEV = this.getIEV();
            CrossType = this.getValue((int)Enums.FieldId.CrossType, "");
        }

        /// <summary>
        /// Sets Code and seven stock price properties from the text fields of an IqpPriceData,
        /// parsing each through getDblValue so that missing or unparsable text gives 0. _dataValues
        /// and all other properties are left as they were.
        /// </summary>
        public void InitFromQuoteDataWS(IqpPriceData data)
        {
            Code = data.Code;
            OpenPrice = this.getDblValue(data.OpenPx);
            LastTradedPrice = this.getDblValue(data.LastPx);
            HighTradedPrice = this.getDblValue(data.HighPx);
            LowTradePrice = this.getDblValue(data.LowPx);
            ClosePrice = this.getDblValue(data.ClosePx);
            PriceChange = this.getDblValue(data.ChangePx);
            PercentageChange = this.getDblValue(data.ChangePxPercent);
        }

        /// <summary>
        /// Takes the same IqpPriceData shape as InitFromQuoteDataWS but writes it into the index
        /// properties. It is the only method here that sets IndexPercentageChange.
        /// </summary>
        public void InitFromQuoteIDXDataWS(IqpPriceData data)
        {
            Code = data.Code;
            OpenIndex = this.getDblValue(data.OpenPx);
            LastIndex = this.getDblValue(data.LastPx);
            HighIndex = this.getDblValue(data.HighPx);
            LowIndex = this.getDblValue(data.LowPx);
            CloseIndex = this.getDblValue(data.ClosePx);
            IndexChange = this.getDblValue(data.ChangePx);
            IndexPercentageChange = this.getDblValue(data.ChangePxPercent);
        }

        /// <summary>
        /// Sets Code, volume, value and frequency from an IqpVVFData and derives AveragePrice from
        /// them. Each text that fails to parse becomes 0.
        /// </summary>
        public void InitFromVVFDataWS(IqpVVFData data)
        {
            Code = data.Code;
            TradableVolume = this.getDblValue(data.Volume);
            TradableValue = this.getDblValue(data.Value);
            TotalFrequency = this.getDblValue(data.Frequency);
            // Depends on the two lines above having already parsed volume and value. For example,
            // Volume "2000" and Value "50000" give 25. A volume of 0, or one that fails to parse,
            // gives 0 instead of a division by zero.
            AveragePrice = TradableVolume > 0 ? TradableValue / TradableVolume : 0;
        }

        /// <summary>
        /// A later call for the same id replaces the earlier text. A null value is stored as null,
        /// which GetDataValue then returns exactly as it does for a missing id.
        /// </summary>
        public void SetDataValue(int fieldId, string value)
        {
            _dataValues[fieldId] = value;
        }

        /// <summary>
        /// Returns null both for an unknown id and for an id stored with null. Callers use ?? or
        /// TryParse to turn that into a default.
        /// </summary>
        public string GetDataValue(int fieldId)
        {
            if (!_dataValues.ContainsKey(fieldId))
            {
                return null;
            }

            return _dataValues[fieldId];
        }

        /// <summary>
        /// The field text is read with a dot as the decimal separator, whatever the thread's
        /// culture. Null or unparsable text gives defaultValue.
        /// </summary>
        public double getDataDblValue(int fieldId, double defaultValue = 0)
        {
            // NumberStyles.Float also accepts surrounding whitespace, a leading sign and an
            // exponent, so " -1.5E3 " gives -1500. A missing id passes null to TryParse, which
            // fails and yields defaultValue. Callers in this class never pass a default, so they
            // get 0.
            var result = 0.0D;
            if (!double.TryParse(GetDataValue(fieldId), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                return defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Uses the same parsing rules as getDataDblValue, but on text supplied directly. The
        /// InitFrom...WS methods use it because their data never goes through _dataValues.
        /// </summary>
        public double getDblValue(string value, double defaultValue = 0)
        {
            var result = 0.0D;
            if (!double.TryParse(value, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                return defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Only null is replaced by defaultValue. An id stored with "" returns "".
        /// </summary>
        public string getValue(int fieldId, string defaultValue = "")
        {
            return GetDataValue(fieldId) ?? defaultValue;
        }

        /// <summary>
        /// Part 0 of the IepIev field.
        /// </summary>
        private string getIEP()
        {
            return GetValueFromDictionary((int)Enums.FieldId.IepIev, 0);
        }

        /// <summary>
        /// Part 1 of the IepIev field.
        /// </summary>
        private string getIEV()
        {
            return GetValueFromDictionary((int)Enums.FieldId.IepIev, 1);
        }

        /// <summary>
        /// Returns "0" when the field is absent or empty, or when the requested part is missing or
        /// empty. For example, "12.5-3000" gives IEP "12.5" and IEV "3000". "12.5" gives IEV "0"
        /// because the split has only one element. "-3000" gives IEP "0" and IEV "3000". In
        /// "12.5-3000-7", the third part is ignored.
        /// </summary>
        private string GetValueFromDictionary(int key, int splitIndex)
        {
            if (!_dataValues.ContainsKey(key) || string.IsNullOrEmpty(_dataValues[key]))
            {
                return "0";
            }

            // StringSplitOptions.None keeps empty entries, so positions are preserved. For
            // example, "-3000" splits into "" and "3000", and IEV is still found at index 1.
            var arr = _dataValues[key].Split(new[] { "-" }, StringSplitOptions.None);
            if (arr.Length <= splitIndex || string.IsNullOrEmpty(arr[splitIndex]))
            {
                return "0";
            }
            return arr[splitIndex];
        }

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies the string, double and long properties directly, but copies only
        /// the reference to _dataValues. Because of this, SetDataValue or InitFromFraming on either
        /// the clone or the original writes into the dictionary both of them read.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
