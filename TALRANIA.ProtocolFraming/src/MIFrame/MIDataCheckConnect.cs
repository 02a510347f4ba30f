/*
 * Names the two fields of a frame with packet type "21" and sequence number "0": slot 0 is UserId
 * and slot 1 is TerminalId. MIDataLogOn has the same layout and differs only in its packet type,
 * "22".
 */
using System;

namespace TALRANIA.ProtocolFraming.MIFrame
{
    public class MIDataCheckConnect : MIData
    {
        #region Constructor
        public MIDataCheckConnect(MIData source) :
            base(source)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(21, System.Globalization.CultureInfo.InvariantCulture);
        }
        public MIDataCheckConnect() : base(2)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(21, System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion Constructor

        public string UserId
        {
            get { return Fields[0]; }
            set { Fields[0] = value; }
        }

        public string TerminalId
        {
            get { return Fields[1]; }
            set { Fields[1] = value; }
        }
    }
}
