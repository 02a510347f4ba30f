// STAND-IN for the trading servers' state (reference data and what it books), for tests and the example only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using TALRANIA.ProtocolFraming.RemoteTrading;

namespace TALRANIA.StandIn
{
    /// <summary>
    /// STAND-IN for the trading servers' state: the reference data read from standin-data.json,
    /// and the orders and trades booked while it runs. A buy priced at or above a stock's offer,
    /// or a sell at or below its bid, trades its whole lot at once at that offer or bid.
    /// </summary>
    public class MarketState
    {
        #region Data file
        public class StockData
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public string Board { get; set; }
            public int LotSize { get; set; }
            public double Prev { get; set; }
            public double Open { get; set; }
            public double High { get; set; }
            public double Low { get; set; }
            public double Last { get; set; }
            public double Bid { get; set; }
            public double Offer { get; set; }
            public long BidLot { get; set; }
            public long OfferLot { get; set; }
            public long Volume { get; set; }
            public double Value { get; set; }
            public int Frequency { get; set; }
            public long ListedShares { get; set; }
            public string Remarks { get; set; }

            public double Change { get { return Last - Prev; } }
            public double ChangePercent { get { return Prev == 0 ? 0 : Math.Round(Change * 100 / Prev, 2); } }
        }

        public class IndexData
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public double Base { get; set; }
            public double Open { get; set; }
            public double High { get; set; }
            public double Low { get; set; }
        }

        public class BoardData
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public string Type { get; set; }
        }

        public class BrokerData
        {
            public string Code { get; set; }
            public string Name { get; set; }
        }

        public class ClientData
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string UserId { get; set; }
            public double Cash { get; set; }
            public string Password { get; set; }
        }

        public class FractionData
        {
            public double From { get; set; }
            public double To { get; set; }
            public double Step { get; set; }
        }

        private class DataFile
        {
            public IndexData Index { get; set; }
            public List<StockData> Stocks { get; set; }
            public List<BoardData> Boards { get; set; }
            public List<BrokerData> Brokers { get; set; }
            public List<ClientData> Clients { get; set; }
            public List<FractionData> Fractions { get; set; }
        }
        #endregion

        #region Booked
        public class Order
        {
            public int Id { get; set; }
            public RTOrderSaveDataRequest Request { get; set; }
            public string MarketOrderId { get; set; }
            public double Price { get; set; }
            public long Lot { get; set; }
            public int LotSize { get; set; }
            public long DoneLot { get; set; }
            /// <summary>"O" open, "M" matched, "W" withdrawn.</summary>
            public string Status { get; set; }
            public DateTime EntryTime { get; set; }
            public DateTime LastUpdate { get; set; }
            public Trade Trade { get; set; }
        }

        public class Trade
        {
            public int Id { get; set; }
            public string MarketTradeId { get; set; }
            public Order Order { get; set; }
            public double Price { get; set; }
            public long Lot { get; set; }
            public long Volume { get { return Lot * Order.LotSize; } }
            public DateTime Time { get; set; }
        }
        #endregion

        /// <summary>
        /// Every reader and writer of the booked state locks this.
        /// </summary>
        public readonly object Sync = new object();

        public IndexData Index { get; private set; }
        public List<StockData> Stocks { get; private set; }
        public List<BoardData> Boards { get; private set; }
        public List<BrokerData> Brokers { get; private set; }
        public List<ClientData> Clients { get; private set; }
        public List<FractionData> Fractions { get; private set; }
        public List<Order> Orders { get; private set; } = new List<Order>();
        public List<Trade> Trades { get; private set; } = new List<Trade>();

        /// <summary>
        /// Raised outside the lock after an order is stored, and after a trade is booked.
        /// </summary>
        public event Action<Order> OrderBooked;
        public event Action<Trade> TradeBooked;

        public MarketState(string dataFile)
        {
            var data = JsonSerializer.Deserialize<DataFile>(File.ReadAllText(dataFile), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            Index = data.Index;
            Stocks = data.Stocks;
            Boards = data.Boards;
            Brokers = data.Brokers;
            Clients = data.Clients;
            Fractions = data.Fractions;
        }

        public StockData FindStock(string code)
        {
            return Stocks.FirstOrDefault(s => s.Code == code);
        }

        /// <summary>
        /// The index moves with its stocks: base times the sum of last prices over the sum of
        /// previous prices.
        /// </summary>
        public double IndexLast
        {
            get
            {
                lock (Sync)
                {
                    return Math.Round(Index.Base * Stocks.Sum(s => s.Last) / Stocks.Sum(s => s.Prev), 3);
                }
            }
        }

        /// <summary>
        /// Stores the order; books its trade when it crosses the stock's bid or offer. Throws for an
        /// unknown stock.
        /// </summary>
        public Order PlaceOrder(RTOrderSaveDataRequest request)
        {
            Order order;
            lock (Sync)
            {
                StockData stock = FindStock(request.StockId);
                if (stock == null)
                {
                    throw new ArgumentException("Unknown stock " + request.StockId);
                }
                order = new Order
                {
                    Id = Orders.Count + 1,
                    Request = request,
                    MarketOrderId = (1000000 + Orders.Count + 1).ToString(CultureInfo.InvariantCulture),
                    Price = ParseDouble(request.OrderPrice),
                    Lot = (long)ParseDouble(request.OrderLot),
                    LotSize = stock.LotSize,
                    Status = "O",
                    EntryTime = DateTime.Now,
                };
                order.LastUpdate = order.EntryTime;
                Orders.Add(order);

                bool buy = request.BuySell == "B";
                if ((buy && order.Price >= stock.Offer) || (!buy && order.Price <= stock.Bid))
                {
                    Trade trade = new Trade
                    {
                        Id = Trades.Count + 1,
                        MarketTradeId = (5000000 + Trades.Count + 1).ToString(CultureInfo.InvariantCulture),
                        Order = order,
                        Price = buy ? stock.Offer : stock.Bid,
                        Lot = order.Lot,
                        Time = DateTime.Now,
                    };
                    Trades.Add(trade);
                    order.Trade = trade;
                    order.DoneLot = order.Lot;
                    order.Status = "M";
                    order.LastUpdate = trade.Time;

                    stock.Last = trade.Price;
                    stock.High = Math.Max(stock.High, trade.Price);
                    stock.Low = Math.Min(stock.Low, trade.Price);
                    stock.Volume += trade.Volume;
                    stock.Value += trade.Volume * trade.Price;
                    stock.Frequency++;
                }
            }

            OrderBooked?.Invoke(order);
            if (order.Trade != null)
            {
                TradeBooked?.Invoke(order.Trade);
            }
            return order;
        }

        /// <summary>
        /// Withdraws an open order; returns null when the id is unknown or the order is not open.
        /// </summary>
        public Order Withdraw(int orderId)
        {
            lock (Sync)
            {
                Order order = Orders.FirstOrDefault(o => o.Id == orderId);
                if (order == null || order.Status != "O")
                {
                    return null;
                }
                order.Status = "W";
                order.LastUpdate = DateTime.Now;
                return order;
            }
        }

        /// <summary>
        /// Sets a client's password (its id is its login) when oldPassword is the stored one; false
        /// for an unknown client or a wrong password.
        /// </summary>
        public bool ChangePassword(string clientId, string oldPassword, string newPassword)
        {
            lock (Sync)
            {
                ClientData client = Clients.FirstOrDefault(c => c.Id == clientId);
                if (client == null || client.Password != oldPassword)
                {
                    return false;
                }
                client.Password = newPassword;
                return true;
            }
        }

        public static double ParseDouble(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static string Text(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
