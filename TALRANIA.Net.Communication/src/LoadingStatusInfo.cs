/*
 * Holds three progress messages for stock, client and broker loading, each preset.
 */
namespace TALRANIA.Net.Communication
{
    public class LoadingStatusInfo
    {
        public string StockInfo { get; set; } = "Loading Stock ..";
        public string ClientInfo { get; set; } = "Loading Client ..";
        public string BrokerInfo { get; set; } = "Loading Broker ..";
    }
}
