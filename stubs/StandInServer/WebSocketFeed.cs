// SKELETON: to be written (the IQP web-socket feed of the stand-in).
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace TALRANIA.StandIn
{
    public class WebSocketFeed
    {
        private readonly MarketState _state;

        public WebSocketFeed(MarketState state)
        {
            _state = state;
        }

        public Task Serve(WebSocket webSocket, CancellationToken stop)
        {
            return Task.CompletedTask;
        }
    }
}
