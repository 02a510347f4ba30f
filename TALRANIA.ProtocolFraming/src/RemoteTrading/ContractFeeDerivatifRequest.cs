/*
 * Pairs a two-slot contract fee request (client id, stock id) with a four-slot reply. The reply
 * repeats both ids in slots 0 and 1 and adds the contract fee and the derivative margin percent in
 * slots 2 and 3. Both classes stamp ContractFeeDeriv, so the frame code alone does not separate
 * request from reply; the slot counts, 2 and 4, do. Each class can be built empty or re-wrapped
 * from received RTData.
 */
using System;

namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    public class RTContractFeeDerivatifRequest : RTData
    {
        public RTContractFeeDerivatifRequest(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ContractFeeDeriv, System.Globalization.CultureInfo.InvariantCulture);
            AssertFieldCount((int)2);
        }
        public RTContractFeeDerivatifRequest() : base((int)2, EnumRemoteTradingFrame.ContractFeeDeriv)
        { }
        public string ClientId
        {
            get { return this.Fields[(int)0]; }
            set { this.Fields[(int)0] = value; }
        }
        public string StockId
        {
            get { return this.Fields[(int)1]; }
            set { this.Fields[(int)1] = value; }
        }
    }
    public class RTContractFeeDerivatif : RTData
    {
        public RTContractFeeDerivatif(RTData source) : base(source)
        {
            PacketType = Convert.ToString((int)EnumRemoteTradingFrame.ContractFeeDeriv, System.Globalization.CultureInfo.InvariantCulture);
            // This four must match the count the parameterless constructor below passes to the
            // base. The properties index no higher than slot 3.
            AssertFieldCount((int)4);
        }
        public RTContractFeeDerivatif() : base((int)4, EnumRemoteTradingFrame.ContractFeeDeriv)
        { }
        public string ClientId
        {
            get { return Fields[(int)0]; }
            set { Fields[(int)0] = value; }
        }
        public string StockId
        {
            get { return Fields[(int)1]; }
            set { Fields[(int)1] = value; }
        }
        public string ContractFee
        {
            get { return Fields[(int)2]; }
            set { Fields[(int)2] = value; }
        }
        public string DerMarginPercent
        {
            get { return Fields[(int)3]; }
            set { Fields[(int)3] = value; }
        }
    }
}
