/*
 * Holds one bot row as strings plus an id, a selection flag and a row version, and tells bound
 * listeners about each field that actually changes. Every notifying setter goes through
 * SetProperty. SetProperty stores the value and raises PropertyChanged only when the new value
 * differs from the stored one. UpdateData pushes a fresh copy's fields through those setters, so a
 * refresh raises events only for the fields that changed. IsEqual compares just State and Remarks
 * against another copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// Trading bot record with property change notification.
    /// </summary>
    public class BotsEntity : IUpdatable<BotsEntity>, INotifyPropertyChanged
    {
        /// <summary>
        /// Selection flag kept only on this instance: UpdateData does not copy it, so a refresh
        /// from new data leaves it as it was.
        /// </summary>
        private bool _selected;
        /// <summary>
        /// UpdateData never overwrites the identifier, so it keeps its current value across
        /// refreshes.
        /// </summary>
        private int _botId;
        private string _botName;
        private string _group;
        private string _clientId;
        private string _clientOrderID;
        private string _state;
        private string _stockID;
        private string _buySell;
        private string _rule;
        private string _price;
        private string _volume;
        private string _fireAt;
        private string _volumeFire;
        private string _priceFire;
        private string _botExpire;
        private string _entryBy;
        private string _deleteAt;
        private string _deleteBy;
        private string _createAt;
        private string _rtOrderStatus;
        private string _rtOrderID;
        private string _remarks;
        private string _smartName;
        
        public bool Selected
        {
            get { return _selected; }
            set { SetProperty(ref _selected, value); }
        }

        public int BotId
        {
            get { return _botId; }
            set { SetProperty(ref _botId, value); }
        }

        public string BotName
        {
            get { return _botName; }
            set { SetProperty(ref _botName, value); }
        }

        public string Group
        {
            get { return _group; }
            set { SetProperty(ref _group, value); }
        }

        public string ClientId
        {
            get { return _clientId; }
            set { SetProperty(ref _clientId, value); }
        }

        public string ClientOrderID
        {
            get { return _clientOrderID; }
            set { SetProperty(ref _clientOrderID, value); }
        }

        public string State
        {
            get { return _state; }
            set { SetProperty(ref _state, value); }
        }

        public string StockID
        {
            get { return _stockID; }
            set { SetProperty(ref _stockID, value); }
        }

        public string BuySell
        {
            get { return _buySell; }
            set { SetProperty(ref _buySell, value); }
        }

        public string Rule
        {
            get { return _rule; }
            set { SetProperty(ref _rule, value); }
        }

        public string Price
        {
            get { return _price; }
            set { SetProperty(ref _price, value); }
        }

        public string Volume
        {
            get { return _volume; }
            set { SetProperty(ref _volume, value); }
        }

        public string FireAt
        {
            get { return _fireAt; }
            set { SetProperty(ref _fireAt, value); }
        }

        public string VolumeFire
        {
            get { return _volumeFire; }
            set { SetProperty(ref _volumeFire, value); }
        }

        public string PriceFire
        {
            get { return _priceFire; }
            set { SetProperty(ref _priceFire, value); }
        }

        public string BotExpire
        {
            get { return _botExpire; }
            set { SetProperty(ref _botExpire, value); }
        }

        public string EntryBy
        {
            get { return _entryBy; }
            set { SetProperty(ref _entryBy, value); }
        }

        public string DeleteAt
        {
            get { return _deleteAt; }
            set { SetProperty(ref _deleteAt, value); }
        }

        public string DeleteBy
        {
            get { return _deleteBy; }
            set { SetProperty(ref _deleteBy, value); }
        }

        public string CreateAt
        {
            get { return _createAt; }
            set { SetProperty(ref _createAt, value); }
        }

        public string RTOrderStatus
        {
            get { return _rtOrderStatus; }
            set { SetProperty(ref _rtOrderStatus, value); }
        }

        public string RTOrderID
        {
            get { return _rtOrderID; }
            set { SetProperty(ref _rtOrderID, value); }
        }

        public string Remarks
        {
            get { return _remarks; }
            set { SetProperty(ref _remarks, value); }
        }

        public string SmartName
        {
            get { return _smartName; }
            set { SetProperty(ref _smartName, value); }
        }

        /// <summary>
        /// Plain auto-property: setting it raises no PropertyChanged, and UpdateData leaves it
        /// untouched.
        /// </summary>
        public long RowVersion { get; set; }

        /// <summary>
        /// Returns true when other is null or when State or Remarks differ, and false only when
        /// both match; strings are compared by content, and no other field is looked at. Example:
        /// State "Active" vs "Active" with Remarks null vs null gives false, while Remarks "a" vs
        /// "b" gives true.
        /// </summary>
        public bool IsEqual(BotsEntity other)
        {
            if (other == null) return true;
            if (this.State != other.State) return true;
            if (this.Remarks != other.Remarks) return true;
            return false;
        }

        /// <summary>
        /// Copies every field except Selected, BotId and RowVersion from newData through the
        /// notifying setters, so listeners get one PropertyChanged for each field whose value
        /// differs and none for equal ones. A null newData throws NullReferenceException on the
        /// first read.
        /// </summary>
        public void UpdateData(BotsEntity newData, bool suppressNotify = false)
        {
            BotName = newData.BotName;
            Group = newData.Group;
            ClientId = newData.ClientId;
            ClientOrderID = newData.ClientOrderID;
            State = newData.State;
            StockID = newData.StockID;
            BuySell = newData.BuySell;
            Rule = newData.Rule;
            Price = newData.Price;
            Volume = newData.Volume;
            FireAt = newData.FireAt;
            VolumeFire = newData.VolumeFire;
            PriceFire = newData.PriceFire;
            BotExpire = newData.BotExpire;
            EntryBy = newData.EntryBy;
            DeleteAt = newData.DeleteAt;
            DeleteBy = newData.DeleteBy;
            CreateAt = newData.CreateAt;
            RTOrderStatus = newData.RTOrderStatus;
            RTOrderID = newData.RTOrderID;
            Remarks = newData.Remarks;
            SmartName = newData.SmartName;
        }

        #region INotifyPropertyChanged support

        /// <summary>
        /// Raised once per changed property, carrying its name; assigning an equal value raises
        /// nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Compares with EqualityComparer&lt;T&gt;.Default, so strings match by content and null
        /// equals null; on a match it returns false without storing or notifying. CallerMemberName
        /// fills propertyName with the calling property's name, for example "Price" from the Price
        /// setter.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;

            // The value is stored before notifying, so handlers that read the property see the new
            // value.
            storage = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising when nobody is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
