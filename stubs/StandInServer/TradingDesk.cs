// SKELETON: to be written (MI, RT and back-office answers of the stand-in).
namespace TALRANIA.StandIn
{
    public class TradingDesk
    {
        private readonly MarketState _state;

        public TradingDesk(MarketState state)
        {
            _state = state;
        }

        public void OnMI(ClientConnection connection, byte[] payload)
        {
        }

        public void OnRT(ClientConnection connection, byte[] payload)
        {
        }
    }
}
