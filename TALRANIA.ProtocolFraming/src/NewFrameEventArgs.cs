using System;

namespace TALRANIA.ProtocolFraming
{
    /// <summary>
    /// Carries one whole frame from a framer to its subscribers.
    /// </summary>
    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(IFramingData data)
        {
            Data = data;
        }

        public IFramingData Data { get; private set; }
    }
}
