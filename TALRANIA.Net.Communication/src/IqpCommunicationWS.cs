/*
 * Keeps a WebSocket feed running on two worker threads and turns what arrives into typed queues
 * for consumers. Start launches two threads. The send thread owns the S21WebSocket, reports
 * connection changes, drains the outgoing byte queue and sends a one-byte ping when idle. The
 * receive thread owns the IqpFramingWS parser. Socket callbacks put raw text and binary messages
 * on public queues and signal their events; the receive thread drains them into the parser, whose
 * frame events fill the per-type queues and the order-book dictionary. Stop sets the shared
 * dispose event so both threads leave their waits, then joins each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using TALRANIA.ProtocolFraming;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security;
using System.Collections.Concurrent;
using TALRANIA.ProtocolFraming.IqpFraming;

namespace TALRANIA.Net.Communication
{   
    public class IqpCommunicationWS : IDisposable
    {
        /// <summary>
        /// Last connection state seen by the send thread; only that thread writes it, and only a
        /// change raises OnConnectionStatusChanged.
        /// </summary>
        private bool dfConnected = false;

        public bool IsConnected
        {
            get { return this.dfConnected; }
        }
        #region Constructor and Destructor

        /// <summary>
        /// Only stores the URL; no socket exists until Start runs the send thread, which builds it.
        /// </summary>
        public IqpCommunicationWS(string wsSocket= "wss://172.24.25.18:1443/WssConnect")
        {
            UrlWsSocket = wsSocket;
        }
        /// <summary>
        /// Runs Stop from the finalizer when Dispose was not called; Dispose suppresses this path.
        /// </summary>
        ~IqpCommunicationWS()
        {
            Dispose();
        }

        #endregion

        /// <summary>
        /// Manual-reset, so one Set in Stop wakes both worker threads, which both wait on it at
        /// index 0; Start resets it so a restarted instance does not exit at once.
        /// </summary>
        private ManualResetEventSlim classDisposeEvent = new ManualResetEventSlim(false);
        private Boolean isRun;
        private Thread rtThread;

        private string UrlWsSocket = "";

        private ManualResetEventSlim reconnectEvent = new ManualResetEventSlim(false);
        /// <summary>
        /// Set by the socket's connect and disconnect callbacks and by the send loop itself, so the
        /// loop rechecks the connection without waiting out the six-second timeout.
        /// </summary>
        private AutoResetEvent mSockState = new AutoResetEvent(false);

        public event EventHandler<Boolean> OnConnectionStatusChanged;


        #region TX / RX Data Buffer Queues

        /// <summary>
        /// Filled on the socket's callback thread and drained only by the receive thread.
        /// </summary>
        public ConcurrentQueue<RawReceivedDataArgs<string>> rxDataQueueText = new ConcurrentQueue<RawReceivedDataArgs<string>>();
        public AutoResetEvent rxDataQueueTextEvent = new AutoResetEvent(false);

        public ConcurrentQueue<RawReceivedDataArgs<byte[]>> rxDataQueueBinary = new ConcurrentQueue<RawReceivedDataArgs<byte[]>>();
        public AutoResetEvent rxDataQueueBinaryEvent = new AutoResetEvent(false);

        #endregion
        #region IQPProtocolFraming

        /// <summary>
        /// A newer frame replaces an existing entry for the same key, so a consumer always finds
        /// the newest book.
        /// </summary>
        public ConcurrentDictionary<int,IqpOrderBookData> BestQuoteFrameRecv = new ConcurrentDictionary<int, IqpOrderBookData>();

        /// <summary>
        /// Auto-reset, so several order-book updates before a wait show as one signal; a consumer
        /// should read the whole dictionary rather than expect one entry per signal.
        /// </summary>
        public AutoResetEvent BestQuoteFrameRecvEvent = new AutoResetEvent(false);

       

        /// <summary>
        /// Index ratio frames go to a queue type that carries its own wait handle, so no separate
        /// event is set for them.
        /// </summary>
        public MyQueueWaitHandle<IqpIndexMemberRatioData> IndexRatioFrameRecv = new MyQueueWaitHandle<IqpIndexMemberRatioData>();

        public ConcurrentQueue<IqpPriceData> QuoteFrameRecv = new ConcurrentQueue<IqpPriceData>();
        public AutoResetEvent QuoteFrameRecvEvent = new AutoResetEvent(false);

        public ConcurrentQueue<IqpPriceData> QuoteIDXFrameRecv = new ConcurrentQueue<IqpPriceData>();
        public AutoResetEvent QuoteIDXFrameRecvEvent = new AutoResetEvent(false);

        public ConcurrentQueue<IqpVVFData> VVFFrameRecv = new ConcurrentQueue<IqpVVFData>();

        public AutoResetEvent VVFFrameRecvEvent = new AutoResetEvent(false);

        public ConcurrentQueue<IqpTradeData> TradeFrameRecv = new ConcurrentQueue<IqpTradeData>();

        public AutoResetEvent TradeFrameRecvEvent = new AutoResetEvent(false);


        public ConcurrentQueue<IqpRankingData> Top20FrameRecv = new ConcurrentQueue<IqpRankingData>();

        public AutoResetEvent Top20FrameRecvEvent = new AutoResetEvent(false);
       
        public ConcurrentQueue<string> SessionrameRecv = new ConcurrentQueue<string>();
        public AutoResetEvent SessionrameRecvEvent = new AutoResetEvent(false);

        private Boolean isRunRecv;
        private Thread rtThreadRecv;
        /// <summary>
        /// Filled by SentData from any thread; only the send thread dequeues, and only while
        /// connected.
        /// </summary>
        private ConcurrentQueue<byte[]> txDataQueue = new ConcurrentQueue<byte[]>();
        private AutoResetEvent txDataQueueEvent = new AutoResetEvent(false);
        #endregion



        /// <summary>
        /// Each thread is created only if its field is null, so calling Start again while running
        /// adds no threads.
        /// </summary>
        public void Start()
        {
            classDisposeEvent.Reset();

            //Process data send
            if (this.rtThread == null)
            {
                this.isRun = true;

                this.rtThread = new Thread(new ThreadStart(this.processThread));
                this.rtThread.Start();
            }

          
            //Process data recv
            if (this.rtThreadRecv == null)
            {
                this.isRunRecv = true;
                this.rtThreadRecv = new Thread(new ThreadStart(this.processThreadRecv));
                this.rtThreadRecv.Start();
            }


        }

        public void Stop()
        {
            // Set first so both threads leave WaitAny at once instead of after up to six seconds.
            classDisposeEvent.Set();
            try
            {
                this.isRun = false;
                if (this.rtThread != null)
                {

                    // Waits at most three seconds; the field is cleared whether or not the thread
                    // has ended.
                    this.rtThread.Join(3000);
                    this.rtThread = null;
                }
            }
            catch
            {

            }


            try
            {
                this.isRunRecv = false;
                if (this.rtThreadRecv != null)
                {
                    this.rtThreadRecv.Join(3000);
                    this.rtThreadRecv = null;
                }
            }
            catch
            {

            }
 
        }

        private void processThread()
        {


            // The socket lives only inside this thread: it is built here and disposed when the
            // loop ends, so each Start gets a new socket object.
            S21WebSocket _socket = new S21WebSocket(UrlWsSocket);

            _socket.OnBinaryReceived += _socket_OnBinaryReceived;
            _socket.OnTextReceived += _socket_OnTextReceived;  
            _socket.OnSocketError += _socket_OnSocketError;
            _socket.OnConnected += _socket_OnConnected;
            _socket.OnDisConnected += _socket_OnDisconnected;
            // WaitAny returns the lowest signalled index, so the dispose event at index 0 wins
            // over pending sends or state changes.
            WaitHandle[] waits = new WaitHandle[] { classDisposeEvent.WaitHandle, txDataQueueEvent,this.mSockState};

            var timePingLast = DateTime.Now;

           
            while (isRun)
            {
                // On the six-second timeout WaitAny returns WaitHandle.WaitTimeout, which falls
                // through to the status check, so pings and reconnect checks run even with no
                // signals.
                var signalled = WaitHandle.WaitAny(waits, 6000);
                if (signalled == 0)
                {
                    break;
                }


                //Check for connection status
                var isConnected = _socket.IsConnected();

                if (this.dfConnected != isConnected)
                {
                    this.dfConnected = isConnected;
                    if (this.OnConnectionStatusChanged != null)
                    {
                        this.OnConnectionStatusChanged(this, this.dfConnected);
                    }
                }

                // After the wait of up to two seconds, setting mSockState makes the next WaitAny
                // return at once, so while disconnected the loop rechecks about every two seconds.
                if (dfConnected == false)
                {

                    //Try connect
                    this.reconnectEvent.Wait(2000);
                    if (this.isRun == false)
                    {
                        break;
                    }
                    //Check new status
                    this.mSockState.Set();
                }
                else
                {
                    //Connection OK
                    //Send data to server
                    if (txDataQueue.Count > 0)
                    {
                        // Drains the whole queue in one pass; each item taken resets the ping
                        // timer.
                        while (true)
                        {
                            byte[] sendData;
                            // isRun is checked per item, before the item is taken, so a long
                            // queue does not hold up Stop. Items not yet sent stay in the queue.
                            if (!isRun || !this.txDataQueue.TryDequeue(out sendData))
                                break;
                            // Null entries are dequeued and dropped without a send.
                            if (sendData != null)
                            {
                                _socket.Send(sendData);
                            }                           
                            timePingLast = DateTime.Now;

                        }

                    }
                    else
                    {
                        //Check for ping
                        if ((DateTime.Now - timePingLast).TotalSeconds >= 15)
                        {
                            timePingLast = DateTime.Now;
                            // Example: last send at t=0, the loop wakes by timeout at t=18, 18 ≥
                            // 15, so one zero byte goes out and the timer restarts; with the
                            // six-second wait a ping can come up to about 21 seconds after the
                            // last send.
                            _socket.Send(new byte[1]);
                        }

                    }

                }
                   
            }

            // Handlers are detached before disposing so later callbacks from the socket no longer
            // reach this instance's queues.
            _socket.OnSocketError -= _socket_OnSocketError;
            _socket.OnBinaryReceived -= _socket_OnBinaryReceived;
            _socket.OnTextReceived -= _socket_OnTextReceived;
            _socket.OnConnected -= _socket_OnConnected;
            _socket.OnDisConnected -= _socket_OnDisconnected;

            _socket.Dispose();
            _socket = null;
        }

        private void _socket_OnDisconnected(object sender, EventArgs e)
        {
            this.mSockState.Set();
        }

        private void _socket_OnConnected(object sender, EventArgs e)
        {
            this.mSockState.Set();
        }

        /// <summary>
        /// Errors are only written to the console; reconnection relies on the state events and the
        /// polling loop.
        /// </summary>
        private void _socket_OnSocketError(object sender, SocketErrorData e)
        {
            Console.WriteLine(e.ErrorMessage);
        }

        /// <summary>
        /// The parser is local to this thread, so frame state is not shared and every frame event
        /// below fires on this thread.
        /// </summary>
        private void processThreadRecv()
        {

            TALRANIA.ProtocolFraming.IqpFraming.IqpFramingWS _frm = new ProtocolFraming.IqpFraming.IqpFramingWS();
            _frm.OnRankingDataFrame += IqpFrm_OnRankingDataFrame;
            _frm.OnTradeDataFrame += IqpFrm_OnTradeDataFrame;
            _frm.OnVolValFreqDataFrame += IqpFrm_OnVolValFreqDataFrame;
            _frm.OnPriceDataFrame += IqpFrm_OnPriceDataFrame;
            _frm.OnIndexRatioDataFrame += IqpFrm_OnIndexRatioDataFrame;
            _frm.OnOrderBookDataFrame += IqpFrm_OnOrderBookDataFrame;
            _frm.OnSessionChangedFrame += IqpFrm_OnSessionChangedFrame;
            _frm.OnIDXDataFrame += IqpFrm_OnIDXDataFrame;

            WaitHandle[] waits = new WaitHandle[] { classDisposeEvent.WaitHandle, rxDataQueueTextEvent, rxDataQueueBinaryEvent };

            while (isRunRecv)
            {
                // Example: both events set, WaitAny returns 1 and resets only the text event, so
                // the next call returns 2 at once and the binary queue is drained then.
                System.Int32 signalled = WaitHandle.WaitAny(waits, 6000);

                if (signalled == 0)
                    break;

                if (signalled == 1)
                {
                    while (true)
                    {
                        RawReceivedDataArgs<string> received;
                        if (!isRunRecv || !rxDataQueueText.TryDequeue(out received))
                            break;

                        _frm.ProcessData(received.Data);

                    }
                }

                if (signalled == 2)
                {
                    while (true)
                    {
                        RawReceivedDataArgs<byte[]> received;
                        if (!isRunRecv || !rxDataQueueBinary.TryDequeue(out received))
                            break;

                        _frm.ProcessDataByte(received.Data);

                    }
                }

            }

            _frm.OnRankingDataFrame -= IqpFrm_OnRankingDataFrame;
            _frm.OnTradeDataFrame -= IqpFrm_OnTradeDataFrame;
            _frm.OnVolValFreqDataFrame -= IqpFrm_OnVolValFreqDataFrame;
            _frm.OnPriceDataFrame -= IqpFrm_OnPriceDataFrame;
            _frm.OnIndexRatioDataFrame -= IqpFrm_OnIndexRatioDataFrame;
            _frm.OnOrderBookDataFrame -= IqpFrm_OnOrderBookDataFrame;
            _frm.OnSessionChangedFrame -= IqpFrm_OnSessionChangedFrame;
            _frm.OnIDXDataFrame -= IqpFrm_OnIDXDataFrame;
            _frm = null;
        }




        #region IDisposable Support

        public void Dispose()
        {
            Stop();
            GC.SuppressFinalize(this);
        }
        #endregion


        /// <summary>
        /// Runs on the socket's thread; it only queues and signals, so parsing happens on the
        /// receive thread.
        /// </summary>
        private void _socket_OnTextReceived(object sender, RawReceivedDataArgs<string> e)
        {
            rxDataQueueText.Enqueue(e);
            this.rxDataQueueTextEvent.Set();
        }

        private void _socket_OnBinaryReceived(object sender, RawReceivedDataArgs<byte[]> e)
        {
            rxDataQueueBinary.Enqueue(e);
            this.rxDataQueueBinaryEvent.Set();
        }



        private void IqpFrm_OnOrderBookDataFrame(object sender, IqpOrderBookData e)
        {
            // The key is the hash code of e.Type + e.Code, so a frame with the same combination
            // replaces the earlier one.
            int index = (e.Type + e.Code).GetHashCode();
            this.BestQuoteFrameRecv[index] = e;
            this.BestQuoteFrameRecvEvent.Set();
        }

       

        private void IqpFrm_OnIndexRatioDataFrame(object sender, IqpIndexMemberRatioData e)
        {
            this.IndexRatioFrameRecv.Enqueue(e);
        }



        private void IqpFrm_OnPriceDataFrame(object sender, IqpPriceData e)
        {
            this.QuoteFrameRecv.Enqueue(e);
            this.QuoteFrameRecvEvent.Set();
        }

        private void IqpFrm_OnIDXDataFrame(object sender, IqpPriceData e)
        {
            this.QuoteIDXFrameRecv.Enqueue(e);
            this.QuoteIDXFrameRecvEvent.Set();
        }

        private void IqpFrm_OnVolValFreqDataFrame(object sender, IqpVVFData e)
        {
            this.VVFFrameRecv.Enqueue(e);
            this.VVFFrameRecvEvent.Set();
        }

        private void IqpFrm_OnTradeDataFrame(object sender, IqpTradeData e)
        {

            this.TradeFrameRecv.Enqueue(e);
            this.TradeFrameRecvEvent.Set();
        }

        private void IqpFrm_OnRankingDataFrame(object sender, IqpRankingData e)
        {

            this.Top20FrameRecv.Enqueue(e);
            this.Top20FrameRecvEvent.Set();

        }


        private void IqpFrm_OnSessionChangedFrame(object sender, string e)
        {
            this.SessionrameRecv.Enqueue(e);
            this.SessionrameRecvEvent.Set();
        }




        /// <summary>
        /// Only queues the data; the send thread delivers it once connected, so data given while
        /// disconnected waits in the queue.
        /// </summary>
        public void SentData(byte[] data)
        {
            txDataQueue.Enqueue(data);
            this.txDataQueueEvent.Set();
        }

    }
}
