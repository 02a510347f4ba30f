using System;
using TALRANIA.ProtocolFraming.MIFrame;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Framer of the remote trading channel. The wire layout is the MI one, so reading and writing
    /// are left to an MIFraming; each whole frame is raised as an RTData.
    /// </summary>
    public class RemoteTradingFraming
    {
        private readonly MIFraming _framing = new MIFraming();

        public event EventHandler<NewFrameEventArgs> OnNewFrame;

        public RemoteTradingFraming()
        {
            _framing.OnNewFrame += _framing_OnNewFrame;
        }

        #region Methods
        public void InitStateMachine()
        {
            _framing.InitStateMachine();
        }

        public void ResetStateMachine()
        {
            _framing.ResetStateMachine();
        }

        public bool ProcessStream(char dataByte)
        {
            return _framing.ProcessStream(dataByte);
        }

        /// <summary>
        /// The frame's bytes, ready for the socket.
        /// </summary>
        public byte[] CreateFrame(IFramingData frameData)
        {
            return _framing.CreateFrame(frameData, 0);
        }

        /// <summary>
        /// Wraps the MI frame data in the type this channel's subscribers expect.
        /// </summary>
        protected virtual IFramingData WrapFrame(MIData data)
        {
            return new RTData(data);
        }

        private void _framing_OnNewFrame(object sender, NewFrameEventArgs e)
        {
            if (OnNewFrame != null)
            {
                OnNewFrame(this, new NewFrameEventArgs(WrapFrame((MIData)e.Data)));
            }
        }
        #endregion
    }
}
