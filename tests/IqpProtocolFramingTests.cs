/*
 * Exercises the pipe-delimited IQP framing in both directions. Feed pushes incoming text one
 * character at a time through ProcessStream. Listen gathers the payloads of all six frame events
 * into one list in arrival order, so a test can check both the kind and the order of frames.
 * CreateFrame is checked for each outgoing request type: a "#" tag, "|"-separated fields and a
 * closing newline. The last two tests read one framed quote into the two quote entity classes and
 * show how the wsType flag changes which prices they take.
 */
using System.Collections.Generic;
using System.Linq;
using TALRANIA.Net.Communication;
using TALRANIA.ProtocolFraming.IqpFraming;
using Xunit;

namespace TALRANIA.Tests
{
    public class IqpProtocolFramingTests
    {
        /// <summary>
        /// Quote fields are "id=value" pairs. The assertions show 150 split at the hyphen into IEP
        /// 9050 and IEV 12000, 24 read as BidPrice 8990, and 56 and 61 as last 9000 and close 8900.
        /// </summary>
        private const string QuoteText = "#QUO|0=BBCA|1=Bank|56=9000|61=8900|24=8990|150=9050-12000\n";

        /// <summary>
        /// Sending single characters makes the framer keep a partial frame between calls.
        /// </summary>
        internal static void Feed(IqpProtocolFraming framing, string text)
        {
            foreach (char c in text)
            {
                framing.ProcessStream(c);
            }
        }

        private static List<object> Listen(IqpProtocolFraming framing)
        {
            List<object> frames = new List<object>();
            // Each handler stores the payload property rather than the event args, so a test can
            // cast the list items straight to frame data types.
            framing.OnControlFrame += (s, e) => frames.Add(e.ControlMessage);
            framing.OnQuoteFrame += (s, e) => frames.Add(e.QuoteData);
            framing.OnOrderFrame += (s, e) => frames.Add(e.OrderData);
            framing.OnTradeFrame += (s, e) => frames.Add(e.TradeData);
            framing.OnTop20Frame += (s, e) => frames.Add(e.Top20Data);
            framing.OnBestQuoteOrderBookFrame += (s, e) => frames.Add(e.BestQuoteOrderBookData);
            return frames;
        }

        private static QuoteFrameData ReadQuote()
        {
            IqpProtocolFraming framing = new IqpProtocolFraming();
            List<object> frames = Listen(framing);
            Feed(framing, QuoteText);
            // The cast after Single fails unless exactly one frame arrived and it is a quote.
            return (QuoteFrameData)frames.Single();
        }

        [Fact]
        public void ProcessStreamReadsEachIncomingKindAndIgnoresNoise()
        {
            IqpProtocolFraming framing = new IqpProtocolFraming();
            List<object> frames = Listen(framing);

            // "noise" has no "#" and is skipped, text before "#" on a line is ignored, "13=a=b"
            // splits at the first "=" only, "7" without "=" gets an empty value, and the unknown
            // "#ZZZ" tag raises nothing.
            Feed(framing, "noise\n#CTL|LOGIN OK\n-- #QUO|0=BBCA|13=a=b|7\n"
                + "#ORD|O|BBCA|09:00:01|77|B|9000|500|YP|400|INV1\n"
                + "#TRD|N|TLKM|20260101|09:00:02|88|S|3500|100|YP|D|CC|F|-25|3512.5\n"
                + "#T20|A|1|BBCA|TLKM\n#ZZZ|dropped\n#BQO|S|BBCA|9050|12000|9000,3,40|9025,1\n");

            // Eight lines give six frames, because the noise line and the ZZZ line raise none.
            Assert.Equal(6, frames.Count);
            Assert.Equal("LOGIN OK", ((ControlFrameData)frames[0]).Data);
            Assert.Equal(new[] { "0=BBCA", "13=a=b", "7=" }, ((QuoteFrameData)frames[1]).QuoteData.Select(u => u.FieldId + "=" + u.FieldValue));
            OrderFrameData o = (OrderFrameData)frames[2];
            Assert.Equal(new[] { "O", "BBCA", "09:00:01", "77", "B", "9000", "500", "YP", "400", "INV1" },
                new[] { o.Status, o.Code, o.Time, o.OrderNumber, o.OrderCommand, o.Price, o.Volume, o.Broker, o.Balance, o.Investor });
            TradeFrameData t = (TradeFrameData)frames[3];
            Assert.Equal(new[] { "N", "TLKM", "20260101", "09:00:02", "88", "S", "3500", "100", "YP", "D", "CC", "F", "-25", "3512.5" },
                new[] { t.Status, t.Code, t.Date, t.Time, t.TradeNumber, t.TradeCommand, t.Price, t.Volume, t.Buyer, t.BuyerType, t.Seller, t.SellerType, t.Change, t.AveragePrice });
            Top20FrameData top = (Top20FrameData)frames[4];
            Assert.Equal(new[] { "A", "1", "BBCA", "TLKM", "", "" }, new[] { top.Type, top.Status, top.Top1, top.Top2, top.Top3, top.Top20 });
            BestQuoteOrderBookFrameData book = (BestQuoteOrderBookFrameData)frames[5];
            Assert.Equal(new[] { "S", "BBCA", "9050", "12000" }, new[] { book.OrderBookType, book.Code, book.IEP, book.IEV });
            // Level parts run price, number, lot, and the short entry "9025,1" leaves its lot
            // empty.
            Assert.Equal(new[] { "9000/3/40", "9025/1/" }, book.Levels.Select(l => l.Price + "/" + l.Number + "/" + l.Lot));
        }

        [Fact]
        public void ProcessStreamRaisesNothingForAnUnfinishedFrameAndANewHashDropsIt()
        {
            IqpProtocolFraming framing = new IqpProtocolFraming();
            List<object> frames = Listen(framing);

            Feed(framing, "#TRD|N|TLKM");
            // Without a closing newline, the partial trade frame raises nothing.
            Assert.Empty(frames);

            Feed(framing, "#CTL|a\n#CTL|b\n");
            // The next "#" discards the buffered trade, so only the two control frames come out
            // and no trade frame is built from mixed text.
            Assert.Equal(new[] { "a", "b" }, frames.Cast<ControlFrameData>().Select(c => c.Data));
        }

        [Fact]
        public void CreateFrameWritesEachOutgoingKind()
        {
            IqpProtocolFraming framing = new IqpProtocolFraming();
            SubscribtionFrameData sub = new SubscribtionFrameData();
            sub.SubscribeField(EnumQuoteFieldIdCode.Code);
            sub.SubscribeField(EnumQuoteFieldIdCode.IepIev);
            sub.SubscribeStock("BBCA");
            sub.SubscribeStock("TLKM");
            // Stocks are joined by commas and fields are written by numeric id, Code as 0 and
            // IepIev as 150.
            Assert.Equal("#SUB|BBCA,TLKM|0,150\n", framing.CreateFrame(sub));
            sub.ClearStock();
            // ClearStock empties only the stock list, leaving the subscribed fields.
            Assert.Equal("#SUB||0,150\n", framing.CreateFrame(sub));
            sub.SubscribeStock("ASII");
            sub.Clear();
            // Clear empties both lists, and the two empty fields are still written between pipes.
            Assert.Equal("#SUB||\n", framing.CreateFrame(sub));

            Assert.Equal("#RBQ|BBCA\n", framing.CreateFrame(new RequestBestQuoteOrderBookFrameData { StockCode = "BBCA" }));
            Assert.Equal("#RT2|E\n", framing.CreateFrame(new RequestTop20FrameData { Top20Type = EnumTop20Type.ByGainDn }));
            Assert.Equal("#SQT|BBCA|1\n", framing.CreateFrame(new SubsQuoteFrameData { QuoteId = "BBCA", Status = "1" }));
            Assert.Equal("#SOB|TLKM|0\n", framing.CreateFrame(new SubsOrderBookFrameData { StockId = "TLKM", Status = "0" }));
            Assert.Equal("#ST2|G|1\n", framing.CreateFrame(new SubsTop20FrameData { Top20Id = "G", Status = "1" }));
            Assert.Equal("#SLT|1\n", framing.CreateFrame(new SubsLiveTradeFrameData { Status = "1" }));
            Assert.Equal("#SLO|0\n", framing.CreateFrame(new SubsLiveOrderFrameData { Status = "0" }));
        }

        [Theory]
        [InlineData(false, 9000, 8900)]
        [InlineData(true, 1, 1)]
        public void QuoteEntityReadsAFramedQuote(bool wsType, double last, double close)
        {
            // Both prices start at 1 so the test can see whether InitFromFraming overwrote them.
            IQP_QuoteEntity quote = new IQP_QuoteEntity { LastTradedPrice = 1, ClosePrice = 1 };

            quote.InitFromFraming(ReadQuote(), wsType);

            Assert.Equal(("BBCA", "Bank", "9050", "12000", 8990d), (quote.Code, quote.Name, quote.IEP, quote.IEV, quote.BidPrice));
            // With wsType false, last and close take the quote's 9000 and 8900. With true, both
            // keep the preset 1.
            Assert.Equal((last, close), (quote.LastTradedPrice, quote.ClosePrice));
        }

        [Theory]
        [InlineData(false, 9000)]
        [InlineData(true, 1)]
        public void NestedQuoteEntityReadsAFramedQuoteAndAlwaysItsClosePrice(bool wsType, double last)
        {
            IQP_OrderEntity.IQP_QuoteEntity quote = new IQP_OrderEntity.IQP_QuoteEntity { LastTradedPrice = 1, ClosePrice = 1 };

            quote.InitFromFraming(ReadQuote(), wsType);

            Assert.Equal(("BBCA", "Bank", "9050", "12000", 8990d), (quote.Code, quote.Name, quote.IEP, quote.IEV, quote.BidPrice));
            // The nested quote class reads the close price 8900 whatever wsType is. Only the last
            // price keeps 1 when wsType is true.
            Assert.Equal((last, 8900d), (quote.LastTradedPrice, quote.ClosePrice));
        }
    }
}
