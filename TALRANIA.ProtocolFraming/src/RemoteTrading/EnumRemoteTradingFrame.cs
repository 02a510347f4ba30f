/*
 * Numbers the packet types of the remote trading channel. The numeric values are what PacketType
 * carries as text, so renumbering a member changes the packet type sent for it.
 */
namespace TALRANIA.ProtocolFraming.RemoteTrading
{
    /// <summary>
    /// Packet types of the remote trading channel; a frame's PacketType is the number as text.
    /// </summary>
    public enum EnumRemoteTradingFrame
    {
        AutoUpdateStock = 1,
        AutoUpdateBoard = 2,
        AutoUpdateBroker = 3,
        AutoUpdateFrontTrading = 4,
        AutoUpdateIndex = 5,
        AutoUpdateOrder = 6,
        AutoUpdateTrade = 7,
        AutoUpdateOrderAmend = 8,
        AutoUpdateOrderWithdraw = 9,

        /// <summary>
        /// Values are explicit and leave gaps, such as 10 to 49, so a new member needs its own
        /// explicit number rather than relying on the previous value plus one.
        /// </summary>
        OrderSave = 50,
        ChangePassword = 51,
        OrderWithdraw = 52,
        CheckConnect = 53,
        AllStock = 54,
        AllBoard = 55,
        AllBroker = 56,
        AllClient = 57,
        ClientPortfolioHeader = 58,
        ClientPortfolioDetail = 59,
        TradeLimit = 60,
        StockBalance = 61,
        UserTradeLimit = 62,
        InitBrokerInterface = 63,
        ServerDate = 64,
        ConfirmIPO = 65,
        AllOrder = 66,

        ClientCash = 82,
        ClientStock = 83,
        ClientPositionPortfolio = 86,
        TradeLimitSell = 96,
        CurrentRatio = 98,
        NewCurrentRatio = 99,
        PriceFraksi = 104,
        ClientARAP = 107,
        ClientAutoSplit = 125,
        ContractFeeDeriv = 129,
        ClientPositionDeriv = 132,
        TradeLimitDeriv = 140,
    }
}
