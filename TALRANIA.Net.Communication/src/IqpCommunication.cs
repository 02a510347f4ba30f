/*
 * Connects a market-data feed to the application in both directions. Data arriving on the secure
 * socket is fed one element at a time into the IQP framer under a lock. The framer's events then
 * hand each decoded frame to a public concurrent queue or dictionary and signal a matching
 * AutoResetEvent for consumer threads; order frames go to the external DataQueue instead. Outgoing
 * subscribe and unsubscribe requests are recorded in the static SubscriptionSemaphore registry.
 * They are sent either as UTF-8 IQP frames over the socket or through the WebSocket channel,
 * chosen per data family by the four IQPWs flags. Initialize must run before any request, and
 * IqpInfoCommWS must be assigned before any WS branch is taken.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System;
using System.Text;
using System.Threading;
using TALRANIA.Net.Common;
using TALRANIA.SecureMultiSocket;
using TALRANIA.ProtocolFraming;
using TALRANIA.ProtocolFraming.IqpFraming;

namespace TALRANIA.Net.Communication
{
	/// <summary>
	/// Keeps two framers: the socket framer created by Initialize and the WS framer created when
	/// IqpInfoCommWS is assigned. The socket and the WS object are supplied by callers, and Dispose
	/// only detaches this object's receive handler from the socket; it does not close either of
	/// them.
	/// </summary>
	public class IqpCommunication : IS21NetCommunication, IDisposable
	{
		#region IQPlus Member Declarations
		/// <summary>
		/// Shared only by the receive callback and Dispose, which reads and clears the framer under
		/// it. The request methods call CreateFrame without taking this lock.
		/// </summary>
		private object iqpDataLock = new object();
		/// <summary>
		/// Decoded Top20 frames are kept in arrival order. The queue is filled on the socket's
		/// receive path and drained by a consumer that waits on Top20FrameRecvEvent.
		/// </summary>
		public ConcurrentQueue<Top20FrameData> Top20FrameRecv = new ConcurrentQueue<Top20FrameData>();             
		/// <summary>
		/// An AutoResetEvent releases one waiter per Set, and several Sets before a wait collapse
		/// into a single signal. A consumer must therefore empty the whole queue each time it
		/// wakes, or frames can sit unread until the next signal. The same holds for every event
		/// below.
		/// </summary>
		public AutoResetEvent Top20FrameRecvEvent = new AutoResetEvent(false);

		public ConcurrentQueue<TradeFrameData> TradeFrameRecv = new ConcurrentQueue<TradeFrameData>();
		public AutoResetEvent TradeFrameRecvEvent = new AutoResetEvent(false);

		public ConcurrentQueue<QuoteFrameData> QuoteFrameRecv = new ConcurrentQueue<QuoteFrameData>();
		public AutoResetEvent QuoteFrameRecvEvent = new AutoResetEvent(false);

		/// <summary>
		/// Holds only the string payload of control frames. A control message whose Data is not a
		/// string is logged and dropped.
		/// </summary>
		public ConcurrentQueue<string> SessionFrameRecv = new ConcurrentQueue<string>();
		public AutoResetEvent SessionFrameRecvEvent = new AutoResetEvent(false);

		/// <summary>
		/// Unlike the queues, this keeps one latest entry per book rather than a history; the key
		/// is derived in the best quote handler.
		/// </summary>
		public ConcurrentDictionary<int, BestQuoteOrderBookFrameData> BestQuoteFrameRecv = new ConcurrentDictionary<int, BestQuoteOrderBookFrameData>();
		public AutoResetEvent BestQuoteFrameRecvEvent = new AutoResetEvent(false);

		/// <summary>
		/// Each flag picks the transport for one data family: true sends through the WS channel,
		/// false sends IQP frames over the socket. The flags are plain fields with no locking and
		/// are read on every request, so changing one only affects later calls.
		/// </summary>
		private bool iqpWs_LiveTrade = false;
		public bool IQPWs_LiveTrade
		{
			get { return iqpWs_LiveTrade; }
			set { iqpWs_LiveTrade = value; }
		}
		private bool iqpWs_OrderBook = false;
		public bool IQPWs_OrderBook
		{
			get { return iqpWs_OrderBook; }
			set { iqpWs_OrderBook = value; }
		}
		/// <summary>
		/// Besides quotes, this flag also decides the transport for index requests, because the
		/// index methods and the index branch of InterestingOnQuote test it too.
		/// </summary>
		private bool iqpWs_Qoute = false;
		public bool IQPWs_Qoute
		{
			get { return iqpWs_Qoute; }
			set { iqpWs_Qoute = value; }
		}
		private bool iqpWs_Top20 = false;
		public bool IQPWs_Top20
		{
			get { return iqpWs_Top20; }
			set { iqpWs_Top20 = value; }
		}

        /// <summary>
        /// Stays null until IqpInfoCommWS is assigned. Every WS branch dereferences both this and
        /// the WS object, so that assignment must come first.
        /// </summary>
        IqpFramingWS _iqp_framingWS = null;
		IqpCommunicationWS _iqpInfoCommWS = null;
		public IqpCommunicationWS IqpInfoCommWS
		{
			get { return _iqpInfoCommWS; }
			// Each assignment builds a new WS framer, even when the assigned value is null.
			set
			{
				_iqp_framingWS = new IqpFramingWS();

				_iqpInfoCommWS = value;
			}
		}
		#endregion

		#region TALRANIA queue declaration
		/// <summary>
		/// Set only by Initialize; every socket send below dereferences it.
		/// </summary>
		SecureClientSocket _socket = null;
		IqpProtocolFraming _iqp_framing = null;
		/// <summary>
		/// Supplied through DataQueue and used only by the order frame handler.
		/// </summary>
		IS21NetQueueData _iqp_dataqueue = null;

		/// <summary>
		/// Stores the socket and builds a new IQP framer. It then wires the socket's receive event
		/// to the framer and routes each framer event to one handler below. Requests that build IQP
		/// frames need this to have run, since they use both the socket and the framer.
		/// </summary>
		public void Initialize(SecureClientSocket clientSocket)
		{
			_socket = clientSocket;

			_iqp_framing = new IqpProtocolFraming();

			_socket.OnReceiveDataIqp += _socket_OnRxDataIQP;

			// control protocol, such as connect, disconnect, 
			_iqp_framing.OnControlFrame += _iqp_framing_OnControlFrame;

			// quote datafeed
			_iqp_framing.OnQuoteFrame += _iqp_framing_OnQuoteFrame;

			// order datafeed
			_iqp_framing.OnOrderFrame += _iqp_framing_OnOrderFrame;

			// trade datafeed
			_iqp_framing.OnTradeFrame += _iqp_framing_OnTradeFrame;

			// top20 datafeed
			_iqp_framing.OnTop20Frame += _iqp_framing_OnTop20Frame;

			// order book and best quote datafeed
			_iqp_framing.OnBestQuoteOrderBookFrame += _iqp_framing_OnBestQuoteOrderBookFrame;
		}

		/// <summary>
		/// The finalizer runs the same cleanup as Dispose(): Dispose(bool) never reads its flag, so
		/// both paths detach the handler and drop the framer.
		/// </summary>
		~IqpCommunication()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			// Keeps the finalizer from repeating the cleanup after an explicit Dispose.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The framer is released, once a receive callback in progress has finished, and the
		/// socket handler is detached.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Skipped when Initialize never ran; the framer is then already null, and the locked
			// assignment changes nothing.
			if (_socket != null) _socket.OnReceiveDataIqp -= _socket_OnRxDataIQP;
			lock (iqpDataLock)
			{
				_iqp_framing = null;
			}
		}

		/// <summary>
		/// Order frames are pushed here without a null check, so this must be assigned before any
		/// order frame arrives.
		/// </summary>
		public IS21NetQueueData DataQueue
		{
			get { return _iqp_dataqueue; }
			set { _iqp_dataqueue = value; }
		}

		public SecureClientSocket ClientSocket
		{
			get { return _socket; }
		}

		/// <summary>
		/// Returns null before Initialize and after Dispose. Several unsubscribe methods and
		/// InterestingOnOrderBook test this field as their readiness check and return silently when
		/// it is null.
		/// </summary>
		public IqpProtocolFraming IQPlusFraming
		{
			get { return _iqp_framing; }
		}
		#endregion

		#region IQPlus Private Funtion

		// ---------- manage datafeed received -----------
		private void _socket_OnRxDataIQP(object sender, ReceiveEventArgs e)
		{

			// Holding the lock over the whole chunk means Dispose cannot drop the framer halfway
			// through it. It also means the elements of one chunk reach the framer in order before
			// another callback's chunk can start.
			lock (iqpDataLock)
			{
				// Dispose sets the framer to null under the same lock; from then on incoming data
				// is dropped without being framed.
				if (_iqp_framing == null) { return; }
				for (int i = 0; i < e.ReceivedData.Count; i++)
				{
					// Elements go to the framer one char per call, in receive order; frame
					// boundaries are left entirely to ProcessStream.
					_iqp_framing.ProcessStream(Convert.ToChar(e.ReceivedData[i]));
				}
			}

		}

		/////////////////////////////////////////////////////////////////////////////////////////////////
		private void _iqp_framing_OnTop20Frame(object sender, Top20EventArgs e)
		{
			// The cast filters payloads of the wrong type. A matching payload is queued and
			// signalled; anything else, including null, only produces a console line and is lost.
			Top20FrameData top20Data = e.Top20Data as Top20FrameData;
			if (top20Data != null)
			{
				Top20FrameRecv.Enqueue(top20Data);
				Top20FrameRecvEvent.Set();
			}
			else
			{
				Console.WriteLine($"error: Invalid data received in _iqp_framing_OnTop20Frame. Expected type: Top20FrameData, Received type: {e.Top20Data?.GetType().Name ?? "null"}, Data content: {e.Top20Data?.ToString() ?? "null"}");
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////////
		private void _iqp_framing_OnTradeFrame(object sender, TradeEventArgs e)
		{
			// Same pattern as the Top20 handler: matching trade payloads are queued and signalled,
			// anything else is logged and dropped.
			TradeFrameData tradeData = e.TradeData as TradeFrameData;
			if (tradeData != null)
			{
				TradeFrameRecv.Enqueue(tradeData);
				TradeFrameRecvEvent.Set();
			}
			else
			{
				Console.WriteLine($"error: Invalid data received in _iqp_framing_OnTradeFrame. Expected type: TradeFrameData, Received type: {e.TradeData?.GetType().Name ?? "null"}, Data content: {e.TradeData?.ToString() ?? "null"}");
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////////
		private void _iqp_framing_OnOrderFrame(object sender, OrderEventArgs e)
		{
			// Order payloads are passed on without a type check and without any event being
			// signalled here; how they are consumed is up to DataQueue.
			_iqp_dataqueue.PushQueueOrder(e.OrderData);
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		private void _iqp_framing_OnQuoteFrame(object sender, QuoteEventArgs e)
		{
			// Same pattern as the Top20 handler, for quote payloads.
			QuoteFrameData quoteData = e.QuoteData as QuoteFrameData;
			if (quoteData != null)
			{
				QuoteFrameRecv.Enqueue(quoteData);
				QuoteFrameRecvEvent.Set();
			}
			else
			{
				Console.WriteLine($"error: Invalid data received in _iqp_framing_OnQuoteFrame. Expected type: QuoteFrameData, Received type: {e.QuoteData?.GetType().Name ?? "null"}, Data content: {e.QuoteData?.ToString() ?? "null"}");
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////////
		private void _iqp_framing_OnControlFrame(object sender, ControlEventArgs e)
		{
			// Only the Data of the control message is kept, and only when it is a string. The
			// error line reports the type of the message itself, not the type of Data.
			string controlData = e.ControlMessage.Data as string;
			if (controlData != null)
			{
				SessionFrameRecv.Enqueue(controlData);
				SessionFrameRecvEvent.Set();
			}
			else
			{
				Console.WriteLine($"error: Invalid data received in _iqp_framing_OnControlFrame. Expected type: String, Received type: {e.ControlMessage?.GetType().Name ?? "null"}, Data content: {e.ControlMessage?.ToString() ?? "null"}");
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
        private void _iqp_framing_OnBestQuoteOrderBookFrame(object sender, BestQuoteOrderBookEventArgs e)
		{
			BestQuoteOrderBookFrameData bestQuoteOrderBook = e.BestQuoteOrderBookData as BestQuoteOrderBookFrameData;
			if (bestQuoteOrderBook != null)
			{
				// When either operand is a string, + concatenates before hashing, e.g. a type of
				// "1" and code "XYZ" give "1XYZ". Books whose concatenations match or whose hashes
				// collide share one slot. String hash codes in .NET can differ between process
				// runs, so these keys are only meaningful inside the running process.
				int hash = (bestQuoteOrderBook.OrderBookType + bestQuoteOrderBook.Code).GetHashCode();

				// A later frame for the same book replaces an unconsumed entry, so the consumer
				// always finds the newest book.
				BestQuoteFrameRecv[hash] = bestQuoteOrderBook;
				BestQuoteFrameRecvEvent.Set();
			}
			else
			{
				Console.WriteLine($"error: Invalid data received in _iqp_framing_OnBestQuoteOrderBookFrame. Expected type: BestQuoteOrderBookFrameData, Received type: {e.BestQuoteOrderBookData?.GetType().Name ?? "null"}, Data content: {e.BestQuoteOrderBookData?.ToString() ?? "null"}");
			}
		}

		/// <summary>
		/// Cached request whose field set is built on first use; later calls only change its stock
		/// list.
		/// </summary>
		SubscribtionFrameData fdStockStatic;

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void RequestQuoteDataStockStatic(string[] stocks)
		{
			// Sends one socket frame per stock with a small fixed field set, e.g. ["AAA","BBB"]
			// gives two frames, each naming a single stock. An empty array sends nothing and a
			// null array throws. Nothing is recorded in the registry, and the WS flags are
			// ignored.
			if (fdStockStatic == null)
			{
				fdStockStatic = new SubscribtionFrameData();

				fdStockStatic.Clear();
				fdStockStatic.SubscribeField(EnumQuoteFieldIdCode.Code);
				fdStockStatic.SubscribeField(EnumQuoteFieldIdCode.ClosePrice);
				fdStockStatic.SubscribeField(EnumQuoteFieldIdCode.CloseLot);
			}

			// Clearing before each SubscribeStock keeps every frame down to exactly one stock.
			for (int i = 0; i < stocks.Length; i++)
			{
				fdStockStatic.ClearStock();
				fdStockStatic.SubscribeStock(stocks[i]);

				_socket.SendDataIqp(System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(fdStockStatic)));
			}
		}

		/// <summary>
		/// Both requests are cached across calls; only their stock code changes.
		/// </summary>
		SubscribtionFrameData fdQuoteOB;
		RequestBestQuoteOrderBookFrameData rdOrderBook;

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void RequestOrderBookNQuote(string code)
		{
			//quote
			if (fdQuoteOB == null)
			{
				// Sends two socket requests for one code, whatever the WS flags: first a quote
				// subscription with the fixed field list built here on first use, then a
				// best-quote order book request. Neither request is recorded in the registry.
				fdQuoteOB = new SubscribtionFrameData();

				fdQuoteOB.Clear();
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.Code);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.Name);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.OpenPrice);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.HighTradePrice);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.LowTradePrice);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.ClosePrice);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.PriceChange);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.LastTradedPrice);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.PercentageChange);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.TradableVolume);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.TradableValue);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.TotalFrequency);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.BrokerDomesticBuyerValue);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.BrokerDomesticSellerValue);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.BrokerForeignBuyerValue);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.BrokerForeignSellerValue);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.AveragePrice);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.Remark);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.IepIev);
				fdQuoteOB.SubscribeField(EnumQuoteFieldIdCode.AlertDateTime);
			}

			// Clearing first keeps the previous call's code out of this frame.
			fdQuoteOB.ClearStock();
			fdQuoteOB.SubscribeStock(code);
			_socket.SendDataIqp(System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(fdQuoteOB)));

			//ob
			if (rdOrderBook == null)
			{
				rdOrderBook = new RequestBestQuoteOrderBookFrameData();
			}

			// The cached order book request is overwritten with the new code, so concurrent calls
			// share and overwrite the same object.
			rdOrderBook.StockCode = code;
			_socket.SendDataIqp(System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(rdOrderBook)));

		}

		/////////////////////////////////////////////////////////////////////////////////////////////////
		public void SubsribeQuoteData(string[] quoteIds, EnumQuoteFieldIdCode[] fields)
		{
			// Builds a fresh frame on each call, adding the stocks and then the fields in the
			// given order, and sends them as one socket frame. Neither the registry nor the WS
			// flags are involved, and a null array throws before anything is sent.
			SubscribtionFrameData frame = new SubscribtionFrameData();

			for (int i = 0; i < quoteIds.Length; i++)
			{
				frame.SubscribeStock(quoteIds[i]);
			}

			for (int i = 0; i < fields.Length; i++)
			{
				frame.SubscribeField(fields[i]);
			}

			byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
			_socket.SendDataIqp(utf8Bytes);
		}

		/////////////////////////////////////////////////////////////////////////////////////////////////
		public void RequestTop20Data(EnumTop20Type typeRequested)
		{
			// When Top20 runs over the socket, an explicit Top20 request frame goes out first. In
			// both modes the type is then registered and subscribed through InterestingOnTop20,
			// which sends only when the registry reports a new subscription.
			if (!iqpWs_Top20)
			{
				RequestTop20FrameData request = new RequestTop20FrameData();

				request.Top20Type = typeRequested;
				byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(request));
				_socket.SendDataIqp(utf8Bytes);
			}

			InterestingOnTop20(typeRequested);
		}

		/////////////////////////////////////////////////////////////////////////////////////////////////
		public void RequestBestQuoteOrderBookData(string stockId)
		{
			// A one-off socket request with a new frame on each call. It does not touch the
			// registry or IQPWs_OrderBook.
			RequestBestQuoteOrderBookFrameData request = new RequestBestQuoteOrderBookFrameData();

			request.StockCode = stockId;
			byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(request));
			_socket.SendDataIqp(utf8Bytes);
		}

		/// <summary>
		/// Field sets built lazily and shared by the single and list overloads below; between
		/// requests only their stock lists vary.
		/// </summary>
		SubscribtionFrameData fdIndex;
		SubscribtionFrameData fdQuote;

		/// <summary>
		/// Builds the index field set on the first call only. Later calls return at once, so the
		/// field list is fixed for the lifetime of this object.
		/// </summary>
		private void generateQuoteIndexSubsFields()
		{
			if (fdIndex == null)
			{
				fdIndex = new SubscribtionFrameData();

				fdIndex.Clear();
				//index
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.Code);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.OpenIndex);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.LowIndex);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.HighIndex);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.CloseIndex);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.IndexChange);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.LastIndex);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.PercentageChange);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.Remark);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.BoughtFrequency);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.BoughtValue);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.SoldFrequency);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.SoldValue);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.TotalFrequency);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.TradableValue);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.TradableVolume);
				fdIndex.SubscribeField(EnumQuoteFieldIdCode.Status);
			}
		}

		/// <summary>
		/// Same first-call-only rule as the index builder, for the quote field set.
		/// </summary>
		private void generateQuoteSubsFields()
		{
			if (fdQuote == null)
			{
				fdQuote = new SubscribtionFrameData();

				fdQuote.Clear();
				//quote
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.Code);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.Name);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.OpenPrice);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.HighTradePrice);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.LowTradePrice);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.ClosePrice);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.PriceChange);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.LastTradedPrice);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.PercentageChange);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.TradableVolume);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.TradableLot);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.TradableValue);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.TotalFrequency);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.BidLot);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.BidVolume);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.BidPrice);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.OfferLot);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.OfferVolume);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.OfferPrice);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.AveragePrice);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.Remark);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.IepIev);
				fdQuote.SubscribeField(EnumQuoteFieldIdCode.AlertDateTime);
			}

		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void RequestQuoteData(string code)
		{
			// Registration and the per-code subscription run first in both modes. Only in socket
			// mode does a second frame, carrying the full field list for the same code, follow.
			InterestingOnQuote(code);

			if (iqpWs_Qoute) { return; }

			generateQuoteSubsFields();
			fdQuote.ClearStock();
			fdQuote.SubscribeStock(code);

			_socket.SendDataIqp(System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(fdQuote)));
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void RequestQuoteData(List<string> codeList)
		{
			// Walks the list in batches of 20. In WS mode each code is only registered and
			// subscribed on its own. In socket mode each code also goes into the shared frame,
			// with one frame sent per batch, e.g. 45 codes give frames of 20, 20 and 5 codes. An
			// empty list sends nothing, and a null list throws.
			int i, batchSize, k;

			if (iqpWs_Qoute)
			{
				i = 0;
				batchSize = 20;

				while (i < codeList.Count)
				{
					for (k = 0; k < batchSize; k++)
					{
						if (i >= codeList.Count) { break; }

						InterestingOnQuote(codeList[i]);
						i++;
					}
				}
			}
			else
			{
				generateQuoteSubsFields();
				fdQuote.ClearStock();

				i = 0;
				batchSize = 20;

				while (i < codeList.Count)
				{
					for (k = 0; k < batchSize; k++)
					{
						if (i >= codeList.Count) { break; }

						InterestingOnQuote(codeList[i]);
						fdQuote.SubscribeStock(codeList[i]);
						i++;
					}

					// Clearing after each send starts the next batch empty, and leaves the cached
					// frame with no stocks once the loop ends.
					_socket.SendDataIqp(System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(fdQuote)));
					fdQuote.ClearStock();
				}
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void RequestIndexData(string code)
		{
			// The code is recorded as IndexData only when IQPWs_Qoute is true; in socket mode
			// InterestingOnQuote ignores the index flag and records it as QuoteData.
			InterestingOnQuote(code, true);

			if (iqpWs_Qoute) { return; }

			generateQuoteIndexSubsFields();
			fdIndex.ClearStock();
			fdIndex.SubscribeStock(code);

			_socket.SendDataIqp(System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(fdIndex)));
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void RequestIndexData(List<string> codeList)
		{
			// Same batching of 20 as the quote list overload, using the index field set and
			// passing the index flag on to InterestingOnQuote.
			int i, batchSize, k;

			if (iqpWs_Qoute)
			{
				i = 0;
				batchSize = 20;

				while (i < codeList.Count)
				{
					for (k = 0; k < batchSize; k++)
					{
						if (i >= codeList.Count) { break; }

						InterestingOnQuote(codeList[i], true);
						i++;
					}
				}
			}
			else
			{
				generateQuoteIndexSubsFields();
				fdIndex.ClearStock();

				i = 0;
				batchSize = 20;

				while (i < codeList.Count)
				{
					for (k = 0; k < batchSize; k++)
					{
						if (i >= codeList.Count) { break; }

						InterestingOnQuote(codeList[i], true);
						fdIndex.SubscribeStock(codeList[i]);
						i++;
					}

					_socket.SendDataIqp(System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(fdIndex)));
					fdIndex.ClearStock();
				}
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void ClearInterestingOnQuote()
		{
			// Clears the whole static registry, not just quote entries, and sends nothing to the
			// server.
			SubscriptionSemaphore.ClearAll();
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void ResendAllInterestingInfo()
		{
			// Replays each registered entry as a subscribe request over the transport the current
			// flags choose. It reads a list returned by the registry and never calls Subscribe, so
			// the registry itself is left unchanged.
			List<SubscriptionSemaphore.SubscriptionData> subsInfo = SubscriptionSemaphore.AllDataSemaphores();

			for (int i = 0; i < subsInfo.Count; i++)
			{
				SubscriptionSemaphore.SubscriptionData info = subsInfo[i];

				// An entry whose type has no case here, such as the SystemMessage entry made by
				// InterestingOnSessionInfo, is skipped and not resent.
				switch (info.TypeData)
				{
					// LiveTrade
					case IQPDataTypeEnum.TradeData:

						if (iqpWs_LiveTrade)
						{ _iqpInfoCommWS.SentData(_iqp_framingWS.GenerateTradeDataRequest(false)); }
						else
						{
							SubsLiveTradeFrameData frame = new SubsLiveTradeFrameData();

							// In the socket frames, Status "1" subscribes and "0" unsubscribes.
							frame.Status = "1";

							byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
							_socket.SendDataIqp(utf8Bytes);
						}

						break;

					// Index
					case IQPDataTypeEnum.IndexData:

						if (iqpWs_Qoute)
						{
							// In WS mode each index or quote code takes two requests: the data
							// request and a VVF request for the same code.
							_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateIndexDataRequest(info.Code, false));
							_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateVVFDataRequest(info.Code, false));
						}
						else
						{
							SubsQuoteFrameData frame = new SubsQuoteFrameData();

							frame.QuoteId = info.Code;
							frame.Status = "1";


							byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
							_socket.SendDataIqp(utf8Bytes);
						}

						break;

					// Quote
					case IQPDataTypeEnum.QuoteData:

						if (iqpWs_Qoute)
						{
							_iqpInfoCommWS.SentData(_iqp_framingWS.GeneratePriceDataRequest(info.Code, false));
							_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateVVFDataRequest(info.Code, false));
						}
						else
						{
							SubsQuoteFrameData frame = new SubsQuoteFrameData();

							frame.QuoteId = info.Code;
							frame.Status = "1";


							byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
							_socket.SendDataIqp(utf8Bytes);
						}

						break;

					// OrderBook
					case IQPDataTypeEnum.BestQuoteData:

						if (iqpWs_OrderBook)
						{ _iqpInfoCommWS.SentData(_iqp_framingWS.GenerateOrdeBookDataRequest(info.Code, false)); }
						else
						{
							SubsOrderBookFrameData frame = new SubsOrderBookFrameData();

							frame.StockId = info.Code;
							frame.Status = "1";


							byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
							_socket.SendDataIqp(utf8Bytes);
						}

						break;

					// LiveOrder
					case IQPDataTypeEnum.OrderData:
						{
							// Live orders have only a socket path. The frame goes out directly,
							// leaving the registry as it is.
							SubsLiveOrderFrameData frame = new SubsLiveOrderFrameData();

							frame.Status = "1";

							byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
							_socket.SendDataIqp(utf8Bytes);
						}

						break;

					// Top20
					case IQPDataTypeEnum.Top20Data:

						// info.Code holds the enum name stored by InterestingOnTop20, which
						// matches a key in mapTop20. The lookup returns null for any other name.
						Top20Convert top20WS = ConvertTop20TypetoWS(info.Code);

						if (iqpWs_Top20)
						{ _iqpInfoCommWS.SentData(_iqp_framingWS.GenerateRankDataRequest(top20WS.Code, false)); }
						else
						{
							// The socket id is a single byte holding the enum's numeric value,
							// decoded as UTF-8. Values 0 to 127 decode to the one char with that
							// code.
							byte[] utf8Byte = new byte[1];
							utf8Byte[0] = (byte)top20WS.Type20Data;

							string top20Id = System.Text.Encoding.UTF8.GetString(utf8Byte);

							SubsTop20FrameData frame = new SubsTop20FrameData();

							frame.Top20Id = top20Id;
							frame.Status = "1";


							byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
							_socket.SendDataIqp(utf8Bytes);
						}

						break;
				}
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void InterestingOnOrderBook(string code)	
		{
			// Does nothing before Initialize or after Dispose. A request is sent only when
			// Subscribe returns true; otherwise nothing goes out.
			if (_iqp_framing == null) { return; }

			if (SubscriptionSemaphore.Subscribe(code, IQPDataTypeEnum.BestQuoteData))
			{
				if (iqpWs_OrderBook)
				{ _iqpInfoCommWS.SentData(_iqp_framingWS.GenerateOrdeBookDataRequest(code, false)); }
				else
				{
					SubsOrderBookFrameData frame = new SubsOrderBookFrameData();

					frame.StockId = code;
					frame.Status = "1";

					byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
					_socket.SendDataIqp(utf8Bytes);
				}
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void DeinterestingOnOrderBook(string code)
		{
			if (_iqp_framing == null) { return; }

			// The unsubscribe request is sent only when Unsubscribe returns true.
			if (SubscriptionSemaphore.Unsubscribe(code, IQPDataTypeEnum.BestQuoteData))
			{
				if (iqpWs_OrderBook)
				{ _iqpInfoCommWS.SentData(_iqp_framingWS.GenerateOrdeBookDataRequest(code, true)); }
				else
				{
					SubsOrderBookFrameData frame = new SubsOrderBookFrameData();

					frame.StockId = code;
					frame.Status = "0";

					byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
					_socket.SendDataIqp(utf8Bytes);
				}
			}

			// The quote for the same code is released on every call that gets past the framer
			// check, whatever the order book unsubscribe returned.
			DeinterestingOnQuote(code, false);
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void InterestingOnQuote(string code, bool isIndeces = false)
		{
			// This method ignores Subscribe's result and sends on every call. In WS mode it sends
			// the data request and then a VVF request. In socket mode isIndeces is ignored and the
			// code is recorded as QuoteData.
			if (iqpWs_Qoute)
			{
				if (isIndeces)
				{
					SubscriptionSemaphore.Subscribe(code, IQPDataTypeEnum.IndexData);
					_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateIndexDataRequest(code, false));
				}
				else
				{
					SubscriptionSemaphore.Subscribe(code, IQPDataTypeEnum.QuoteData);
					_iqpInfoCommWS.SentData(_iqp_framingWS.GeneratePriceDataRequest(code, false));
				}

				_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateVVFDataRequest(code, false));
			}
			else
			{
				SubscriptionSemaphore.Subscribe(code, IQPDataTypeEnum.QuoteData);

				SubsQuoteFrameData frame = new SubsQuoteFrameData();

				frame.QuoteId = code;
				frame.Status = "1";

				byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
				_socket.SendDataIqp(utf8Bytes);
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void DeinterestingOnQuote(string code, bool isIndeces = false)
		{
			// In socket mode isIndeces is ignored and QuoteData is released, matching how the
			// socket branch of InterestingOnQuote recorded the code.
			if (_iqp_framing == null) { return; }
			if (iqpWs_Qoute)
			{
				if (isIndeces)
				{
					if (SubscriptionSemaphore.Unsubscribe(code, IQPDataTypeEnum.IndexData))
					{
						_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateIndexDataRequest(code, true));
						_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateVVFDataRequest(code, true));
					}
				}
				else
				{
					if (SubscriptionSemaphore.Unsubscribe(code, IQPDataTypeEnum.QuoteData))
					{
						_iqpInfoCommWS.SentData(_iqp_framingWS.GeneratePriceDataRequest(code, true));
						_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateVVFDataRequest(code, true));
					}
				}
			}
			else
			{
				if (SubscriptionSemaphore.Unsubscribe(code, IQPDataTypeEnum.QuoteData))
				{
					SubsQuoteFrameData frame = new SubsQuoteFrameData();

					frame.QuoteId = code;
					frame.Status = "0";

					byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
					_socket.SendDataIqp(utf8Bytes);
				}
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void Debugs()
		{
			// The label passed to the registry is fixed, whichever caller runs this.
			SubscriptionSemaphore.DebugData("DeinterestingOnQuote");
		}

		/// <summary>
		/// Two key sets map to equal values: the names ending in RG and the EnumTop20Type member
		/// names. The member names are what ToString yields in the Top20 methods. Each value pairs
		/// the WS code with a letter and the enum member.
		/// </summary>
		Dictionary<string, Top20Convert> mapTop20 = new Dictionary<string, Top20Convert>
		{

			{
				 "Top20VolumeRG",
				 new Top20Convert("ByVolume", "A", EnumTop20Type.ByVolume)
			},

			{
				 "Top20ValueRG",
				 new Top20Convert("ByValue", "B", EnumTop20Type.ByValue)
			},

			{
				 "Top20FrequecyRG",
				 new Top20Convert("ByFrequency", "C", EnumTop20Type.ByFrequency)
			},

			{
				 "Top20GainerRG",
				 new Top20Convert("ByGainUp", "D", EnumTop20Type.ByGainUp)
			},

			{
				 "Top20LoserRG",
				 new Top20Convert("ByGainDn", "E", EnumTop20Type.ByGainDn)
			},

			{
				 "Top20PGainerRG",
				 new Top20Convert("ByGainUpPct", "F", EnumTop20Type.ByGainUpPct)
			},

			{
				 "Top20PLoserRG",
				 new Top20Convert("ByGainDnPct", "G", EnumTop20Type.ByGainDnPct)
			},

			{
				 "ByVolume",
				 new Top20Convert("ByVolume", "A", EnumTop20Type.ByVolume)
			},

			{
				 "ByValue",
				 new Top20Convert("ByValue", "B", EnumTop20Type.ByValue)
			},

			{
				 "ByFrequency",
				 new Top20Convert("ByFrequency", "C", EnumTop20Type.ByFrequency)
			},

			{
				 "ByGainUp",
				 new Top20Convert("ByGainUp", "D", EnumTop20Type.ByGainUp)
			},

			{
				 "ByGainDn",
				 new Top20Convert("ByGainDn", "E", EnumTop20Type.ByGainDn)
			},

			{
				 "ByGainUpPct",
				 new Top20Convert("ByGainUpPct", "F", EnumTop20Type.ByGainUpPct)
			},

			{
				 "ByGainDnPct",
				 new Top20Convert("ByGainDnPct", "G", EnumTop20Type.ByGainDnPct)
			}
		};

		/// <summary>
		/// Lookups use the default comparer, which is case-sensitive, so "ByVolume" is found but
		/// "byvolume" returns null.
		/// </summary>
		public Top20Convert ConvertTop20TypetoWS(string theType)
		{
			Top20Convert value;

			if (!mapTop20.TryGetValue(theType, out value))
			{
                value = null;
			}

			return value;
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void InterestingOnTop20(EnumTop20Type theType)
		{
			// The enum name serves as both the registry key and the mapTop20 key for the WS code.
			// The socket path instead sends the enum's numeric value as a one-char id.
			string type = theType.ToString();

			if (SubscriptionSemaphore.Subscribe(type, IQPDataTypeEnum.Top20Data))
			{
				Top20Convert top20WS;
				if (iqpWs_Top20)
				{
					top20WS = ConvertTop20TypetoWS(type);
					_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateRankDataRequest(top20WS.Code, false));
				}
				else
				{

					byte[] utf8Byte = new byte[1];
					utf8Byte[0] = (byte)theType;

					string top20Id = System.Text.Encoding.UTF8.GetString(utf8Byte);

					SubsTop20FrameData frame = new SubsTop20FrameData();

					frame.Top20Id = top20Id;
					frame.Status = "1";


					byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
					_socket.SendDataIqp(utf8Bytes);
				}

			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void DeinterestingOnTop20(EnumTop20Type theType)
		{
			// Mirrors InterestingOnTop20, except that it returns early when there is no framer and
			// sends Status "0" or the WS unsubscribe form.
			if (_iqp_framing == null) { return; }

			string type = theType.ToString();

			if (SubscriptionSemaphore.Unsubscribe(type, IQPDataTypeEnum.Top20Data))
			{
				Top20Convert top20WS;
				if (iqpWs_Top20)
				{
					top20WS = ConvertTop20TypetoWS(type);
					_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateRankDataRequest(top20WS.Code, true));
				}
				else
				{
					byte[] utf8Byte = new byte[1];
					utf8Byte[0] = (byte)theType;

					string top20Id = System.Text.Encoding.UTF8.GetString(utf8Byte);

					SubsTop20FrameData frame = new SubsTop20FrameData();

					frame.Top20Id = top20Id;
					frame.Status = "0";


					byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
					_socket.SendDataIqp(utf8Bytes);
				}
			}
		}

		/// <summary>
		/// Live trade, session info and live order each use one fixed registry key, so each is a
		/// single on/off subscription with no code.
		/// </summary>
		const string CFilterTradeKeyName = "LiveTrade";
		public void InterestingOnLiveTrade()
		{
			// Sends only when the registry reports a new subscription, over WS or the socket
			// according to IQPWs_LiveTrade.
			if (SubscriptionSemaphore.Subscribe(CFilterTradeKeyName, IQPDataTypeEnum.TradeData))
			{
				if (iqpWs_LiveTrade)
				{ _iqpInfoCommWS.SentData(_iqp_framingWS.GenerateTradeDataRequest(false)); }
				else
				{
					SubsLiveTradeFrameData frame = new SubsLiveTradeFrameData();

					frame.Status = "1";

					byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
					_socket.SendDataIqp(utf8Bytes);
				}
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void DeinterestingOnLiveTrade()
		{
			if (SubscriptionSemaphore.Unsubscribe(CFilterTradeKeyName, IQPDataTypeEnum.TradeData))
			{
				if (iqpWs_LiveTrade)
				{ _iqpInfoCommWS.SentData(_iqp_framingWS.GenerateTradeDataRequest(true)); }
				else
				{
					SubsLiveTradeFrameData frame = new SubsLiveTradeFrameData();

					frame.Status = "0";

					byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
					_socket.SendDataIqp(utf8Bytes);
				}
			}
		}

		const string CFilterMarketInfoKeyName = "SessionInfo";
		public void InterestingOnSessionInfo()
		{
			// Session info has no socket branch and always goes over the WS channel, whatever the
			// flags.
			if (SubscriptionSemaphore.Subscribe(CFilterMarketInfoKeyName, IQPDataTypeEnum.SystemMessage))
			{
				// As with the other WS requests, false subscribes and true unsubscribes.
				_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateMarketInfoDataRequest(false));
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void DeinterestingOnSessionInfo()
		{
			if (SubscriptionSemaphore.Unsubscribe(CFilterMarketInfoKeyName, IQPDataTypeEnum.SystemMessage))
			{
				_iqpInfoCommWS.SentData(_iqp_framingWS.GenerateMarketInfoDataRequest(true));
			}
		}

		const string CFilterOrderKeyName = "LiveOrder";
		public void InterestingOnLiveOrder()
		{
			// Live orders go only over the socket and have no WS flag, which matches how
			// ResendAllInterestingInfo replays them.
			if (SubscriptionSemaphore.Subscribe(CFilterOrderKeyName, IQPDataTypeEnum.OrderData))
			{
				SubsLiveOrderFrameData frame = new SubsLiveOrderFrameData();

				frame.Status = "1";

				byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
				_socket.SendDataIqp(utf8Bytes);
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		public void DeinterestingOnLiveOrder()
		{
			// Sends the socket unsubscribe only when the registry reports the subscription as
			// released.
			if (SubscriptionSemaphore.Unsubscribe(CFilterOrderKeyName, IQPDataTypeEnum.OrderData))
			{
				SubsLiveOrderFrameData frame = new SubsLiveOrderFrameData();

				frame.Status = "0";

				byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(_iqp_framing.CreateFrame(frame));
				_socket.SendDataIqp(utf8Bytes);
			}
		}
		#endregion

		/// <summary>
		/// An entry of mapTop20: Code is the name sent in WS rank requests, and Type20Data is the
		/// member whose numeric value forms the socket id. The setters are private, so an entry
		/// cannot change after construction.
		/// </summary>
		public class Top20Convert
		{
			public string Code { get; private set; }
			public string Rank { get; private set; }
			public EnumTop20Type Type20Data { get; private set; }

			public Top20Convert(string code, string rank, EnumTop20Type type20Data)
			{
				this.Code = code;
				this.Rank = rank;
				this.Type20Data = type20Data;
			}
		}
	}
}
