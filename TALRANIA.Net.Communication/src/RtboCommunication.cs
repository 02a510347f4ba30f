/*
 * Feeds back-office bytes from a secure client socket into a framing state machine and reacts to
 * each complete frame. Initialize must run first. It hooks the socket's RTBO receive event, builds
 * the framing, initializes and resets its state machine, and then hooks the frame-completed event.
 * Dispose unhooks the socket handler and drops the framing.
 */
using System;
using TALRANIA.Net.Common;
using TALRANIA.SecureMultiSocket;
using TALRANIA.ProtocolFraming;
using TALRANIA.ProtocolFraming.BackOffice;

namespace TALRANIA.Net.Communication
{
    public class RtboCommunication : IS21NetCommunication, IDisposable
    {
        private TALRANIA.SecureMultiSocket.SecureClientSocket _socket;
        private TALRANIA.ProtocolFraming.BackOffice.BackOfficeFraming _rtbo_framing;
        private IS21NetQueueData _rtbo_dataqueue;

        #region Initialization
        public void Initialize(SecureClientSocket clientSocket)
        {
            this._socket = clientSocket;
            this._socket.OnReceiveDataRtbo += new EventHandler<ReceiveEventArgs>(this._socket_OnRxDataRTBO);

            this._rtbo_framing = new BackOfficeFraming();
            // Init is followed by reset, so parsing begins from the reset state before any byte is
            // processed.
            this._rtbo_framing.InitStateMachine();
            this._rtbo_framing.ResetStateMachine();

            this._rtbo_framing.OnNewFrame += new EventHandler<NewFrameEventArgs>(this._rtbo_framing_OnNewFrame);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The handler is detached, so a later receive neither reaches the nulled framing nor
            // stops the handlers of a newer instance on the same socket.
            if (_socket != null) _socket.OnReceiveDataRtbo -= _socket_OnRxDataRTBO;
            _rtbo_framing = null;
        }
        #endregion


        #region Interface Properties

        public IS21NetQueueData DataQueue
        {
            get { return _rtbo_dataqueue; }
            set { _rtbo_dataqueue = value; }
        }

        public SecureClientSocket ClientSocket
        {
            get { return _socket; }
        }

        public BackOfficeFraming RtboFraming
        {
            get { return _rtbo_framing; }
        }
        #endregion
        #region Communication events
        /// <summary>
        /// Passes the received bytes one at a time, in arrival order, each cast to a char, to the
        /// framing state machine that assembles frames.
        /// </summary>
        private void _socket_OnRxDataRTBO(object sender, ReceiveEventArgs e)
        {
            for(int n= 0; n<e.ReceivedData.Count;n++)
                _rtbo_framing.ProcessStream((char)e.ReceivedData[n]);
        }

        /// <summary>
        /// Copies the completed frame's data into a new BackOfficeData; the cast requires e.Data to
        /// be a BackOfficeData, otherwise an InvalidCastException is thrown.
        /// </summary>
        private void _rtbo_framing_OnNewFrame(object sender, NewFrameEventArgs e)
        {
            BackOfficeData test = new BackOfficeData((BackOfficeData)e.Data);
        }

        #endregion

    }
}
