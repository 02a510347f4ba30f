/*
 * Connects MICommunication, RTCommunication and RtboCommunication to one SecureClientSocket
 * against a fresh StandInServer, sends requests through them and checks the frames each channel
 * decodes. MI and RT replies land in per-channel queues with AutoResetEvent signals, and Next
 * waits on them up to a shared deadline. PlaceOrder sends an RT new-order request. Its status
 * updates come back on the RT order queue, while the MI lists and the back-office channel see the
 * resulting orders and trades.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;
using TALRANIA.Net.Communication;
using TALRANIA.ProtocolFraming.BackOffice;
using TALRANIA.ProtocolFraming.MIFrame;
using TALRANIA.ProtocolFraming.RemoteTrading;
using TALRANIA.SecureMultiSocket;
using TALRANIA.StandIn;
using Xunit;

namespace TALRANIA.Tests
{
    /// <summary>
    /// Job tests of the stand-in's MI, RT and back-office answers, through the library as a caller
    /// joins it. Each test has its own stand-in (data file: AGRO offer 7250, BNKA bid 9025 / offer
    /// 9050, TLKN offer 3770; C001 cash 500,000,000 and C002 75,000,000, both of user u01).
    /// </summary>
    public class StandInTradingTests : IDisposable
    {
        /// <summary>
        /// The limit for one Next call or one back-office TryTake.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        private readonly StandInServer _server = new StandInServer();
        private readonly SecureClientSocket _socket;
        private readonly MICommunication _mi = new MICommunication();
        private readonly RTCommunication _rt = new RTCommunication { RTData = new RTDataStorage() };
        private readonly RtboCommunication _rtbo = new RtboCommunication();

        public StandInTradingTests()
        {
            _server.Start();
            _socket = new SecureClientSocket("127.0.0.1", _server.TcpPort);
            // All three channels share the one socket. They are initialized after Connect because
            // no test here reads a frame sent on connect.
            _socket.Connect();
            _mi.Initialize(_socket);
            _rt.Initialize(_socket);
            _rtbo.Initialize(_socket);
        }

        public void Dispose()
        {
            _socket.Dispose();
            _server.Dispose();
        }

        /// <summary>
        /// Tries the queue first. While it is empty, it waits on the signal for the remaining time
        /// and fails the test once the deadline passes.
        /// </summary>
        private static T Next<T>(ConcurrentQueue<T> queue, AutoResetEvent signal)
        {
            DateTime end = DateTime.Now + Timeout;
            T item;
            while (!queue.TryDequeue(out item))
            {
                TimeSpan left = end - DateTime.Now;
                Assert.True(left > TimeSpan.Zero && signal.WaitOne(left), "no frame in time");
            }
            return item;
        }

        private MIData NextMI() { return Next(_mi.rxQueueMI, _mi.rxQueueMIEvent); }
        private RTData NextRT() { return Next(_rt.rxQueueRT, _rt.rxQueueRTEvent); }
        /// <summary>
        /// Order updates arrive raw on rxQueueOrderRT and are wrapped in RTOrderChangedData.
        /// </summary>
        private RTOrderChangedData NextOrderUpdate() { return new RTOrderChangedData(Next(_rt.rxQueueOrderRT, _rt.rxQueueOrderRTEvent)); }

        /// <summary>
        /// Board, type, lot size, entry user and terminal are fixed. ClientOrderId comes from the
        /// stock, such as "co-AGRO".
        /// </summary>
        private RTOrderSaveDataRequest PlaceOrder(string clientId, string stockId, string buySell, double price, int lot, string salesId = "s01")
        {
            RTOrderSaveDataRequest order = new RTOrderSaveDataRequest();
            order.BoardId = "RG";
            order.BuySell = buySell;
            order.StockId = stockId;
            order.OrderPrice = price.ToString(CultureInfo.InvariantCulture);
            order.OrderType = "LO";
            order.OrderLot = lot.ToString(CultureInfo.InvariantCulture);
            order.LotInShare = "100";
            order.ClientId = clientId;
            order.EntryBy = "u01";
            order.EntryTerminal = "T1";
            order.SalesId = salesId;
            order.MarketId = "BEJ";
            order.ClientOrderId = "co-" + stockId;
            _rt.RequestNewOrderSave(order);
            return order;
        }

        [Fact]
        public void MI_ListsTheUsersOrdersAndTrades()
        {
            // A buy at 7300 crosses the AGRO offer of 7250 and fills. The sell at 9100 stays above
            // the 9025 bid and stays open.
            PlaceOrder("C001", "AGRO", "B", 7300, 2);
            PlaceOrder("C001", "BNKA", "S", 9100, 1);

            _mi.RequestAllRTOrderData("u01");
            MIDataAllRTOrder[] orders = { new MIDataAllRTOrder(NextMI()), new MIDataAllRTOrder(NextMI()) };
            Assert.Equal(new[] { "AGRO", "BNKA" }, orders.Select(o => o.StockId));
            Assert.Equal(new[] { "M", "O" }, orders.Select(o => o.OrderStatus));
            // The matched AGRO order has nothing outstanding. BNKA still has its 1 lot, shown as
            // 100 shares.
            Assert.Equal(new[] { "0", "100" }, orders.Select(o => o.Outstanding));
            Assert.Equal("2", orders[0].RecordCount);

            _mi.RequestAllRTTradeData("u01");
            TradeEntity trade = new TradeEntity();
            trade.InitFromFraming(new MIDataAllRTTrade(NextMI()));
            Assert.Equal(7250, trade.TradePrice);
            Assert.Equal(200, trade.TradeVolume);
            // 2 lots fill at the 7250 offer: 200 shares, and 7250 × 200 = 1,450,000.
            Assert.Equal(1450000, trade.Amount);
            Assert.Equal(1, trade.OrderID);

            // The one-trade form selects by market trade id and trade id; check-connect fences.
            _mi.RequestAllRTTradeData("u01", trade.MarketTradeId, "1");
            _mi.RequestAllRTTradeData("u01", trade.MarketTradeId, "2");
            _mi.RequestCheckConnectStatus("u01", "T7");
            Assert.Equal(trade.MarketTradeId, new MIDataAllRTTrade(NextMI()).MarketTradeId);
            MIDataCheckConnect check = new MIDataCheckConnect(NextMI());
            Assert.Equal(new[] { "u01", "T7" }, new[] { check.UserId, check.TerminalId });
        }

        [Fact]
        public void RT_OrderEntryAndWithdraw()
        {
            RTOrderSaveDataRequest request = PlaceOrder("C001", "AGRO", "B", 7300, 2);
            OrderEntity order = new OrderEntity();
            order.InitDataFromOrderSave(request, 1);
            RTOrderChangedData opened = NextOrderUpdate();
            RTOrderChangedData traded = NextOrderUpdate();
            // Packet 6 reports the order as open, and packet 7 its fill of 2 lots, which
            // NegDealVolume gives as 200 shares.
            Assert.Equal(new[] { "6", "O", "1" }, new[] { opened.PacketType, opened.OrderStatus, opened.WClOrdID });
            Assert.Equal(new[] { "7", "M", "2", "200" }, new[] { traded.PacketType, traded.OrderStatus, traded.MatchQty, traded.NegDealVolume });
            order.InitDataFromOrderChangedData(traded);
            // After the fill, 2 lots and 200 shares are done and 0 lots are outstanding.
            Assert.Equal(new double[] { 2, 200, 0 }, new[] { order.DoneLot, order.DoneVolume, order.OutstandingLot });

            // 9000 is below the BNKA offer of 9050, so this order rests open as order 2.
            PlaceOrder("C001", "BNKA", "B", 9000, 3);
            Assert.Equal("O", NextOrderUpdate().OrderStatus);
            // The first withdraw of open order 2 succeeds. The repeat finds it already withdrawn,
            // and order 1 is already matched, so both are refused. All three answer with packet 9.
            _rt.RequestOrderWithdraw(2, "u01", "O", "T1");
            _rt.RequestOrderWithdraw(2, "u01", "W", "T1");
            _rt.RequestOrderWithdraw(1, "u01", "M", "T1");
            RTOrderChangedData[] withdraws = { NextOrderUpdate(), NextOrderUpdate(), NextOrderUpdate() };
            Assert.All(withdraws, w => Assert.Equal("9", w.PacketType));
            Assert.Equal(new[] { "W", "W", "M" }, withdraws.Select(w => w.OrderStatus));
            Assert.Equal(new[] { false, true, true }, withdraws.Select(w => w.Note.StartsWith("Withdraw refused")));

            // An order for a stock the server does not know is rejected with status "R".
            PlaceOrder("C001", "NONE", "B", 100, 1);
            Assert.Equal("R", NextOrderUpdate().OrderStatus);
        }

        [Fact]
        public void RT_OrderListsSelectByTheirFilters()
        {
            PlaceOrder("C001", "AGRO", "B", 7000, 2, "s01");
            PlaceOrder("C002", "BNKA", "S", 9025, 1, "s02");
            PlaceOrder("C003", "TLKN", "B", 3700, 4, "s02");

            // Filtering by sales id s01 returns only the AGRO order: 2 lots × 100 × 7000 =
            // 1,400,000.
            _rt.RequestAllOrder("s01", 3);
            OrderEntity bySales = new OrderEntity();
            bySales.InitDataFromDataFrame(new RTAllOrderData(NextRT()));
            Assert.Equal(new object[] { 1, "AGRO", "u01", "T1", "co-AGRO", "1", 1 },
                new object[] { bySales.OrderID, bySales.StockID, bySales.EntryBy, bySales.EntryTerminal, bySales.ClientOrderID, bySales.WClientOrderID, bySales.Record });
            Assert.Equal(new double[] { 2, 200, 1400000 }, new[] { bySales.OrderLot, bySales.OrderVolume, bySales.Amount });

            // Filtering by user u01 returns all three orders, in order-id order.
            _rt.RequestAllOrder2("u01", 0);
            Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(i => new RTAllOrderData(NextRT()).OrderId).Select(int.Parse));

            // The BNKA sell at 9025 met the 9025 bid, so order 2 shows 1 lot done at an average of
            // 9025.
            _rt.RequestAllOrderByOrderId("88", 2, "", 0);
            OrderEntity byId = new OrderEntity();
            byId.InitDataFromDataFrame(new RTAllOrderData(NextRT()));
            Assert.Equal(new object[] { 2, "M", 1.0, 9025.0 }, new object[] { byId.OrderID, byId.OrderStatus, byId.DoneLot, byId.AvgPx });

            _rt.RequestAllOrderCustom_New(3, "C003", 4);
            RTAllOrderData custom = new RTAllOrderData(NextRT());
            // RequestID echoes the client id with a "[.NET]" prefix.
            Assert.Equal(new[] { "3", "C003", "Citra Lestari", "[.NET]C003" }, new[] { custom.OrderId, custom.ClientId, custom.ClientName, custom.RequestID });
        }

        [Fact]
        public void RT_ReferenceData()
        {
            _rt.RequestAllStock(7, "1", "2");
            RTData stocks = NextRT();
            Assert.Equal(new[] { "7", "1", "5", "2", "BNKA" }, stocks.Fields.Take(5));
            Assert.Equal("TLKN", stocks.Fields[11]);
            // The expected length is 4 + 2 × 7 = 18 fields.
            Assert.Equal(4 + 2 * 7, stocks.DataLength);

            _rt.RequestAllBoard();
            Assert.Equal(new[] { "", "3", "RG", "Regular", "1", "TN" }, NextRT().Fields.Take(6));
            _rt.RequestAllBroker(4);
            Assert.Equal(new[] { "4", "3", "AR", "Arta Sekuritas" }, NextRT().Fields.Take(4));

            _rt.RequestPriceFraksiData();
            RTPriceFraksiData[] fractions = Enumerable.Range(0, 5).Select(i => new RTPriceFraksiData(NextRT())).ToArray();
            // The third of five fraction rows covers prices 500 to 2000 with a step of 5.
            Assert.Equal(new[] { "500", "2000", "5", "3", "5" },
                new[] { fractions[2].PriceFrom, fractions[2].PriceTo, fractions[2].Fraksi, fractions[2].Record, fractions[2].TotalRecord });

            _rt.RequestServerDate();
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), NextRT().Fields[0]);
            _rt.RequestInitBrokerInterface();
            // The answer's first four fields are compared as "5", "3", "3", "3".
            Assert.Equal(new[] { "5", "3", "3", "3" }, NextRT().Fields.Take(4));
        }

        [Fact]
        public void RT_ClientQueriesFollowCashTradesAndOrders()
        {
            // C002 buys 2 lots of AGRO at its offer (1,450,000) and leaves a TLKN bid of 3,700,000 open.
            PlaceOrder("C002", "AGRO", "B", 7300, 2);
            // 10 lots × 100 × 3700 = 3,700,000, which stays open as a bid because it is below the
            // TLKN offer of 3770.
            PlaceOrder("C002", "TLKN", "B", 3700, 10);

            _rt.RequestAllClient("u01");
            Assert.Equal(new[] { "u01", "2", "C001", "Adi Wijaya", "C002", "Budi Santoso" }, NextRT().Fields);

            _rt.RequestClientPortfolioHeader("C002");
            RTClientCashData cash = new RTClientCashData(NextRT());
            // AC is 75,000,000 − 1,450,000 = 73,550,000. The trade limit then takes off the open
            // bid: 73,550,000 − 3,700,000 = 69,850,000.
            Assert.Equal(new[] { "75000000", "73550000", "1450000", "3700000", "69850000" }, new[] { cash.Deposit, cash.AC, cash.Buy, cash.Bid, cash.TradeLimit });

            _rt.RequestClientPortfolioDetail(DateTime.Today, "C002");
            RTClientStockData stock = new RTClientStockData(NextRT());
            Assert.Equal(new[] { "AGRO", "200", "7250" }, new[] { stock.StockId, stock.Balance, stock.AvgPrice });

            _rt.RequestTradeLimitClient("C002", 0, "AGRO", "RG");
            // 96 whole AGRO lots at 7250 fit the limit, since 96 × 725,000 = 69,600,000 and 97
            // lots would exceed it.
            Assert.Equal(new[] { "69850000", "96" }, NextRT().Fields.Skip(3));

            _rt.RequestCurrentRatio("C002");
            RTCurrentRatioData ratio = new RTCurrentRatioData(NextRT());
            Assert.Equal(new[] { "6.87", "69850000" }, new[] { ratio.CurrentRatio, ratio.BidCreditLimit });
            _rt.RequestPotentialRatio("C002", "25000000");
            Assert.Equal("10.3", new RTPotentialRatioData(NextRT()).PotentialRatio);
        }

        [Fact]
        public void RT_AccountActions()
        {
            _rt.RequestChangePassword("C001", "pass01", "new01");
            _rt.RequestChangePassword("C001", "pass01", "new02");
            _rt.RequestChangePassword("C001", "new01", "new02");
            // Field 1 is "1" for a change with the current password. It is "0" when the old
            // password given is already replaced, as in the second call.
            Assert.Equal(new[] { "1", "0", "1" }, Enumerable.Range(0, 3).Select(i => NextRT().Fields[1]));

            PlaceOrder("C001", "BNKA", "B", 9000, 5);
            _rt.RequestConfirmIPO("1", "u01");
            _rt.RequestConfirmIPO("1", "u02");
            // Only the answer for u01 carries "1" in its third field. The u02 answer that follows
            // carries "0".
            Assert.Equal(new[] { "1", "1000001", "1" }, NextRT().Fields.Take(3));
            Assert.Equal("0", NextRT().Fields[2]);

            _rt.RequestCheckConnectStatus("u01", "T3");
            RTData check = NextRT();
            // Check-connect answers with packet type 53 and echoes the user and terminal.
            Assert.Equal(new[] { "53", "u01", "T3" }, new[] { check.PacketType, check.Fields[0], check.Fields[1] });
        }

        [Fact]
        public void RTBO_ConfirmsEachBookedTrade()
        {
            BlockingCollection<BackOfficeData> frames = new BlockingCollection<BackOfficeData>();
            // Back-office frames arrive as events rather than on a queue, so they are gathered
            // into a BlockingCollection that TryTake can wait on with a timeout.
            _rtbo.RtboFraming.OnNewFrame += (s, e) => frames.Add((BackOfficeData)e.Data);

            PlaceOrder("C001", "AGRO", "B", 7300, 3);

            BackOfficeData frame;
            Assert.True(frames.TryTake(out frame, Timeout));
            Assert.Equal(TradingDesk.BackOfficeTradeType, frame.PacketType);
            // 3 lots, which is 300 shares, at the 7250 offer give 2,175,000. The last field is
            // C001's 500,000,000 cash less that amount, 497,825,000.
            Assert.Equal(new[] { "1", "5000001", "1", "1000001", "C001", "AGRO", "B", "7250", "3", "300", "2175000", "497825000" }, frame.Fields.Take(12));
        }

        [Fact]
        public void RTBO_ANewChannelOnTheSocketGetsTradesAfterTheOldOneIsDisposed()
        {
            // The constructor's channel is disposed first. A new channel on the same socket must
            // still receive trades, so disposing a channel leaves the shared socket usable.
            _rtbo.Dispose();
            RtboCommunication rtbo = new RtboCommunication();
            rtbo.Initialize(_socket);
            BlockingCollection<BackOfficeData> frames = new BlockingCollection<BackOfficeData>();
            rtbo.RtboFraming.OnNewFrame += (s, e) => frames.Add((BackOfficeData)e.Data);

            PlaceOrder("C001", "AGRO", "B", 7300, 3);

            Assert.True(frames.TryTake(out _, Timeout));
        }
    }
}
