using TALRANIA.ProtocolFraming.MIFrame;

namespace TALRANIA.ProtocolFraming.BackOffice
{
    /// <summary>
    /// The data of one back-office frame: sequence number, packet type and fields, as on the MI
    /// channel.
    /// </summary>
    public class BackOfficeData : MIData
    {
        public BackOfficeData()
        {
        }

        /// <summary>
        /// Copies the sequence number, packet type and fields of another frame.
        /// </summary>
        public BackOfficeData(MIData source) : base(source)
        {
        }
    }
}
