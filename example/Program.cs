using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using TALRANIA.Net.Common;
using TALRANIA.Net.Communication;
using TALRANIA.ProtocolFraming.IqpFraming;
using TALRANIA.ProtocolFraming.MIFrame;
using TALRANIA.ProtocolFraming.RemoteTrading;
using TALRANIA.SecureMultiSocket;

namespace TALRANIA.Example
{
    /// <summary>
    /// The library's start: joins every channel on one socket, asks for quotes, saves one order,
    /// lists the orders and trades, reads one web-socket price, and ends.
    /// Usage: Example [host [tcpPort [webSocketUrl]]]; the defaults are the stand-in's.
    /// </summary>
    public static class Program
    {
        private const string User = "u01";

        /// <summary>
        /// Where IqpCommunication hands live orders; a caller of the library supplies it.
        /// </summary>
        private class PrintingQueue : IS21NetQueueData
        {
            public void PushQueueOrder(OrderFrameData orderData)
            {
                Console.WriteLine("live order: {0} {1} {2} x {3}", orderData.Code, orderData.OrderCommand, orderData.Price, orderData.Volume);
            }
        }

        public static int Main(string[] args)
        {
            string host = args.Length > 0 ? args[0] : "127.0.0.1";
            int port = args.Length > 1 ? int.Parse(args[1]) : 5500;
            string wsUrl = args.Length > 2 ? args[2] : "ws://127.0.0.1:5501/WssConnect";

            SecureClientSocket socket = new SecureClientSocket(host, port);
            IqpCommunication iqp = new IqpCommunication();
            iqp.Initialize(socket);
            iqp.DataQueue = new PrintingQueue();
            MICommunication mi = new MICommunication();
            mi.Initialize(socket);
            RTCommunication rt = new RTCommunication();
            rt.RTData = new RTDataStorage();
            rt.Initialize(socket);
            RtboCommunication rtbo = new RtboCommunication();
            rtbo.Initialize(socket);
            // Connected once every channel listens, so no frame arrives before its handler.
            socket.Connect();
            IqpCommunicationWS ws = new IqpCommunicationWS(wsUrl);
            ws.Start();

            // Quotes of two codes.
            iqp.RequestQuoteData(new List<string> { "BNKA", "TLKN" });
            foreach (QuoteFrameData frame in Take(iqp.QuoteFrameRecv, iqp.QuoteFrameRecvEvent, 2))
            {
                IQP_QuoteEntity quote = new IQP_QuoteEntity();
                quote.InitFromFraming(frame);
                Console.WriteLine("quote: {0} {1} last {2} change {3} ({4}%)", quote.Code, quote.Name, quote.LastTradedPrice, quote.PriceChange, quote.PercentageChange);
            }

            // One saved order, bought at the offer, and the server's answer to it.
            RTOrderSaveDataRequest save = new RTOrderSaveDataRequest
            {
                BoardId = "RG", BuySell = "B", StockId = "BNKA", OrderPrice = "9050", OrderType = "LM", OrderLot = "3",
                LotInShare = "100", ClientId = "C001", EntryBy = User, EntryTerminal = "T1", OrderExpire = "0",
                MarketId = "BEJ", BasketOrder = "0", ClientOrderId = "EX1", OrderStatus = "S"
            };
            rt.RequestNewOrderSave(save);
            OrderEntity saved = new OrderEntity();
            saved.InitDataFromOrderSave(save, 0);
            foreach (RTData frame in Take(rt.rxQueueOrderRT, rt.rxQueueOrderRTEvent, 2))
            {
                saved.InitDataFromOrderChangedData(new RTOrderChangedData(frame));
            }
            Console.WriteLine("saved order: {0} {1} {2} lot {3} at {4}, status {5}, market order {6}", saved.BuySell, saved.StockID, saved.ClientID, saved.OrderLot, saved.OrderPrice, saved.OrderStatus, saved.MarketOrderID);

            // The order list.
            rt.RequestAllOrder2(User, 0);
            foreach (RTData frame in Take(rt.rxQueueRT, rt.rxQueueRTEvent, int.MaxValue))
            {
                OrderEntity order = new OrderEntity();
                order.InitDataFromDataFrame(new RTAllOrderData(frame));
                Console.WriteLine("order list: #{0} {1} {2} lot {3} at {4}, done {5}, status {6}", order.OrderID, order.BuySell, order.StockID, order.OrderLot, order.OrderPrice, order.DoneLot, order.OrderStatus);
            }

            // The MI trade list.
            mi.RequestAllRTTradeData(User);
            foreach (MIData frame in Take(mi.rxQueueMI, mi.rxQueueMIEvent, int.MaxValue))
            {
                TradeEntity trade = new TradeEntity();
                trade.InitFromFraming(new MIDataAllRTTrade(frame));
                Console.WriteLine("trade: {0} {1} {2} lot {3} at {4}, amount {5}", trade.MarketTradeId, trade.BuySell, trade.StockId, trade.TradeLot, trade.TradePrice, trade.Amount);
            }

            // One web-socket price.
            ws.SentData(new IqpFramingWS().GeneratePriceDataRequest("BNKA"));
            foreach (IqpPriceData price in Take(ws.QuoteFrameRecv, ws.QuoteFrameRecvEvent, 1))
            {
                Console.WriteLine("web-socket price: {0} last {1} open {2} high {3} low {4}", price.Code, price.LastPx, price.OpenPx, price.HighPx, price.LowPx);
            }

            ws.Stop();
            socket.Close();
            return 0;
        }

        /// <summary>
        /// Takes up to count items of a queue: it waits up to 10 seconds for the first, then stops
        /// once a second passes with no more.
        /// </summary>
        private static List<T> Take<T>(ConcurrentQueue<T> queue, AutoResetEvent signal, int count)
        {
            List<T> items = new List<T>();
            DateTime end = DateTime.Now.AddSeconds(10);
            while (items.Count < count && DateTime.Now < end)
            {
                T item;
                if (queue.TryDequeue(out item))
                {
                    items.Add(item);
                    end = DateTime.Now.AddSeconds(1);
                }
                else
                {
                    signal.WaitOne(100);
                }
            }
            return items;
        }
    }
}
