/*
 * Holds one client's position figures: identity and currency strings, collateral, position, profit
 * and loss, top-up and force-sell values and ratios as doubles, plus a RowVersion. Clone returns a
 * MemberwiseClone copy.
 */
using System;

namespace TALRANIA.Net.Communication
{
    public class ClientPositionDerEntity : ICloneable
    {
        public string Date { get; set; }
        public string ClientId { get; set; }
        public string ClientName { get; set; }
        public double Collateral { get; set; }
        public double NeedCollateral { get; set; }
        public double Remaining { get; set; }
        public double Position { get; set; }
        public double Open { get; set; }
        public double NetPosition { get; set; }
        public double Ratio { get; set; }
        public double NetCollateral { get; set; }
        public double Realized { get; set; }
        public double Unrealized { get; set; }
        public double TopUp { get; set; }
        public double ForceLQ { get; set; }
        public double ForceSell { get; set; }
        public string CurrencyId { get; set; }
        public double Cash { get; set; }
        public string OfficeID { get; set; }
        public string SPID { get; set; }
        public double Fee { get; set; }
        public double OpenFee { get; set; }
        public double Long { get; set; }
        public double Short { get; set; }
        public double OpenShort { get; set; }
        public double NetCash { get; set; }
        public double MarginRatio { get; set; }
        public double CurrentRatio { get; set; }
        public double TopUpRatio { get; set; }
        public double ForceSellRatio { get; set; }
        public double OpenPosition { get; set; }
        public double TopUpValue { get; set; }
        public long RowVersion { get; set; }

        /// <summary>
        /// Every property is a string or a value type, so reassigning a property on the copy leaves
        /// the original unchanged.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
