/*
 * Mirrors one order as a row object whose changes can be observed. Most properties keep a backing
 * field and raise PropertyChanged through OnPropertyChanged only when the new value differs, while
 * the auto-properties change silently. The public SuppressNotify flag is the state shared by every
 * notifying setter, and OnPropertyChanged drops events while it is true. UpdateData copies values
 * from another view, optionally muted, and InitOrderView fills the view from an OrderEntity with
 * events muted throughout. Both end by setting SuppressNotify to false, so a flag the caller set
 * earlier does not survive either call.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;

namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// Each notifying setter passes its name as a string literal rather than nameof, so a renamed
    /// property keeps raising its old name until the literal is changed too.
    /// </summary>
    public class OrderEntityView : IUpdatable<OrderEntityView>, INotifyPropertyChanged
    {
        private bool _select;
        private int _orderID;
        /// <summary>
        /// String fields start as "" except _basketOrder_UI, _settleDate and _channel, which start
        /// null. Because the setters compare with !=, assigning "" to a null field counts as a
        /// change and raises an event, while assigning "" to a field that already holds "" does
        /// not.
        /// </summary>
        private string _entryTime = "";
        private string _matchTime = "";
        /// <summary>
        /// A new view reports "N" for Advertisement until a caller or one of the copy methods
        /// overwrites it.
        /// </summary>
        private string _advertisement = "N";
        private string _basketOrder_UI;
        private double _orderVolume;
        private string _investorType = "";
        private double _outstandingLot;
        private double _doneLot;
        private double _doneVolume;
        private double _prevDoneVolume;
        private string _orderStatus = "";
        private string _marketOrderID = "";
        private double _outstandingVolume;
        private double _amount;
        private string _orderExpire_UI = "";
        private string _entryBy = "";
        private string _entryTerminal = "";
        private string _openBy = "";
        private string _rejectBy = "";
        private string _amendBy = "";
        private string _withdrawBy = "";
        private string _splitBy = "";
        private int _prevOrderID;
        private int _nextOrderID;
        private string _prevMarketOrderID = "";
        private string _nextMarketOrderID = "";
        private string _note = "";
        /// <summary>
        /// Captured once, when the object is created, from the local clock in the current culture's
        /// format: two-digit day, abbreviated month name, two-digit year and 24-hour time. It keeps
        /// that moment until LastUpdate is assigned.
        /// </summary>
        private string _lastUpdate = DateTime.Now.ToString("dd-MMM-yy HH:mm:ss");
        private string _approveBy = "";
        /// <summary>
        /// BasketSendTime starts at "00:00:00", and only InitOrderView overwrites it; UpdateData
        /// leaves it as it is.
        /// </summary>
        private string _basketSendTime = "00:00:00";
        private string _expireTime_UI = "";
        private int _parentID;
        private int _parentID2;
        private double _executeVolume;
        private double _avgPx;
        private double _mktTradeVal;
        private double _mktTradeVol;
        private string _settleDate;
        private string _channel;
        private bool _allowAmendWithrdaw;

        /// <summary>
        /// All starting values come from the field and auto-property initializers, so a fresh view
        /// already holds "" for BuySell, StockID and ClientID and 0 for every numeric value.
        /// </summary>
        public OrderEntityView()
        {
        }

        /// <summary>
        /// InitOrderView copies Select but UpdateData leaves it untouched, so a row's selection
        /// state survives an update from another view.
        /// </summary>
        public bool Select
        {
            get { return _select; }
            set
            {
                if (_select != value)
                {
                    _select = value;
                    OnPropertyChanged("Select");
                }
            }
        }

        public int OrderID
        {
            get { return _orderID; }
            set
            {
                if (_orderID != value)
                {
                    _orderID = value;
                    OnPropertyChanged("OrderID");
                }
            }
        }

        /// <summary>
        /// The pattern repeated below is compare with the stored value, store, then notify.
        /// Reassigning the same string raises nothing, because string != compares contents, not
        /// references.
        /// </summary>
        public string EntryTime
        {
            get { return _entryTime; }
            set
            {
                if (_entryTime != value)
                {
                    _entryTime = value;
                    OnPropertyChanged("EntryTime");
                }
            }
        }

        public string MatchTime
        {
            get { return _matchTime; }
            set
            {
                if (_matchTime != value)
                {
                    _matchTime = value;
                    OnPropertyChanged("MatchTime");
                }
            }
        }

        /// <summary>
        /// BoardID is an auto-property, so changing it never raises PropertyChanged, even with
        /// SuppressNotify false; the same holds for every other member declared with { get; set; }.
        /// </summary>
        public string BoardID { get; set; }

        public string Advertisement
        {
            get { return _advertisement; }
            set
            {
                if (_advertisement != value)
                {
                    _advertisement = value;
                    OnPropertyChanged("Advertisement");
                }
            }
        }

        public string BasketOrder { get; set; }

        public string BasketOrder_UI
        {
            get { return _basketOrder_UI; }
            set
            {
                if (_basketOrder_UI != value)
                {
                    _basketOrder_UI = value;
                    OnPropertyChanged("BasketOrder_UI");
                }
            }
        }

        /// <summary>
        /// Auto-property initializers run before the constructor body, so BuySell, StockID and
        /// ClientID are "" rather than null on a new view. Either copy method can still set them to
        /// null if the source holds null.
        /// </summary>
        public string BuySell { get; set; } = "";

        public string StockID { get; set; } = "";

        public double OrderPrice { get; set; }

        public double OrderLot { get; set; }

        /// <summary>
        /// Double values are compared with !=, under which NaN never equals itself, so assigning
        /// NaN to a field that already holds NaN raises the event again every time. The same
        /// applies to every double property here.
        /// </summary>
        public double OrderVolume
        {
            get { return _orderVolume; }
            set
            {
                if (_orderVolume != value)
                {
                    _orderVolume = value;
                    OnPropertyChanged("OrderVolume");
                }
            }
        }

        public string ClientID { get; set; } = "";

        public string InvestorType
        {
            get { return _investorType; }
            set
            {
                if (_investorType != value)
                {
                    _investorType = value;
                    OnPropertyChanged("InvestorType");
                }
            }
        }

        /// <summary>
        /// OutstandingLot and the other lot and volume values are stored as double and accepted as
        /// given, so fractions and negatives pass through the setter unchanged.
        /// </summary>
        public double OutstandingLot
        {
            get { return _outstandingLot; }
            set
            {
                if (_outstandingLot != value)
                {
                    _outstandingLot = value;
                    OnPropertyChanged("OutstandingLot");
                }
            }
        }

        public double DoneLot
        {
            get { return _doneLot; }
            set
            {
                if (_doneLot != value)
                {
                    _doneLot = value;
                    OnPropertyChanged("DoneLot");
                }
            }
        }

        public double DoneVolume
        {
            get { return _doneVolume; }
            set
            {
                if (_doneVolume != value)
                {
                    _doneVolume = value;
                    OnPropertyChanged("DoneVolume");
                }
            }
        }

        /// <summary>
        /// PrevDoneVolume is stored and copied like any other value; nothing in this class derives
        /// it from DoneVolume.
        /// </summary>
        public double PrevDoneVolume
        {
            get { return _prevDoneVolume; }
            set
            {
                if (_prevDoneVolume != value)
                {
                    _prevDoneVolume = value;
                    OnPropertyChanged("PrevDoneVolume");
                }
            }
        }

        public string OrderStatus
        {
            get { return _orderStatus; }
            set
            {
                if (_orderStatus != value)
                {
                    _orderStatus = value;
                    OnPropertyChanged("OrderStatus");
                }
            }
        }

        public string MarketOrderID
        {
            get { return _marketOrderID; }
            set
            {
                if (_marketOrderID != value)
                {
                    _marketOrderID = value;
                    OnPropertyChanged("MarketOrderID");
                }
            }
        }

        /// <summary>
        /// OutstandingVolume is not recomputed from OrderVolume and DoneVolume here. For example,
        /// OrderVolume 1000 and DoneVolume 400 leave OutstandingVolume at whatever was last
        /// assigned, not 600.
        /// </summary>
        public double OutstandingVolume
        {
            get { return _outstandingVolume; }
            set
            {
                if (_outstandingVolume != value)
                {
                    _outstandingVolume = value;
                    OnPropertyChanged("OutstandingVolume");
                }
            }
        }

        public string Overlimit { get; set; }

        public string Short { get; set; }

        /// <summary>
        /// Amount notifies but is not derived from OrderPrice and OrderVolume in this class; it
        /// holds only what is assigned.
        /// </summary>
        public double Amount
        {
            get { return _amount; }
            set
            {
                if (_amount != value)
                {
                    _amount = value;
                    OnPropertyChanged("Amount");
                }
            }
        }

        public double TradeLimit { get; set; }

        public double StockBalance { get; set; }

        public string BrokerID { get; set; }

        public string OrderType { get; set; }

        /// <summary>
        /// OrderExpire and OrderExpire_UI are stored separately: setting one never changes the
        /// other, and only the _UI one raises an event.
        /// </summary>
        public string OrderExpire { get; set; }

        public string OrderExpire_UI
        {
            get { return _orderExpire_UI; }
            set
            {
                if (_orderExpire_UI != value)
                {
                    _orderExpire_UI = value;
                    OnPropertyChanged("OrderExpire_UI");
                }
            }
        }

        /// <summary>
        /// The user fields from EntryBy through SplitBy all use the same compare-store-notify
        /// setter and start as "".
        /// </summary>
        public string EntryBy
        {
            get { return _entryBy; }
            set
            {
                if (_entryBy != value)
                {
                    _entryBy = value;
                    OnPropertyChanged("EntryBy");
                }
            }
        }

        public string EntryTerminal
        {
            get { return _entryTerminal; }
            set
            {
                if (_entryTerminal != value)
                {
                    _entryTerminal = value;
                    OnPropertyChanged("EntryTerminal");
                }
            }
        }

        public string OpenBy
        {
            get { return _openBy; }
            set
            {
                if (_openBy != value)
                {
                    _openBy = value;
                    OnPropertyChanged("OpenBy");
                }
            }
        }

        public string RejectBy
        {
            get { return _rejectBy; }
            set
            {
                if (_rejectBy != value)
                {
                    _rejectBy = value;
                    OnPropertyChanged("RejectBy");
                }
            }
        }

        public string AmendBy
        {
            get { return _amendBy; }
            set
            {
                if (_amendBy != value)
                {
                    _amendBy = value;
                    OnPropertyChanged("AmendBy");
                }
            }
        }

        public string WithdrawBy
        {
            get { return _withdrawBy; }
            set
            {
                if (_withdrawBy != value)
                {
                    _withdrawBy = value;
                    OnPropertyChanged("WithdrawBy");
                }
            }
        }


        public string SplitBy
        {
            get { return _splitBy; }
            set
            {
                if (_splitBy != value)
                {
                    _splitBy = value;
                    OnPropertyChanged("SplitBy");
                }
            }
        }

        /// <summary>
        /// PrevOrderID and NextOrderID start at 0, and their market-ID counterparts start at "".
        /// </summary>
        public int PrevOrderID
        {
            get { return _prevOrderID; }
            set
            {
                if (_prevOrderID != value)
                {
                    _prevOrderID = value;
                    OnPropertyChanged("PrevOrderID");
                }
            }
        }

        public int NextOrderID
        {
            get { return _nextOrderID; }
            set
            {
                if (_nextOrderID != value)
                {
                    _nextOrderID = value;
                    OnPropertyChanged("NextOrderID");
                }
            }
        }

        public string PrevMarketOrderID
        {
            get { return _prevMarketOrderID; }
            set
            {
                if (_prevMarketOrderID != value)
                {
                    _prevMarketOrderID = value;
                    OnPropertyChanged("PrevMarketOrderID");
                }
            }
        }

        public string NextMarketOrderID
        {
            get { return _nextMarketOrderID; }
            set
            {
                if (_nextMarketOrderID != value)
                {
                    _nextMarketOrderID = value;
                    OnPropertyChanged("NextMarketOrderID");
                }
            }
        }

        public string ClientOfficeID { get; set; }

        public string SalesPersonID { get; set; }

        public string DealerID { get; set; }

        public string ControllerID { get; set; }

        /// <summary>
        /// LotInShare is a silent int copied by both methods; nothing here multiplies lots by it.
        /// </summary>
        public int LotInShare { get; set; }

        public string MarketID { get; set; }

        public string CurrencyID { get; set; }

        public double Liquidity { get; set; }

        public string CurrentRatio { get; set; }

        /// <summary>
        /// Note accepts null, and a null following "" counts as a change and raises an event.
        /// </summary>
        public string Note
        {
            get { return _note; }
            set
            {
                if (_note != value)
                {
                    _note = value;
                    OnPropertyChanged("Note");
                }
            }
        }

        /// <summary>
        /// Both copy methods overwrite this with the source's value, so after either call it shows
        /// the source's timestamp string rather than this object's creation time.
        /// </summary>
        public string LastUpdate
        {
            get { return _lastUpdate; }
            set
            {
                if (_lastUpdate != value)
                {
                    _lastUpdate = value;
                    OnPropertyChanged("LastUpdate");
                }
            }
        }

        public double DiffPrice { get; set; }

        public string ComplianceID { get; set; }

        public string ApproveBy
        {
            get { return _approveBy; }
            set
            {
                if (_approveBy != value)
                {
                    _approveBy = value;
                    OnPropertyChanged("ApproveBy");
                }
            }
        }

        public string BasketSendTime
        {
            get { return _basketSendTime; }
            set
            {
                if (_basketSendTime != value)
                {
                    _basketSendTime = value;
                    OnPropertyChanged("BasketSendTime");
                }
            }
        }

        /// <summary>
        /// ClientOrderID and WClientOrderID are filled only by InitOrderView; UpdateData does not
        /// copy them.
        /// </summary>
        public string ClientOrderID { get; set; }

        public string ClientID2 { get; set; }

        public string TWAP { get; set; }

        /// <summary>
        /// ExpireTime is silent and only ExpireTime_UI notifies; this class never keeps the two in
        /// step.
        /// </summary>
        public string ExpireTime { get; set; }

        public string ExpireTime_UI
        {
            get { return _expireTime_UI; }
            set
            {
                if (_expireTime_UI != value)
                {
                    _expireTime_UI = value;
                    OnPropertyChanged("ExpireTime_UI");
                }
            }
        }

        public string AltCode { get; set; }

        public string ClientName { get; set; }

        public string HandleInst { get; set; }

        public int ParentID
        {
            get { return _parentID; }
            set
            {
                if (_parentID != value)
                {
                    _parentID = value;
                    OnPropertyChanged("ParentID");
                }
            }
        }

        /// <summary>
        /// ParentID2 is set only by InitOrderView; UpdateData copies ParentID but not ParentID2.
        /// </summary>
        public int ParentID2
        {
            get { return _parentID2; }
            set
            {
                if (_parentID2 != value)
                {
                    _parentID2 = value;
                    OnPropertyChanged("ParentID2");
                }
            }
        }

        public double ExecuteVolume
        {
            get { return _executeVolume; }
            set
            {
                if (_executeVolume != value)
                {
                    _executeVolume = value;
                    OnPropertyChanged("ExecuteVolume");
                }
            }
        }

        public string OnBehalf { get; set; }

        public string DeliverTo { get; set; }

        public string ExecInst { get; set; }

        public string RequestID { get; set; }

        /// <summary>
        /// AvgPx, MktTradeVal and MktTradeVol are stored as given and none is computed from the
        /// others. For example, MktTradeVal 5000 with MktTradeVol 100 does not set AvgPx to 50.
        /// </summary>
        public double AvgPx
        {
            get { return _avgPx; }
            set
            {
                if (_avgPx != value)
                {
                    _avgPx = value;
                    OnPropertyChanged("AvgPx");
                }
            }
        }

        public double MktTradeVal
        {
            get { return _mktTradeVal; }
            set
            {
                if (_mktTradeVal != value)
                {
                    _mktTradeVal = value;
                    OnPropertyChanged("MktTradeVal");
                }
            }
        }

        public double MktTradeVol
        {
            get { return _mktTradeVol; }
            set
            {
                if (_mktTradeVol != value)
                {
                    _mktTradeVol = value;
                    OnPropertyChanged("MktTradeVol");
                }
            }
        }

        public string LockUserCode { get; set; }

        public string ClientID1 { get; set; }

        public string AuditTrial { get; set; }

        /// <summary>
        /// The three merge-order values are copied only by InitOrderView.
        /// </summary>
        public int ParentMergeOrderID { get; set; }

        public int TypeMergeOrder { get; set; }

        public double PercentVolMergeOrder { get; set; }

        public string SettleDate
        {
            get { return _settleDate; }
            set
            {
                if (_settleDate != value)
                {
                    _settleDate = value;
                    OnPropertyChanged("SettleDate");
                }
            }
        }

        /// <summary>
        /// SettleDeliveryType is silent while SettleDate notifies, so a listener sees a settlement
        /// change only through SettleDate's event.
        /// </summary>
        public string SettleDeliveryType { get; set; }

        public string WClientOrderID { get; set; }

        /// <summary>
        /// TRChannel is a silent int, separate from the notifying Channel string; both copy methods
        /// carry both values across.
        /// </summary>
        public int TRChannel { get; set; }

        public string Channel
        {
            get { return _channel; }
            set
            {
                if (_channel != value)
                {
                    _channel = value;
                    OnPropertyChanged("Channel");
                }
            }
        }

        /// <summary>
        /// OrderFlag is filled only by InitOrderView.
        /// </summary>
        public int OrderFlag { get; set; }

        public int Record { get; set; }

        /// <summary>
        /// ServerRowVersion is an int and RowVersion a long. Both copy methods copy them as they
        /// are, and nothing here compares them.
        /// </summary>
        public int ServerRowVersion { get; set; }

        public long RowVersion { get; set; }

        public bool AllowAmendWithrdaw
        {
            get { return _allowAmendWithrdaw; }
            set
            {
                if (_allowAmendWithrdaw != value)
                {
                    _allowAmendWithrdaw = value;
                    OnPropertyChanged("AllowAmendWithrdaw");
                }
            }
        }


        /// <summary>
        /// Handlers run synchronously inside the setter, on whatever thread performs the
        /// assignment.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// OnPropertyChanged reads this on every raise. While it is true, values still change but
        /// no event is raised, and nothing in the class replays the missed events later.
        /// </summary>
        public bool SuppressNotify { get; set; }

        /// <summary>
        /// The ?. operator reads the handler once, so a handler removed between the null check and
        /// the call cannot cause a null reference here.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (!SuppressNotify)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Copies values from newData onto this instance one property at a time, in the order
        /// below, so listeners get one event per changed notifying property, in that order. For
        /// example, if only DoneLot and OrderStatus differ, they receive "DoneLot" then
        /// "OrderStatus". Select, BasketSendTime, ClientOrderID, ParentID2, ParentMergeOrderID,
        /// TypeMergeOrder, PercentVolMergeOrder, WClientOrderID and OrderFlag keep their current
        /// values.
        /// </summary>
        public void UpdateData(OrderEntityView newData, bool suppressNotify = false)
        {
            // Taken from the argument, so passing false turns notifications on for this call even
            // if a caller had set SuppressNotify true beforehand. A null newData throws on the
            // next line with the flag already set, and if suppressNotify was true it stays true.
            SuppressNotify = suppressNotify;
            OrderID = newData.OrderID;
            // OrderPrice and OrderLot are auto-properties, so their new values arrive without any
            // event even when notifications are on. A listener that acts only on events has to
            // read them when another property's event arrives.
            OrderPrice = newData.OrderPrice;
            OrderLot = newData.OrderLot;
            EntryTime = newData.EntryTime;
            MatchTime = newData.MatchTime;
            BoardID = newData.BoardID;
            Advertisement = newData.Advertisement;
            BasketOrder = newData.BasketOrder;
            BuySell = newData.BuySell;
            StockID = newData.StockID;
            OrderType = newData.OrderType;
            OrderVolume = newData.OrderVolume;       
            ClientID = newData.ClientID;
            InvestorType = newData.InvestorType;
            OutstandingLot = newData.OutstandingLot;
            DoneLot = newData.DoneLot;
            // DoneVolume and PrevDoneVolume are both taken straight from newData; this call does
            // not move the old DoneVolume into PrevDoneVolume.
            DoneVolume = newData.DoneVolume;
            PrevDoneVolume = newData.PrevDoneVolume;
            OrderStatus = newData.OrderStatus;
            MarketOrderID = newData.MarketOrderID;
            OutstandingVolume = newData.OutstandingVolume;
            Overlimit = newData.Overlimit;
            Short = newData.Short;
            Amount = newData.Amount;
            TradeLimit = newData.TradeLimit;
            StockBalance = newData.StockBalance;
            BrokerID = newData.BrokerID;
            OrderExpire = newData.OrderExpire;
            OrderExpire_UI = newData.OrderExpire_UI;
            EntryBy = newData.EntryBy;
            EntryTerminal = newData.EntryTerminal;
            OpenBy = newData.OpenBy;
            RejectBy = newData.RejectBy;
            AmendBy = newData.AmendBy;
            WithdrawBy = newData.WithdrawBy;
            SplitBy = newData.SplitBy;
            PrevOrderID = newData.PrevOrderID;
            NextOrderID = newData.NextOrderID;
            PrevMarketOrderID = newData.PrevMarketOrderID;
            NextMarketOrderID = newData.NextMarketOrderID;
            ClientOfficeID = newData.ClientOfficeID;
            SalesPersonID = newData.SalesPersonID;
            DealerID = newData.DealerID;
            ControllerID = newData.ControllerID;
            LotInShare = newData.LotInShare;
            MarketID = newData.MarketID;
            CurrencyID = newData.CurrencyID;
            Liquidity = newData.Liquidity;
            CurrentRatio = newData.CurrentRatio;
            Note = newData.Note;
            LastUpdate = newData.LastUpdate;
            Record = newData.Record;
            DiffPrice = newData.DiffPrice;
            ComplianceID = newData.ComplianceID;
            ApproveBy = newData.ApproveBy;
            // BasketOrder_UI is assigned here, apart from BasketOrder near the top, so with
            // notifications on its event follows ApproveBy's rather than arriving next to
            // BasketOrder.
            BasketOrder_UI = newData.BasketOrder_UI;
            ClientID2 = newData.ClientID2;
            TWAP = newData.TWAP;
            ExpireTime = newData.ExpireTime;
            ExpireTime_UI = newData.ExpireTime_UI;
            AltCode = newData.AltCode;
            ClientName = newData.ClientName;
            HandleInst = newData.HandleInst;
            ParentID = newData.ParentID;
            ExecuteVolume = newData.ExecuteVolume;
            OnBehalf = newData.OnBehalf;
            DeliverTo = newData.DeliverTo;
            ExecInst = newData.ExecInst;
            RequestID = newData.RequestID;
            AvgPx = newData.AvgPx;
            MktTradeVal = newData.MktTradeVal;
            MktTradeVol = newData.MktTradeVol;
            LockUserCode = newData.LockUserCode;
            ClientID1 = newData.ClientID1;
            AuditTrial = newData.AuditTrial;
            SettleDate = newData.SettleDate;
            SettleDeliveryType = newData.SettleDeliveryType;
            TRChannel = newData.TRChannel;
            Channel = newData.Channel;
            AllowAmendWithrdaw = newData.AllowAmendWithrdaw;
            // The row versions are copied without any comparison, so UpdateData applies newData
            // whatever its versions are.
            ServerRowVersion = newData.ServerRowVersion;
            RowVersion = newData.RowVersion;
            // Cleared at the end of a completed call, so a muted update does not leave the object
            // muted for later single-property changes.
            SuppressNotify = false;
        }

        /// <summary>
        /// Fills this view from a full order, copying every property, including those UpdateData
        /// skips. Notifications stay off for the whole fill, so none of these values raises
        /// PropertyChanged, and listeners attached before the call are not told about the new
        /// state. A null order throws on the first read and leaves SuppressNotify true, which
        /// silences every later change until something sets it back.
        /// </summary>
        public void InitOrderView(OrderEntity order)
        {
            SuppressNotify = true;
            // Copied here, unlike in UpdateData, so a full fill replaces the row's selection with
            // the source's value.
            Select = order.Select;
            OrderID = order.OrderID;
            BoardID = order.BoardID;
            EntryTime = order.EntryTime;
            MatchTime = order.MatchTime;
            Advertisement = order.Advertisement;
            BasketOrder = order.BasketOrder;
            BasketOrder_UI = order.BasketOrder_UI;
            BuySell = order.BuySell;
            StockID = order.StockID;
            OrderPrice = order.OrderPrice;
            OrderLot = order.OrderLot;
            OrderVolume = order.OrderVolume;
            ClientID = order.ClientID;
            InvestorType = order.InvestorType;
            OutstandingLot = order.OutstandingLot;
            DoneLot = order.DoneLot;
            DoneVolume = order.DoneVolume;
            PrevDoneVolume = order.PrevDoneVolume;
            OrderStatus = order.OrderStatus;
            MarketOrderID = order.MarketOrderID;
            OutstandingVolume = order.OutstandingVolume;
            Overlimit = order.Overlimit;
            Short = order.Short;
            Amount = order.Amount;
            TradeLimit = order.TradeLimit;
            StockBalance = order.StockBalance;
            BrokerID = order.BrokerID;
            OrderType = order.OrderType;
            OrderExpire = order.OrderExpire;
            OrderExpire_UI = order.OrderExpire_UI;
            EntryBy = order.EntryBy;
            EntryTerminal = order.EntryTerminal;
            OpenBy = order.OpenBy;
            RejectBy = order.RejectBy;
            AmendBy = order.AmendBy;
            WithdrawBy = order.WithdrawBy;
            SplitBy = order.SplitBy;
            PrevOrderID = order.PrevOrderID;
            NextOrderID = order.NextOrderID;
            PrevMarketOrderID = order.PrevMarketOrderID;
            NextMarketOrderID = order.NextMarketOrderID;
            ClientOfficeID = order.ClientOfficeID;
            SalesPersonID = order.SalesPersonID;
            DealerID = order.DealerID;
            ControllerID = order.ControllerID;
            LotInShare = order.LotInShare;
            MarketID = order.MarketID;
            CurrencyID = order.CurrencyID;
            Liquidity = order.Liquidity;
            CurrentRatio = order.CurrentRatio;
            Note = order.Note;
            LastUpdate = order.LastUpdate;
            DiffPrice = order.DiffPrice;
            ComplianceID = order.ComplianceID;
            ApproveBy = order.ApproveBy;
            BasketSendTime = order.BasketSendTime;
            ClientOrderID = order.ClientOrderID;
            ClientID2 = order.ClientID2;
            TWAP = order.TWAP;
            ExpireTime = order.ExpireTime;
            ExpireTime_UI = order.ExpireTime_UI;
            AltCode = order.AltCode;
            ClientName = order.ClientName;
            HandleInst = order.HandleInst;
            ParentID = order.ParentID;
            ParentID2 = order.ParentID2;
            ExecuteVolume = order.ExecuteVolume;
            OnBehalf = order.OnBehalf;
            DeliverTo = order.DeliverTo;
            ExecInst = order.ExecInst;
            RequestID = order.RequestID;
            AvgPx = order.AvgPx;
            MktTradeVal = order.MktTradeVal;
            MktTradeVol = order.MktTradeVol;
            LockUserCode = order.LockUserCode;
            ClientID1 = order.ClientID1;
            AuditTrial = order.AuditTrial;
            ParentMergeOrderID = order.ParentMergeOrderID;
            TypeMergeOrder = order.TypeMergeOrder;
            PercentVolMergeOrder = order.PercentVolMergeOrder;
            SettleDate = order.SettleDate;
            SettleDeliveryType = order.SettleDeliveryType;
            WClientOrderID = order.WClientOrderID;
            TRChannel = order.TRChannel;
            Channel = order.Channel;
            OrderFlag = order.OrderFlag;
            Record = order.Record;
            ServerRowVersion = order.ServerRowVersion;
            // RowVersion is copied before AllowAmendWithrdaw here, the reverse of UpdateData; with
            // notifications muted, the order has no visible effect.
            RowVersion = order.RowVersion;
            AllowAmendWithrdaw = order.AllowAmendWithrdaw;
            // Cleared rather than restored, so a caller that had set SuppressNotify true before
            // the call finds it false afterwards.
            SuppressNotify = false;
        }
    }
}
