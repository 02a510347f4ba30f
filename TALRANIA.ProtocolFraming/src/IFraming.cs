using System;
using System.Collections.ObjectModel;

namespace TALRANIA.ProtocolFraming
{
    /// <summary>
    /// A character-driven framer: it is fed one character at a time and raises OnNewFrame for
    /// each whole frame.
    /// </summary>
    public interface IFraming
    {
        event EventHandler<NewFrameEventArgs> OnNewFrame;
        IFramingData FramingData { get; set; }
        void InitStateMachine();
        void ResetStateMachine();
        bool ProcessStream(char dataByte);
        string CreateFrame(IFramingData frameData);
        Collection<IFraming> ChildFramings { get; }
    }
}
