/*
 * Request view for the ClientPositionDeriv frame. It is either built empty with nine string slots
 * or re-wrapped from received RTData, which restamps its code and asserts nine slots.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    public class RTClientPositionDerivatifRequest : RTData
    {
        public RTClientPositionDerivatifRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ClientPositionDeriv, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)9);
        }
        public RTClientPositionDerivatifRequest() : base((int)9, EnumRemoteTradingFrame.ClientPositionDeriv)
        { }
        /// <summary>
        /// The properties reach slots 0 to 4 of the nine, in this order: date, user id, then the
        /// AsSales, AsDealer and AsController values.
        /// </summary>
        public string Date
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
        public string UserId
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
        public string AsSales
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }
        public string AsDealer
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }
        public string AsController
        {
            get { return Fields[(int)4]; }
            set { Fields[(int)4] = value; }
        }
    }
}
