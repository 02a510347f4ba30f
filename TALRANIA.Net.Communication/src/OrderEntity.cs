/*
 * Models one trading order as a mutable record and fills it from three kinds of protocol frames.
 * InitDataFromDataFrame copies a full server row, parsing numeric text through Utility and
 * splitting piped fields; InitDataFromOrderSave builds the local view of an order just submitted,
 * deriving volume, amount and outstanding totals and marking it "S"; InitDataFromOrderChangedData
 * applies only a status and fill update on top of an instance already filled, so it needs
 * OrderLot, OrderVolume, BoardID and LotInShare set first. Each of the three recomputes
 * AllowAmendWithrdaw from the private status set, and Clone gives a shallow copy.
 */
using TALRANIA.ProtocolFraming.RemoteTrading;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALRANIA.Net.Communication
{
    public class OrderEntity : ICloneable
    {
        #region Supported Property

        public bool Select { get; set; }
        public int OrderID { get; set; }
        public string BoardID { get; set; } = "";
        public string EntryTime { get; set; } = "";
        public string MatchTime { get; set; } = "";
        public string Advertisement { get; set; } = "N";
        // "N" -> No
        // "Y" -> Yes
        public string BasketOrder { get; set; } = "N";
        /// <summary>
        /// Display text for BasketOrder, filled only by InitDataFromDataFrame through
        /// Utility.BasketOrderConverter; otherwise it stays null.
        /// </summary>
        public string BasketOrder_UI { get; set; }
        public string BuySell { get; set; } = "";
        public string StockID { get; set; } = "";
        /// <summary>
        /// Forced to 0 whenever OrderType is "MK" in both full init methods, so a market order
        /// carries no price and, for a saved order, its Amount is 0 as well.
        /// </summary>
        public double OrderPrice { get; set; }
        public string InvestorType { get; set; } = "";
        /// <summary>
        /// Lots count board lots while OrderVolume counts shares, e.g. 5 lots at 100 shares per lot
        /// give 500 shares in InitDataFromOrderSave.
        /// </summary>
        public double OrderLot { get; set; }
        public double OrderVolume { get; set; }
        public string ClientID { get; set; } = "";
        public double OutstandingLot { get; set; }
        public double DoneLot { get; set; }
        public double DoneVolume { get; set; }
        public double PrevDoneVolume { get; set; }
        // Order status:
        // "O" --> Open
        // "P" --> Partial
        // "E" --> Executed
        // "D" --> Done
        // "S" --> Sending
        // "R" --> Reject
        // "C" --> Cancel
        // "G" --> Expired
        // "B" --> Badlog
        public string OrderStatus { get; set; } = "";
        public string MarketOrderID { get; set; } = "";
        public double OutstandingVolume { get; set; }
        public string Overlimit { get; set; } = "N";
        public string Short { get; set; } = "N";
        public double Amount { get; set; }
        public double TradeLimit { get; set; }
        public double StockBalance { get; set; }
        public string BrokerID { get; set; } = "";
        public int PrevOrderID { get; set; }
        public int NextOrderID { get; set; }
        public string OrderType { get; set; } = "";
        public string OrderExpire { get; set; } = "";
        /// <summary>
        /// The _UI properties hold display text that Utility derives from the raw code beside them.
        /// </summary>
        public string OrderExpire_UI { get; set; } = "";
        public string EntryBy { get; set; } = "";
        public string EntryTerminal { get; set; } = "";
        public string OpenBy { get; set; } = "";
        public string RejectBy { get; set; } = "";
        public string AmendBy { get; set; } = "";
        public string WithdrawBy { get; set; } = "";
        public string SplitBy { get; set; } = "";
        public double Liquidity { get; set; }
        public double DiffPrice { get; set; }
        public string PrevMarketOrderID { get; set; } = "";
        public string NextMarketOrderID { get; set; } = "";
        public string ClientOrderID { get; set; } = "";
        public string ClientOfficeID { get; set; } = "";
        public string SalesPersonID { get; set; } = "";
        public string DealerID { get; set; } = "";
        public string ControllerID { get; set; } = "";
        public string HandleInst { get; set; }
        public int ParentID { get; set; }
        public int ParentID2 { get; set; }
        public double ExecuteVolume { get; set; }
        public string ExecInst { get; set; }
        public string RequestID { get; set; }
        /// <summary>
        /// Shares per lot; the default of 1 means an instance never filled from a frame turns
        /// matched lots straight into the same number of shares in InitDataFromOrderChangedData.
        /// </summary>
        public int LotInShare { get; set; } = 1;
        public string MarketID { get; set; } = "";
        public string CurrencyID { get; set; } = "";
        public double AvgPx { get; set; }
        public double MktTradeVal { get; set; }
        public double MktTradeVol { get; set; }
        public int ParentMergeOrderID { get; set; }
        public int TypeMergeOrder { get; set; }
        public double PercentVolMergeOrder { get; set; }
        /// <summary>
        /// Kept as text and copied straight from frames without parsing.
        /// </summary>
        public string CurrentRatio { get; set; } = "0";
        public string Note { get; set; } = "";
        /// <summary>
        /// Stamped with local time when the object is built and overwritten by both full init
        /// methods; the month abbreviation follows the current culture.
        /// </summary>
        public string LastUpdate { get; set; } = DateTime.Now.ToString("dd-MMM-yy HH:mm:ss");
        public string ComplianceID { get; set; } = "";
        public string ApproveBy { get; set; } = "";
        /// <summary>
        /// Meaningful only for basket orders; both full init methods reset it to "00:00:00" when
        /// BasketOrder is "0" or "N".
        /// </summary>
        public string BasketSendTime { get; set; } = "00:00:00";
        public string ClientID2 { get; set; } = "";
        public string TWAP { get; set; } = "0";
        public string ExpireTime { get; set; } = "";
        public string ExpireTime_UI { get; set; } = "";
        public int TRChannel { get; set; }
        public string Channel { get; set; }
        public string AltCode { get; set; } = "";
        public string ClientName { get; set; } = "";
        public string OnBehalf { get; set; } = "";
        public string DeliverTo { get; set; } = "";
        
        /// <summary>
        /// Second segment of a piped client order ID, or the WClOrdID of a change frame.
        /// </summary>
        public string WClientOrderID { get; set; } = "";
        public string LockUserCode { get; set; } = "";
        public string ClientID1 { get; set; } = "";
        public string AuditTrial { get; set; } = "";
        public string SettleDate { get; set; } = "";
        public string SettleDeliveryType { get; set; } = "";
        #endregion

        #region Other Property
        public int OrderFlag { get; set; }
        public int Record { get; set; }
        /// <summary>
        /// ServerRowVersion keeps the version sent by the server, while the constructor and both
        /// full init methods reset RowVersion to 0.
        /// </summary>
        public int ServerRowVersion { get; set; }
        public long RowVersion { get; set; }
        /// <summary>
        /// True when OrderStatus is one of the codes in stateStatus; recomputed by the init
        /// methods, not by the OrderStatus setter, so setting OrderStatus directly leaves this flag
        /// as it was.
        /// </summary>
        public bool AllowAmendWithrdaw { get; set; }
        #endregion

        /// <summary>
        /// Every status listed above except "R" (Reject); an empty or unknown status also makes
        /// AllowAmendWithrdaw false.
        /// </summary>
        private readonly HashSet<string> stateStatus = new HashSet<string> { "B", "O", "P", "E", "D", "S", "C", "G" };

        /// <summary>
        /// Property and field initializers run before this body, so OrderStatus is already "" and
        /// AllowAmendWithrdaw starts false; channel 0 is resolved to its number and name through
        /// Utility.
        /// </summary>
        public OrderEntity()
        {
            int channel = 0;
            TRChannel = Utility.GetTradingChannel(channel);
            Channel = Utility.GetTradingChannelName(channel);
            AllowAmendWithrdaw = stateStatus.Contains(OrderStatus);
            Record = 0;
            ServerRowVersion = 0;
            RowVersion = 0;
        }

        /// <summary>
        /// Overwrites nearly every field from a full server row; numeric text passes through
        /// Utility.GetIntValue or GetDblValue, and data.EntryBy and data.ClientOrderID must be
        /// non-null because they are split.
        /// </summary>
        public void InitDataFromDataFrame(RTAllOrderData data)
        {
            OrderID = Utility.GetIntValue(data.OrderId);
            EntryTime = data.EntryTime;
            MatchTime = data.MatchTime;
            BoardID = data.BoardID;
            Advertisement = data.Advertisement;
            BasketOrder = data.BasketOrder;
            BuySell = data.BuySell;
            StockID = data.StockId;
            OrderPrice = Utility.GetDblValue(data.OrderPrice);
            OrderType = data.OrderType;
            if (OrderType == "MK")
            {
                OrderPrice = 0;
            }
            // Lot counts are floored to whole lots, e.g. a parsed 12.9 becomes 12, while volumes
            // are kept as sent.
            OrderLot = Math.Floor(Utility.GetDblValue(data.OrderLot));
            OrderVolume = Utility.GetDblValue(data.OrderVolume);
            ClientID = data.ClientId;
            InvestorType = data.InvestorType;
            OutstandingLot = Math.Floor(Utility.GetDblValue(data.OutstandingLot));
            DoneLot = Math.Floor(Utility.GetDblValue(data.DoneLot));
            DoneVolume = Utility.GetDblValue(data.DoneVolume);
            PrevDoneVolume = Utility.GetDblValue(data.PrevDoneVolume);
            OrderStatus = data.OrderStatus;
            MarketOrderID = data.MarketOrderId;
            OutstandingVolume = Utility.GetDblValue(data.OutstandingVolume);
            Overlimit = data.OverLimit;
            Short = data.Short;
            Amount = Utility.GetDblValue(data.Amount);
            TradeLimit = Utility.GetDblValue(data.TradeLimit);
            StockBalance = Utility.GetDblValue(data.StockBalance);
            BrokerID = data.BrokerId;
            PrevOrderID = Utility.GetIntValue(data.PrevOrderId);
            NextOrderID = Utility.GetIntValue(data.NextOrderId);
            OrderExpire = data.OrderExpire;
            OrderExpire_UI = Utility.GetOrderExpireName(data.OrderExpire, data.OrderType);
            // EntryBy arrives as user and terminal joined by "|", e.g. "u|t1|t2" gives EntryBy "u"
            // and EntryTerminal "t1|t2".
            List<string> EntryInfo = getEntryInfoList(data.EntryBy);
            EntryBy = EntryInfo[0];
            EntryTerminal = EntryInfo[1];
            OpenBy = data.OpenBy;
            RejectBy = data.RejectBy;
            AmendBy = data.AmmendBy;
            WithdrawBy = data.WithdrawBy;
            SplitBy = data.SplitBy;
            Liquidity = Utility.GetDblValue(data.Liquidity);
            PrevMarketOrderID = data.PrevMarketOrderId;
            NextMarketOrderID = data.NextMarketOrderId;
            ClientOfficeID = data.ClientOfficeId;
            SalesPersonID = data.SalesId;
            DealerID = data.DealerId;
            ControllerID = data.ControllerId;
            LotInShare = Utility.GetIntValue(data.LotInShare);
            MarketID = data.MarketId;
            CurrencyID = data.CurrencyId;
            CurrentRatio = data.CurrentRatio;
            Note = data.Note;
            LastUpdate = data.LastUpdate;
            Record = Utility.GetIntValue(data.RecordCount);
            DiffPrice = Utility.GetDblValue(data.DiffPrice);
            ComplianceID = data.ComplianceID;
            ApproveBy = data.ApproveBy;
            BasketOrder_UI = Utility.BasketOrderConverter(data.BasketOrder);
            // Only basket orders keep the server's send time; "0" and "N" both count as not a
            // basket.
            if ((BasketOrder.Equals("0")) || (BasketOrder.Equals("N")))
            {
                BasketSendTime = "00:00:00";
            }
            else
            {
                BasketSendTime = data.BasketSendTime;
            }
            // Split always yields at least one part: "A|B" gives ClientOrderID "A" and
            // WClientOrderID "B", while "A" alone sets only ClientOrderID and leaves
            // WClientOrderID as it was.
            string[] ClientOrderIDs = data.ClientOrderID.Split(new string[] { "|" }, StringSplitOptions.None);
            if (ClientOrderIDs.Length > 0)
            {
                ClientOrderID = ClientOrderIDs[0];
            }
            if (ClientOrderIDs.Length > 1)
            {
                WClientOrderID = ClientOrderIDs[1];
            }
            ClientID2 = data.ClientID2;
            TWAP = data.TWAP;
            ExpireTime = data.ExpireTime;
            ExpireTime_UI = Utility.ExpiredDateConverter(data.ExpireTime, data.OrderExpire);
            AltCode = data.AltCode;
            ClientName = data.ClientName;
            HandleInst = data.HendleInst;
            ParentID = Utility.GetIntValue(data.ParentID);
            ExecuteVolume = Utility.GetDblValue(data.ExcuteVolume);
            OnBehalf = data.OnBehalfCode;
            DeliverTo = data.DeliveryToCode;
            ExecInst = data.ExecInst;
            RequestID = data.RequestID;
            AvgPx = Utility.GetDblValue(data.AvgPx);
            MktTradeVal = Utility.GetDblValue(data.MktTradeVal);
            MktTradeVol = Utility.GetDblValue(data.MktTradeVol);
            LockUserCode = data.LockUserCode;
            ClientID1 = data.Clientid1;
            AuditTrial = data.Audittrial;
            SettleDate = data.SettleDate;
            SettleDeliveryType = data.SettleDeliveryType;

            int channel;
            // If the TRChannel text is not an integer, TryParse sets channel to 0, the same
            // channel the constructor uses.
            int.TryParse(data.TRChannel, out channel);
            TRChannel = Utility.GetTradingChannel(channel);
            Channel = Utility.GetTradingChannelName(channel);
            AllowAmendWithrdaw = stateStatus.Contains(data.OrderStatus);

            // The server's version is kept apart, and the local RowVersion restarts at 0 after
            // each full load.
            this.ServerRowVersion = Utility.GetIntValue(data.RowVersion);
            this.RowVersion = 0;
        }

        /// <summary>
        /// Builds the local copy of a new order from the save request and the ID assigned to it:
        /// nothing has filled yet, so outstanding equals the whole order, status is "S",
        /// NextOrderID is -1 and the audit and market link fields are cleared.
        /// </summary>
        public void InitDataFromOrderSave(RTOrderSaveDataRequest data, int ordId)
        {
            // A LotInShare that does not parse falls back to 100 shares per lot, but only for the
            // volume math below; the LotInShare property is set separately through
            // Utility.GetIntValue.
            double LotInShareVal;
            if (!double.TryParse(data.LotInShare, out LotInShareVal))
            {
                LotInShareVal = 100;
            }
            this.OrderID = ordId;
            this.EntryTime = System.DateTime.Now.ToString("HH:mm:ss");
            this.MatchTime = "";
            this.BoardID = data.BoardId;
            this.Advertisement = data.Advertisement;
            // Turns the request's "0" and "1" into "N" and "Y"; any other text is kept as is.
            this.BasketOrder = (data.BasketOrder == "0") ? "N" : ((data.BasketOrder == "1") ? "Y" : data.BasketOrder);
            this.BuySell = data.BuySell;
            this.StockID = data.StockId;
            this.OrderPrice = Utility.GetDblValue(data.OrderPrice);
            this.OrderType = data.OrderType;
            if (this.OrderType == "MK")
            {
                this.OrderPrice = 0;
            }
            this.OrderLot = Utility.GetDblValue(data.OrderLot);
            // e.g. 5 lots with LotInShare "100" give OrderVolume 500, and at price 1000 Amount
            // becomes 500000.
            this.OrderVolume = this.OrderLot * LotInShareVal;
            this.ClientID = data.ClientId;
            this.InvestorType = data.InvestorType;
            this.OutstandingLot = this.OrderLot;
            this.DoneLot = 0;
            this.DoneVolume = Utility.GetDblValue(data.DoneVolume);
            this.PrevDoneVolume = 0;
            this.OrderStatus = "S";
            this.MarketOrderID = data.MarketOrderId;
            this.OutstandingVolume = this.OrderVolume;
            this.Overlimit = data.OverLimit;
            this.Short = data.Short;
            this.Amount = this.OrderVolume * this.OrderPrice;
            this.TradeLimit = Utility.GetDblValue(data.TradeLimit);
            this.StockBalance = Utility.GetDblValue(data.StockBalance);
            this.BrokerID = data.BrokerId;
            this.PrevOrderID = Utility.GetIntValue(data.PrevOrderId);
            this.NextOrderID = -1;
            this.OrderExpire = data.OrderExpire;
            this.OrderExpire_UI = Utility.GetOrderExpireName(data.OrderExpire, data.OrderType);
            
            this.EntryBy = data.EntryBy;
            this.EntryTerminal = data.EntryTerminal;
            this.OpenBy = "";
            this.RejectBy = "";
            this.AmendBy = "";
            this.WithdrawBy = "";
            this.SplitBy = "";
            this.PrevMarketOrderID = "";
            this.NextMarketOrderID = "";
            this.ClientOfficeID = data.ClientOfficeId;
            this.SalesPersonID = data.SalesId;
            this.DealerID = data.DealerId;
            this.ControllerID = data.ControllerId;
            this.LotInShare = Utility.GetIntValue(data.LotInShare);
            this.MarketID = data.MarketId;
            this.CurrencyID = data.CurrencyId;
            this.Liquidity = Utility.GetDblValue(data.Liquidity);
            this.CurrentRatio = data.CurrentRatio;
            this.Note = "Order Received by Server";
            this.LastUpdate = System.DateTime.Now.ToString("dd-MMM-yy HH:mm:ss");
            this.Record = 1;
            this.DiffPrice = 0;
            this.ComplianceID = data.ComplianceID;
            this.ApproveBy = "";
            // Runs after the conversion above, so a request's "0" is already "N" here.
            if ((BasketOrder.Equals("0")) || (BasketOrder.Equals("N")))
            {
                BasketSendTime = "00:00:00";
            }
            else
            {
                BasketSendTime = data.BasketSendTime;
            }
            // Same piped split as in InitDataFromDataFrame; data.ClientOrderId must be non-null.
            string[] ClientOrderIDs = data.ClientOrderId.Split(new string[] { "|" }, StringSplitOptions.None);
            if (ClientOrderIDs.Length > 0)
            {
                ClientOrderID = ClientOrderIDs[0];
            }
            if (ClientOrderIDs.Length > 1)
            {
                WClientOrderID = ClientOrderIDs[1];
            }
            ClientID2 = "";
            TWAP = data.TWAP;
            ExpireTime = data.ExpireTime;
            ExpireTime_UI = Utility.ExpiredDateConverter(data.ExpireTime, data.OrderExpire);
            // Saved orders are always tagged with channel 1.
            int channel = 1;
            this.TRChannel = Utility.GetTradingChannel(channel);
            this.Channel = Utility.GetTradingChannelName(channel);
            // ClientID2 was just cleared, so AltCode becomes "" and ClientName falls back to the
            // client ID.
            AltCode = ClientID2;
            ClientName = ClientID;
            HandleInst = data.HandlInst;
            ExecuteVolume = 0;
            OnBehalf = "";
            DeliverTo = "";
            ExecInst = data.ExecInst;
            RequestID = "";
            AvgPx = 0;
            MktTradeVal = 0;
            MktTradeVol = 0;
            // The entering user is recorded as the lock holder, and ClientID1 mirrors the
            // request's client ID.
            LockUserCode = data.EntryBy;
            ClientID1 = data.ClientId;
            AuditTrial = "";
            // Settlement date is today's local date in dd-MMM-yyyy form.
            SettleDate = System.DateTime.Now.ToString("dd-MMM-yyyy");
            SettleDeliveryType = "";

            // Reads the request's OrderStatus, not the "S" stored above, so the flag follows what
            // the caller sent.
            AllowAmendWithrdaw = stateStatus.Contains(data.OrderStatus);
            ServerRowVersion = 0;
            RowVersion = 0;
        }

        /// <summary>
        /// Applies a change frame to an order already loaded: market ID, status, WClientOrderID and
        /// note are always replaced, while fill totals change only when MatchQty parses to more
        /// than zero.
        /// </summary>
        public void InitDataFromOrderChangedData(RTOrderChangedData data)
        {
            MarketOrderID = data.MarketOrderId;
            OrderStatus = data.OrderStatus;
            WClientOrderID = data.WClOrdID;
            Note = data.Note;
            double matchqty = 0;
            matchqty = Utility.GetDblValue(data.MatchQty);
            if (matchqty > 0)
            {
                // DoneLot is replaced, not added to, so MatchQty is taken as the total matched so
                // far.
                DoneLot = matchqty;
                // Board "NG" takes the frame's own volume; other boards derive it, e.g. 3 lots at
                // LotInShare 100 give 300 shares.
                if (BoardID == "NG")
                {
                    DoneVolume = Utility.GetDblValue(data.NegDealVolume);
                }
                else
                {
                    DoneVolume = matchqty * LotInShare;
                }
                MatchTime = data.LastUpdate;
                // e.g. OrderLot 10 less DoneLot 3 leaves 7 lots, and OrderVolume 1000 less
                // DoneVolume 300 leaves 700 shares.
                OutstandingLot = OrderLot - DoneLot;
                OutstandingVolume = OrderVolume - DoneVolume;
            }

            // Recomputed even when no fill arrived, since the status may have changed on its own.
            AllowAmendWithrdaw = stateStatus.Contains(data.OrderStatus);
        }

        /// <summary>
        /// Returns two items: the text before the first "|" and the rest rejoined with "|", or ""
        /// as the second item when there is no "|". A null entryBy throws.
        /// </summary>
        private List<string> getEntryInfoList(string entryBy)
        {
            List<string> values = new List<string>();
            string[] EntryTempArr = entryBy.Split(new string[] { "|" }, StringSplitOptions.None);
            if (EntryTempArr.Length > 0)
            {
                values.Add(EntryTempArr[0]);
                string terminal = "";
                // Starts at the second segment and rejoins the remaining ones, so pipes inside the
                // terminal part are kept.
                for(int i = 1; i < EntryTempArr.Length; i++)
                {
                    if(i == 1)
                    {
                        terminal = EntryTempArr[i];
                    }
                    else
                    {
                        terminal += "|" + EntryTempArr[i];
                    }
                }
                values.Add(terminal);
            }
            else
            {
                values.Add(entryBy);
                values.Add("");
            }
            return values;
        }

        /// <summary>
        /// Shallow copy: the private stateStatus set is shared with the original, while the other
        /// fields are strings or values, so assigning a property on the copy leaves the original
        /// unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
