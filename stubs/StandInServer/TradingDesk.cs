// STAND-IN for the trading servers' MI, remote-trading and back-office answers, for tests and the
// example only: every answer is computed from the request and from MarketState.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TALRANIA.ProtocolFraming.BackOffice;
using TALRANIA.ProtocolFraming.MIFrame;
using TALRANIA.ProtocolFraming.RemoteTrading;

namespace TALRANIA.StandIn
{
    /// <summary>
    /// STAND-IN trading desk: reads the MI and RT frames a client writes and answers each from the
    /// state, with the project's frame classes. Every RT reply carries the request's packet type;
    /// where the project has no reply class, an RTData holds the fields named at its answer.
    /// Order statuses are MarketState's: "O" open, "M" matched, "W" withdrawn, and "R" for a
    /// rejected order. WClOrdID carries the stand-in's order id, the number that
    /// RequestOrderWithdraw, RequestAllOrderByOrderId and RequestConfirmIPO take.
    /// </summary>
    public class TradingDesk
    {
        /// <summary>
        /// Packet type of the back-office trade confirmation sent on RTBO after each booked trade
        /// (the number of RT's AutoUpdateTrade). Its fields: TradeId, MarketTradeId, OrderId,
        /// MarketOrderId, ClientId, StockId, BuySell, Price, Lot, Volume, Amount, the client's cash
        /// after the trade, TradeTime.
        /// </summary>
        public const string BackOfficeTradeType = "7";

        /// <summary>
        /// Rates of the derivative answers; the data file has no derivatives, so the fee and margin
        /// are taken on the stock's value.
        /// </summary>
        public const double ContractFeeRate = 0.0015;
        public const double DerivativeMarginPercent = 10;

        private const char Stx = (char)0x02;
        private const char Etx = (char)0x03;
        private readonly MarketState _state;

        public TradingDesk(MarketState state)
        {
            _state = state;
        }

        #region Reading and sending
        /// <summary>
        /// Splits a payload into its frames: "S21", STX, sequence number, STX, packet type, STX,
        /// each field followed by STX, then ETX.
        /// </summary>
        private static List<MIData> ReadFrames(byte[] payload)
        {
            List<MIData> frames = new List<MIData>();
            foreach (string block in Encoding.UTF8.GetString(payload).Split(Etx))
            {
                int start = block.IndexOf("S21" + Stx, StringComparison.Ordinal);
                string[] parts = start < 0 ? new string[0] : block.Substring(start + 4).Split(Stx);
                if (parts.Length < 3)
                {
                    continue;
                }
                MIData frame = new MIData();
                frame.SequenceNumber = parts[0];
                frame.PacketType = parts[1];
                for (int i = 2; i < parts.Length - 1; i++)
                {
                    frame.AddField(parts[i]);
                }
                frames.Add(frame);
            }
            return frames;
        }

        private static void Send(ClientConnection connection, byte channel, IEnumerable<MIData> frames)
        {
            MIFraming framing = new MIFraming();
            foreach (MIData frame in frames)
            {
                connection.Send(channel, framing.CreateFrame(frame, 0));
            }
        }

        private static IEnumerable<MIData> One(MIData frame)
        {
            return new MIData[] { frame };
        }

        /// <summary>
        /// An RTData of the request's packet type holding the given fields.
        /// </summary>
        private static RTData Reply(RTData request, params string[] fields)
        {
            RTData reply = new RTData(0, (EnumRemoteTradingFrame)int.Parse(request.PacketType, CultureInfo.InvariantCulture));
            foreach (string field in fields)
            {
                reply.AddField(field);
            }
            return reply;
        }

        /// <summary>
        /// A list in one frame: the head fields, the row count, then each row's fields.
        /// </summary>
        private static RTData ListReply(RTData request, IEnumerable<string[]> rows, params string[] head)
        {
            List<string[]> list = rows.ToList();
            return Reply(request, head.Concat(new[] { Text(list.Count) }).Concat(list.SelectMany(r => r)).ToArray());
        }

        /// <summary>
        /// The reply class's frame, tagged with the request's packet type.
        /// </summary>
        private static T Tagged<T>(T reply, RTData request) where T : RTData
        {
            reply.PacketType = request.PacketType;
            return reply;
        }

        private static string Text(double value)
        {
            return MarketState.Text(value);
        }

        private static string Stamp(DateTime time)
        {
            return time.ToString("dd-MMM-yy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static string Time(DateTime time)
        {
            return time.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static string Date(DateTime time)
        {
            return time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An empty filter lets every value through.
        /// </summary>
        private static bool Match(string filter, string value)
        {
            return string.IsNullOrEmpty(filter) || filter == value;
        }
        #endregion

        #region Order and trade helpers
        private static long Volume(MarketState.Order order)
        {
            return order.Lot * order.LotSize;
        }

        /// <summary>
        /// Lots still waiting in the market: none once the order is matched or withdrawn.
        /// </summary>
        private static long OutstandingLot(MarketState.Order order)
        {
            return order.Status == "O" ? order.Lot - order.DoneLot : 0;
        }

        private static string Note(MarketState.Order order)
        {
            switch (order.Status)
            {
                case "M": return "Matched " + Text(order.Trade.Lot) + " lot at " + Text(order.Trade.Price);
                case "W": return "Order " + Text(order.Id) + " withdrawn";
                default: return "Order " + Text(order.Id) + " open";
            }
        }

        private string ClientName(string clientId)
        {
            MarketState.ClientData client = _state.Clients.FirstOrDefault(c => c.Id == clientId);
            return client == null ? "" : client.Name;
        }

        private IEnumerable<MarketState.ClientData> ClientsOf(string userId, string clientId = "")
        {
            return _state.Clients.Where(c => Match(userId, c.UserId) && Match(clientId, c.Id));
        }

        private static RTOrderChangedData Changed(EnumRemoteTradingFrame type, MarketState.Order order, string status, string note, long matchLot)
        {
            RTOrderChangedData frame = new RTOrderChangedData();
            frame.PacketType = Convert.ToString((int)type, CultureInfo.InvariantCulture);
            frame.MarketOrderId = order.MarketOrderId;
            frame.OrderStatus = status;
            frame.WClOrdID = Text(order.Id);
            frame.Note = note;
            frame.MatchQty = Text(matchLot);
            frame.NegDealVolume = Text(matchLot * order.LotSize);
            frame.LastUpdate = Stamp(order.LastUpdate);
            return frame;
        }
        #endregion

        #region MI
        public void OnMI(ClientConnection connection, byte[] payload)
        {
            foreach (MIData frame in ReadFrames(payload))
            {
                List<MIData> replies;
                lock (_state.Sync)
                {
                    switch (frame.PacketType)
                    {
                        case "10": replies = MIOrders(new MIDataAllRTOrderRequest(frame)).ToList(); break;
                        case "11": replies = MITrades(new MIDataAllRTTradeRequest(frame)).ToList(); break;
                        // Check-connect: the user and terminal come back.
                        case "21": replies = One(new MIDataCheckConnect(frame)).ToList(); break;
                        default:
                            Console.WriteLine("stand-in: MI packet type " + frame.PacketType + " is not answered");
                            continue;
                    }
                }
                Send(connection, StandInServer.ChannelMI, replies);
            }
        }

        /// <summary>
        /// One frame per stored order entered by the request's user.
        /// </summary>
        private IEnumerable<MIData> MIOrders(MIDataAllRTOrderRequest request)
        {
            List<MarketState.Order> orders = _state.Orders.Where(o => o.Request.EntryBy == request.UserId).ToList();
            foreach (MarketState.Order o in orders)
            {
                RTOrderSaveDataRequest r = o.Request;
                MIDataAllRTOrder frame = new MIDataAllRTOrder();
                frame.MarketOrderId = o.MarketOrderId;
                frame.MarketReference = Text(o.Id);
                frame.OrderTime = Time(o.EntryTime);
                frame.OrderStatus = o.Status;
                frame.InvestorType = r.InvestorType;
                frame.BoardId = r.BoardId;
                frame.StockId = r.StockId;
                frame.BuySell = r.BuySell;
                frame.OrderPrice = Text(o.Price);
                frame.OrderLot = Text(o.Lot);
                frame.OrderVolume = Text(Volume(o));
                frame.Outstanding = Text(OutstandingLot(o) * o.LotSize);
                frame.DoneVolume = Text(o.DoneLot * o.LotSize);
                frame.OrderAmount = Text(Volume(o) * o.Price);
                frame.MarketUserId = r.EntryBy;
                frame.OrderType = r.OrderType;
                frame.OrderExpire = r.OrderExpire;
                frame.MarketId = r.MarketId;
                frame.BrokerId = r.BrokerId;
                frame.RecordCount = Text(orders.Count);
                frame.ComplianceID = r.ComplianceID;
                frame.ClientId = r.ClientId;
                frame.ClientName = ClientName(r.ClientId);
                frame.SPID = r.SalesId;
                yield return frame;
            }
        }

        /// <summary>
        /// One frame per booked trade of the request's user. The second form (Custom "0", RTOnly
        /// "4") asks for one trade: ConnNo is its market trade id and TradeId its id.
        /// </summary>
        private IEnumerable<MIData> MITrades(MIDataAllRTTradeRequest request)
        {
            bool one = request.Custom == "0";
            List<MarketState.Trade> trades = _state.Trades
                .Where(t => t.Order.Request.EntryBy == request.UserId
                    && (!one || (Match(request.ConnNo, t.MarketTradeId) && Match(request.TradeId, Text(t.Id)))))
                .ToList();
            foreach (MarketState.Trade t in trades)
            {
                RTOrderSaveDataRequest r = t.Order.Request;
                MIDataAllRTTrade frame = new MIDataAllRTTrade();
                frame.MarketTradeId = t.MarketTradeId;
                frame.TradeTime = Time(t.Time);
                frame.OrderTime = Time(t.Order.EntryTime);
                frame.BoardId = r.BoardId;
                frame.CounterpartBrokerId = _state.Brokers.Select(b => b.Code).FirstOrDefault(b => b != r.BrokerId) ?? "";
                frame.BuySell = r.BuySell;
                frame.StockId = r.StockId;
                frame.InvestorType = r.InvestorType;
                frame.TradePrice = Text(t.Price);
                frame.TradeLot = Text(t.Lot);
                frame.TradeVolume = Text(t.Volume);
                frame.Amount = Text(t.Volume * t.Price);
                frame.MarketReference = Text(t.Order.Id);
                frame.MarketOrderId = t.Order.MarketOrderId;
                frame.TradeStatus = t.Order.Status;
                frame.MarketId = r.MarketId;
                frame.BrokerId = r.BrokerId;
                frame.RecordCount = Text(trades.Count);
                frame.ComplianceID = r.ComplianceID;
                frame.OrderID = Text(t.Order.Id);
                frame.ClientName = ClientName(r.ClientId);
                frame.SalesPersonID = r.SalesId;
                frame.ClientID = r.ClientId;
                frame.EntryBy = r.EntryBy + "|" + r.EntryTerminal;
                frame.TradeId = Text(t.Id);
                frame.TrChannel = "1";
                yield return frame;
            }
        }
        #endregion

        #region RT
        public void OnRT(ClientConnection connection, byte[] payload)
        {
            foreach (MIData frame in ReadFrames(payload))
            {
                RTData request = new RTData(frame);
                if (request.PacketType == Convert.ToString((int)EnumRemoteTradingFrame.OrderSave, CultureInfo.InvariantCulture))
                {
                    OrderSave(connection, new RTOrderSaveDataRequest(request));
                    continue;
                }
                List<MIData> replies;
                lock (_state.Sync)
                {
                    replies = Answer(request).ToList();
                }
                Send(connection, StandInServer.ChannelRT, replies);
            }
        }

        /// <summary>
        /// The stored order is answered with AutoUpdateOrder; a booked trade then with
        /// AutoUpdateTrade, and with a back-office confirmation on RTBO. An unknown stock is
        /// rejected with status "R".
        /// </summary>
        private void OrderSave(ClientConnection connection, RTOrderSaveDataRequest request)
        {
            MarketState.Order order;
            try
            {
                order = _state.PlaceOrder(request);
            }
            catch (ArgumentException ex)
            {
                MarketState.Order rejected = new MarketState.Order { MarketOrderId = "", LastUpdate = DateTime.Now };
                Send(connection, StandInServer.ChannelRT, One(Changed(EnumRemoteTradingFrame.AutoUpdateOrder, rejected, "R", ex.Message, 0)));
                return;
            }
            List<MIData> replies = new List<MIData>();
            MIData confirmation = null;
            lock (_state.Sync)
            {
                replies.Add(Changed(EnumRemoteTradingFrame.AutoUpdateOrder, order, "O", "Order " + Text(order.Id) + " open", 0));
                if (order.Trade != null)
                {
                    replies.Add(Changed(EnumRemoteTradingFrame.AutoUpdateTrade, order, order.Status, Note(order), order.Trade.Lot));
                    confirmation = BackOfficeTrade(order.Trade);
                }
            }
            Send(connection, StandInServer.ChannelRT, replies);
            if (confirmation != null)
            {
                Send(connection, StandInServer.ChannelRtbo, One(confirmation));
            }
        }

        private MIData BackOfficeTrade(MarketState.Trade trade)
        {
            RTOrderSaveDataRequest r = trade.Order.Request;
            BackOfficeData frame = new BackOfficeData();
            frame.SequenceNumber = "0";
            frame.PacketType = BackOfficeTradeType;
            foreach (string field in new[] { Text(trade.Id), trade.MarketTradeId, Text(trade.Order.Id), trade.Order.MarketOrderId,
                r.ClientId, r.StockId, r.BuySell, Text(trade.Price), Text(trade.Lot), Text(trade.Volume),
                Text(trade.Volume * trade.Price), Text(new Account(_state, r.ClientId).CashAfter), Time(trade.Time) })
            {
                frame.AddField(field);
            }
            return frame;
        }

        /// <summary>
        /// The answers to every RT request but the order save; the caller holds the state's lock.
        /// </summary>
        private IEnumerable<MIData> Answer(RTData request)
        {
            DateTime now = DateTime.Now;
            switch ((EnumRemoteTradingFrame)int.Parse(request.PacketType, CultureInfo.InvariantCulture))
            {
                case EnumRemoteTradingFrame.OrderWithdraw: return One(Withdraw(new RTOrderWithdrawData(request)));
                case EnumRemoteTradingFrame.AllOrder: return AllOrders(new RTAllOrderDataRequest(request));
                case EnumRemoteTradingFrame.AllStock: return One(AllStocks(new RTAllStockDataRequest(request)));
                case EnumRemoteTradingFrame.AllBoard:
                    // BoardType, count, then per board: Code, Name, Type.
                    string boardType = new RTAllBoardDataRequest(request).BoardType;
                    return One(ListReply(request, _state.Boards.Where(b => Match(boardType, b.Type)).Select(b => new[] { b.Code, b.Name, b.Type }), boardType));
                case EnumRemoteTradingFrame.AllBroker:
                    // VersionRevision, count, then per broker: Code, Name.
                    return One(ListReply(request, _state.Brokers.Select(b => new[] { b.Code, b.Name }), new RTAllBrokerDataRequest(request).VersionRevision));
                case EnumRemoteTradingFrame.AllClient:
                    // UserId, count, then per client: Id, Name.
                    string userId = new RTAllClientDataRequest(request).UserId;
                    return One(ListReply(request, ClientsOf(userId).Select(c => new[] { c.Id, c.Name }), userId));
                case EnumRemoteTradingFrame.PriceFraksi: return PriceFractions();
                case EnumRemoteTradingFrame.ServerDate:
                    // Date, time.
                    return One(Reply(request, Date(now), Time(now)));
                case EnumRemoteTradingFrame.CheckConnect:
                    // UserId, TerminalId, server time.
                    RTCheckConnectDataRequest check = new RTCheckConnectDataRequest(request);
                    return One(Reply(request, check.UserId, check.TerminalId, Time(now)));
                case EnumRemoteTradingFrame.InitBrokerInterface:
                    // Counts of stocks, boards, brokers and clients, then the server date.
                    return One(Reply(request, Text(_state.Stocks.Count), Text(_state.Boards.Count), Text(_state.Brokers.Count), Text(_state.Clients.Count), Date(now)));
                case EnumRemoteTradingFrame.ChangePassword: return One(ChangePassword(new RTChangePasswordDataRequest(request)));
                case EnumRemoteTradingFrame.ConfirmIPO: return One(ConfirmIPO(new RTConfirmIPORequest(request)));
                case EnumRemoteTradingFrame.ClientPortfolioHeader:
                    return One(Tagged(Cash(new Account(_state, new RTClientPortfolioHeaderDataRequest(request).ClientId)), request));
                case EnumRemoteTradingFrame.ClientPortfolioDetail:
                    Account detail = new Account(_state, new RTClientPortfolioDetailDataRequest(request).ClientId);
                    return detail.Holdings.Keys.Select(code => Tagged(StockRow(detail, code, detail.Holdings.Count), request)).ToList();
                case EnumRemoteTradingFrame.StockBalance:
                    RTStockBalanceDataRequest balance = new RTStockBalanceDataRequest(request);
                    return One(Tagged(StockRow(new Account(_state, balance.ClientId), balance.StockId, 1), request));
                case EnumRemoteTradingFrame.TradeLimit: return One(TradeLimit(new RTTradeLimitDataRequest(request)));
                case EnumRemoteTradingFrame.UserTradeLimit: return One(UserTradeLimit(new RTUserTradeLimitDataRequest(request)));
                case EnumRemoteTradingFrame.ClientPositionPortfolio: return PositionPortfolio(new RTClientPositionPortfolioDataRequest(request));
                case EnumRemoteTradingFrame.ClientARAP:
                    // The request class has no constructor from a frame; UserId is its only field.
                    return ArAp(request.Fields[0], now);
                case EnumRemoteTradingFrame.CurrentRatio:
                    Account current = new Account(_state, new RTCurrentRatioRequest(request).ClientID);
                    return One(new RTCurrentRatioData { ClientID = current.Client.Id, CurrentRatio = Text(current.Ratio(0)), BidCreditLimit = Text(current.TradeLimit) });
                case EnumRemoteTradingFrame.NewCurrentRatio:
                    RTPotentialRatioRequest potential = new RTPotentialRatioRequest(request);
                    double withdraw = MarketState.ParseDouble(potential.Withdraw);
                    return One(new RTPotentialRatioData { ClientID = potential.ClientID, PotentialRatio = Text(new Account(_state, potential.ClientID).Ratio(withdraw)) });
                case EnumRemoteTradingFrame.ContractFeeDeriv:
                    RTContractFeeDerivatifRequest fee = new RTContractFeeDerivatifRequest(request);
                    MarketState.StockData feeStock = _state.FindStock(fee.StockId);
                    double contract = feeStock == null ? 0 : feeStock.Last * feeStock.LotSize;
                    return One(new RTContractFeeDerivatif { ClientId = fee.ClientId, StockId = fee.StockId, ContractFee = Text(Math.Round(contract * ContractFeeRate, 2)), DerMarginPercent = Text(DerivativeMarginPercent) });
                case EnumRemoteTradingFrame.ClientPositionDeriv: return PositionDerivative(new RTClientPositionDerivatifRequest(request));
                case EnumRemoteTradingFrame.TradeLimitDeriv:
                    RTTradeLimitDerivatifDataRequest limit = new RTTradeLimitDerivatifDataRequest(request);
                    return One(new RTTradeLimitDerivatifData { ClientID = limit.ClientID, TradeLimit = Text(new Account(_state, limit.ClientID).TradeLimit), StockID = limit.StockID });
                default:
                    Console.WriteLine("stand-in: RT packet type " + request.PacketType + " is not answered");
                    return new MIData[0];
            }
        }

        /// <summary>
        /// An open order is withdrawn; any other is refused, keeping its status ("R" when unknown).
        /// </summary>
        private RTOrderChangedData Withdraw(RTOrderWithdrawData request)
        {
            int id;
            int.TryParse(request.OrderId, NumberStyles.Integer, CultureInfo.InvariantCulture, out id);
            MarketState.Order order = _state.Withdraw(id);
            if (order != null)
            {
                return Changed(EnumRemoteTradingFrame.AutoUpdateOrderWithdraw, order, order.Status, Note(order) + " by " + request.UserId, 0);
            }
            order = _state.Orders.FirstOrDefault(o => o.Id == id);
            string status = order == null ? "R" : order.Status;
            order = order ?? new MarketState.Order { Id = id, MarketOrderId = "", LastUpdate = DateTime.Now };
            return Changed(EnumRemoteTradingFrame.AutoUpdateOrderWithdraw, order, status, "Withdraw refused: order " + request.OrderId + " is not open", 0);
        }

        /// <summary>
        /// One RTAllOrderData per stored order the request selects: by the role fields, board,
        /// side and stock when given, and by OrderId for Custom "88".
        /// </summary>
        private IEnumerable<MIData> AllOrders(RTAllOrderDataRequest request)
        {
            List<MarketState.Order> orders = _state.Orders.Where(o =>
                Match(request.ControllerId, o.Request.ControllerId) && Match(request.DealerId, o.Request.DealerId)
                && Match(request.SalesId, o.Request.SalesId) && Match(request.ClientId, o.Request.ClientId)
                && Match(request.BoardId, o.Request.BoardId) && Match(request.BuySell, o.Request.BuySell)
                && Match(request.StockId, o.Request.StockId) && (request.Custom != "88" || request.OrderId == Text(o.Id)))
                .ToList();
            return orders.Select(o => AllOrderRow(o, orders.Count, request.RequestID)).ToList();
        }

        private RTAllOrderData AllOrderRow(MarketState.Order o, int count, string requestId)
        {
            RTOrderSaveDataRequest r = o.Request;
            MarketState.Trade t = o.Trade;
            long doneVolume = o.DoneLot * o.LotSize;
            return new RTAllOrderData
            {
                OrderId = Text(o.Id),
                EntryTime = Time(o.EntryTime),
                MatchTime = t == null ? "" : Time(t.Time),
                BoardID = r.BoardId,
                Advertisement = r.Advertisement,
                BasketOrder = r.BasketOrder,
                BuySell = r.BuySell,
                StockId = r.StockId,
                OrderPrice = Text(o.Price),
                OrderType = r.OrderType,
                OrderLot = Text(o.Lot),
                OrderVolume = Text(Volume(o)),
                ClientId = r.ClientId,
                InvestorType = r.InvestorType,
                OutstandingLot = Text(OutstandingLot(o)),
                DoneLot = Text(o.DoneLot),
                DoneVolume = Text(doneVolume),
                OrderStatus = o.Status,
                MarketOrderId = o.MarketOrderId,
                OutstandingVolume = Text(OutstandingLot(o) * o.LotSize),
                OverLimit = r.OverLimit,
                Short = r.Short,
                Amount = Text(Volume(o) * o.Price),
                TradeLimit = r.TradeLimit,
                StockBalance = r.StockBalance,
                BrokerId = r.BrokerId,
                PrevOrderId = r.PrevOrderId,
                OrderExpire = r.OrderExpire,
                EntryBy = r.EntryBy + "|" + r.EntryTerminal,
                OpenBy = r.EntryBy,
                Liquidity = r.Liquidity,
                ClientOfficeId = r.ClientOfficeId,
                SalesId = r.SalesId,
                DealerId = r.DealerId,
                ControllerId = r.ControllerId,
                LotInShare = Text(o.LotSize),
                MarketId = r.MarketId,
                CurrencyId = r.CurrencyId,
                CurrentRatio = r.CurrentRatio,
                Note = Note(o),
                LastUpdate = Stamp(o.LastUpdate),
                RecordCount = Text(count),
                DiffPrice = Text(t == null ? 0 : t.Price - o.Price),
                ComplianceID = r.ComplianceID,
                BasketSendTime = r.BasketSendTime,
                ClientOrderID = (r.ClientOrderId ?? "").Split('|')[0] + "|" + Text(o.Id),
                TWAP = r.TWAP,
                ExpireTime = r.ExpireTime,
                ClientName = ClientName(r.ClientId),
                HendleInst = r.HandlInst,
                ExcuteVolume = Text(doneVolume),
                ExecInst = r.ExecInst,
                RequestID = requestId,
                AvgPx = Text(t == null ? 0 : t.Price),
                MktTradeVal = Text(t == null ? 0 : t.Price * doneVolume),
                MktTradeVol = Text(doneVolume),
                LockUserCode = r.EntryBy,
                Clientid1 = r.ClientId,
                SettleDate = o.EntryTime.AddDays(2).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture),
                TRChannel = "1",
                RowVersion = Text(o.Id),
            };
        }

        /// <summary>
        /// VersionRevision is "revision;start;count". Reply: revision, start, total stock count,
        /// count, then per stock: Code, Name, Board, LotSize, Prev, Last, Remarks.
        /// </summary>
        private RTData AllStocks(RTAllStockDataRequest request)
        {
            string[] page = (request.VersionRevision + ";;").Split(';');
            int start = (int)MarketState.ParseDouble(page[1]);
            int count = page[2] == "" ? _state.Stocks.Count : (int)MarketState.ParseDouble(page[2]);
            IEnumerable<string[]> rows = _state.Stocks.Skip(start).Take(count)
                .Select(s => new[] { s.Code, s.Name, s.Board, Text(s.LotSize), Text(s.Prev), Text(s.Last), s.Remarks });
            return ListReply(request, rows, page[0], Text(start), Text(_state.Stocks.Count));
        }

        private IEnumerable<MIData> PriceFractions()
        {
            List<MarketState.FractionData> rows = _state.Fractions;
            return rows.Select((f, i) => new RTPriceFraksiData
            {
                PriceFrom = Text(f.From),
                PriceTo = Text(f.To),
                Fraksi = Text(f.Step),
                Record = Text(i + 1),
                TotalRecord = Text(rows.Count),
            }).ToList();
        }

        /// <summary>
        /// The client's password (the client id is its login) changes when the old one matches.
        /// Reply: UserId, "1" changed or "0" refused, message.
        /// </summary>
        private RTData ChangePassword(RTChangePasswordDataRequest request)
        {
            bool changed = _state.ChangePassword(request.UserId, request.OldPassword, request.NewPassword);
            return Reply(request, request.UserId, changed ? "1" : "0", changed ? "Password changed" : "Password not changed: old password does not match");
        }

        /// <summary>
        /// Confirms a stored order entered by the user. Reply: OrderID, MarketOrderId, "1"
        /// confirmed or "0" refused, note.
        /// </summary>
        private RTData ConfirmIPO(RTConfirmIPORequest request)
        {
            MarketState.Order order = _state.Orders.FirstOrDefault(o => Text(o.Id) == request.OrderID && o.Request.EntryBy == request.UserID);
            return order == null
                ? Reply(request, request.OrderID, "", "0", "No order " + request.OrderID + " of " + request.UserID)
                : Reply(request, request.OrderID, order.MarketOrderId, "1", "Order " + request.OrderID + " confirmed for " + Text(Volume(order)) + " shares at " + Text(order.Price));
        }

        /// <summary>
        /// Reply: ClientId, StockId, BoardId, the client's trade limit, and the lots it buys at the
        /// stock's offer.
        /// </summary>
        private RTData TradeLimit(RTTradeLimitDataRequest request)
        {
            double limit = new Account(_state, request.ClientId).TradeLimit;
            MarketState.StockData stock = _state.FindStock(request.StockID);
            double lots = stock == null ? 0 : Math.Max(0, Math.Floor(limit / (stock.Offer * stock.LotSize)));
            return Reply(request, request.ClientId, request.StockID, request.BoardID, Text(limit), Text(lots));
        }

        /// <summary>
        /// Reply: UserId, BuySell, and for "B" the sum of its clients' trade limits, otherwise the
        /// market value of their holdings.
        /// </summary>
        private RTData UserTradeLimit(RTUserTradeLimitDataRequest request)
        {
            IEnumerable<Account> accounts = ClientsOf(request.UserId).Select(c => new Account(_state, c.Id));
            double limit = request.BuySell == "B" ? accounts.Sum(a => a.TradeLimit) : accounts.Sum(a => a.MarketValue);
            return Reply(request, request.UserId, request.BuySell, Text(limit));
        }

        private RTClientCashData Cash(Account a)
        {
            return new RTClientCashData
            {
                ClientId = a.Client.Id,
                CurrencyId = "IDR",
                CurencyRate = "1",
                Deposit = Text(a.Client.Cash),
                AC = Text(a.CashAfter),
                AR = Text(a.Sell),
                AP = Text(a.Buy),
                Buy = Text(a.Buy),
                Sell = Text(a.Sell),
                Bid = Text(a.Bid),
                Offer = Text(a.Offer),
                TradeLimit = Text(a.TradeLimit),
                RecordCount = "1",
            };
        }

        private RTClientStockData StockRow(Account a, string code, int count)
        {
            MarketState.StockData stock = _state.FindStock(code);
            Account.Holding h;
            a.Holdings.TryGetValue(code, out h);
            h = h ?? new Account.Holding();
            double last = stock == null ? 0 : stock.Last;
            double average = h.Bought == 0 ? 0 : h.Cost / h.Bought;
            return new RTClientStockData
            {
                ClientId = a.Client.Id,
                StockId = code,
                CurrencyId = "IDR",
                CurrencyRate = "1",
                AvgPrice = Text(Math.Round(average, 2)),
                Bebas = Text(h.Balance),
                Buy = Text(h.Bought),
                Sell = Text(h.Sold),
                Balance = Text(h.Balance),
                Profit = Text(Math.Round((last - average) * h.Balance, 2)),
                MarketPrice = Text(last),
                ClosePrice = Text(stock == null ? 0 : stock.Prev),
                OnHand = Text(h.Balance),
                RecordCount = Text(count),
                StockName = stock == null ? "" : stock.Name,
            };
        }

        private IEnumerable<MIData> PositionPortfolio(RTClientPositionPortfolioDataRequest request)
        {
            return ClientsOf(request.UserId, request.ClientId).Select(c => new Account(_state, c.Id)).Select(a => new RTClientPositionPortfolioData
            {
                Date = request.Date,
                ClientId = a.Client.Id,
                ClientName = a.Client.Name,
                CurrencyId = "IDR",
                AC = Text(a.CashAfter),
                Buy = Text(a.Buy),
                Sell = Text(a.Sell),
                Bid = Text(a.Bid),
                Offer = Text(a.Offer),
                MarketValue = Text(a.MarketValue),
                Deposit = Text(a.Client.Cash),
                TradeLimit = Text(a.TradeLimit),
                OfficeId = request.OfficeId,
                SalesId = a.Client.UserId,
            }).ToList();
        }

        /// <summary>
        /// Today's trades settle at T+2: AR/AP is what they bring in less what they cost.
        /// </summary>
        private IEnumerable<MIData> ArAp(string userId, DateTime now)
        {
            return ClientsOf(userId).Select(c => new Account(_state, c.Id)).Select(a => new RTClientARAPData
            {
                DealerId = userId,
                ClientId = a.Client.Id,
                ArAp = Text(a.Sell - a.Buy),
                T1 = "0",
                T2 = Text(a.Sell - a.Buy),
                T3 = "0",
                T1_Date = Date(now.AddDays(1)),
                T2_Date = Date(now.AddDays(2)),
                T3_Date = Date(now.AddDays(3)),
            }).ToList();
        }

        /// <summary>
        /// The stand-in books no derivatives: each client of the user shows its cash and no position.
        /// </summary>
        private IEnumerable<MIData> PositionDerivative(RTClientPositionDerivatifRequest request)
        {
            return ClientsOf(request.UserId).Select(c => new Account(_state, c.Id)).Select(a => new RTClientPositionDerivatif
            {
                Date = request.Date,
                ClientId = a.Client.Id,
                ClientName = a.Client.Name,
                Currency = "IDR",
                Cash = Text(a.CashAfter),
                NetCash = Text(a.CashAfter),
                CurrentRatio = Text(a.Ratio(0)),
            }).ToList();
        }
        #endregion

        /// <summary>
        /// A client's standing from its cash in the data file and its booked orders and trades. The
        /// day's trades settle later, so they show as Buy (AP) and Sell (AR); open orders as Bid and
        /// Offer. Read under the state's lock.
        /// </summary>
        private class Account
        {
            /// <summary>
            /// Shares of one stock bought and sold today, and what the bought ones cost.
            /// </summary>
            public class Holding
            {
                public long Bought;
                public long Sold;
                public double Cost;
                public long Balance { get { return Bought - Sold; } }
            }

            public MarketState.ClientData Client;
            public double Buy;
            public double Sell;
            public double Bid;
            public double Offer;
            public double MarketValue;
            public Dictionary<string, Holding> Holdings = new Dictionary<string, Holding>();

            public Account(MarketState state, string clientId)
            {
                Client = state.Clients.FirstOrDefault(c => c.Id == clientId) ?? new MarketState.ClientData { Id = clientId, Name = "" };
                foreach (MarketState.Order o in state.Orders.Where(o => o.Request.ClientId == clientId))
                {
                    bool buy = o.Request.BuySell == "B";
                    double open = OutstandingLot(o) * o.LotSize * o.Price;
                    Bid += buy ? open : 0;
                    Offer += buy ? 0 : open;
                    MarketState.Trade t = o.Trade;
                    if (t == null)
                    {
                        continue;
                    }
                    Holding h;
                    if (!Holdings.TryGetValue(o.Request.StockId, out h))
                    {
                        h = Holdings[o.Request.StockId] = new Holding();
                    }
                    if (buy)
                    {
                        Buy += t.Volume * t.Price;
                        h.Bought += t.Volume;
                        h.Cost += t.Volume * t.Price;
                    }
                    else
                    {
                        Sell += t.Volume * t.Price;
                        h.Sold += t.Volume;
                    }
                }
                MarketValue = Holdings.Sum(p => p.Value.Balance * state.FindStock(p.Key).Last);
            }

            public double CashAfter { get { return Client.Cash - Buy + Sell; } }

            /// <summary>
            /// What the client may still spend on buy orders.
            /// </summary>
            public double TradeLimit { get { return CashAfter - Bid; } }

            /// <summary>
            /// Percent of the cash, less a withdrawal, that the day's buys and open buy orders take.
            /// </summary>
            public double Ratio(double withdraw)
            {
                double cash = Client.Cash - withdraw;
                return cash <= 0 ? 0 : Math.Round((Buy + Bid) * 100 / cash, 2);
            }
        }
    }
}
