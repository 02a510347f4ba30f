using System.Collections.Generic;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// A control message of the feed (connect, disconnect and the like); Data is its text.
    /// </summary>
    public class ControlFrameData : IqpFrameData
    {
        public ControlFrameData(IList<string> fields = null) : base("CTL", 1, fields)
        { }

        public string Data { get { return Fields[(int)0]; } set { Fields[(int)0] = value; } }
    }
}
