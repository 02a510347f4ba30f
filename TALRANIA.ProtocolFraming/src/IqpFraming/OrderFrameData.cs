/*
 * Holds one live order as ten text fields under the frame code "ORD", each read or written through
 * a named property bound to one fixed slot of the base Fields list.
 */
using System.Collections.Generic;

namespace TALRANIA.ProtocolFraming.IqpFraming
{
    /// <summary>
    /// One live order, with the fields of an IQP_OrderEntity as text.
    /// </summary>
    public class OrderFrameData : IqpFrameData
    {
        /// <summary>
        /// Ten is the slot count, with Status at 0 through Investor at 9. The fields argument
        /// defaults to null, so callers that build an order to fill through the setters can leave
        /// it out.
        /// </summary>
        public OrderFrameData(IList<string> fields = null) : base("ORD", 10, fields)
        { }

        public string Status { get { return Fields[(int)0]; } set { Fields[(int)0] = value; } }
        public string Code { get { return Fields[(int)1]; } set { Fields[(int)1] = value; } }
        public string Time { get { return Fields[(int)2]; } set { Fields[(int)2] = value; } }
        public string OrderNumber { get { return Fields[(int)3]; } set { Fields[(int)3] = value; } }
        public string OrderCommand { get { return Fields[(int)4]; } set { Fields[(int)4] = value; } }
        public string Price { get { return Fields[(int)5]; } set { Fields[(int)5] = value; } }
        public string Volume { get { return Fields[(int)6]; } set { Fields[(int)6] = value; } }
        public string Broker { get { return Fields[(int)7]; } set { Fields[(int)7] = value; } }
        public string Balance { get { return Fields[(int)8]; } set { Fields[(int)8] = value; } }
        public string Investor { get { return Fields[(int)9]; } set { Fields[(int)9] = value; } }
    }
}
