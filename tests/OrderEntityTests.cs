/*
 * Tests how OrderEntity fills itself from three remote-trading records: the full order listing, a
 * save request, and an order-change update. ThroughFramer first writes each record with
 * RemoteTradingFraming and reads it back through ProcessStream, and the result is wrapped in its
 * typed class again before the entity reads it, so the entity only ever sees text that has crossed
 * the framer. The theories pin the numeric parsing, the "|" splitting of combined user/terminal
 * and client-order ids, and the fill arithmetic for RG and NG boards. A last theory checks that
 * the typed wrappers reject frames with the wrong field count.
 */
using System;
using TALRANIA.Net.Communication;
using TALRANIA.ProtocolFraming.RemoteTrading;
using Xunit;

namespace TALRANIA.Tests
{
    public class OrderEntityTests
    {
        /// <summary>
        /// Writes the frame with the RT framer and reads it back, as it arrives from the server.
        /// </summary>
        private static RTData ThroughFramer(RTData data)
        {
            RemoteTradingFraming framing = new RemoteTradingFraming();
            RTData got = null;
            framing.OnNewFrame += (s, e) => got = (RTData)e.Data;
            // InitStateMachine followed by ResetStateMachine prepares the parser before the first
            // byte, the same order every test uses with this framer.
            framing.InitStateMachine();
            framing.ResetStateMachine();
            foreach (byte b in framing.CreateFrame(data))
            {
                // Each byte is fed as a char, one at a time, as the receive path does.
                framing.ProcessStream((char)b);
            }
            // The frame must complete within the bytes CreateFrame produced, or got stays null.
            Assert.NotNull(got);
            return got;
        }

        [Theory]
        [InlineData("LO", "1200", "12.7", "u1|T1", "c7|w9", 1200, 12, "u1", "T1", "c7", "w9")]
        [InlineData("MK", "1200", "5", "u1", "c7", 0, 5, "u1", "", "c7", "")]
        [InlineData("LO", "99.5", "3.2", "u|t1|t2", "c|w|x", 99.5, 3, "u", "t1|t2", "c", "w")]
        public void InitDataFromDataFrame_ReadsServerRecord(string orderType, string price, string lot, string entryBy,
            string clientOrderId, double expPrice, double expLot, string expUser, string expTerminal, string expClOrd, string expWClOrd)
        {
            RTAllOrderData src = new RTAllOrderData();
            src.OrderId = "42";
            src.OrderType = orderType;
            src.OrderPrice = price;
            src.OrderLot = lot;
            src.OutstandingLot = "7.9";
            src.EntryBy = entryBy;
            src.ClientOrderID = clientOrderId;
            src.BoardID = "RG";
            src.LotInShare = "100";
            src.RowVersion = "9";
            OrderEntity order = new OrderEntity();

            // The read-back frame is plain RTData, so it is wrapped in RTAllOrderData again for
            // the typed access InitDataFromDataFrame takes.
            order.InitDataFromDataFrame(new RTAllOrderData(ThroughFramer(src)));

            Assert.Equal(42, order.OrderID);
            // Market orders ("MK") read as price 0 whatever price was sent, while "99.5" keeps its
            // fraction.
            Assert.Equal(expPrice, order.OrderPrice);
            // Lots are truncated, not rounded: "12.7" gives 12 and "3.2" gives 3.
            Assert.Equal(expLot, order.OrderLot);
            // The outstanding lot "7.9" likewise becomes 7.
            Assert.Equal(7, order.OutstandingLot);
            Assert.Equal(expUser, order.EntryBy);
            // EntryBy splits at the first "|" only: "u|t1|t2" gives user "u" and terminal "t1|t2",
            // and with no "|" the terminal is "".
            Assert.Equal(expTerminal, order.EntryTerminal);
            Assert.Equal(expClOrd, order.ClientOrderID);
            // ClientOrderID keeps only two parts: "c|w|x" gives "c" and "w", and the third part is
            // dropped.
            Assert.Equal(expWClOrd, order.WClientOrderID);
            Assert.Equal("RG", order.BoardID);
            Assert.Equal(100, order.LotInShare);
            Assert.Equal(9, order.ServerRowVersion);
        }

        [Theory]
        [InlineData("LO", "1200", "100", 1200, 500)]
        [InlineData("MK", "1200", "100", 0, 500)]
        [InlineData("LO", "10", "x", 10, 500)]
        [InlineData("LO", "10", "500", 10, 2500)]
        public void InitDataFromOrderSave_BuildsSendingOrder(string orderType, string price, string lotInShare, double expPrice, double expVolume)
        {
            RTOrderSaveDataRequest src = new RTOrderSaveDataRequest();
            src.OrderType = orderType;
            src.OrderPrice = price;
            src.OrderLot = "5";
            src.LotInShare = lotInShare;
            src.ClientOrderId = "c7|w9";
            src.EntryBy = "u1";
            src.EntryTerminal = "T1";
            src.BasketOrder = "1";
            OrderEntity order = new OrderEntity();

            // The order id is not in the request; it comes from the second argument, here 77.
            order.InitDataFromOrderSave(new RTOrderSaveDataRequest(ThroughFramer(src)), 77);

            Assert.Equal(77, order.OrderID);
            Assert.Equal("S", order.OrderStatus);
            Assert.Equal(expPrice, order.OrderPrice);
            // Volume is lot times share count, so 5 × 100 = 500 and 5 × 500 = 2500. The
            // non-numeric "x" also gives 500, so a bad share count falls back to 100.
            Assert.Equal(expVolume, order.OrderVolume);
            Assert.Equal(5, order.OutstandingLot);
            Assert.Equal(expVolume, order.OutstandingVolume);
            // For example, 500 shares at 1200 give an amount of 600000, and a market order gives
            // 0.
            Assert.Equal(expVolume * expPrice, order.Amount);
            Assert.Equal("c7", order.ClientOrderID);
            Assert.Equal("w9", order.WClientOrderID);
            Assert.Equal("u1", order.EntryBy);
            Assert.Equal("T1", order.EntryTerminal);
            // The BasketOrder flag "1" is stored as "Y".
            Assert.Equal("Y", order.BasketOrder);
        }

        [Theory]
        [InlineData("RG", "4", "350", 4, 400, 6, 600)]
        [InlineData("NG", "4", "350", 4, 350, 6, 650)]
        [InlineData("RG", "0", "350", 1, 100, 9, 900)]
        [InlineData("NG", "", "", 1, 100, 9, 900)]
        public void InitDataFromOrderChangedData_AppliesFill(string board, string matchQty, string negDealVolume,
            double expDoneLot, double expDoneVolume, double expOutLot, double expOutVolume)
        {
            OrderEntity order = new OrderEntity();
            order.BoardID = board;
            // The order starts with 10 lots of 100 shares, 1 lot already done and 9 outstanding.
            order.LotInShare = 100;
            order.OrderLot = 10;
            order.OrderVolume = 1000;
            order.DoneLot = 1;
            order.DoneVolume = 100;
            order.OutstandingLot = 9;
            order.OutstandingVolume = 900;
            RTOrderChangedData src = new RTOrderChangedData();
            // PacketType is set to the numeric text of AutoUpdateTrade.
            src.PacketType = ((int)EnumRemoteTradingFrame.AutoUpdateTrade).ToString();
            src.MarketOrderId = "M1";
            src.OrderStatus = "P";
            src.WClOrdID = "w2";
            src.Note = "n";
            src.MatchQty = matchQty;
            src.NegDealVolume = negDealVolume;
            src.LastUpdate = "10:11:12";

            order.InitDataFromOrderChangedData(new RTOrderChangedData(ThroughFramer(src)));

            Assert.Equal("M1", order.MarketOrderID);
            Assert.Equal("P", order.OrderStatus);
            Assert.Equal("w2", order.WClientOrderID);
            Assert.Equal("n", order.Note);
            Assert.True(order.AllowAmendWithrdaw);
            Assert.Equal(expDoneLot, order.DoneLot);
            // On RG, a match of 4 sets the done lot to 4 rather than adding it, and volume is 4 ×
            // 100. On NG, the done volume is the negotiated 350, and outstanding volume is 1000 −
            // 350 = 650.
            Assert.Equal(expDoneVolume, order.DoneVolume);
            Assert.Equal(expOutLot, order.OutstandingLot);
            // A match of "0" or empty fields leave all four fill values as they were.
            Assert.Equal(expOutVolume, order.OutstandingVolume);
            // MatchTime takes LastUpdate only when a fill was applied, and otherwise stays "".
            Assert.Equal(expDoneLot == 1 ? "" : "10:11:12", order.MatchTime);
        }

        [Theory]
        [InlineData("AllOrder", 76)]
        [InlineData("AllOrder", 78)]
        [InlineData("OrderSave", 37)]
        [InlineData("OrderChanged", 8)]
        public void Wrapper_FromFrameWithWrongFieldCount_Throws(string wrapper, int fieldCount)
        {
            // Counts of 76 and 78 must both fail for the listing, and 37 is one short of the 38
            // fields a save request carries.
            RTData frame = new RTData(fieldCount, EnumRemoteTradingFrame.AllOrder);

            Assert.Throws<ArgumentException>(() =>
            {
                switch (wrapper)
                {
                    case "AllOrder": return new RTAllOrderData(frame);
                    case "OrderSave": return new RTOrderSaveDataRequest(frame);
                    // Casting one branch to RTData gives the lambda a common return type, so
                    // Assert.Throws accepts it as a function.
                    default: return (RTData)new RTOrderChangedData(frame);
                }
            });
        }
    }
}
