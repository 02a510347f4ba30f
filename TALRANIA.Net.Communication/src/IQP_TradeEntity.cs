/*
 * Carries one trade's fields, namely code, date and time text, trade number, price, volume, buyer
 * and seller with their types, change and average price, as an EventArgs-derived object, so it can
 * be passed directly as the argument of an event.
 */
using System;

namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// IQPlus TR Feed
    /// </summary>
    public class IQP_TradeEntity : EventArgs
    {
        public string Status { get; set; }
        public string Code { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string TradeNumber { get; set; }
        public string TradeCommand { get; set; }
        public double Price { get; set; }
        public double Volume { get; set; }
        public string Buyer { get; set; }
        public string BuyerType { get; set; }
        public string Seller { get; set; }
        public string SellerType { get; set; }
        public double Change { get; set; }
        public double AveragePrice { get; set; }
        public long RowVersion { get; set; }
        /// <summary>
        /// A typed DateTime held next to the string Date and Time; nothing in this class keeps them
        /// in step.
        /// </summary>
        public DateTime Timestamp { get; set; }
    }
}
