/*
 * Names the two fields of a frame with packet type "22" and sequence number "0": UserId in slot 0
 * and TerminalId in slot 1, the same layout as MIDataCheckConnect, whose packet type is "21". A
 * copied source must have at least two fields.
 */
using System;

namespace TALRANIA.ProtocolFraming.MIFrame
{
    public class MIDataLogOn : MIData
    {
        #region Constructors
        public MIDataLogOn() : base(2)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(22, System.Globalization.CultureInfo.InvariantCulture);
        }
        public MIDataLogOn(MIData source) :
            base(source)
        {
            SequenceNumber = "0";
            PacketType = Convert.ToString(22, System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion Constructors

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
