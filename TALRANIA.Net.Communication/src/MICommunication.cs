/*
 * Links a SecureClientSocket to an MIFraming parser and builds outgoing MI requests. Initialize
 * must run first: it subscribes to the socket's MI receive event and prepares the parser's state
 * machine. Incoming bytes are fed one at a time to the parser. Each finished frame becomes a new
 * MIData, is queued on rxQueueMI and is signalled through rxQueueMIEvent. The request methods each
 * fill a request object, frame it and send it through the socket, and Dispose detaches the receive
 * handler and drops the parser.
 */
using System;
using TALRANIA.Net.Common;
using TALRANIA.SecureMultiSocket;
using TALRANIA.ProtocolFraming.MIFrame;
using System.Collections.Concurrent;
using System.Threading;
using TALRANIA.ProtocolFraming;


namespace TALRANIA.Net.Communication
{
    public class MICommunication: IS21NetCommunication, IDisposable
    {
        SecureClientSocket _socket;
        MIFraming _mi_framing;
        IS21NetQueueData _mi_dataqueue;
        MIDataStorage _mi_Data;
        public void Initialize(SecureClientSocket clientSocket)
        {
            _socket = clientSocket;
            // The handler is attached before the parser exists; bytes arriving in that gap are
            // skipped by the null check in _socket_OnRxDataMI.
            _socket.OnReceiveDataMI += new EventHandler<ReceiveEventArgs>(_socket_OnRxDataMI);

            _mi_framing = new MIFraming();
            _mi_framing.OnNewFrame += new EventHandler<NewFrameEventArgs>(_mi_framing_OnNewFrame);
            // The state machine is set up and then reset, so parsing starts from its initial
            // state.
            _mi_framing.InitStateMachine();
            _mi_framing.ResetStateMachine();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The framer is released and the receive handler detached, so the socket no longer holds
        /// this object. The socket is left as it is.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Runs whatever the value of disposing; without Initialize, _socket is null and only
            // the parser field is cleared.
            if (_socket != null) _socket.OnReceiveDataMI -= _socket_OnRxDataMI;
            _mi_framing = null;
        }

         

        public MIDataStorage MIData
        {
            get { return _mi_Data; }
            set { _mi_Data = value; }
        }

        public IS21NetQueueData DataQueue
        {
            get { return _mi_dataqueue; }
            set { _mi_dataqueue = value; }
        }

        public SecureClientSocket ClientSocket
        {
            get
            {
                return _socket;
            }
        }

        public void RequestAllRTOrderData(String userId)
        {
            MIDataAllRTOrderRequest rtOrderReq = new MIDataAllRTOrderRequest();

            rtOrderReq.MarketId = "BEJ";     // Market Type
            rtOrderReq.BoardId = "";         // Board
            rtOrderReq.BuySell = "";         // Buy Sell
            rtOrderReq.StockId = "";         // Stock Symbol
            rtOrderReq.Price = "0";
            rtOrderReq.Custom = "3";
            rtOrderReq.RTOnly = "1";         // Real time mode
            rtOrderReq.UserId = userId;
            rtOrderReq.ClientId = "";
            rtOrderReq.ConnNo = "";
            rtOrderReq.MarketOrderId = "0";

            // convert to byte array
            MIFraming framing = new MIFraming();
            // A separate MIFraming is made just to build the frame, so the receiving parser's
            // state machine is untouched by sends.
            byte[] bData = framing.CreateFrame(rtOrderReq,0);

            // sending via SocketMI
            _socket.SendDataMI(bData);

        }


        /// <summary>
        /// Same frame-and-send path as the order request, with Custom 1, ConnNo fixed at 6 and
        /// WithOutCPFirm added.
        /// </summary>
        public void RequestAllRTTradeData(String userId)
        {
            MIDataAllRTTradeRequest rtTradeReq = new MIDataAllRTTradeRequest();

            rtTradeReq.MarketId = "BEJ";     // Market Type
            rtTradeReq.BoardId = "";         // Board
            rtTradeReq.BuySell = "";         // Buy Sell
            rtTradeReq.StockId = "";         // Stock Symbol
            rtTradeReq.Price = "0";
            rtTradeReq.Custom = "1";
            rtTradeReq.RTOnly = "1";         // Real time mode
            rtTradeReq.UserId = userId;
            rtTradeReq.ClientId = "";
            rtTradeReq.ConnNo = "6";
            rtTradeReq.MarketOrderId = "0";
            rtTradeReq.WithOutCPFirm = "0";

            // convert to byte array
            MIFraming framing = new MIFraming();
            byte[] bData = framing.CreateFrame(rtTradeReq,0);

            // sending via SocketMI
            _socket.SendDataMI(bData);

        }

        /// <summary>
        /// Overload for one trade: Custom 0 and RTOnly 4 replace the values used above,
        /// marketTradeId goes into ConnNo and tradeId into TradeId.
        /// </summary>
        public void RequestAllRTTradeData(String userId, string marketTradeId, string tradeId)
        {
            MIDataAllRTTradeRequest rtTradeReq = new MIDataAllRTTradeRequest();

            rtTradeReq.MarketId = "BEJ";     // Market Type
            rtTradeReq.BoardId = "";         // Board
            rtTradeReq.BuySell = "";         // Buy Sell
            rtTradeReq.StockId = "";         // Stock Symbol
            rtTradeReq.Price = "0";
            rtTradeReq.Custom = "0";
            rtTradeReq.RTOnly = "4";
            rtTradeReq.UserId = userId;
            rtTradeReq.ClientId = "";
            rtTradeReq.ConnNo = marketTradeId;
            rtTradeReq.MarketOrderId = "0";
            rtTradeReq.WithOutCPFirm = "0";
            rtTradeReq.TradeId = tradeId;

            // convert to byte array
            MIFraming framing = new MIFraming();
            byte[] bData = framing.CreateFrame(rtTradeReq,0);

            // sending via SocketMI
            _socket.SendDataMI(bData);

        }

        /// <summary>
        /// Carries only the user and terminal ids; framed and sent like the other requests.
        /// </summary>
        public void RequestCheckConnectStatus(String userId, String terminalId)
        {
            MIDataCheckConnect checkConnectReq = new MIDataCheckConnect();

            checkConnectReq.UserId = userId;
            checkConnectReq.TerminalId = terminalId;

            // convert to byte array
            MIFraming framing = new MIFraming();
            byte[] bData = framing.CreateFrame(checkConnectReq,0);

            // sending via SocketMI
            _socket.SendDataMI(bData);

        }

        public MIFraming MIFraming
        {
            get { return _mi_framing; }
        }

        /* ************************************************************
         *           PROTOCOL BASE FUNCTION CALL BACK
         * ************************************************************/
        private void _socket_OnRxDataMI(object sender, ReceiveEventArgs e)
        {
            // Each byte is cast to a char and fed alone, so a frame split over several socket
            // reads is rebuilt by the parser's state.
            for (int i = 0; i < e.ReceivedData.Count; i++)
            {
                // An exception on one byte is swallowed and the loop goes on with the next byte.
                try
                {
                    if (this._mi_framing != null)
                        _mi_framing.ProcessStream((char)e.ReceivedData[i]);
                }
                catch { }
            }
        }

        /// <summary>
        /// Consumers dequeue here and wait on rxQueueMIEvent; being auto-reset, it may signal once
        /// for several queued frames.
        /// </summary>
        public ConcurrentQueue<MIData> rxQueueMI = new ConcurrentQueue<MIData>();
        public AutoResetEvent rxQueueMIEvent = new AutoResetEvent(false);

        private void _mi_framing_OnNewFrame(object sender, NewFrameEventArgs e)
        {
            // e.Data is cast to MIData and passed to a new MIData before queuing; a frame of any
            // other type throws InvalidCastException here.
            MIData packData = new MIData((MIData)e.Data);
            rxQueueMI.Enqueue(packData);
            rxQueueMIEvent.Set();
        }
    }
}
