/*
 * Drives IqpCommunication over a TCP SecureClientSocket, and IqpCommunicationWS over a WebSocket,
 * against a StandInServer started for each test. Orders are placed straight into the server's
 * state to make it push quotes, books, rankings, trades and orders. Received frames land in
 * concurrent queues, or in dictionaries keyed by hash, each paired with a wait handle. WaitFor
 * polls them and blocks on the handle until the deadline, and Next, TakeBook and NextQuote build
 * on it. RoundTrip acts as a fence: once a book answer has arrived, everything sent before it has
 * been read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using TALRANIA.Net.Common;
using TALRANIA.Net.Communication;
using TALRANIA.ProtocolFraming.IqpFraming;
using TALRANIA.ProtocolFraming.RemoteTrading;
using TALRANIA.SecureMultiSocket;
using TALRANIA.StandIn;
using Xunit;

namespace TALRANIA.Tests
{
    /// <summary>
    /// The market-data jobs through IqpCommunication and IqpCommunicationWS against the stand-in
    /// (values from stubs/StandInServer/standin-data.json). SubscriptionSemaphore is process-wide,
    /// so each test uses its own stock codes and releases the fixed keys it takes.
    /// </summary>
    public class StandInFeedTests : IDisposable
    {
        /// <summary>
        /// In milliseconds, and spent across all the waits of one WaitFor call. A missing frame
        /// fails an assert instead of hanging the run.
        /// </summary>
        private const int Timeout = 10000;

        /// <summary>
        /// xUnit builds a new instance per test, so each test has its own server, started in the
        /// constructor and disposed after the clients in closing.
        /// </summary>
        private readonly StandInServer server = new StandInServer();
        private readonly List<IDisposable> closing = new List<IDisposable>();

        public StandInFeedTests()
        {
            server.Start();
        }

        public void Dispose()
        {
            closing.ForEach(c => c.Dispose());
            server.Dispose();
        }

        /// <summary>
        /// Set as DataQueue to receive pushed orders. Pushed wakes a waiting Next after each
        /// enqueue, so Next blocks instead of spinning.
        /// </summary>
        private sealed class OrderQueue : IS21NetQueueData
        {
            public readonly ConcurrentQueue<OrderFrameData> Orders = new ConcurrentQueue<OrderFrameData>();
            public readonly AutoResetEvent Pushed = new AutoResetEvent(false);

            public void PushQueueOrder(OrderFrameData orderData)
            {
                Orders.Enqueue(orderData);
                // Enqueuing before Set means a waiter woken by Set finds the item.
                Pushed.Set();
            }
        }

        /// <summary>
        /// Initialize before Connect, so the control frame sent on connect is not missed.
        /// </summary>
        private IqpCommunication Connect()
        {
            SecureClientSocket socket = new SecureClientSocket("127.0.0.1", server.TcpPort);
            closing.Add(socket);
            IqpCommunication iqp = new IqpCommunication();
            iqp.Initialize(socket);
            socket.Connect();
            return iqp;
        }

        private IqpCommunicationWS ConnectWS()
        {
            IqpCommunicationWS ws = new IqpCommunicationWS(server.WebSocketUrl);
            closing.Add(ws);
            ws.Start();
            return ws;
        }

        private void Place(string stock, string buySell, double price, int lot)
        {
            // The order goes into the server state directly, not over a client, so clients see
            // only what the server pushes as a result. Invariant formatting keeps "7225" free of
            // group or decimal separators.
            server.State.PlaceOrder(new RTOrderSaveDataRequest { StockId = stock, BuySell = buySell, OrderPrice = price.ToString(CultureInfo.InvariantCulture), OrderLot = lot.ToString(CultureInfo.InvariantCulture), BrokerId = "AR", InvestorType = "D" });
        }

        private static T WaitFor<T>(WaitHandle signal, Func<T> poll) where T : class
        {
            // The deadline is fixed once, so repeated wake-ups that find nothing still end at
            // Timeout in total.
            DateTime end = DateTime.UtcNow.AddMilliseconds(Timeout);
            T found;
            // The poll runs before any wait, so an item already queued returns at once. A handle
            // left set by an earlier frame only causes one more poll.
            while ((found = poll()) == null)
            {
                int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                // The test fails if no time is left or the handle is not signalled in the time
                // that remains.
                Assert.True(left > 0 && signal.WaitOne(left), "no " + typeof(T).Name + " in time");
            }
            return found;
        }

        /// <summary>
        /// The first queued item that matches; the items before it are dropped.
        /// </summary>
        private static T Next<T>(ConcurrentQueue<T> queue, WaitHandle signal, Func<T, bool> match) where T : class
        {
            return WaitFor(signal, () =>
            {
                // Items that do not match are dequeued and thrown away, so they cannot satisfy a
                // later Next.
                while (queue.TryDequeue(out T item))
                {
                    if (match(item))
                    {
                        return item;
                    }
                }
                return null;
            });
        }

        private static T TakeBook<T>(ConcurrentDictionary<int, T> books, WaitHandle signal, string typeAndCode) where T : class
        {
            // Books are keyed by the hash of a side or board prefix plus the code, such as "S" +
            // "BNKA" for the offer side. TryRemove takes the book out, so the next wait sees only
            // a newer one.
            return WaitFor(signal, () => books.TryRemove(typeAndCode.GetHashCode(), out T book) ? book : null);
        }

        private static IQP_QuoteEntity NextQuote(IqpCommunication iqp, string code, Func<IQP_QuoteEntity, bool> match = null)
        {
            IQP_QuoteEntity quote = null;
            // quote is rebuilt for every frame tried. When Next returns, it holds the entity of
            // the frame that matched.
            Next(iqp.QuoteFrameRecv, iqp.QuoteFrameRecvEvent, frame =>
            {
                quote = new IQP_QuoteEntity();
                quote.InitFromFraming(frame);
                return quote.Code == code && (match == null || match(quote));
            });
            return quote;
        }

        private static string Levels(BestQuoteOrderBookFrameData book)
        {
            // Each level is written as "price,count,lot" and levels are joined by spaces, such as
            // "9025,1,5400 9000,2,5".
            return string.Join(" ", book.Levels.Select(l => l.Price + "," + l.Number + "," + l.Lot));
        }

        /// <summary>
        /// Returns once the stand-in has answered a book request, so all sent before it is read.
        /// </summary>
        private static void RoundTrip(IqpCommunication iqp, string code)
        {
            iqp.RequestBestQuoteOrderBookData(code);
            // A book request answers with both sides. Taking the offer side proves the server has
            // handled what came before.
            TakeBook(iqp.BestQuoteFrameRecv, iqp.BestQuoteFrameRecvEvent, "S" + code);
            // The bid side is dropped too, so a later TakeBook cannot mistake it for a fresh push.
            iqp.BestQuoteFrameRecv.TryRemove(("B" + code).GetHashCode(), out _);
        }

        [Fact]
        public void RequestQuoteData_GetsTheQuoteAndAFreshOneAfterATrade()
        {
            IqpCommunication iqp = Connect();

            iqp.RequestQuoteData("AGRO");

            IQP_QuoteEntity quote = NextQuote(iqp, "AGRO");
            Assert.Equal("Agro Lestari Makmur", quote.Name);
            // 7250 against a close of 7200 gives a change of 50, and 50 / 7200 = 0.694 shows as
            // 0.69.
            Assert.Equal((7250d, 7200d, 50d, 0.69), (quote.LastTradedPrice, quote.ClosePrice, quote.PriceChange, quote.PercentageChange));
            Assert.Equal((7225d, 7250d, 1250000d), (quote.BidPrice, quote.OfferPrice, quote.TradableVolume));
            Assert.Equal("--U3----1-----E1A1", quote.Remark);

            // Selling 2 lots at the 7225 bid trades 200 shares.
            Place("AGRO", "S", 7225, 2);

            // The trade raises the tradable volume from 1,250,000 to 1,250,200. The last price
            // becomes 7225, a change of 25 from 7200.
            quote = NextQuote(iqp, "AGRO", q => q.TradableVolume == 1250200);
            Assert.Equal((7225d, 25d, 821d), (quote.LastTradedPrice, quote.PriceChange, quote.TotalFrequency));
        }

        [Fact]
        public void OrderBook_HasTheBidOfferAndOpenOrdersByPrice_AndIsSentAgainWhenItChanges()
        {
            // These are placed before connecting, so the first book must already hold them. The
            // two 9000 bids make one level with 2 orders and 3 + 2 = 5 lots.
            Place("BNKA", "B", 9000, 3);
            Place("BNKA", "B", 9000, 2);
            Place("BNKA", "S", 9030, 2);
            IqpCommunication iqp = Connect();

            iqp.RequestOrderBookNQuote("BNKA");

            BestQuoteOrderBookFrameData bids = TakeBook(iqp.BestQuoteFrameRecv, iqp.BestQuoteFrameRecvEvent, "BBNKA");
            BestQuoteOrderBookFrameData offers = TakeBook(iqp.BestQuoteFrameRecv, iqp.BestQuoteFrameRecvEvent, "SBNKA");
            Assert.Equal("9025,1,5400 9000,2,5", Levels(bids));
            Assert.Equal("9030,1,2 9050,1,3100", Levels(offers));
            // The best bid 9025 is below the best offer 9030, so nothing crosses and IEP and IEV
            // are "0".
            Assert.Equal(("0", "0"), (bids.IEP, bids.IEV));

            iqp.InterestingOnOrderBook("BNKA");
            // Subscribing sends the current bid book first. It is taken so that the next TakeBook
            // sees the update.
            TakeBook(iqp.BestQuoteFrameRecv, iqp.BestQuoteFrameRecvEvent, "BBNKA");
            // A bid at 9040 crosses the 9030 offer. The expected IEP is 9030 and IEV is 200, the
            // 2-lot offer in shares.
            Place("BNKA", "B", 9040, 3);

            bids = TakeBook(iqp.BestQuoteFrameRecv, iqp.BestQuoteFrameRecvEvent, "BBNKA");
            Assert.Equal("9040,1,3 9025,1,5400 9000,2,5", Levels(bids));
            Assert.Equal(("9030", "200"), (bids.IEP, bids.IEV));
            iqp.DeinterestingOnOrderBook("BNKA");
        }

        [Fact]
        public void RequestTop20Data_RanksTheStocks_AndRanksAgainAfterATradeThatChangesIt()
        {
            IqpCommunication iqp = Connect();
            try
            {
                iqp.RequestTop20Data(EnumTop20Type.ByValue);

                Top20FrameData top = Next(iqp.Top20FrameRecv, iqp.Top20FrameRecvEvent, t => t.Type == "B");
                // Only five stocks are ranked, so Top6 is empty.
                Assert.Equal(new[] { "TLKN", "BNKA", "DGTL", "KONS", "AGRO", "" }, new[] { top.Top1, top.Top2, top.Top3, top.Top4, top.Top5, top.Top6 });

                // A large KONS buy at 2530 pushes KONS above DGTL in the value ranking.
                Place("KONS", "B", 2530, 300000);

                // Rankings pushed while DGTL is still third are skipped until the reordered one
                // arrives.
                top = Next(iqp.Top20FrameRecv, iqp.Top20FrameRecvEvent, t => t.Top3 != "DGTL");
                Assert.Equal(new[] { "TLKN", "BNKA", "KONS", "DGTL", "AGRO" }, new[] { top.Top1, top.Top2, top.Top3, top.Top4, top.Top5 });
            }
            finally
            {
                // The finally block releases the ranking subscription even when an assertion
                // fails.
                iqp.DeinterestingOnTop20(EnumTop20Type.ByValue);
            }
        }

        [Fact]
        public void LiveTradesAndOrders_ComeForEachBooking_UntilStopped()
        {
            IqpCommunication iqp = Connect();
            OrderQueue orders = new OrderQueue();
            iqp.DataQueue = orders;
            try
            {
                iqp.InterestingOnLiveTrade();
                iqp.InterestingOnLiveOrder();
                // The fence ensures the server has handled both subscriptions before the orders
                // are placed.
                RoundTrip(iqp, "TLKN");

                // The sell at 3800 rests open. The buy at 3770 meets the existing offer and fills
                // completely, so its balance is 0.
                Place("TLKN", "S", 3800, 5);
                Place("TLKN", "B", 3770, 2);

                OrderFrameData open = Next(orders.Orders, orders.Pushed, o => true);
                // Volume and balance are in shares: 5 lots are 500.
                Assert.Equal(("O", "TLKN", "S", "3800", "500", "500"), (open.Status, open.Code, open.OrderCommand, open.Price, open.Volume, open.Balance));
                OrderFrameData matched = Next(orders.Orders, orders.Pushed, o => true);
                Assert.Equal(("M", "B", "0"), (matched.Status, matched.OrderCommand, matched.Balance));
                TradeFrameData trade = Next(iqp.TradeFrameRecv, iqp.TradeFrameRecvEvent, t => true);
                Assert.Equal(("TLKN", "3770", "200", "AR", "-30"), (trade.Code, trade.Price, trade.Volume, trade.Buyer, trade.Change));
            }
            finally
            {
                iqp.DeinterestingOnLiveTrade();
                iqp.DeinterestingOnLiveOrder();
            }

            // After unsubscribing, a fence, a buy that matches and a second fence follow. Any
            // trade or order push would arrive before the second book answer, so empty queues
            // prove nothing was sent.
            RoundTrip(iqp, "TLKN");
            Place("TLKN", "B", 3770, 1);
            RoundTrip(iqp, "TLKN");
            Assert.True(iqp.TradeFrameRecv.IsEmpty && orders.Orders.IsEmpty);
        }

        [Fact]
        public void Connect_GetsTheSessionText_AndResendAllInterestingInfoSubscribesANewConnection()
        {
            // The session text is read before and after connecting, so the check holds even if the
            // session changes in between.
            string before = MarketView.SessionText(DateTime.Now);
            IqpCommunication first = Connect();
            string session = Next(first.SessionFrameRecv, first.SessionFrameRecvEvent, s => true);
            Assert.Contains(session, new[] { before, MarketView.SessionText(DateTime.Now) });
            first.InterestingOnQuote("KONS");
            first.InterestingOnLiveOrder();
            NextQuote(first, "KONS");

            IqpCommunication second = Connect();
            OrderQueue orders = new OrderQueue();
            second.DataQueue = orders;
            // second never subscribes on its own. The quote and order it receives come from the
            // interests registered through first, which ResendAllInterestingInfo sends again on
            // this connection.
            second.ResendAllInterestingInfo();

            Assert.Equal(2530, NextQuote(second, "KONS").LastTradedPrice);
            // The fence makes sure the replayed live-order interest is in effect before the order
            // is placed.
            RoundTrip(second, "KONS");
            Place("KONS", "S", 2600, 1);
            OrderFrameData order = Next(orders.Orders, orders.Pushed, o => true);
            Assert.Equal(("O", "KONS", "S", "2600"), (order.Status, order.Code, order.OrderCommand, order.Price));
            second.DeinterestingOnQuote("KONS");
            second.DeinterestingOnLiveOrder();
        }

        [Fact]
        public void WebSocketFeed_AnswersEachSubscriptionInItsLayout()
        {
            string before = MarketView.SessionText(DateTime.Now);
            IqpCommunicationWS ws = ConnectWS();
            IqpFramingWS framing = new IqpFramingWS();
            // With IQPWs_Qoute set, RequestQuoteData goes over the WebSocket. This
            // IqpCommunication is never given a TCP socket.
            IqpCommunication iqp = new IqpCommunication { IqpInfoCommWS = ws, IQPWs_Qoute = true };

            iqp.RequestQuoteData("DGTL");
            ws.SentData(framing.GenerateOrdeBookDataRequest("DGTL"));
            ws.SentData(framing.GenerateRankDataRequest("ByGainDnPct"));
            ws.SentData(framing.GenerateIndexDataRequest("COMPOSITE"));
            ws.SentData(framing.GenerateIndexRatioDataRequest("COMPOSITE"));
            ws.SentData(framing.GenerateMarketInfoDataRequest());

            // Each kind of answer arrives on its own queue, so the reads below do not depend on
            // the order of the sends.
            IqpPriceData price = Next(ws.QuoteFrameRecv, ws.QuoteFrameRecvEvent, p => p.Code == "DGTL");
            Assert.Equal(("83", "-1", "84", "-1.19"), (price.LastPx, price.ChangePx, price.ClosePx, price.ChangePxPercent));
            IQP_QuoteEntity quote = new IQP_QuoteEntity();
            quote.InitFromQuoteDataWS(price);
            quote.InitFromVVFDataWS(Next(ws.VVFFrameRecv, ws.VVFFrameRecvEvent, v => v.Code == "DGTL"));
            // The entity merges the price frame with the VVF frame, which supplies the tradable
            // volume and the average price.
            Assert.Equal((83.0, -1.19, 900000000.0, 84.0), (quote.LastTradedPrice, quote.PercentageChange, quote.TradableVolume, quote.AveragePrice));
            IqpOrderBookData book = TakeBook(ws.BestQuoteFrameRecv, ws.BestQuoteFrameRecvEvent, "RGDGTL");
            Assert.Equal(("82", "15000000", "1", "83"), (book.BidData[0].Price, book.BidData[0].Volume, book.BidData[0].Count, book.OfferData[0].Price));
            IqpRankingData rank = Next(ws.Top20FrameRecv, ws.Top20FrameRecvEvent, r => true);
            Assert.Equal(("ByGainDnPct", "DGTL", "TLKN", ""), (rank.RankingType, rank.Top1, rank.Top2, rank.Top3));
            quote.InitFromQuoteIDXDataWS(Next(ws.QuoteIDXFrameRecv, ws.QuoteIDXFrameRecvEvent, p => true));
            // The index frame replaces Code and LastIndex. LastTradedPrice keeps the 83 set
            // earlier from the DGTL price frame.
            Assert.Equal(("COMPOSITE", 7030.685, 83.0), (quote.Code, quote.LastIndex, quote.LastTradedPrice));
            // The ratio queue exposes its own wait handle through GetWaitHandle instead of a
            // separate event field.
            IqpIndexMemberRatioData ratio = Next(ws.IndexRatioFrameRecv, ws.IndexRatioFrameRecv.GetWaitHandle(), r => true);
            Assert.Equal(("AGRO", "31.96", 5), (ratio.RatioList[0].Code, ratio.RatioList[0].Ratio, ratio.RatioList.Count));
            string session = Next(ws.SessionrameRecv, ws.SessionrameRecvEvent, s => true);
            // On the WebSocket the session text arrives with spaces where the TCP text has
            // underscores.
            Assert.Contains(session, new[] { before, MarketView.SessionText(DateTime.Now) }.Select(s => s.Replace('_', ' ')));
        }

        [Fact]
        public void WebSocketFeed_SendsEachTradeAndWhatItChanged_NotWhatWasStopped()
        {
            IqpCommunicationWS ws = ConnectWS();
            IqpFramingWS framing = new IqpFramingWS();
            ws.SentData(framing.GenerateTradeDataRequest());
            ws.SentData(framing.GenerateIndexDataRequest("COMPOSITE"));
            ws.SentData(framing.GeneratePriceDataRequest("DGTL"));
            // The second DGTL request, with true, is the one the last assertion shows has stopped
            // DGTL price frames.
            ws.SentData(framing.GeneratePriceDataRequest("DGTL", true));
            ws.SentData(framing.GeneratePriceDataRequest("KONS"));
            // KONS was requested last, so its answer shows that the earlier requests, including
            // the stop, were handled before the order.
            Next(ws.QuoteFrameRecv, ws.QuoteFrameRecvEvent, p => p.Code == "KONS");
            Assert.Equal("7030.685", Next(ws.QuoteIDXFrameRecv, ws.QuoteIDXFrameRecvEvent, p => true).LastPx);

            Place("DGTL", "S", 82, 2);

            IqpTradeData trade = Next(ws.TradeFrameRecv, ws.TradeFrameRecvEvent, t => true);
            // A 2-lot sell at 82 trades at the DGTL bid, 2 below its close of 84.
            Assert.Equal(("DGTL", "82", "2", "-2"), (trade.Code, trade.Price, trade.Lot, trade.Change));
            // The trade moves the index from 7030.685 to 7030.375.
            Assert.Equal("7030.375", Next(ws.QuoteIDXFrameRecv, ws.QuoteIDXFrameRecvEvent, p => true).LastPx);
            Assert.DoesNotContain(ws.QuoteFrameRecv, p => p.Code == "DGTL");
        }
    }
}
