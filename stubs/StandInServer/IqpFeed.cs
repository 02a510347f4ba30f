// STAND-IN for the trading servers' IQP socket feed, for tests and the example only.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TALRANIA.ProtocolFraming.IqpFraming;
using TALRANIA.ProtocolFraming.RemoteTrading;
using static TALRANIA.StandIn.MarketView;

namespace TALRANIA.StandIn
{
    /// <summary>
    /// STAND-IN for the IQP socket feed: reads the client's '#KIND|field|...\n' frames and answers
    /// with quote, order-book, top-20, trade, order and control frames computed from MarketState.
    /// </summary>
    public class IqpFeed
    {
        /// <summary>
        /// The fields IqpCommunication asks for a stock quote and for an index; a quote
        /// subscription (SQT) carries no field list, so these are sent.
        /// </summary>
        private static readonly int[] QuoteFields = { 0, 1, 54, 57, 59, 61, 82, 56, 117, 64, 114, 65, 70, 106, 31, 24, 110, 46, 39, 116, 13, 150, 91 };
        private static readonly int[] IndexFields = { 0, 74, 78, 76, 80, 83, 73, 117, 13, 68, 66, 69, 67, 70, 65, 64, 3 };

        private readonly MarketState _state;
        private readonly ConcurrentDictionary<ClientConnection, Session> _sessions = new ConcurrentDictionary<ClientConnection, Session>();

        public IqpFeed(MarketState state)
        {
            _state = state;
        }

        public void OnConnected(ClientConnection connection)
        {
            Session session = new Session(_state, connection);
            _sessions[connection] = session;
            session.Send(Frame("CTL", SessionText(DateTime.Now)));
        }

        public void OnIqp(ClientConnection connection, byte[] payload)
        {
            if (_sessions.TryGetValue(connection, out Session session))
            {
                session.Receive(Encoding.ASCII.GetString(payload));
            }
        }

        public void OnDisconnected(ClientConnection connection)
        {
            if (_sessions.TryRemove(connection, out Session session))
            {
                session.Unhook();
            }
        }

        private static string Frame(string kind, params string[] fields)
        {
            return "#" + kind + string.Concat(fields.Select(f => "|" + f)) + "\n";
        }

        /// <summary>
        /// One connection: its unfinished frame and its subscriptions.
        /// </summary>
        private class Session : FeedClient
        {
            private readonly ClientConnection _connection;
            private readonly StringBuilder _pending = new StringBuilder();

            public Session(MarketState state, ClientConnection connection) : base(state)
            {
                _connection = connection;
            }

            public override void Send(string text)
            {
                if (text != null)
                {
                    _connection.Send(StandInServer.ChannelIqp, Encoding.ASCII.GetBytes(text));
                }
            }

            /// <summary>
            /// A '#' starts a frame (dropping an unfinished one), '\n' ends it; text outside a
            /// frame is ignored. A frame may span payloads.
            /// </summary>
            public void Receive(string text)
            {
                lock (Lock)
                {
                    foreach (char c in text)
                    {
                        if (c == '\n' && _pending.Length > 0)
                        {
                            Handle(_pending.ToString(1, _pending.Length - 1).Split('|'));
                            _pending.Clear();
                        }
                        else if (c == '#' || _pending.Length > 0)
                        {
                            (c == '#' ? _pending.Clear() : _pending).Append(c);
                        }
                    }
                }
            }

            private void Handle(string[] frame)
            {
                string code = frame.Length > 1 ? frame[1] : "";
                bool on = frame.Length > 2 && frame[2] == "1";
                switch (frame[0])
                {
                    case "SUB":
                        int[] fields = (frame.Length > 2 ? frame[2] : "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
                        foreach (string stock in code.Split(',', StringSplitOptions.RemoveEmptyEntries))
                        {
                            Send(Locked(() => Quote(stock, fields)));
                        }
                        break;
                    case "RBQ": Send(Locked(() => Book(code))); break;
                    case "RT2": Send(Locked(() => Top20(code))); break;
                    case "SQT": Subscribe("QUO", code, on); break;
                    case "SOB": Subscribe("BQO", code, on); break;
                    case "ST2": Subscribe("T20", code, on); break;
                    case "SLT": LiveTrade = code == "1"; break;
                    case "SLO": LiveOrder = code == "1"; break;
                }
            }

            protected override string Render(string kind, string code)
            {
                return kind == "QUO" ? Quote(code, null) : kind == "BQO" ? Book(code) : Top20(code);
            }

            /// <summary>
            /// The asked fields of a stock or the index (null: its default list); fields the
            /// stand-in does not keep are sent empty. Null for an unknown code.
            /// </summary>
            private string Quote(string code, int[] fields)
            {
                MarketState.StockData stock = Find(State, code);
                fields = fields ?? (code == State.Index.Code ? IndexFields : QuoteFields);
                return stock == null ? null : Frame("QUO", fields.Select(id => id + "=" + Field(stock, id)).ToArray());
            }

            /// <summary>
            /// The index is a stock here (see MarketView.Find): its last, open, high, low, close
            /// and change fields read the same numbers.
            /// </summary>
            private string Field(MarketState.StockData s, int id)
            {
                switch (id)
                {
                    case 0: return s.Code;
                    case 1: return s.Name;
                    case 13: return s.Remarks;
                    case 24: return N(s.Bid);
                    case 31: return N(s.BidLot * s.LotSize);
                    case 39: return N(s.Offer);
                    case 46: return N(s.OfferLot * s.LotSize);
                    case 54: case 74: return N(s.Open);
                    case 56: case 73: return N(s.Last);
                    case 57: case 76: return N(s.High);
                    case 59: case 78: return N(s.Low);
                    case 61: case 80: return N(s.Prev);
                    case 64: return N(s.Volume);
                    case 65: return N(s.Value);
                    case 70: return N(s.Frequency);
                    case 82: case 83: return N(s.Change);
                    case 106: return N(s.BidLot);
                    case 110: return N(s.OfferLot);
                    case 114: return s.LotSize == 0 ? "" : N(s.Volume / s.LotSize);
                    case 116: return s.Volume == 0 ? "0" : N(Math.Round(s.Value / s.Volume, 2));
                    case 117: return N(s.ChangePercent);
                    case 150: return s.LotSize == 0 ? "" : N(BookOf(State, s).Iep) + "-" + N(BookOf(State, s).Iev);
                    default: return "";
                }
            }

            /// <summary>
            /// One BQO frame per side, levels "price,number,lot" best first.
            /// </summary>
            private string Book(string code)
            {
                MarketState.StockData stock = State.FindStock(code);
                Book book = stock == null ? null : BookOf(State, stock);
                return book == null ? null : Side("B", book.Bids) + Side("S", book.Offers);

                string Side(string side, List<Level> levels)
                {
                    return Frame("BQO", new[] { side, code, N(book.Iep), N(book.Iev) }
                        .Concat(levels.Select(l => N(l.Price) + "," + l.Number + "," + l.Lot)).ToArray());
                }
            }

            /// <summary>
            /// The ranking of the one-character Top20 id ('A' volume ... 'G' % losers).
            /// </summary>
            private string Top20(string id)
            {
                object type = id.Length == 1 ? Enum.ToObject(typeof(EnumTop20Type), (int)id[0]) : null;
                return type == null || !Enum.IsDefined(typeof(EnumTop20Type), type) ? null
                    : Frame("T20", new[] { id, "1" }.Concat(Ranking(State, (EnumTop20Type)type)).ToArray());
            }

            protected override string TradeText(MarketState.Trade t)
            {
                RTOrderSaveDataRequest r = t.Order.Request;
                MarketState.StockData stock = State.FindStock(r.StockId);
                bool buy = r.BuySell == "B";
                return Frame("TRD", t.Order.Status, r.StockId, t.Time.ToString("yyyy-MM-dd"), t.Time.ToString("HH:mm:ss"), t.MarketTradeId, r.BuySell,
                    N(t.Price), N(t.Volume), buy ? r.BrokerId : "", buy ? r.InvestorType : "", buy ? "" : r.BrokerId, buy ? "" : r.InvestorType,
                    N(stock.Change), N(Math.Round(stock.Value / stock.Volume, 2)));
            }

            protected override string OrderText(MarketState.Order o)
            {
                return Frame("ORD", o.Status, o.Request.StockId, o.EntryTime.ToString("HH:mm:ss"), o.MarketOrderId, o.Request.BuySell,
                    N(o.Price), N(o.Lot * o.LotSize), o.Request.BrokerId, N((o.Lot - o.DoneLot) * o.LotSize), o.Request.InvestorType);
            }
        }
    }

    /// <summary>
    /// One client's feed subscriptions, each with the text last sent for it: after every booked
    /// order or trade the text is computed again and sent when it changed.
    /// </summary>
    public abstract class FeedClient
    {
        protected readonly MarketState State;
        protected readonly object Lock = new object();
        protected bool LiveTrade;
        protected bool LiveOrder;
        private readonly Dictionary<(string Kind, string Code), string> _subscribed = new Dictionary<(string Kind, string Code), string>();

        protected FeedClient(MarketState state)
        {
            State = state;
            State.OrderBooked += OnOrder;
            State.TradeBooked += OnTrade;
        }

        public void Unhook()
        {
            State.OrderBooked -= OnOrder;
            State.TradeBooked -= OnTrade;
        }

        /// <summary>
        /// Sends one text; null sends nothing.
        /// </summary>
        public abstract void Send(string text);

        /// <summary>
        /// The text of a subscription (null: none), called under State.Sync.
        /// </summary>
        protected abstract string Render(string kind, string code);

        protected abstract string TradeText(MarketState.Trade trade);

        protected virtual string OrderText(MarketState.Order order)
        {
            return null;
        }

        /// <summary>
        /// The text computed under State.Sync.
        /// </summary>
        protected string Locked(Func<string> text)
        {
            lock (State.Sync)
            {
                return text();
            }
        }

        /// <summary>
        /// Subscribing sends the current text at once; unsubscribing stops it.
        /// </summary>
        protected void Subscribe(string kind, string code, bool on)
        {
            lock (Lock)
            {
                if (on)
                {
                    string text = Locked(() => Render(kind, code));
                    _subscribed[(kind, code)] = text;
                    Send(text);
                }
                else
                {
                    _subscribed.Remove((kind, code));
                }
            }
        }

        private void OnOrder(MarketState.Order order)
        {
            Booked(LiveOrder, () => OrderText(order));
        }

        private void OnTrade(MarketState.Trade trade)
        {
            Booked(LiveTrade, () => TradeText(trade));
        }

        private void Booked(bool live, Func<string> liveText)
        {
            lock (Lock)
            {
                if (live)
                {
                    Send(Locked(liveText));
                }
                foreach ((string Kind, string Code) key in _subscribed.Keys.ToList())
                {
                    string text = Locked(() => Render(key.Kind, key.Code));
                    if (text != _subscribed[key])
                    {
                        _subscribed[key] = text;
                        Send(text);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Views of the market state that both feeds send; callers hold MarketState.Sync.
    /// </summary>
    public static class MarketView
    {
        /// <summary>
        /// A stock's book: levels (price, number of orders, open lots) best first, and the
        /// equilibrium price and volume (shares) where bids and offers cross, 0 when they do not.
        /// </summary>
        public readonly record struct Level(double Price, int Number, long Lot);

        public record Book(List<Level> Bids, List<Level> Offers, double Iep, long Iev);

        private static readonly (TimeSpan Until, string Text)[] Sessions =
        {
            (new TimeSpan(8, 45, 0), "MARKET_CLOSED"),
            (new TimeSpan(9, 0, 0), "PRE_OPENING"),
            (new TimeSpan(12, 0, 0), "SESSION_1"),
            (new TimeSpan(13, 30, 0), "BREAK"),
            (new TimeSpan(15, 50, 0), "SESSION_2"),
            (new TimeSpan(16, 0, 0), "PRE_CLOSING"),
            (new TimeSpan(24, 0, 0), "MARKET_CLOSED"),
        };

        /// <summary>
        /// A number as the feeds send it: invariant, at most 3 decimals.
        /// </summary>
        public static string N(double value)
        {
            return MarketState.Text(Math.Round(value, 3));
        }

        /// <summary>
        /// The trading session at that time of day.
        /// </summary>
        public static string SessionText(DateTime time)
        {
            return Sessions.First(s => time.TimeOfDay < s.Until).Text;
        }

        /// <summary>
        /// A stock, or the index as a stock whose previous price is its base and whose volume,
        /// value and frequency are its stocks' sums; null for an unknown code.
        /// </summary>
        public static MarketState.StockData Find(MarketState state, string code)
        {
            if (code != state.Index.Code)
            {
                return state.FindStock(code);
            }
            double last = state.IndexLast;
            return new MarketState.StockData
            {
                Code = code, Name = state.Index.Name, Remarks = "", Last = last, Prev = state.Index.Base, Open = state.Index.Open,
                High = Math.Max(state.Index.High, last), Low = Math.Min(state.Index.Low, last),
                Volume = state.Stocks.Sum(s => s.Volume), Value = state.Stocks.Sum(s => s.Value), Frequency = state.Stocks.Sum(s => s.Frequency),
            };
        }

        /// <summary>
        /// The stock's bid or offer with its lot, and its open orders, grouped by price.
        /// </summary>
        public static Book BookOf(MarketState state, MarketState.StockData stock)
        {
            List<Level> bids = Levels(state, stock, true), offers = Levels(state, stock, false);
            double iep = 0;
            long iev = 0;
            foreach (double price in bids.Concat(offers).Select(l => l.Price).Distinct().OrderBy(p => p))
            {
                long matched = Math.Min(bids.Where(l => l.Price >= price).Sum(l => l.Lot), offers.Where(l => l.Price <= price).Sum(l => l.Lot)) * stock.LotSize;
                if (matched > iev)
                {
                    iep = price;
                    iev = matched;
                }
            }
            return new Book(bids, offers, iep, iev);
        }

        private static List<Level> Levels(MarketState state, MarketState.StockData stock, bool bid)
        {
            IEnumerable<Level> levels = state.Orders
                .Where(o => o.Status == "O" && o.Request.StockId == stock.Code && (o.Request.BuySell == "B") == bid)
                .Select(o => new Level(o.Price, 1, o.Lot - o.DoneLot))
                .Append(bid ? new Level(stock.Bid, 1, stock.BidLot) : new Level(stock.Offer, 1, stock.OfferLot))
                .GroupBy(l => l.Price)
                .Select(g => new Level(g.Key, g.Sum(l => l.Number), g.Sum(l => l.Lot)));
            return (bid ? levels.OrderByDescending(l => l.Price) : levels.OrderBy(l => l.Price)).ToList();
        }

        /// <summary>
        /// Up to 20 stock codes, best first: volume, value, frequency, gain, loss, % gain, % loss
        /// (the last four only stocks that gained or lost). Ties keep the data file's order.
        /// </summary>
        public static List<string> Ranking(MarketState state, EnumTop20Type type)
        {
            switch (type)
            {
                case EnumTop20Type.ByVolume: return Top(state, s => s.Volume, false);
                case EnumTop20Type.ByValue: return Top(state, s => s.Value, false);
                case EnumTop20Type.ByFrequency: return Top(state, s => s.Frequency, false);
                case EnumTop20Type.ByGainUp: return Top(state, s => s.Change, true);
                case EnumTop20Type.ByGainDn: return Top(state, s => -s.Change, true);
                case EnumTop20Type.ByGainUpPct: return Top(state, s => s.ChangePercent, true);
                default: return Top(state, s => -s.ChangePercent, true);
            }
        }

        private static List<string> Top(MarketState state, Func<MarketState.StockData, double> key, bool positiveOnly)
        {
            return state.Stocks.Where(s => !positiveOnly || key(s) > 0).OrderByDescending(key).Take(20).Select(s => s.Code).ToList();
        }
    }
}
