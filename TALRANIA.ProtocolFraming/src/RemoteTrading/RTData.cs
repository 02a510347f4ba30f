using System;
using TALRANIA.ProtocolFraming.MIFrame;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// The data of one remote trading frame. It has the shape of an MI frame: a sequence number,
    /// a packet type and an ordered list of string fields.
    /// </summary>
    public class RTData : MIData
    {
        #region Constructors
        /// <summary>
        /// Copies the sequence number, packet type and fields of another frame.
        /// </summary>
        public RTData(MIData source) : base(source)
        {
        }

        /// <summary>
        /// Pre-fills fieldCount empty fields and tags the frame with the frame type's number.
        /// </summary>
        public RTData(int fieldCount, EnumRemoteTradingFrame frameType) : base(fieldCount)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString((int)frameType, System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion

        /// <summary>
        /// Throws unless the frame holds exactly count fields.
        /// </summary>
        protected void AssertFieldCount(int count)
        {
            if (DataLength != count)
            {
                throw new ArgumentException(string.Format("Frame type {0} needs {1} fields, but holds {2}.", PacketType, count, DataLength));
            }
        }
    }
}
