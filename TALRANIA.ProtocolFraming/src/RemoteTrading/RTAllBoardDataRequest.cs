/*
 * Builds a one-field board-list request, or converts another RTData into one, stamped with packet
 * type AllBoard.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request for the board list, optionally of one board type.
    /// </summary>
    public class RTAllBoardDataRequest : RTData
    {
        /// <summary>
        /// Sets PacketType to "55", the invariant decimal text of AllBoard, then calls
        /// AssertFieldCount with 1, the same count the parameterless constructor passes.
        /// </summary>
        public RTAllBoardDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.AllBoard, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)1);
        }
        public RTAllBoardDataRequest() : base((int)1, EnumRemoteTradingFrame.AllBoard)
        { }

        public string BoardType
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
    }
}
