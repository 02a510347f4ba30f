/*
 * Holds one order's entry, fill and settlement values. Only EntryTime, DoneLot, DoneVolume,
 * OrderStatus and OutstandingVolume tell a listener when they change: their setters go through
 * SetProperty, which stores the value and raises PropertyChanged only when the value actually
 * differs. Every other property is a plain auto-property that changes silently. Clone returns a
 * shallow copy of the whole object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TALRANIA.Net.Communication {
    public class OrderApproveEntity : ICloneable, INotifyPropertyChanged {
        private string _entryTime;
        private double _doneLot;
        private double _doneVolume;
        private string _orderStatus;
        public double _outstandingVolume;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Compares with EqualityComparer&lt;T&gt;.Default, so for double two NaN values count as
        /// equal. Setting DoneLot from 0 to 5 stores 5, raises "DoneLot" and returns true; setting
        /// 5 again returns false and raises nothing.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = null)
        {

            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;

            storage = value;

            this.OnPropertyChanged(propertyName);

            return true;

        }

        /// <summary>
        /// Raises nothing when no handler is attached. The name passed becomes
        /// PropertyChangedEventArgs.PropertyName, which bindings match against property names.
        /// </summary>
        protected void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public int OrderID { get; set; }
        public string EntryTime {
            get => _entryTime;
            set => SetProperty(ref _entryTime, value, nameof(EntryTime));
        }

        public string BoardID { get; set; }
        public string Advertisement { get; set; }
        public string BasketOrder { get; set; }
        public string BuySell { get; set; }
        public string StockID { get; set; }
        public double OrderPrice { get; set; }
        public double OrderLot { get; set; }
        public double OrderVolume { get; set; }
        public string ClientID { get; set; }
        public string InvestorType { get; set; }
        public double OutstandingLot { get; set; }

        public double DoneLot {
            get => _doneLot;
            set => SetProperty(ref _doneLot, value, nameof(DoneLot));
        }

        public double DoneVolume {
            get => _doneVolume;
            set => SetProperty(ref _doneVolume, value, nameof(DoneVolume));
        }

        public string OrderStatus {
            get => _orderStatus;
            set => SetProperty(ref _orderStatus, value, nameof(OrderStatus));
        }

        public string MarketOrderID { get; set; }

        public double OutstandingVolume {
            get => _outstandingVolume;
            set => SetProperty(ref _outstandingVolume, value, nameof(OutstandingVolume));
        }

        public string Overlimit { get; set; }
        public string Short { get; set; }
        public double Amount { get; set; }
        public double TradeLimit { get; set; }
        public double StockBalance { get; set; }
        public string BrokerID { get; set; }
        public string CurrencyID { get; set; }
        public string EntryBy { get; set; }
        public double PotRatio { get; set; }
        public double Liquidity { get; set; }
        public double MktPotRatio { get; set; }

        public string ClientName { get; set; }

        public string SalesName { get; set; }
        public string CounterPartBrokerId { get; set; }
        public string SettleDate { get; set; }
        public string SettleDeliveryType { get; set; }
        public long RowVersion { get; set; }
        /// <summary>
        /// MemberwiseClone copies every field as it is, including the PropertyChanged delegate, so
        /// handlers subscribed on the original also run when the clone changes. Strings are shared
        /// by reference.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
