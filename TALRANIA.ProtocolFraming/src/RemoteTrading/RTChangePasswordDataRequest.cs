/*
 * Typed view of a change-password frame: three string fields, read and written by position in the
 * inherited field list, in the order user id, old password, new password.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Request to change a user's password; the reply carries the same packet type.
    /// </summary>
    public class RTChangePasswordDataRequest : RTData
    {
        /// <summary>
        /// Any RTData is first retagged ChangePassword and then must hold exactly 3 fields, so the
        /// ArgumentException names this frame type; a frame with 2 or 4 fields throws.
        /// </summary>
        public RTChangePasswordDataRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ChangePassword, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)3);
        }
        /// <summary>
        /// Starts with 3 empty fields and sequence number "0".
        /// </summary>
        public RTChangePasswordDataRequest() : base((int)3, EnumRemoteTradingFrame.ChangePassword)
        { }

        public string UserId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }

        public string OldPassword
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }

        public string NewPassword
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }
    }
}
