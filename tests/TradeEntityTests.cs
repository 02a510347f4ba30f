/*
 * Round-trips MI frames through a writer framer and a fresh reader framer, then checks how
 * TradeEntity turns the decoded fields into typed values and composite keys. The tests also cover
 * how UpdateData and UpdateSummary merge a second entity into an existing one. ReadBack feeds into
 * both InitFromFraming cases, and FromRTTrade also sets up the UpdateData test.
 */
using TALRANIA.Net.Communication;
using TALRANIA.ProtocolFraming.MIFrame;
using Xunit;

namespace TALRANIA.Tests
{
    public class TradeEntityTests
    {
        // Writes the frame to bytes and reads it back through a second framer, as a receiver does.
        private static MIData ReadBack(MIData frame)
        {
            byte[] bytes = new MIFraming().CreateFrame(frame, 0);
            var reader = new MIFraming();
            reader.InitStateMachine();
            reader.ResetStateMachine();
            MIData got = null;
            // The handler is attached before any byte is fed, so the frame is caught when its last
            // byte arrives; if no complete frame is parsed, got stays null and the assert below
            // fails.
            reader.OnNewFrame += (s, e) => got = (MIData)e.Data;
            foreach (byte b in bytes)
            {
                reader.ProcessStream((char)b);
            }
            Assert.NotNull(got);
            return got;
        }

        private static TradeEntity FromRTTrade(out MIDataAllRTTrade data)
        {
            // Padded and decimal strings test trimming and truncation: after the round trip
            // "1500.50" reads as "1500" and lot "12.7" becomes 12.
            var f = new MIDataAllRTTrade
            {
                MarketTradeId = " 777 ", OrderTime = "09:00:00", BuySell = "B", StockId = "BBCA",
                TradePrice = "1500.50", TradeLot = "12.7", TradeVolume = "1270", Amount = "1905000",
                MarketReference = "ORD12345WB", MarketOrderId = "M9", MarketId = "IDX", RecordCount = "3",
                ClientID2 = "C2", OrderID = "x", ClientALT = "ALT", ClientID = "C01", TradeId = "42",
            };
            data = new MIDataAllRTTrade(ReadBack(f));
            var t = new TradeEntity();
            t.InitFromFraming(data);
            return t;
        }

        [Fact]
        public void InitFromFraming_RTTradeFrame()
        {
            var t = FromRTTrade(out var data);

            // TradeKey is the trimmed id plus side ("777"+"B"), NoCPFirmKey is
            // client+side+stock+price ("C01"+"B"+"BBCA"+"1500"), and the last key puts "M9" in
            // front of it.
            Assert.Equal(("777B", "777", "C01BBBCA1500", "M9C01BBBCA1500"), (t.TradeKey, t.MarketTradeId, t.NoCPFirmKey, t.NoCPFirmWMktOrdIDKey));
            Assert.Equal("1500", data.TradePrice);
            Assert.Equal((1500d, 12d, 1270d, 1905000d), (t.TradePrice, t.TradeLot, t.TradeVolume, t.Amount));
            // OrderID "x" is not numeric and comes out as 0.
            Assert.Equal((42, 0, 3), (t.TradeID, t.OrderID, t.RecordCount));
            // Channel "WB" is the last two characters of MarketReference "ORD12345WB".
            Assert.Equal(("IDX", "09:00:00", "ALT", "C2", "C01", "WB"), (t.MarketId, t.OrderTime, t.ClientAlt, t.ClientID2, t.ClientId, t.Channel));
        }

        [Fact]
        public void InitFromFraming_TradeListFrame()
        {
            var f = new MIDataTradeList
            {
                ClientId = "C01", OrderId = "17", StockId = "TLKM", MarketTradeId = "88", MarketReference = "AB",
                MarketTime = "10:11:12", MarketStatus = "M", BuySell = "S ", MarketPrice = "1500.00",
                MarketDoneLot = "2.9", MarketDoneVolume = "200", TradeId = "5",
            };
            var data = new MIDataTradeList(ReadBack(f));
            var t = new TradeEntity();
            t.InitFromFraming(data);

            // Side "S " stays padded inside NoCPFirmKey but is trimmed in TradeKey and BuySell.
            Assert.Equal(("88S", "C01S TLKM1500", "1500", "S"), (t.TradeKey, t.NoCPFirmKey, data.MarketPrice, t.BuySell));
            Assert.Equal(("10:11:12", "10:11:12", "M", "BEJ"), (t.TradeTime, t.OrderTime, t.TradeStatus, t.MarketId));
            // Amount is done volume times price, 200 × 1500 = 300000, and lot "2.9" truncates to
            // 2.
            Assert.Equal((2d, 300000d), (t.TradeLot, t.Amount));
            Assert.Equal((17, 5, 0), (t.OrderID, t.TradeID, t.RecordCount));
            // A two-character reference gives no channel.
            Assert.Equal(("", ""), (t.ClientID2, t.Channel));
        }

        [Fact]
        public void UpdateData_CopiesIdentityButKeepsQuantities()
        {
            var t = FromRTTrade(out _);
            t.UpdateData(new TradeEntity
            {
                TradeID = 9, MarketTradeId = "999", TradeStatus = "X", ClientName = "New", RowVersion = 7,
                TradeLot = 1, Amount = 1, TradePrice = 1, StockId = "OTHER", Channel = "ZZ",
            });

            Assert.Equal((9, "999", "X", "New", 7L), (t.TradeID, t.MarketTradeId, t.TradeStatus, t.ClientName, t.RowVersion));
            // Lot, amount, price, stock and channel keep the values set from the RT trade frame.
            Assert.Equal((12d, 1905000d, 1500d, "BBCA", "WB"), (t.TradeLot, t.Amount, t.TradePrice, t.StockId, t.Channel));
        }

        [Fact]
        public void UpdateSummary_AddsQuantitiesAndAppendsNewChannels()
        {
            var t = new TradeEntity { TradeLot = 10, TradeVolume = 1000, Amount = 50, Channel = "WB" };
            // "ORD1MO" appends "MO" to give "WBMO". The empty and two-character references add
            // nothing, and "WBMO" ends in "MO", which is already there.
            t.UpdateSummary(new TradeEntity { TradeLot = 5, TradeVolume = 500, Amount = 25, MarketReference = "ORD1MO" });
            t.UpdateSummary(new TradeEntity { TradeLot = 1, MarketReference = "" });
            t.UpdateSummary(new TradeEntity { TradeLot = 1, MarketReference = "XY" });
            t.UpdateSummary(new TradeEntity { TradeLot = 1, MarketReference = "WBMO" });

            // Every call adds its lot: 10+5+1+1+1 = 18.
            Assert.Equal(18, t.TradeLot);
            Assert.Equal(1500, t.TradeVolume);
            Assert.Equal(75, t.Amount);
            Assert.Equal("WBMO", t.Channel);
        }
    }
}
