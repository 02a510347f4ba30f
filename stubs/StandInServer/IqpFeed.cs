// SKELETON: to be written (the IQP socket feed of the stand-in).
namespace TALRANIA.StandIn
{
    public class IqpFeed
    {
        private readonly MarketState _state;

        public IqpFeed(MarketState state)
        {
            _state = state;
        }

        public void OnConnected(ClientConnection connection)
        {
        }

        public void OnIqp(ClientConnection connection, byte[] payload)
        {
        }

        public void OnDisconnected(ClientConnection connection)
        {
        }
    }
}
