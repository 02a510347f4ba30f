/*
 * Holds one trade, fills it from either of two framed message types, and lets other TradeEntity
 * records update it or add into it. Both InitFromFraming overloads derive TradeKey and two
 * concatenated matching keys from the frame and seed Channel from the market reference. UpdateData
 * replaces identifying, status and key fields from a newer record, while UpdateSummary adds lot,
 * volume and amount and appends channel codes not yet present. TryAddKey records keys in an
 * externally assigned HashUniqCode set under a per-instance lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace TALRANIA.Net.Communication
{
    public class TradeEntity : IUpdatable<TradeEntity>, ICloneable
    {
        /// <summary>
        /// Browsable(false) hides the property from property grids and other UI that honours the
        /// attribute; here it marks keys and bookkeeping values.
        /// </summary>
        [Browsable(false)]
        public string TradeKey { get; set; }
        public int TradeID { get; set; }

        public string MarketTradeId { get; set; }
        public string TradeTime { get; set; }
        [Browsable(false)]
        public string OrderTime { get; set; }
        public string BoardId { get; set; }
        public string CounterpartBrokerId { get; set; }
        public string BuySell { get; set; }
        public string StockId { get; set; }
        public string InvestorType { get; set; }
        public double TradePrice { get; set; }
        public double TradeLot { get; set; }
        public double TradeVolume { get; set; }
        public double Amount { get; set; }
        public string MarketReference { get; set; }
        public string MarketOrderId { get; set; }
        public string TradeStatus { get; set; }
        public string MarketId { get; set; }
        public string BrokerId { get; set; }
        [Browsable(false)]
        public int RecordCount { get; set; }
        public string ComplianceID { get; set; }
        public string ClientID2 { get; set; }
        public int OrderID { get; set; }
        public string ClientName { get; set; }
        public string SalesPersonID { get; set; }
        public string ClientAlt { get; set; }
        public string ClientId { get; set; }
        public string SalesName { get; set; }
        [Browsable(false)]
        public long RowVersion { get; set; }
        [Browsable(false)]
        public string NoCPFirmKey { get; set; }
        [Browsable(false)]
        public string NoCPFirmWMktOrdIDKey { get; set; }
        public string Channel { get; set; }

        /// <summary>
        /// Guards HashUniqCode in TryAddKey; being per instance, it only serializes calls made
        /// through this entity or its clones.
        /// </summary>
        private readonly object _lock = new object();

        public TradeEntity()
        { }

        #region For the handler control 

        /// <summary>
        /// Starts null because the constructor does not create it, so callers must assign a set
        /// before TryAddKey or the Add call throws NullReferenceException.
        /// </summary>
        public HashSet<string> HashUniqCode { get; set; }
        /// <summary>
        /// Returns true only the first time a key enters the set; a repeated key returns false and
        /// leaves the set unchanged.
        /// </summary>
        public bool TryAddKey(string key)
        {
            lock (_lock)
            {
                return HashUniqCode.Add(key);
            }
        }

        #endregion

        #region IUpdatable<TradeEntity>

        /// <summary>
        /// Returns the last two characters of the reference, trimmed, as a channel code. For
        /// example "ORD12345WB" gives "WB". The result is empty for null or empty input, for
        /// references of two characters or fewer, or when oldReference already contains that
        /// channel code.
        /// </summary>
        private string getChannel(string newReference, string oldReference = "")
        {
            if (string.IsNullOrEmpty(newReference))
                return string.Empty;

            if (newReference.Length <= 2)
                return string.Empty;

            // Trim can shorten the code: "ORD1234 B" gives "B", and a reference ending in two
            // spaces gives "", which the Contains test on the next line then turns into an empty
            // result.
            string channel = newReference.Substring(newReference.Length - 2, 2).Trim();
            // oldReference must not be null since Contains is called on it; a substring match
            // counts, so "WB" is rejected when the old text is "XWBY".
            return oldReference.Contains(channel) ? string.Empty : channel;
        }

        /// <summary>
        /// Overwrites ids, times, references, status, client and sales details, both matching keys
        /// and RowVersion with newData's values, nulls included; price, lot, volume, amount, side,
        /// stock, board, TradeKey and Channel keep their current values.
        /// </summary>
        public void UpdateData(TradeEntity newData, bool suppressNotify = false)
        {
            this.TradeID = newData.TradeID;
            this.MarketTradeId = newData.MarketTradeId;
            this.TradeTime = newData.TradeTime;
            this.OrderTime = newData.OrderTime;
            this.MarketReference = newData.MarketReference;
            this.MarketOrderId = newData.MarketOrderId;
            this.TradeStatus = newData.TradeStatus;
            this.ComplianceID = newData.ComplianceID;
            this.OrderID = newData.OrderID;
            this.ClientName = newData.ClientName;
            this.SalesPersonID = newData.SalesPersonID;
            this.ClientAlt = newData.ClientAlt;
            this.ClientId = newData.ClientId;
            this.SalesName = newData.SalesName;
            this.NoCPFirmKey = newData.NoCPFirmKey;
            this.NoCPFirmWMktOrdIDKey = newData.NoCPFirmWMktOrdIDKey;
            this.RowVersion = newData.RowVersion;
        }

        /// <summary>
        /// Adds data's totals to this entity's, so merging volumes of 100 and 50 leaves 150;
        /// passing the same record twice counts it twice, and identity fields are not touched.
        /// </summary>
        public void UpdateSummary(TradeEntity data)
        {
            this.TradeLot += data.TradeLot;
            this.TradeVolume += data.TradeVolume;
            this.Amount += data.Amount;

            // Checks the reference's channel code against the channel text gathered so far. An
            // empty string, or a code already contained in that text, adds nothing.
            var newChannel = getChannel(data.MarketReference, this.Channel);
            // Codes are appended with no separator, so Channel "WB" plus a new "XY" becomes
            // "WBXY".
            this.Channel += newChannel;
        }

        #endregion

        #region 

        /// <summary>
        /// The value from Utility.DeleteDecimal is written back into data.TradePrice before
        /// anything else, so the caller's frame is modified and both matching keys and TradePrice
        /// are built from that returned value.
        /// </summary>
        public void InitFromFraming(TALRANIA.ProtocolFraming.MIFrame.MIDataAllRTTrade data)
        {
            data.TradePrice = Utility.DeleteDecimal(data.TradePrice);
            this.TradeID = Utility.GetIntValue(data.TradeId);
            // Trimmed id and side are joined, so "T100" and "B" give "T100B"; MarketTradeId and
            // BuySell must be non-null for Trim, while the two matching keys join untrimmed values
            // with no separator.
            this.TradeKey = data.MarketTradeId.Trim() + data.BuySell.Trim();
            this.NoCPFirmKey = data.ClientID + data.BuySell + data.StockId + data.TradePrice.ToString();
            this.NoCPFirmWMktOrdIDKey = data.MarketOrderId + data.ClientID + data.BuySell + data.StockId + data.TradePrice.ToString();
            this.MarketTradeId = data.MarketTradeId.Trim();
            this.BuySell = data.BuySell.Trim();
            this.TradeTime = data.TradeTime;
            this.OrderTime = data.OrderTime;
            this.BoardId = data.BoardId;
            this.CounterpartBrokerId = data.CounterpartBrokerId;
            this.StockId = data.StockId;
            this.InvestorType = data.InvestorType;
            this.TradePrice = Utility.GetDblValue(data.TradePrice);
            // Math.Floor drops any fractional lot, turning 2.7 into 2.
            this.TradeLot = Math.Floor(Utility.GetDblValue(data.TradeLot));
            this.TradeVolume = Utility.GetDblValue(data.TradeVolume);
            this.Amount = Utility.GetDblValue(data.Amount);
            this.MarketReference = data.MarketReference;
            this.MarketOrderId = data.MarketOrderId;
            this.TradeStatus = data.TradeStatus;
            this.MarketId = data.MarketId;
            this.BrokerId = data.BrokerId;
            this.RecordCount = Utility.GetIntValue(data.RecordCount);
            this.ComplianceID = data.ComplianceID;
            this.ClientID2 = data.ClientID2;
            this.OrderID = Utility.GetIntValue(data.OrderID);
            this.ClientName = data.ClientName;
            this.SalesPersonID = data.SalesPersonID;
            this.ClientAlt = data.ClientALT;
            this.ClientId = data.ClientID;
            this.SalesName = data.SalesName;
            // Seeds Channel from this trade's own reference so later UpdateSummary calls append to
            // it.
            this.Channel = getChannel(data.MarketReference, "");
        }

        /// <summary>
        /// Maps the trade-list frame, which has no separate order time, record count, second client
        /// id, salesperson or alternate client, so those get MarketTime, 0 or "" and MarketId is
        /// fixed to "BEJ".
        /// </summary>
        public void InitFromFraming(TALRANIA.ProtocolFraming.MIFrame.MIDataTradeList data)
        {
            this.TradeID = Utility.GetIntValue(data.TradeId);
            // As in the other overload, the value returned by Utility.DeleteDecimal replaces
            // data.MarketPrice so the keys and TradePrice both use it.
            data.MarketPrice = Utility.DeleteDecimal(data.MarketPrice);
            this.TradeKey = data.MarketTradeId.Trim() + data.BuySell.Trim();
            this.NoCPFirmKey = data.ClientId + data.BuySell + data.StockId + data.MarketPrice.ToString();
            this.NoCPFirmWMktOrdIDKey = data.MarketOrderId + data.ClientId + data.BuySell + data.StockId + data.MarketPrice.ToString();
            this.MarketTradeId = data.MarketTradeId.Trim();
            this.BuySell = data.BuySell.Trim();
            this.TradeTime = data.MarketTime;
            this.OrderTime = data.MarketTime;
            this.BoardId = data.BoardId;
            this.CounterpartBrokerId = data.CounterpartBrokerId;
            this.StockId = data.StockId;
            this.InvestorType = data.InvestorType;
            this.TradePrice = Utility.GetDblValue(data.MarketPrice);
            this.TradeLot = Math.Floor(Utility.GetDblValue(data.MarketDoneLot));
            this.TradeVolume = Utility.GetDblValue(data.MarketDoneVolume);
            // Amount is computed, not read from the frame: price 1500 times volume 200 gives
            // 300000.
            this.Amount = this.TradePrice * this.TradeVolume;
            this.MarketReference = data.MarketReference;
            this.MarketOrderId = data.MarketOrderId;
            this.TradeStatus = data.MarketStatus;
            this.MarketId = "BEJ";
            this.BrokerId = data.BrokerId;
            this.RecordCount = 0;
            this.ComplianceID = data.ComplianceID;
            this.ClientID2 = "";
            this.OrderID = Utility.GetIntValue(data.OrderId);
            this.ClientName = data.ClientName;
            this.SalesPersonID = "";
            this.ClientAlt = "";
            this.ClientId = data.ClientId;
            this.SalesName = data.SalesName;
            this.Channel = getChannel(data.MarketReference, "");
        }

        /// <summary>
        /// The shallow copy shares HashUniqCode and _lock with the original, so TryAddKey on either
        /// works on the same set under the same lock.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
