using System;
using System.Globalization;

namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// Conversions of the text fields of frames into the values and names the entities show.
    /// </summary>
    public static class Utility
    {
        private const int ChannelDealer = 0;
        private const int ChannelOnline = 1;

        /// <summary>
        /// The whole number in the text, or 0 when it does not parse.
        /// </summary>
        public static int GetIntValue(string value)
        {
            int result;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// The number in the text, with "." as decimal point, or 0 when it does not parse.
        /// </summary>
        public static double GetDblValue(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// The channel an order came through: 0 a dealer's terminal, 1 online; any other number
        /// counts as 0.
        /// </summary>
        public static int GetTradingChannel(int channel)
        {
            return channel == ChannelOnline ? ChannelOnline : ChannelDealer;
        }

        public static string GetTradingChannelName(int channel)
        {
            return GetTradingChannel(channel) == ChannelOnline ? "Online" : "Dealer";
        }

        /// <summary>
        /// The name of an order's expiry code: "0" Day, "1" Session, "2" GTC, "3" GTD. A market
        /// order ("MK") never rests in the book, so it shows as IOC; an unknown code shows as it is.
        /// </summary>
        public static string GetOrderExpireName(string orderExpire, string orderType)
        {
            if (orderType == "MK")
            {
                return "IOC";
            }
            switch (orderExpire)
            {
                case "0": return "Day";
                case "1": return "Session";
                case "2": return "GTC";
                case "3": return "GTD";
                default: return orderExpire;
            }
        }

        /// <summary>
        /// "1" or "Y" shows as "Yes", "0", "N" or nothing as "No"; any other value as it is.
        /// </summary>
        public static string BasketOrderConverter(string basketOrder)
        {
            switch (basketOrder)
            {
                case "1":
                case "Y":
                    return "Yes";
                case "0":
                case "N":
                case "":
                case null:
                    return "No";
                default:
                    return basketOrder;
            }
        }

        /// <summary>
        /// Only a GTD order ("3") shows an expiry date, as dd-MMM-yyyy when the text is yyyyMMdd or
        /// yyyy-MM-dd, else as it is; other orders show "".
        /// </summary>
        public static string ExpiredDateConverter(string expireTime, string orderExpire)
        {
            if (orderExpire != "3")
            {
                return "";
            }
            DateTime date;
            if (DateTime.TryParseExact(expireTime, new[] { "yyyyMMdd", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
            }
            return expireTime;
        }

        /// <summary>
        /// Drops the decimal point and the digits after it, so "1500.00" becomes "1500".
        /// </summary>
        public static string DeleteDecimal(string price)
        {
            if (price == null)
            {
                return null;
            }
            int point = price.IndexOf('.');
            return point < 0 ? price : price.Substring(0, point);
        }
    }
}
