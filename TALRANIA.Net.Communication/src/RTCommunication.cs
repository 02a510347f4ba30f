/*
 * Sends remote-trading requests over a SecureClientSocket and sorts the frames that come back into
 * three queues. Initialize must run first: it builds the RemoteTradingFraming object, hooks its
 * OnNewFrame event and subscribes to the socket's RT receive event. Each Request method fills a
 * request object, turns it into a frame with CreateFrame and passes that to SendDataRT. Received
 * data is fed character by character into the framing object. Each completed frame reaches
 * _rt_framing_OnNewFrame, which routes it by packet type to the market-update, order or general
 * queue and signals that queue's event for consumer threads.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using TALRANIA.SecureMultiSocket;
using TALRANIA.ProtocolFraming;
using TALRANIA.ProtocolFraming.RemoteTrading;
using TALRANIA.Net.Communication;
using TALRANIA.Net.Common;

namespace TALRANIA.Net.Communication
{

    /// <summary>
    /// Every Request method dereferences _socket and _rt_framing, so calling one before Initialize,
    /// or after Dispose has nulled the framing, throws NullReferenceException.
    /// </summary>
    public class RTCommunication : TALRANIA.Net.Common.IS21NetCommunication, System.IDisposable
    {
        SecureClientSocket _socket;
        /// <summary>
        /// General queue: gets every frame whose type is not in the two auto-update groups below,
        /// including packet numbers that have no EnumRemoteTradingFrame member.
        /// </summary>
        public ConcurrentQueue<RTData> rxQueueRT = new ConcurrentQueue<RTData>();
        /// <summary>
        /// An AutoResetEvent releases one waiting thread per Set and then resets, and several Sets
        /// before a wait merge into one signal, so a consumer should drain its queue fully each
        /// time it wakes.
        /// </summary>
        public AutoResetEvent rxQueueRTEvent = new AutoResetEvent(false);

        /// <summary>
        /// Created in Initialize and set to null by Dispose; the receive handler treats that null
        /// as its signal to stop parsing.
        /// </summary>
        RemoteTradingFraming _rt_framing;
        IS21NetQueueData _rt_dataqueue;
        /// <summary>
        /// Store that RequestNewOrderSave records each outgoing order in; it has to be assigned
        /// through the RTData property before the first order is sent.
        /// </summary>
        RTDataStorage _rt_Data;        

        /// <summary>
        /// Market auto-updates go here: stock, board, broker, front trading and index frames.
        /// </summary>
        public ConcurrentQueue<RTData> rxQueueHiRT = new ConcurrentQueue<RTData>();
        public AutoResetEvent rxQueueHiRTEvent = new AutoResetEvent(false);

        /// <summary>
        /// Order-flow auto-updates go here: order, trade, amend and withdraw frames.
        /// </summary>
        public ConcurrentQueue<RTData> rxQueueOrderRT = new ConcurrentQueue<RTData>();
        public AutoResetEvent rxQueueOrderRTEvent = new AutoResetEvent(false);

        /// <summary>
        /// Within this class only RequestNewOrderSave changes this, adding one per call after the
        /// frame is handed to the socket.
        /// </summary>
        public int queSendOrder = 0;
        
        /// <summary>
        /// The framing is created and its OnNewFrame handler attached before the socket
        /// subscription is made, so the first data the socket delivers already has a parser ready
        /// for it.
        /// </summary>
        public void Initialize( SecureClientSocket clientSocket ) 
        {
            _rt_framing = new RemoteTradingFraming();
            _rt_framing.OnNewFrame += new EventHandler<NewFrameEventArgs>(_rt_framing_OnNewFrame);
            // Both set-up calls finish before any data can arrive, because the socket handler is
            // attached only afterwards.
            _rt_framing.InitStateMachine();
            _rt_framing.ResetStateMachine();

            _socket = clientSocket;
            _socket.OnReceiveDataRT += new EventHandler<ReceiveEventArgs>(_socket_OnRxDataRT);

            
        }

        /// <summary>
        /// The work is done in Dispose(bool); the class declares no finalizer, so SuppressFinalize
        /// has nothing to cancel here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        


        /// <summary>
        /// The framing is released and the receive handler detached, so the socket no longer holds
        /// this object. The socket is not closed and the queues and events stay as they are.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // _socket is null only if Initialize never ran, and in that case no handler was ever
            // attached.
            if (_socket != null) _socket.OnReceiveDataRT -= _socket_OnRxDataRT;
            _rt_framing = null;
        }

        /// <summary>
        /// Must be set before RequestNewOrderSave, which calls InsertNewOrderSave on it.
        /// </summary>
        public RTDataStorage RTData {
            get {
                return _rt_Data;
            }
            set {
                _rt_Data = value;
            }
        }
        public IS21NetQueueData DataQueue {
            get {
                return _rt_dataqueue;
            }
            set {
                _rt_dataqueue = value;
            }
        }




        public SecureClientSocket ClientSocket {
            get {
                return _socket;
            }
        }
        /// <summary>
        /// Both getters return the objects set up by Initialize; RTFraming returns null after
        /// Dispose.
        /// </summary>
        public RemoteTradingFraming RTFraming {
            get {
                return _rt_framing;
            }
        }

        /// <summary>
        /// A new request object filled by InitData is stored first, then the frame built from data
        /// is sent and the counter raised. If InsertNewOrderSave throws, nothing is sent or
        /// counted.
        /// </summary>
        public void RequestNewOrderSave( RTOrderSaveDataRequest data )
        {
            RTOrderSaveDataRequest obj = new RTOrderSaveDataRequest();
            obj.InitData(data);
            RTData.InsertNewOrderSave( obj );
            _socket.SendDataRT(_rt_framing.CreateFrame(data));
            queSendOrder++;
        }

        
        
        /// <summary>
        /// Old and new passwords travel in one frame; no check is made here for empty or equal
        /// values.
        /// </summary>
        public void RequestChangePassword( string userId, string oldPass, string newPass )
        {
            RTChangePasswordDataRequest req = new RTChangePasswordDataRequest();
            req.UserId = userId;
            req.OldPassword = oldPass;
            req.NewPassword = newPass;
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        /// <summary>
        /// The int order id travels as its decimal text, so 1234 becomes "1234".
        /// </summary>
        public void RequestOrderWithdraw( int orderId, string userId, string ordStatus, string terminalId )
        {
            RTOrderWithdrawData req = new RTOrderWithdrawData();
            req.OrderId = orderId.ToString();
            req.Status = ordStatus;
            req.UserId = userId;
            req.TerminalId = terminalId;
           
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
            
        }

       
        

        /// <summary>
        /// Replies to this and the other Request methods arrive later through the receive path; a
        /// reply lands in rxQueueRT unless its packet type is one of the auto-update types.
        /// </summary>
        public void RequestCheckConnectStatus( string userId, string terminalId )
        {
            RTCheckConnectDataRequest req = new RTCheckConnectDataRequest();
            req.UserId = userId;
            req.TerminalId = terminalId;
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        /// <summary>
        /// Asks for up to 10000 stocks from index 0 in one request with version 0, so the frame
        /// carries "0;0;10000".
        /// </summary>
        public void RequestAllStockRT( int versionRevision )
        {
            RequestAllStock(0, "0", "10000");
        }

        /// <summary>
        /// Paging is packed into VersionRevision as "version;start;count", so RequestAllStock(7,
        /// "300") sends "7;300;300" and RequestAllStock(7) sends "7;0;300".
        /// </summary>
        public void RequestAllStock(int versionRevision, string startFromIndex = "0" , string Count = "300")
        {
            RTAllStockDataRequest req = new RTAllStockDataRequest();
            req.VersionRevision = versionRevision.ToString(System.Globalization.CultureInfo.InvariantCulture);
            req.VersionRevision += ";" + startFromIndex + ";" + Count;
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        public void RequestAllBoard()
        {
            RTAllBoardDataRequest req = new RTAllBoardDataRequest();
            req.BoardType = "";
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        /// <summary>
        /// The version is written with the invariant culture, so 42 goes out as "42" whatever the
        /// current culture.
        /// </summary>
        public void RequestAllBroker( int versionRevision )
        {
            RTAllBrokerDataRequest req = new RTAllBrokerDataRequest();
            req.VersionRevision = versionRevision.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        public void RequestAllClient( string userId )
        {
            RTAllClientDataRequest req = new RTAllClientDataRequest();
            req.UserId = userId;
            _socket.SendDataRT(_rt_framing.CreateFrame(req));

        }

        public void RequestClientArAP( string userId )
        {
            RTClientARAPDataRequest req = new RTClientARAPDataRequest();
            req.UserId = userId;
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        /// <summary>
        /// Keyed by client id, while the client list and ARAP requests above take a user id.
        /// </summary>
        public void RequestClientPortfolioHeader( string clientId )
        {
            RTClientPortfolioHeaderDataRequest req = new RTClientPortfolioHeaderDataRequest();
            req.ClientId = clientId;
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        public void RequestClientPortfolioDetail(DateTime date, string clientId )
        {
            RTClientPortfolioDetailDataRequest req = new RTClientPortfolioDetailDataRequest();
            // The invariant culture keeps "/" as the date separator, so 3 January 2024 is always
            // sent as "01/03/24".
            req.Date = date.ToString("MM/dd/yy", System.Globalization.CultureInfo.InvariantCulture);
            req.ClientId = clientId;
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        /// <summary>
        /// Every filter, the date included, passes through as the caller's string; unlike
        /// RequestClientPortfolioDetail, no formatting happens here.
        /// </summary>
        public void RequestClientPositionPortfolio( string date, string userId, string asSales, string asDealer, 
            string asController, string margin, string nonMargin, string clientId, string officeId )
        {
            RTClientPositionPortfolioDataRequest req = new RTClientPositionPortfolioDataRequest();
            req.Date = date;
            req.UserId = userId;
            req.AsSales = asSales;
            req.AsDealer = asDealer;
            req.AsController = asController;
            req.Margin = margin;
            req.NonMargin = nonMargin;
            req.ClientId = clientId;
            req.OfficeId = officeId;           
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        public void RequestTradeLimitClient( string clientId, double stockLiquidity, string stockId, string BoardID)
        {
            RTTradeLimitDataRequest req = new RTTradeLimitDataRequest();
            req.ClientId = clientId;
            req.StockID = stockId;
            // Sent with a dot as the decimal separator, whatever the current culture.
            req.Liquidity = stockLiquidity.ToString(System.Globalization.CultureInfo.InvariantCulture);
            req.BoardID = BoardID;
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        public void RequestStockBalanceClient( string clientId, string stockId, string BoardID )
        {
            RTStockBalanceDataRequest req = new RTStockBalanceDataRequest();
            req.ClientId = clientId;
            req.StockId = stockId;
            req.BoardID = BoardID;    
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        public void RequestUserTradeLimit( string UserID, string BuySell )
        {
            RTUserTradeLimitDataRequest req = new RTUserTradeLimitDataRequest();
            req.UserId = UserID;
            req.BuySell = BuySell;
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        /// <summary>
        /// PrevOrderID is "0" when the caller gives none; the order price is sent as the text it
        /// arrives in.
        /// </summary>
        public void RequestTradeLimitDerivatif( string clientId, string stockId, string Side, string OrderPrice, string PrevOrderID = "0" )
        {
            RTTradeLimitDerivatifDataRequest req = new RTTradeLimitDerivatifDataRequest();
            req.ClientID = clientId;
            req.StockID = stockId;
            req.Side = Side;
            req.OrderPrice = OrderPrice;
            req.PrevOrderID = PrevOrderID;
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        /// <summary>
        /// This request and the server date and price fraksi requests below set no fields before
        /// framing.
        /// </summary>
        public void RequestInitBrokerInterface()
        {
            RTInitBrokerInterfaceDataRequest req = new RTInitBrokerInterfaceDataRequest();
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        public void RequestServerDate()
        {
            RTServerDateDataRequest req = new RTServerDateDataRequest();
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }
        public void RequestPriceFraksiData()
        {
            RTPriceFraksiRequest req = new RTPriceFraksiRequest();
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        public void RequestConfirmIPO( string orderID, string userid)
        {
            RTConfirmIPORequest req = new RTConfirmIPORequest();
            req.OrderID = orderID;
            req.UserID = userid;
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        public void RequestCurrentRatio( string clientID )
        {
            RTCurrentRatioRequest req = new RTCurrentRatioRequest();
            req.ClientID = clientID;
            _socket.SendDataRT( _rt_framing.CreateFrame( req ) );
        }
        /// <summary>
        /// Liquidity is fixed at "0"; only the client id and the withdraw amount come from the
        /// caller.
        /// </summary>
        public void RequestPotentialRatio( string clientID, string withdrawCash)
        {
            RTPotentialRatioRequest req = new RTPotentialRatioRequest();
            req.ClientID = clientID;
            req.Withdraw = withdrawCash;
            req.Liquidity = "0";
            _socket.SendDataRT( _rt_framing.CreateFrame( req ) );
        }

        /// <summary>
        /// statusUser picks which role id carries userId: 1 controller, 2 dealer, 3 sales, 4
        /// client, and the other three are sent empty. For example, statusUser 3 with "u7" sets
        /// SalesId to "u7". Any other value sets none of the four, so they keep whatever a new
        /// RTAllOrderDataRequest starts with.
        /// </summary>
        public void RequestAllOrder( string userId, int statusUser, int rowVersion = 0 )
        {
            RTAllOrderDataRequest req = new RTAllOrderDataRequest();

            // Market is fixed to "BEJ" and Custom to "5", and every filter other than the chosen
            // role id is left empty.
            req.MarketId = "BEJ";            
            req.BoardId = "";

            switch ( statusUser )
            {

                case 1:
                    req.ControllerId = userId;
                    req.DealerId = "";
                    req.SalesId = "";
                    req.ClientId = "";
                    break;
                case 2:
                    req.ControllerId = "";
                    req.DealerId = userId;
                    req.SalesId = "";
                    req.ClientId = "";
                    break;

                case 3:
                    req.ControllerId = "";
                    req.DealerId = "";
                    req.SalesId = userId;
                    req.ClientId = "";
                    break;
                case 4:
                    req.ControllerId = "";
                    req.DealerId = "";
                    req.SalesId = "";
                    req.ClientId = userId;
                    break;

                default:
                    break;
            }

            req.BuySell = "";
            req.StockId = "";
            req.OrderPrice = "";
            req.Custom = "5";
            req.OrderExpire = "";
            req.Advertising = "";
            req.OrderId = "";
            req.Session = "";
            req.OrderLot = "";
            req.RowVersion = rowVersion.ToString();
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }
        /// <summary>
        /// All four role ids are sent empty. This version also sets the fields that RequestAllOrder
        /// leaves untouched, such as ViewOrder "1", CheckRTOT "0", Cyber "0" and RequestID "1".
        /// </summary>
        public void RequestAllOrder2(string userId, int statusUser, int rowVersion = 0)
        {
            RTAllOrderDataRequest req = new RTAllOrderDataRequest();

            req.MarketId = "BEJ";
            req.BoardId = "";
            req.ControllerId = "";
            req.ClientId = "";
            req.DealerId = "";
            req.SalesId = "";
            req.BuySell = "";
            req.StockId = "";
            req.OrderPrice = "";
            req.Custom = "5";
            req.OrderExpire = "";
            req.Advertising = "";
            req.OrderId = "";
            req.Session = "";
            req.OrderLot = "";
            req.ViewOrder = "1";
            req.CheckRTOT = "0";
            req.OfficeID = "";
            req.Cyber = "0";
            req.HendleInst = "";
            req.ParentOrderID = "";
            req.OnBehalf = "";
            req.DeliveryTo = "";
            req.RequestID = "1";

            req.RowVersion = rowVersion.ToString();
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        /// <summary>
        /// Looks up one order: OrderId carries orderId, Custom is "88" and CheckRTOT "4", with the
        /// same role mapping as RequestAllOrder. RequestID tags the request with the user, so "u7"
        /// gives "[.NET]u7"; RowVersion is always "0".
        /// </summary>
        public void RequestAllOrderByOrderId(string custom, int orderId, string userId, int status)
        {
            RTAllOrderDataRequest req = new RTAllOrderDataRequest();

            req.MarketId = "BEJ";
            req.BoardId = "";

            switch (status)
            {
                case 1:
                    req.ControllerId = userId;
                    req.DealerId = "";
                    req.SalesId = "";
                    req.ClientId = "";
                    break;
                case 2:
                    req.ControllerId = "";
                    req.DealerId = userId;
                    req.SalesId = "";
                    req.ClientId = "";
                    break;
                case 3:
                    req.ControllerId = "";
                    req.DealerId = "";
                    req.SalesId = userId;
                    req.ClientId = "";
                    break;
                case 4:
                    req.ControllerId = "";
                    req.DealerId = "";
                    req.SalesId = "";
                    req.ClientId = userId;
                    break;

                default:
                    break;
            }

            req.BuySell = "";
            req.StockId = "";
            req.OrderPrice = "";
            req.Custom = "88";
            req.OrderExpire = "";
            req.Advertising = "";
            req.OrderId = orderId.ToString();
            req.Session = "";
            req.OrderLot = "";
            req.CheckRTOT = "4";
            req.OfficeID = "";
            req.HendleInst = "";
            req.ParentOrderID = "";
            req.OnBehalf = "";
            req.DeliveryTo = "";
            req.RequestID = "[.NET]" + userId;
            req.RowVersion = "0";
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        /// <summary>
        /// Sends a request identical, field for field, to the one RequestAllOrderByOrderId sends
        /// for the same orderId, userId and status.
        /// </summary>
        public void RequestAllOrderCustom_New(int orderId, string userId, int status)
        {
            RTAllOrderDataRequest req = new RTAllOrderDataRequest();

            req.MarketId = "BEJ";
            req.BoardId = "";

            switch (status)
            {
                case 1:
                    req.ControllerId = userId;
                    req.DealerId = "";
                    req.SalesId = "";
                    req.ClientId = "";
                    break;
                case 2:
                    req.ControllerId = "";
                    req.DealerId = userId;
                    req.SalesId = "";
                    req.ClientId = "";
                    break;
                case 3:
                    req.ControllerId = "";
                    req.DealerId = "";
                    req.SalesId = userId;
                    req.ClientId = "";
                    break;
                case 4:
                    req.ControllerId = "";
                    req.DealerId = "";
                    req.SalesId = "";
                    req.ClientId = userId;
                    break;

                default:
                    break;
            }

            req.BuySell = "";
            req.StockId = "";
            req.OrderPrice = "";
            req.Custom = "88";
            req.OrderExpire = "";
            req.Advertising = "";
            req.OrderId = orderId.ToString();
            req.Session = "";
            req.OrderLot = "";
            req.CheckRTOT = "4";
            req.OfficeID = "";
            req.HendleInst = "";
            req.ParentOrderID = "";
            req.OnBehalf = "";
            req.DeliveryTo = "";
            req.RequestID = "[.NET]" + userId;
            req.RowVersion = "0";
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        public void RequestDerivatifContractFee( string _clientID, string _stockID)
        {
            RTContractFeeDerivatifRequest req = new RTContractFeeDerivatifRequest() {
                ClientId = _clientID, StockId = _stockID 
            };
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        /// <summary>
        /// The parameters come in the order sales, controller, dealer, but the initializer matches
        /// each one by property name, so that order does not matter.
        /// </summary>
        public void RequestDerivatifClientPosition( string _userID, string _date, string isSales, string isController, string isDealer)
        {
            RTClientPositionDerivatifRequest req = new RTClientPositionDerivatifRequest() {
                Date = _date, UserId = _userID,
                AsDealer = isDealer, AsController = isController, AsSales = isSales
            };
            _socket.SendDataRT(_rt_framing.CreateFrame(req));
        }

        /// <summary>
        /// Runs on whichever thread raises the socket's OnReceiveDataRT event.
        /// </summary>
        void _socket_OnRxDataRT( object sender, ReceiveEventArgs e )
        {
            // Dispose sets the framing to null and detaches this handler; data from a receive
            // already under way then is dropped here.
            if ( _rt_framing == null) return;
            // Elements are cast to char and fed one at a time in arrival order, so frame
            // boundaries come from the framing object and not from how the socket split the data.
            for ( int i = 0; i < e.ReceivedData.Count; i++)
            {
                _rt_framing.ProcessStream( ( char )e.ReceivedData[ i ] );
            }
        }

        /// <summary>
        /// e.Data must hold an RTData. The cast and the RTData constructor run before the try, so
        /// an InvalidCastException or a constructor failure goes back to whatever raised
        /// OnNewFrame.
        /// </summary>
        void _rt_framing_OnNewFrame( object sender, NewFrameEventArgs e )
        {
            RTData frameData = new RTData( ( RTData )e.Data );
            try
            {
                if ( frameData == null )
                    return;

                // The enum cast accepts any int, so a packet number with no member still reaches
                // the default branch and goes to rxQueueRT. If Convert.ToInt32 throws, the empty
                // catch below drops the frame without any signal.
                EnumRemoteTradingFrame frameType = ( EnumRemoteTradingFrame )Convert.ToInt32( frameData.PacketType );
                switch ( frameType )
                {
                    case EnumRemoteTradingFrame.AutoUpdateStock:
                    case EnumRemoteTradingFrame.AutoUpdateBoard:
                    case EnumRemoteTradingFrame.AutoUpdateBroker:
                    case EnumRemoteTradingFrame.AutoUpdateFrontTrading:
                    case EnumRemoteTradingFrame.AutoUpdateIndex:
                        // Enqueue comes before Set, so a consumer woken by the event finds this
                        // frame unless another reader has already taken it.
                        rxQueueHiRT.Enqueue( frameData );
                        rxQueueHiRTEvent.Set();
                        break;

                    // Order, trade, amend and withdraw updates get their own queue and event,
                    // separate from the market updates.
                    case EnumRemoteTradingFrame.AutoUpdateOrder:
                    case EnumRemoteTradingFrame.AutoUpdateTrade:
                    case EnumRemoteTradingFrame.AutoUpdateOrderAmend:
                    case EnumRemoteTradingFrame.AutoUpdateOrderWithdraw:
                        rxQueueOrderRT.Enqueue(frameData);
                        rxQueueOrderRTEvent.Set();
                        break;

                    // Replies to the Request methods and any other frame types fall through to the
                    // general queue.
                    default:                        
                        rxQueueRT.Enqueue( frameData );
                        rxQueueRTEvent.Set();
                        break;
                }
            }
            catch
            {
            }
        }
    }
}
