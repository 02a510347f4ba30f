/*
 * Checks how SecurityRemarksManager decodes a fixed-position remarks string into a record of
 * corporate action, margin type, board, index membership, sector and special notations, and how it
 * looks up index names. Each test gets a fresh manager from Create. Create points the manager at a
 * temp path that does not exist unless a test writes it, so the built-in index names apply.
 * Decoding also lists the stock in the manager's indexDictionary and SectorDictionary, which the
 * first test checks after two calls on one manager.
 */
using System;
using System.IO;
using System.Linq;
using TALRANIA.Net.Communication;
using Xunit;

namespace TALRANIA.Tests
{
    public class SecurityRemarksManagerTests
    {
        // Positions: 0-1 CA "CD", 2 margin "M", 3 pre-opening "O", 4 board "1", 5-12 index groups
        // ("6", "7", four "0", "X", "X"), 13 filler, 14-17 sector "A121", 18-22 "BEALS", 23-29 notations.
        private const string Full = "CDMO167" + "0000XX0" + "A121" + "BEALS" + "CQ0000";

        private static SecurityRemarksManager Create(string path = null)
        {
            // A GUID-named path in the temp folder names a file that does not exist, so
            // GetIndexName falls back to its built-in names.
            return new SecurityRemarksManager(path ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".none"), new RTDataStorage());
        }

        [Fact]
        public void GetSecurityRemarks_DecodesEveryField()
        {
            var m = Create();
            // A "0" at position 29 keeps the board taken from position 4. Compare the "X" case in
            // the next test.
            var r = m.GetSecurityRemarks("BBCA", Full + "0");

            Assert.Equal(("BBCA", "Cum Dividend / Cum Dividend", "CD", "MARGIN", true), (r.Code, r.CorporateActionData, r.CACode, r.StockType, r.PreOpeningStock));
            Assert.Equal(("MBX", "Main Board", false, true), (r.BoardID, r.BoardName, r.IsWatchList, r.IsSyariah));
            // "6" group 0 -> 1,2; "7" group 1 -> 6,8; "X" group 6 -> 31..35 of which only 31,32 exist;
            // "X" at position 12 is past the last index.
            Assert.Equal(new[] { "COMPOSITE", "ECONOMIC30", "IDXVESTA28", "ISSI", "LQ45", "PEFINDO25" }, r.IndexMember.OrderBy(x => x, StringComparer.Ordinal));
            Assert.Equal("IDXENERGY | Coal Production", r.SectorMember);
            Assert.Equal("B|E|A|L|S|C|Q", r.SpecialNotationCode);
            Assert.StartsWith("(B)Bankruptcy", r.SpecialNotationRemarks);

            // Side effects: the stock is listed under its indices, sector and sub-industry; an id
            // longer than five characters is returned but not listed.
            Assert.Contains("LQ45", m.GetSecurityRemarks("BBCA-W2", Full + "0").IndexMember);
            // StockList holds only "BBCA", although "BBCA-W2" was decoded with the same remarks on
            // the same manager.
            Assert.Equal(new[] { "BBCA" }, m.indexDictionary["LQ45"].StockList);
            // Sub-industry keys are stored upper-cased: the name "Coal Production" shown in
            // SectorMember is keyed as "COAL PRODUCTION".
            Assert.Equal(new[] { "BBCA" }, m.SectorDictionary["IDXENERGY"].SubSectorList["COAL PRODUCTION"]);
        }

        [Fact]
        public void GetSecurityRemarks_WatchListAtPosition29OverridesBoardAndAddsNotation()
        {
            // The appended "X" lands on position 29, the 30th character.
            var r = Create().GetSecurityRemarks("BBCA", Full + "X");

            Assert.Equal(("CALL", "Watch List Board", true), (r.BoardID, r.BoardName, r.IsWatchList));
            Assert.EndsWith("|X", r.SpecialNotationCode);
        }

        /// <summary>
        /// Each expected string joins CorporateActionData, CACode, StockType, PreOpeningStock,
        /// BoardID and BoardName in that order. Lower-case input still decodes ("xbso2" gives
        /// "XB"). A space at position 2 gives NON-MARGIN, "Z" gives an empty type, and unknown
        /// codes as in "C M 9" give empty fields. Board "4" names the board "WatchList Board",
        /// spelled differently from the position-29 case.
        /// </summary>
        [Theory]
        [InlineData("CDU 1", "Cum Dividend / Cum Dividend|CD|NON-MARGIN|False|MBX|Main Board")]
        [InlineData("xbso2", "Ex Bonus|XB|MARGIN + SHORT|True|DBX|Development Board")]
        [InlineData("RSDO3", "Reverse Stock|RS|DESIGNATED|True|ABX|Acceleration Board")]
        [InlineData("SSM04", "Stock Split|SS|MARGIN|False|CALL|WatchList Board")]
        [InlineData("XAZO5", "Ex Dividend (Cash, stock and/ or stock bonus)|XA||True|NBX|New Economy Board")]
        [InlineData("C M 9", "||MARGIN|False||")]
        public void GetSecurityRemarks_HeadFields(string remarks, string expected)
        {
            var r = Create().GetSecurityRemarks("T", remarks);

            Assert.Equal(expected, string.Join("|", r.CorporateActionData, r.CACode, r.StockType, r.PreOpeningStock, r.BoardID, r.BoardName));
            // Five-character remarks end before the index groups, so IndexMember is an empty list,
            // not null as in the one-character case.
            Assert.Equal((0, "", ""), (r.IndexMember.Count, r.SectorMember, r.SpecialNotationCode));
        }

        [Theory]
        [InlineData("0000001", false)]
        [InlineData("000000x", true)]
        public void GetSecurityRemarks_ShariaFromPosition6(string remarks, bool sharia)
        {
            // Position 6 decides the flag even with every other position zero, and a lower-case
            // "x" counts.
            Assert.Equal(sharia, Create().GetSecurityRemarks("T", remarks).IsSyariah);
        }

        [Theory]
        [InlineData("CDMO1000000000A121", "IDXENERGY | ")]          // 18 chars: sub-industry needs 19
        [InlineData("CDMO1000000000Z2110", "IDXINVEST | Government Bonds")]
        [InlineData("CDMO1000000000A9990", "IDXENERGY | ")]         // unknown sub-industry
        [InlineData("CDMO1000000000Y1110", "")]                     // unknown sector letter
        [InlineData("CDMO10000000001111", "")]                      // digit sectors are not in the map
        public void GetSecurityRemarks_Sector(string remarks, string sector)
        {
            // The expected value has the form "<sector> | <sub-industry name>". It is "" when the
            // sector letter at position 14 is unknown.
            Assert.Equal(sector, Create().GetSecurityRemarks("T", remarks).SectorMember);
        }

        [Theory]
        [InlineData("MEDLS", "M|E|D|L|S")]
        [InlineData("EBDSL", "D")]                 // letters outside their own position are ignored
        [InlineData("00000CC", "C|C")]             // one entry per position
        [InlineData("00000YFGVNKI", "Y|F|G|V|N|K|I")]
        public void GetSecurityRemarks_SpecialNotations(string tail, string codes)
        {
            // The tail starts at position 18, the first of the five BEALS positions, so its first
            // five characters meet those positions and the rest fall on the notations from 23 on.
            var r = Create().GetSecurityRemarks("T", "CDMO1000000000A121" + tail);

            Assert.Equal(codes, r.SpecialNotationCode);
            // Remarks hold one line per code, joined with Environment.NewLine, so the line count
            // must equal the code count.
            Assert.Equal(codes.Split('|').Length, r.SpecialNotationRemarks.Split(Environment.NewLine).Length);
        }

        [Fact]
        public void GetSecurityRemarks_ShortAndEmpty()
        {
            var m = Create();
            // One character is too short for any field. A record still comes back, with Code set
            // and the decoded fields left null.
            var one = m.GetSecurityRemarks("BBCA", "C");

            Assert.Equal("BBCA", one.Code);
            Assert.True(one.CorporateActionData == null && one.IndexMember == null && one.SectorMember == null && one.CACode == null);
            // Empty or null remarks return null instead of a record.
            Assert.Null(m.GetSecurityRemarks("BBCA", ""));
            Assert.Null(m.GetSecurityRemarks("BBCA", null));
        }

        [Fact]
        public void GetIndexName_FromFile()
        {
            string path = Path.GetTempFileName();
            // Records are '|'-separated, each in the form key=code;name. "bad record" has no '='
            // and is skipped. "Index2=BBB" has no name, so looking up BBB returns "".
            File.WriteAllText(path, "Index1=AAA;Alpha Index|bad record|Index2=BBB|Index3=LQ45;My LQ");
            var m = Create(path);
            // The file is deleted right after construction and the lookups still work, so the
            // names were read when the manager was built.
            File.Delete(path);

            // The lookup trims and ignores case: " aaa " finds AAA.
            Assert.Equal("Alpha Index", m.GetIndexName(" aaa "));
            Assert.Equal("", m.GetIndexName("BBB"));
            Assert.Equal("My LQ", m.GetIndexName("lq45"));
            // The file replaces the defaults entirely.
            Assert.Equal("COMPOSITE", m.GetIndexName("COMPOSITE"));
        }

        [Theory]
        [InlineData("COMPOSITE", "Jakarta Composite Index")]
        [InlineData(" lq45", "LQ45 Index")]
        [InlineData("IDXVESTA28", "IDX-Infovesta Multi-Factor 28")]
        [InlineData("IDXQ30", "IDX Quality30 Index")]
        [InlineData("PRIMBANK10", "IDX-PEFINDO Prime Bank")]
        [InlineData("NOSUCH", "NOSUCH")]
        public void GetIndexName_DefaultsWhenFileMissing(string code, string name)
        {
            // Known codes are trimmed and matched ignoring case. "NOSUCH" shows that an unknown
            // code comes back unchanged.
            Assert.Equal(name, Create().GetIndexName(code));
        }
    }
}
