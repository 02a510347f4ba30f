/*
 * Plain data holders: an entry with a code, a name, a priority flag and an untyped extra object,
 * plus two small classes holding a stock's lot size and liquidity or a client's category, either
 * of which can fill that extra object.
 */
namespace TALRANIA.Net.Communication
{
    public class AutoComplate
    {
        public string Code { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Read-only after construction, so it can only be given through the constructor; callers
        /// cast it back to its real type.
        /// </summary>
        public object AdditionalInfo { get; }

        public bool IsPriority { get; set; }

        public AutoComplate(string code, string name, object additionalInfo = null, bool isPriority = false)
        {
            this.Code = code;
            this.Name = name;
            this.AdditionalInfo = additionalInfo;
            this.IsPriority = isPriority;
        }
    }

    public class StockAdditionalInfo
    {
        public double LotInShare { get; set; }
        public double Liquidity { get; set; }

        public StockAdditionalInfo(double lot, double liq)
        {
            this.LotInShare = lot;
            this.Liquidity = liq;
        }
    }

    public class ClientAdditionalInfo
    {
        public ClientEntity.eClientCategory Category { get; set; }

        public ClientAdditionalInfo(ClientEntity.eClientCategory cat)
        {
            this.Category = cat;
        }
    }
}
