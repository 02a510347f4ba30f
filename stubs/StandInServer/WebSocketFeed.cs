// STAND-IN for the trading servers' IQP web-socket feed, for tests and the example only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TALRANIA.ProtocolFraming.IqpFraming;
using static TALRANIA.StandIn.MarketView;

namespace TALRANIA.StandIn
{
    /// <summary>
    /// STAND-IN for the IQP web-socket feed: each text request "CMD\tcode" subscribes to that
    /// message, "!CMD\tcode" stops it; messages are tab-separated in IqpFramingWS's layout and
    /// computed from MarketState. A single zero byte is the client's idle ping.
    /// </summary>
    public class WebSocketFeed
    {
        private readonly MarketState _state;

        public WebSocketFeed(MarketState state)
        {
            _state = state;
        }

        /// <summary>
        /// Serves one web socket until it closes or the stand-in stops.
        /// </summary>
        public async Task Serve(WebSocket webSocket, CancellationToken stop)
        {
            Client client = new Client(_state, webSocket);
            byte[] buffer = new byte[4096];
            MemoryStream message = new MemoryStream();
            try
            {
                while (webSocket.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult result = await webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), stop);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        break;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        byte[] data = message.ToArray();
                        message.SetLength(0);
                        if (data.Length != 1 || data[0] != 0)
                        {
                            client.Handle(Encoding.ASCII.GetString(data));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // closed by the client or the stand-in stopping
            }
            finally
            {
                client.Unhook();
                webSocket.Dispose();
            }
        }

        /// <summary>
        /// One web socket's subscriptions.
        /// </summary>
        private class Client : FeedClient
        {
            private readonly WebSocket _webSocket;

            public Client(MarketState state, WebSocket webSocket) : base(state)
            {
                _webSocket = webSocket;
            }

            /// <summary>
            /// Called under Lock, so one message is sent at a time.
            /// </summary>
            public override void Send(string text)
            {
                try
                {
                    if (text != null)
                    {
                        _webSocket.SendAsync(new ArraySegment<byte>(Encoding.ASCII.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
                    }
                }
                catch (Exception)
                {
                    // the socket has gone; its Serve ends
                }
            }

            public void Handle(string request)
            {
                string[] fields = request.Split('\t');
                string command = fields[0].TrimStart('!');
                bool on = !fields[0].StartsWith("!");
                if (command == "TRD")
                {
                    LiveTrade = on;
                }
                else
                {
                    Subscribe(command, fields.Length > 1 ? fields[1] : "", on);
                }
            }

            protected override string Render(string command, string code)
            {
                MarketState.StockData stock = Find(State, code);
                bool index = code == State.Index.Code;
                EnumTop20Type rank;
                switch (command)
                {
                    case "PRC":
                    case "IDX":
                        return stock == null || index != (command == "IDX") ? null
                            : Message(command, code, N(stock.Open), N(stock.High), N(stock.Low), N(stock.Last), N(stock.Change), N(stock.Prev), N(stock.ChangePercent));
                    case "VVF":
                        return stock == null ? null : Message(command, code, N(stock.Volume), N(stock.Value), N(stock.Frequency));
                    case "ORB":
                        Book book = stock == null || index ? null : BookOf(State, stock);
                        return book == null ? null : Message(command, code, stock.Board, Levels(book.Bids, stock.LotSize), Levels(book.Offers, stock.LotSize), N(book.Iep), N(book.Iev));
                    case "RNK":
                        return !Enum.TryParse(code, out rank) || !Enum.IsDefined(typeof(EnumTop20Type), rank) ? null
                            : Message(command, code, string.Join(";", Ranking(State, rank)));
                    case "IDM":
                        // each stock's weight in percent of the sum of last prices, in this index and in the composite (the same one)
                        double sum = State.Stocks.Sum(s => s.Last);
                        return !index ? null : Message(command, new[] { code }
                            .Concat(State.Stocks.Select(s => N(Math.Round(s.Last * 100 / sum, 2))).Zip(State.Stocks, (w, s) => s.Code + ";" + w + ";" + w)).ToArray());
                    case "EVT":
                        return Message(command, DateTime.Today.ToString("yyyy-MM-dd"), SessionText(DateTime.Now));
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Levels "price;volume;number" joined by '|', volume in shares.
            /// </summary>
            private static string Levels(List<Level> levels, int lotSize)
            {
                return string.Join("|", levels.Select(l => N(l.Price) + ";" + N(l.Lot * lotSize) + ";" + l.Number));
            }

            protected override string TradeText(MarketState.Trade trade)
            {
                MarketState.StockData stock = State.FindStock(trade.Order.Request.StockId);
                return Message("TRD", trade.Time.ToString("HH:mm:ss"), stock.Code, N(trade.Price), N(trade.Lot), N(stock.Change), N(stock.ChangePercent));
            }

            private static string Message(string command, params string[] fields)
            {
                return command + "\t" + string.Join("\t", fields);
            }
        }
    }
}
