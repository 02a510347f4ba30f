/*
 * Checks the tab-separated text parser: each message goes to a fresh IqpFramingWS through
 * ProcessData, and the tests assert which single event fires and what its typed argument holds.
 * Listen subscribes to all eight events, so a wrong event or an extra one fails the test, and One
 * wraps the feed-and-expect-exactly-one pattern. Other tests feed a message with an unknown or
 * "!"-prefixed code to both the string and byte entry points and expect no event. The request
 * builders must return the ASCII text "code\tsymbol", with a leading "!" when unsubscribing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TALRANIA.ProtocolFraming.IqpFraming;
using Xunit;

namespace TALRANIA.Tests
{
    public class IqpFramingWSTests
    {
        // Records every raised event with its argument.
        private static List<(string Kind, object Data)> Listen(IqpFramingWS f)
        {
            var got = new List<(string, object)>();
            // Each label equals the leading code of the test messages, so One can compare it with
            // the code it sent. IDX gets its own label even though it carries the same
            // IqpPriceData type as PRC.
            f.OnPriceDataFrame += (s, e) => got.Add(("PRC", e));
            f.OnIDXDataFrame += (s, e) => got.Add(("IDX", e));
            f.OnVolValFreqDataFrame += (s, e) => got.Add(("VVF", e));
            f.OnOrderBookDataFrame += (s, e) => got.Add(("ORB", e));
            f.OnTradeDataFrame += (s, e) => got.Add(("TRD", e));
            f.OnRankingDataFrame += (s, e) => got.Add(("RNK", e));
            f.OnIndexRatioDataFrame += (s, e) => got.Add(("IDM", e));
            f.OnSessionChangedFrame += (s, e) => got.Add(("EVT", e));
            return got;
        }

        /// <summary>
        /// A new parser per call keeps state from leaking between messages. Assert.IsType both
        /// checks the argument's exact type and returns it cast to T.
        /// </summary>
        private static T One<T>(string kind, string message)
        {
            var f = new IqpFramingWS();
            var got = Listen(f);
            f.ProcessData(message);
            // Assert.Single fails on zero events as well as on two or more, so a message must
            // raise exactly one event.
            var item = Assert.Single(got);
            Assert.Equal(kind, item.Kind);
            return Assert.IsType<T>(item.Data);
        }

        [Theory]
        [InlineData("PRC")]
        [InlineData("IDX")]
        public void PriceAndIndex_ShareTheLayout(string code)
        {
            // The ninth field "extra" lies past the eight mapped values and must be ignored. Only
            // the leading code differs between the two cases, so PRC and IDX are read with the
            // same layout.
            var p = One<IqpPriceData>(code, code + "\tBBCA\t100\t110\t95\t105\t5\t100\t5.0\textra");

            // DataType holds the leading code itself, which is how a handler tells price data from
            // index data.
            Assert.Equal((code, "BBCA", "100", "110", "95"), (p.DataType, p.Code, p.OpenPx, p.HighPx, p.LowPx));
            Assert.Equal(("105", "5", "100", "5.0"), (p.LastPx, p.ChangePx, p.ClosePx, p.ChangePxPercent));
        }

        [Fact]
        public void Price_MissingTrailingFieldsStayZero()
        {
            // Open is an empty field between two tabs and stays "", while Last and ChangePercent
            // are absent and read as "0", so an empty field and a missing one give different
            // values.
            var p = One<IqpPriceData>("PRC", "PRC\tBBCA\t\t110");

            Assert.Equal(("", "110", "0", "0"), (p.OpenPx, p.HighPx, p.LastPx, p.ChangePxPercent));
        }

        [Fact]
        public void VolValFreqAndTrade()
        {
            var v = One<IqpVVFData>("VVF", "VVF\tBBCA\t1000\t2000\t30");
            Assert.Equal(("BBCA", "1000", "2000", "30"), (v.Code, v.Volume, v.Value, v.Frequency));

            // The trade stamp comes before the code.
            var t = One<IqpTradeData>("TRD", "TRD\t090102\tBBCA\t105\t10\t5\t5.0");
            Assert.Equal(("090102", "BBCA", "105", "10", "5", "5.0"), (t.Stamp, t.Code, t.Price, t.Lot, t.Change, t.ChangePct));
        }

        [Fact]
        public void OrderBook_ParsesLevelsAndMapsMaxIntIep()
        {
            // Bids and offers are split on "|" and each entry on ";". The empty entry between "||"
            // and the offer "bad;1" yield no level, while "99;10;1;x" still yields a level with
            // its fourth part ignored.
            var o = One<IqpOrderBookData>("ORB", "ORB\tBBCA\tB\t100;5;2||99;10;1;x\t101;3;1|bad;1\t2147483647\t500");

            // An IEP of 2147483647 (int.MaxValue) comes back as "0", while IEV passes through
            // unchanged.
            Assert.Equal(("BBCA", "B", "0", "500"), (o.Code, o.Type, o.IEP, o.IEV));
            Assert.Equal((2, "99", "10", "1"), (o.BidData.Count, o.BidData[1].Price, o.BidData[1].Volume, o.BidData[1].Count));
            var offer = Assert.Single(o.OfferData);
            Assert.Equal(("101", "3", "1"), (offer.Price, offer.Volume, offer.Count));

            // With empty bid and offer fields, an IEP of 123 is kept as sent, so only the maximum
            // value is mapped to zero.
            Assert.Equal("123", One<IqpOrderBookData>("ORB", "ORB\tBBCA\tS\t\t\t123").IEP);
        }

        [Fact]
        public void Ranking_SplitsTopEntries()
        {
            var r = One<IqpRankingData>("RNK", "RNK\tByVolume\tBBCA;TLKM");

            // With only two entries, Top3 and Top20 are empty strings, not null.
            Assert.Equal(("ByVolume", "BBCA", "TLKM", "", ""), (r.RankingType, r.Top1, r.Top2, r.Top3, r.Top20));

            // The 21 entries run A1 to A21. Top20 is "A20", so the twenty-first entry is ignored.
            var full = One<IqpRankingData>("RNK", "RNK\tByValue\t" + string.Join(";", Enumerable.Range(1, 21).Select(i => "A" + i)));
            Assert.Equal("A20", full.Top20);
        }

        [Fact]
        public void IndexMemberRatio_OneEntryPerField()
        {
            // Each tab field after the index code is one member entry, and the "x" in a fourth
            // part is ignored.
            var d = One<IqpIndexMemberRatioData>("IDM", "IDM\tLQ45\tBBCA;1.5;0.7;x\tTLKM;0.9");

            Assert.Equal(("LQ45", 2), (d.IndexCode, d.RatioList.Count));
            Assert.Equal(("BBCA", "1.5", "0.7"), (d.RatioList[0].Code, d.RatioList[0].Ratio, d.RatioList[0].RatioIHSG));
            // A missing RatioIHSG is null here, unlike the "0" and "" defaults of the price and
            // ranking data.
            Assert.Equal(("TLKM", "0.9", null), (d.RatioList[1].Code, d.RatioList[1].Ratio, d.RatioList[1].RatioIHSG));
        }

        [Theory]
        [InlineData("EVT\tskip\tpre_open", "PRE OPEN")]
        [InlineData("EVT\tskip\tOpen", "Open")]
        [InlineData("EVT\tskip", "")]
        public void Session_RaisesFormattedMessage(string message, string expected)
        {
            // The second field is skipped and the third is formatted: "pre_open" becomes "PRE
            // OPEN", "Open" passes unchanged, and a missing third field still raises the event
            // with "".
            Assert.Equal(expected, One<string>("EVT", message));
        }

        [Theory]
        [InlineData("!PRC\tBBCA\t1")]
        [InlineData("XYZ\tBBCA\t1")]
        [InlineData("")]
        public void UnknownCodes_RaiseNothing(string message)
        {
            var f = new IqpFramingWS();
            var got = Listen(f);
            f.ProcessData(message);
            // The byte overload gets the same message as ASCII on the same listener, so neither
            // entry point may raise anything.
            f.ProcessDataByte(Encoding.ASCII.GetBytes(message));

            Assert.Empty(got);
        }

        /// <summary>
        /// Eight kinds times two flags give sixteen cases.
        /// </summary>
        public static IEnumerable<object[]> Requests =>
            from k in new[] { "PRC", "VVF", "ORB", "TRD", "RNK", "IDM", "EVT", "IDX" }
            from u in new[] { false, true }
            select new object[] { k, u };

        [Theory]
        [MemberData(nameof(Requests))]
        public void GenerateRequests(string kind, bool unSubscribe)
        {
            var f = new IqpFramingWS();
            byte[] bytes = kind switch
            {
                "PRC" => f.GeneratePriceDataRequest("BBCA", unSubscribe),
                "VVF" => f.GenerateVVFDataRequest("BBCA", unSubscribe),
                "ORB" => f.GenerateOrdeBookDataRequest("BBCA", unSubscribe),
                "TRD" => f.GenerateTradeDataRequest(unSubscribe),
                "RNK" => f.GenerateRankDataRequest("BBCA", unSubscribe),
                "IDM" => f.GenerateIndexRatioDataRequest("BBCA", unSubscribe),
                "EVT" => f.GenerateMarketInfoDataRequest(unSubscribe),
                _ => f.GenerateIndexDataRequest("BBCA", unSubscribe),
            };
            // The trade and market-info builders take no symbol, so their expected text ends in a
            // bare tab.
            string code = kind == "TRD" || kind == "EVT" ? "" : "BBCA";

            // For example, unsubscribing PRC expects "!PRC\tBBCA", and subscribing EVT expects
            // "EVT\t".
            Assert.Equal((unSubscribe ? "!" : "") + kind + "\t" + code, Encoding.ASCII.GetString(bytes));
        }
    }
}
