/*
 * Decodes a fixed-position security remarks string into a SecurityRemarksData record, and at the
 * same time records each stock in shared index and sector registries. GetSecurityRemarks reads
 * single characters at fixed offsets for corporate action, stock type, pre-opening, board, syariah
 * status and special notations. It passes the string to ProcessRemarkToIndex and GetSectorNew,
 * which map the membership characters and the sector/sub-industry key through static tables and
 * add the stock to indexDictionary and SectorDictionary. A second lookup path is built once by the
 * constructor: an index list loaded from a file or a built-in default, plus nine tables that turn
 * a remarks code into INDEXn identifiers, resolved by getIndexCode and GetIndexName. Nothing in
 * this class clears the registries, so they accumulate across calls.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System;
using System.Linq;
using System.Collections.Generic;

namespace TALRANIA.Net.Communication
{

    /// <summary>
    /// The decoding tables (remark2IndexMap, indexDefault, sectorDefault, the syariah set) are
    /// static and shared by every instance. The index lists and the two registries belong to one
    /// instance.
    /// </summary>
    public class SecurityRemarksManager
    {

        /// <summary>
        /// One entry of the instance index list. IndexID is the key getIndexCode matches (for
        /// example "Index2"), IndexCode is the short code it returns and GetIndexName matches, and
        /// IndexName is what GetIndexName returns.
        /// </summary>
        private class IndexData
        {
            public string IndexID { get; set; }
            public string IndexCode { get; set; }
            public string IndexName { get; set; }
            public IndexData() { }
            public IndexData(string id, string code, string name)
            {
                this.IndexID = id;
                this.IndexCode = code;
                this.IndexName = name;
            }
        }

        #region << Remarks Index Handling >>
        /// <summary>
        /// Groups the 31 remarks-code entries that share one remark index (6 to 14 as built in
        /// initRemarks_IndexList). getIndexCode selects the group by RemarksIndex first and then
        /// the code inside it.
        /// </summary>
        private class RemarksIndexData
        {
            public int RemarksIndex { get; set; }
            public List<RemarksIndexDetailData> IndexDataList { get; set; }

            public RemarksIndexData() { }
            public RemarksIndexData(int remarkIndex, List<RemarksIndexDetailData> indexList)
            {
                this.RemarksIndex = remarkIndex;
                // The list is copied, so later changes to the caller's list do not reach this
                // group.
                this.IndexDataList = new List<RemarksIndexDetailData>(indexList);
            }

        }

        /// <summary>
        /// Maps one remarks character to the INDEXn identifiers it stands for. IndexList holds one
        /// to five identifiers in ascending slot order.
        /// </summary>
        private class RemarksIndexDetailData
        {
            public string RemarksCode { get; set; }
            public List<string> IndexList { get; set; }

            public RemarksIndexDetailData() { }
            public RemarksIndexDetailData(string code, List<string> indexList)
            {
                this.RemarksCode = code;
                this.IndexList = new List<string>(indexList);
            }
        }

        #endregion 

        private RTDataStorage rtDset;

        /// <summary>
        /// Filled by initRemarks_IndexList in the constructor. getIndexCode searches it with Find,
        /// so if a remark index appeared twice the first group would win.
        /// </summary>
        private List<RemarksIndexData> mRemarksIndexList = new List<RemarksIndexData>();
        /// <summary>
        /// Index list from the file or the built-in default. getIndexCode resolves IDs against it
        /// and GetIndexName resolves codes against it. ProcessRemarkToIndex does not read it; it
        /// uses the static indexDefault, so the file's contents do not change IndexMember.
        /// </summary>
        private List<IndexData> mIndexList = new List<IndexData>();


        /// <summary>
        /// Longest stock id that gets registered in indexDictionary or SectorDictionary. A
        /// 4-character id is added to the StockList and sub-sector bags, a 7-character one is not,
        /// but both still get their codes in the returned IndexMember and SectorMember.
        /// </summary>
        private int codeLengh = 5;

        /// <summary>
        /// Registry keyed by index code (for example "LQ45"), filled by ProcessRemarkToIndex. An
        /// entry is created the first time a code is seen, and stock ids are added to it across all
        /// later calls on this instance.
        /// </summary>
        public ConcurrentDictionary<string, IndexSectorsEntity> indexDictionary = new ConcurrentDictionary<string, IndexSectorsEntity>();
        /// <summary>
        /// Registry keyed by sector code (for example "IDXFINANCE"), filled by GetSectorNew. Each
        /// entry also groups its stock ids by upper-cased sub-industry name.
        /// </summary>
        public ConcurrentDictionary<string, IndexSectorsEntity> SectorDictionary = new ConcurrentDictionary<string, IndexSectorsEntity>();

        /// <summary>
        /// Code/name pair used as the value type of indexDefault and sectorDefault. Code becomes
        /// the registry key and the text placed in IndexMember or SectorMember, and Name is copied
        /// into a new registry entry.
        /// </summary>
        public class IndexDatas
        {
            public string Code { get; set; }
            public string Name { get; set; }

            public IndexDatas(string code, string name)
            {
                Code = code;
                Name = name;
            }
        }

        /// <summary>
        /// Holds exactly the 16 codes of remark2IndexMap whose slot list contains 3. For example
        /// "7" → {1, 3} is in the set and "6" → {1, 2} is not. GetSecurityRemarks tests it against
        /// position 6, where slot 3 stands for index 8.
        /// </summary>
        private static HashSet<string> remark2SyariahMap = new HashSet<string>
        {
            "3",
            "7",
            "A",
            "D",
            "E",
            "G",
            "K",
            "L",
            "N",
            "P",
            "R",
            "S",
            "T",
            "V",
            "W",
            "X",
        };

        public static Dictionary<string, List<int>> remark2IndexMap = new Dictionary<string, List<int>>()
            {
                { "0" ,new List<int>{ } },
                { "1",new List<int>{ 1 } },
                { "2",new List<int>{ 2 } },
                { "3",new List<int>{ 3 } },
                { "4",new List<int>{ 4 } },
                { "5",new List<int>{ 5 } },
                { "6",new List<int>{ 1, 2 } },
                { "7",new List<int>{ 1, 3 } },
                { "8",new List<int>{ 1, 4 } },
                { "9",new List<int>{ 1, 5 } },
                { "A",new List<int>{ 2, 3 } },
                { "B",new List<int>{ 2, 4 } },
                { "C",new List<int>{ 2, 5 } },
                { "D",new List<int>{ 3, 4 } },
                { "E",new List<int>{ 3, 5 } },
                { "F",new List<int>{ 4, 5 } },
                { "G",new List<int>{ 1, 2, 3 } },
                { "H",new List<int>{ 1, 2, 4 } },
                { "J",new List<int>{ 1, 2, 5 } },
                { "K",new List<int>{ 1, 3, 4 } },
                { "L",new List<int>{ 1, 3, 5 } },
                { "M",new List<int>{ 1, 4, 5 } },
                { "N",new List<int>{ 2, 3, 4 } },
                { "P",new List<int>{ 2, 3, 5 } },
                { "Q",new List<int>{ 2, 4, 5 } },
                { "R",new List<int>{ 3, 4, 5 } },
                { "S",new List<int>{ 1, 2, 3, 4 } },
                { "T",new List<int>{ 1, 2, 3, 5 } },
                { "U",new List<int>{ 1, 2, 4, 5 } },
                { "V",new List<int>{ 1, 3, 4, 5 } },
                { "W",new List<int>{ 2, 3, 4, 5 } },
                { "X",new List<int>{ 1, 2, 3, 4 ,5} },
            };
        /// <summary>
        /// Index numbers 1 to 32, in the order of the membership characters. Number n is read from
        /// remark position 5 + (n−1)/5, at slot (n−1)%5 + 1. For example 8 (ISSI) is slot 3 of
        /// position 6, and 31 (ECONOMIC30) is slot 1 of position 11.
        /// </summary>
        private static Dictionary<int, IndexDatas> indexDefault = new Dictionary<int, IndexDatas>()
            {
                {1,new IndexDatas("COMPOSITE", "Composite Index") },
                {2,new IndexDatas("LQ45",  "LQ45 Index") },
                {3,new IndexDatas("JII" , "Jakarta Islamic Index") },
                {4,new IndexDatas("KOMPAS100", "Kompas 100 Index") },
                {5,new IndexDatas("BISNIS-27",  "Bisnis 27 Index") },
                {6,new IndexDatas("PEFINDO25" , "PEFINDO25 Index") },
                {7,new IndexDatas("SRI-KEHATI" , "SRI-KEHATI Index") },
                {8,new IndexDatas("ISSI" , "Indonesia Sharia Stock Index") },
                {9,new IndexDatas("IDX30" , "IDX30 Index") },
                {10,new IndexDatas("INFOBANK15" , "INFOBANK15 Index") },
                {11,new IndexDatas("SMinfra18" , "SMinfra18 Index") },
                {12,new IndexDatas("MNC36" , "MNC36 Index") },
                {13,new IndexDatas("Investor33" , "Investor33 Index") },
                {14,new IndexDatas("I-GRADE", "i-GRADE Index") },
                {15,new IndexDatas("IDXSMC-COM", "IDX Small-Mid Cap Composite Index") },
                {16,new IndexDatas("IDXSMC-LIQ", "IDX Small-Mid Cap Liquid Index") },
                {17,new IndexDatas("IDXHIDIV20", "IDX High Dividend 20 Index") },
                {18,new IndexDatas("IDXBUMN20" , "IDX BUMN20 Index") },
                {19,new IndexDatas("JII70", "Jakarta Islamic Index 70") },
                {20,new IndexDatas("IDX80", "IDX80 Index") },
                {21,new IndexDatas("IDXV30", "IDX Value 30") },
                {22,new IndexDatas("IDXG30", "IDX Growth 30 Index") },
                {23,new IndexDatas("IDXQ30", "IDX Quality 30") },
                {24,new IndexDatas("IDXESGL", "IDX ESG Leaders") },
                {25,new IndexDatas("IDXMESBUMN", "IDX-MES BUMN 17 Index") },
                {26,new IndexDatas("ESGSKEHATI", "ESG Sector Leaders IDX KEHATI Index") },
                {27,new IndexDatas("ESGQKEHATI", "ESG Quality 45 IDX KEHATI Index") },
                {28,new IndexDatas("IDXSHAGROW", "IDX Sharia Growth") },
                {29,new IndexDatas("IDXLQ45LCL", "IDX LQ45 Low Carbon Leaders") },
                {30,new IndexDatas("PRIMBANK10", "IDX-PEFINDO Prime Bank") },
                {31,new IndexDatas("ECONOMIC30", "IDX Cyclical Economy 30") },
                {32,new IndexDatas("IDXVESTA28", "IDX-Infovesta Multi-Factor 28") },
            };

        /// <summary>
        /// Keyed by the sector character at remarks position 14. Only the letters A–K and Z are
        /// present, so the numeric sector codes that GetSector also accepts produce no sector in
        /// GetSectorNew.
        /// </summary>
        private static Dictionary<string, IndexDatas> sectorDefault = new Dictionary<string, IndexDatas>()
            {
                { "A", new IndexDatas("IDXENERGY", "Energy") },
                { "B", new IndexDatas("IDXBASIC", "Basic Materials") },
                { "C", new IndexDatas("IDXINDUST", "Industrials") },
                { "D", new IndexDatas("IDXNONCYC", "Consumer NonCyclicals") },
                { "E", new IndexDatas("IDXCYCLIC", "Consumer Cyclicals") },
                { "F", new IndexDatas("IDXHEALTH", "Healthcare") },
                { "G", new IndexDatas("IDXFINANCE", "Financials") },
                { "H", new IndexDatas("IDXPROPERT", "Properties & Real Estate") },
                { "I", new IndexDatas("IDXTECHNO", "Technology") },
                { "J", new IndexDatas("IDXINFRAS", "Infrastructures") },
                { "K", new IndexDatas("IDXTRANS", "Transportation & Logistic") },
                { "Z", new IndexDatas("IDXINVEST", "Listed Investment Product") },
            };

        /// <summary>
        /// Number of five-slot membership characters needed to cover indexDefault: ceil(32 / 5) =
        /// 7. The 5d forces floating division, because integer 32 / 5 is 6 and would drop indexes
        /// 31 and 32. Static initializers run in textual order, so indexDefault must stay declared
        /// above this field or it would still be null here.
        /// </summary>
        private static int totalGroupCount = (int)Math.Ceiling(indexDefault.Count / 5d);

        /// <summary>
        /// Registry entry for one index or sector. ConcurrentBag keeps duplicates, so the methods
        /// of this class check Contains before adding a stock id.
        /// </summary>
        public class IndexSectorsEntity
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public ConcurrentBag<string> StockList { get; set; } = new ConcurrentBag<string>();
            /// <summary>
            /// In this class only GetSectorNew fills this, keyed by trimmed, upper-cased
            /// sub-industry name.
            /// </summary>
            public ConcurrentDictionary<string, ConcurrentBag<string>> SubSectorList { get; set; } = new ConcurrentDictionary<string, ConcurrentBag<string>>();
        }

        /// <summary>
        /// Builds both instance lookup lists before any lookup can run; the static tables need no
        /// setup. initRemarks_IndexList appends rather than replacing its list, and is run only
        /// from here.
        /// </summary>
        public SecurityRemarksManager(string indexListFilePath, RTDataStorage storage)
        {
            this.rtDset = storage;
            initIndexList(indexListFilePath);
            initRemarks_IndexList();
        }

        /// <summary>
        /// Fallback used when the index file is absent: 32 entries with IDs Index1 to Index32. The
        /// IDs are mixed case, while generateRemarksIndexList produces INDEXn; getIndexCode
        /// upper-cases both sides so they still match. GetIndexName returns these names, not the
        /// ones in indexDefault, so "COMPOSITE" gives "Jakarta Composite Index".
        /// </summary>
        private void initDefaultIndexList()
        {
            this.mIndexList.Clear();

            this.mIndexList.Add(new IndexData("Index1", "COMPOSITE", "Jakarta Composite Index"));
            this.mIndexList.Add(new IndexData("Index2", "LQ45", "LQ45 Index"));
            this.mIndexList.Add(new IndexData("Index3", "JII", "Jakarta Islamic Index"));
            this.mIndexList.Add(new IndexData("Index4", "KOMPAS100", "KOMPAS100 Index"));
            this.mIndexList.Add(new IndexData("Index5", "BISNIS-27", " BISNIS-27 Index"));
            this.mIndexList.Add(new IndexData("Index6", "PEFINDO25", "PEFINDO25 Index"));
            this.mIndexList.Add(new IndexData("Index7", "SRI-KEHATI", "SRI-KEHATI Index"));
            this.mIndexList.Add(new IndexData("Index8", "ISSI", "Indonesia Sharia Stock Index (ISSI)"));
            this.mIndexList.Add(new IndexData("Index9", "IDX30", "IDX30 Index"));
            this.mIndexList.Add(new IndexData("Index10", "INFOBANK15", "infobank15 Index"));
            this.mIndexList.Add(new IndexData("Index11", "SMinfra18", "SMinfra18 Index"));
            this.mIndexList.Add(new IndexData("Index12", "MNC36", "MNC36 Index"));
            this.mIndexList.Add(new IndexData("Index13", "Investor33", "Investor33 Index"));
            this.mIndexList.Add(new IndexData("Index14", "I-GRADE", "PEFINDO i-Grade Index"));
            this.mIndexList.Add(new IndexData("Index15", "IDXSMC-COM", "IDX Small-Mid Cap Composite Index"));
            this.mIndexList.Add(new IndexData("Index16", "IDXSMC-LIQ", "IDX Small-Mid Cap Liquid Index"));
            this.mIndexList.Add(new IndexData("Index17", "IDXHIDIV20", "IDX High Dividend 20 Index"));
            this.mIndexList.Add(new IndexData("Index18", "IDXBUMN20", "IDX BUMN20 Index"));
            this.mIndexList.Add(new IndexData("Index19", "JII70", "Jakarta Islamic Index 70"));
            this.mIndexList.Add(new IndexData("Index20", "IDX80", "IDX80 Index"));
            this.mIndexList.Add(new IndexData("Index21", "IDXV30", "IDX Value30 Index"));
            this.mIndexList.Add(new IndexData("Index22", "IDXG30", "IDX Growth30 Index"));
            this.mIndexList.Add(new IndexData("Index23", "IDXQ30", "IDX Quality30 Index"));
            this.mIndexList.Add(new IndexData("Index24", "IDXESGL", "IDX ESG Leaders"));
            this.mIndexList.Add(new IndexData("Index25", "IDXMESBUMN", "IDX-MES BUMN 17 Index"));
            this.mIndexList.Add(new IndexData("Index26", "ESGSKEHATI", "ESG Sector Leaders IDX KEHATI Index"));
            this.mIndexList.Add(new IndexData("Index27", "ESGQKEHATI", "ESG Quality 45 IDX KEHATI Index"));
            this.mIndexList.Add(new IndexData("Index28", "IDXSHAGROW", "IDX Sharia Growth"));
            this.mIndexList.Add(new IndexData("Index29", "IDXLQ45LCL", "IDX LQ45 Low Carbon Leaders"));
            this.mIndexList.Add(new IndexData("Index30", "PRIMBANK10", "IDX-PEFINDO Prime Bank"));
            this.mIndexList.Add(new IndexData("Index31", "ECONOMIC30", "IDX Cyclical Economy 30"));
            this.mIndexList.Add(new IndexData("Index32", "IDXVESTA28", "IDX-Infovesta Multi-Factor 28"));
        }

        /// <summary>
        /// Expects one text of entries separated by '|', each in the form ID=CODE;NAME, for example
        /// "Index2=LQ45;LQ45 Index|Index3=JII;Jakarta Islamic Index". An existing file replaces the
        /// whole list even if it yields no entries, leaving the list empty. A missing file loads
        /// the defaults.
        /// </summary>
        private void initIndexList(string indexListFilePath)
        {
            if (File.Exists(indexListFilePath))
            {
                // Cleared first because a present file replaces the current list rather than
                // extending it.
                this.mIndexList.Clear();
                string lineSep = "|";
                string delim = "=";
                string indexSep = ";";
                string content = File.ReadAllText(indexListFilePath);
                // Line breaks are not separators and stay inside the entries. IDs and codes are
                // trimmed when compared later, so surrounding whitespace does not stop a match;
                // names are kept as read.
                string[] lines = content.Split(new string[] { lineSep }, StringSplitOptions.None);
                foreach (string line in lines)
                {
                    string[] kvp = line.Split(new string[] { delim }, StringSplitOptions.None);
                    // Pieces with no '=' are skipped, such as the empty piece after a trailing
                    // '|'. Only kvp[0] and kvp[1] are read, so anything after a second '=' is
                    // dropped.
                    if (kvp.Length > 1)
                    {

                        string indexID = kvp[0];
                        string[] indexList = kvp[1].Split(new string[] { indexSep }, StringSplitOptions.None);
                        // Split always returns at least one element, so indexList[0] exists. A
                        // value without ';' becomes the code, with an empty name.
                        string indexCode = indexList[0];
                        string indexName = "";

                        if (indexList.Length > 1)
                        {
                            indexName = indexList[1];
                        }
                        this.mIndexList.Add(new IndexData(indexID, indexCode, indexName));
                    }
                }
            }
            else
            {
                initDefaultIndexList();
            }
        }

        /// <summary>
        /// Creates nine groups, remark indexes 6 through 14, each covering five consecutive index
        /// numbers: 6 → INDEX1–5, 7 → INDEX6–10, and so on up to 14 → INDEX41–45. With the default
        /// list only Index1 to Index32 exist, so INDEX33 to INDEX45 resolve to nothing in
        /// getIndexCode.
        /// </summary>
        private void initRemarks_IndexList()
        {
            // Each following group advances startIndex by 5, keeping the blocks contiguous and
            // non-overlapping.
            int mainBoardIndex = 6;
            int startIndex = 1;
            this.mRemarksIndexList.Add(new RemarksIndexData(mainBoardIndex, generateRemarksIndexList(startIndex)));

            int dongIndex = 7;
            startIndex = 6;
            this.mRemarksIndexList.Add(new RemarksIndexData(dongIndex, generateRemarksIndexList(startIndex)));

            int accIndex = 8;
            startIndex = 11;
            this.mRemarksIndexList.Add(new RemarksIndexData(accIndex, generateRemarksIndexList(startIndex)));

            int wlIndex = 9;
            startIndex = 16;
            this.mRemarksIndexList.Add(new RemarksIndexData(wlIndex, generateRemarksIndexList(startIndex)));

            int nebIndex = 10;
            startIndex = 21;
            this.mRemarksIndexList.Add(new RemarksIndexData(nebIndex, generateRemarksIndexList(startIndex)));

            int daysIndex = 11;
            startIndex = 26;
            this.mRemarksIndexList.Add(new RemarksIndexData(daysIndex, generateRemarksIndexList(startIndex)));

            int sahIndex = 12;
            startIndex = 31;
            this.mRemarksIndexList.Add(new RemarksIndexData(sahIndex, generateRemarksIndexList(startIndex)));

            int preopeningIndex = 13;
            startIndex = 36;
            this.mRemarksIndexList.Add(new RemarksIndexData(preopeningIndex, generateRemarksIndexList(startIndex)));

            int postcloseIndex = 14;
            startIndex = 41;
            this.mRemarksIndexList.Add(new RemarksIndexData(postcloseIndex, generateRemarksIndexList(startIndex)));
        }

        /// <summary>
        /// Produces the 31 codes for one block of five consecutive index IDs, using the same
        /// code-to-slot layout as remark2IndexMap. For example, with startIndexNo 6 the code "7"
        /// maps to INDEX6 and INDEX8, and "X" maps to INDEX6 through INDEX10. A new list is built
        /// on each call, so groups share no list objects.
        /// </summary>
        private List<RemarksIndexDetailData> generateRemarksIndexList(int startIndexNo)
        {
            // Slot k of this block is INDEX(startIndexNo + k − 1). The prefix is upper-case, so
            // matching against mixed-case file or default IDs relies on getIndexCode upper-casing
            // both sides.
            string is1 = "INDEX" + (startIndexNo).ToString();
            string is2 = "INDEX" + (startIndexNo + 1).ToString();
            string is3 = "INDEX" + (startIndexNo + 2).ToString();
            string is4 = "INDEX" + (startIndexNo + 3).ToString();
            string is5 = "INDEX" + (startIndexNo + 4).ToString();

            List<RemarksIndexDetailData> indexList = new List<RemarksIndexDetailData>();

            //Index List
            indexList.Add(new RemarksIndexDetailData("1", new List<string> { is1 }));//S1
            indexList.Add(new RemarksIndexDetailData("2", new List<string> { is2 }));//S2
            indexList.Add(new RemarksIndexDetailData("3", new List<string> { is3 }));//S3
            indexList.Add(new RemarksIndexDetailData("4", new List<string> { is4 }));//S4
            indexList.Add(new RemarksIndexDetailData("5", new List<string> { is5 }));//S5

            indexList.Add(new RemarksIndexDetailData("6", new List<string> { is1, is2 }));//S1S2
            indexList.Add(new RemarksIndexDetailData("7", new List<string> { is1, is3 }));//S1S3
            indexList.Add(new RemarksIndexDetailData("8", new List<string> { is1, is4 }));//S1S4
            indexList.Add(new RemarksIndexDetailData("9", new List<string> { is1, is5 }));//S1S5
            indexList.Add(new RemarksIndexDetailData("A", new List<string> { is2, is3 }));//S2S3
            indexList.Add(new RemarksIndexDetailData("B", new List<string> { is2, is4 }));//S2S4
            indexList.Add(new RemarksIndexDetailData("C", new List<string> { is2, is5 }));//S2S5
            indexList.Add(new RemarksIndexDetailData("D", new List<string> { is3, is4 }));//S3S4
            indexList.Add(new RemarksIndexDetailData("E", new List<string> { is3, is5 }));//S3S5
            indexList.Add(new RemarksIndexDetailData("F", new List<string> { is4, is5 }));//S4S5
            indexList.Add(new RemarksIndexDetailData("G", new List<string> { is1, is2, is3 }));//S1S2S3
            indexList.Add(new RemarksIndexDetailData("H", new List<string> { is1, is2, is4 }));//S1S2S4
            indexList.Add(new RemarksIndexDetailData("J", new List<string> { is1, is2, is5 }));//S1S2S5
            indexList.Add(new RemarksIndexDetailData("K", new List<string> { is1, is3, is4 }));//S1S3S4
            indexList.Add(new RemarksIndexDetailData("L", new List<string> { is1, is3, is5 }));//S1S3S5
            indexList.Add(new RemarksIndexDetailData("M", new List<string> { is1, is4, is5 }));//S1S4S5
            indexList.Add(new RemarksIndexDetailData("N", new List<string> { is2, is3, is4 }));//S2S3S4
            indexList.Add(new RemarksIndexDetailData("P", new List<string> { is2, is3, is5 }));//S2S3S5
            indexList.Add(new RemarksIndexDetailData("Q", new List<string> { is2, is4, is5 }));//S2S4S5
            indexList.Add(new RemarksIndexDetailData("R", new List<string> { is3, is4, is5 }));//S3S4S5
            indexList.Add(new RemarksIndexDetailData("S", new List<string> { is1, is2, is3, is4 }));//S1S2S3S4
            indexList.Add(new RemarksIndexDetailData("T", new List<string> { is1, is2, is3, is5 }));//S1S2S3S5
            indexList.Add(new RemarksIndexDetailData("U", new List<string> { is1, is2, is4, is5 }));//S1S2S4S5
            indexList.Add(new RemarksIndexDetailData("V", new List<string> { is1, is3, is4, is5 }));//S1S3S4S5
            indexList.Add(new RemarksIndexDetailData("W", new List<string> { is2, is3, is4, is5 }));//S2S3S4S5
            indexList.Add(new RemarksIndexDetailData("X", new List<string> { is1, is2, is3, is4, is5 }));//S1S2S3S4S5

            return indexList;


        }

        /// <summary>
        /// Resolves a remarks character within one group to the '|'-joined codes of its indexes.
        /// Group 6 with code "6" names INDEX1 and INDEX2, which with the default list becomes
        /// "COMPOSITE|LQ45". Returns "" when the group or the code is not found. The remarksCode
        /// match is exact and case-sensitive, unlike the ID match.
        /// </summary>
        private string getIndexCode(int remarkIndex, string remarksCode)
        {
            string resVal = "";
            // No group matches a remark index outside 6–14, which leads to the "" result.
            RemarksIndexData indexData = this.mRemarksIndexList.Find(delegate (RemarksIndexData x) { return x.RemarksIndex.Equals(remarkIndex); });
            if (indexData != null)
            {
                RemarksIndexDetailData remarksData = indexData.IndexDataList.Find(delegate (RemarksIndexDetailData x) { return x.RemarksCode.Equals(remarksCode); });
                if (remarksData != null)
                {
                    StringBuilder sbIndex = new StringBuilder();
                    foreach (string indexID in remarksData.IndexList)
                    {
                        // The separator is written before each later ID is looked up, once any
                        // code is already in the builder. An ID with no list entry therefore still
                        // leaves its separator: if only the first of two IDs is found, the result
                        // is "COMPOSITE|".
                        if (sbIndex.Length > 0)
                        {
                            sbIndex.Append("|");
                        }

                        // Both sides are trimmed and upper-cased, so "Index8" from the default
                        // list matches "INDEX8" from the group tables. If the file holds duplicate
                        // IDs, the first one is used.
                        IndexData idxData = this.mIndexList.Find(delegate (IndexData x) { return x.IndexID.Trim().ToUpper().Equals(indexID.Trim().ToUpper()); });
                        if (idxData != null)
                        {

                            sbIndex.Append(idxData.IndexCode);
                        }
                    }

                    resVal = sbIndex.ToString();
                }

            }

            return resVal;
        }

        /// <summary>
        /// Looks up a code in the instance index list, ignoring case and surrounding spaces. With
        /// the default list, "lq45 " gives "LQ45 Index". An unknown code is returned unchanged, so
        /// "FOO" gives "FOO".
        /// </summary>
        public string GetIndexName(string indexCode)
        {
            int indexPos = this.mIndexList.FindIndex(delegate (IndexData x) { return x.IndexCode.Trim().ToUpper().Equals(indexCode.Trim().ToUpper()); });
            if (indexPos < 0)
            {
                return indexCode;
            }
            else
            {
                return this.mIndexList[indexPos].IndexName;
            }
        }


        /// <summary>
        /// Decodes one remarks string for a stock. Zero-based positions: 0–1 corporate action, 2
        /// stock type, 3 pre-opening, 4 board, 5–12 index membership, 6 also syariah, 14–17 sector
        /// and sub-industry, 18–22 fixed special notations, 23–29 free special notations, 29 also
        /// watch list. Each field is read only if the string is long enough, so a short string
        /// leaves later fields unassigned.
        /// </summary>
        public SecurityRemarksData GetSecurityRemarks(string stockid, string remarks)
        {
            if (string.IsNullOrEmpty(remarks))
            {
                return null;
            }

            SecurityRemarksData result = new SecurityRemarksData();
            result.Code = stockid;

            // Holds at most one code, taken from the first two characters. It is joined into
            // CACode at the end, giving either "" or a single code such as "XD".
            List<string> caCodeList = new List<string>();
            // A one-character string passes the empty check but skips everything below, so the
            // result carries only Code.
            if (remarks.Length >= 2)
            {
                // Upper-cased, so "xd" matches "XD". Trim runs after the two characters are taken,
                // so a pair containing a space shrinks to one character and falls to the default.
                string caCodes = remarks.Substring(0, 2).ToUpper().Trim();

                switch (caCodes)
                {
                    case "CD":
                        caCodeList.Add(caCodes);
                        result.CorporateActionData = "Cum Dividend / Cum Dividend";
                        break;
                    case "CB":
                        caCodeList.Add(caCodes);
                        result.CorporateActionData = "Cum Bonus";
                        break;
                    case "CR":
                        caCodeList.Add(caCodes);
                        result.CorporateActionData = "Cum Right";
                        break;
                    case "CA":
                        caCodeList.Add(caCodes);
                        result.CorporateActionData = "Cum Dividend (Cash, stock and/ or stock bonus)";
                        break;
                    case "XD":
                        caCodeList.Add(caCodes);
                        result.CorporateActionData = "Ex Dividend";
                        break;
                    case "XB":
                        caCodeList.Add(caCodes);
                        result.CorporateActionData = "Ex Bonus";
                        break;
                    case "XR":
                        caCodeList.Add(caCodes);
                        result.CorporateActionData = "Ex Right";
                        break;
                    case "XA":
                        caCodeList.Add(caCodes);
                        result.CorporateActionData = "Ex Dividend (Cash, stock and/ or stock bonus)";
                        break;
                    case "RS":
                        caCodeList.Add(caCodes);
                        result.CorporateActionData = "Reverse Stock";
                        break;
                    case "SS":
                        caCodeList.Add(caCodes);
                        result.CorporateActionData = "Stock Split";
                        break;
                    default:
                        result.CorporateActionData = "";
                        break;
                }

                if (remarks.Length >= 3)
                {
                    // Position 2. An unknown character gives StockType "", and a string of exactly
                    // two characters leaves StockType unassigned.
                    string stockType = remarks.Substring(2, 1).ToUpper().Trim();
                    switch (stockType)
                    {
                        case "M":
                            result.StockType = "MARGIN";
                            break;
                        case "S":
                            result.StockType = "MARGIN + SHORT";
                            break;
                        case "U":
                            result.StockType = "NON-MARGIN";
                            break;
                        case "D":
                            result.StockType = "DESIGNATED";
                            break;
                        default:
                            result.StockType = "";
                            break;
                    }
                }

                if (remarks.Length >= 4)
                {
                    // Position 3. Only "O" or "o" sets PreOpeningStock; any other character,
                    // including a space, clears it.
                    string preOpeningStock = remarks.Substring(3, 1).ToUpper().Trim();
                    if (preOpeningStock.Equals("O"))
                    {
                        result.PreOpeningStock = true;
                    }
                    else
                    {
                        result.PreOpeningStock = false;
                    }
                }                

                // Read before the board because a watch-list mark at position 29 overrides the
                // board code at position 4. Strings shorter than 30 characters leave this "", so
                // the board code decides.
                string watchListNotation = "";
                if (remarks.Length >= 30)
                {
                    watchListNotation = remarks.Substring(29, 1).ToUpper().Trim();
                }

                if (remarks.Length >= 5)
                {
                    string boardCode = remarks.Substring(4, 1).ToUpper().Trim();

                    // For example, board code "1" with "X" at position 29 still gives CALL / Watch
                    // List Board and IsWatchList true. IsWatchList is set only here: board code
                    // "4" gives the same BoardID but leaves IsWatchList unassigned.
                    if (watchListNotation.Equals("X"))
                    {
                        result.BoardID = "CALL";
                        result.BoardName = "Watch List Board";
                        result.IsWatchList = true;
                    }
                    else
                    {
                        switch (boardCode)
                        {
                            case "1":
                                result.BoardID = "MBX";
                                result.BoardName = "Main Board";
                                break;
                            case "2":
                                result.BoardID = "DBX";
                                result.BoardName = "Development Board";
                                break;
                            case "3":
                                result.BoardID = "ABX";
                                result.BoardName = "Acceleration Board";
                                break;
                            case "4":
                                result.BoardID = "CALL";
                                result.BoardName = "WatchList Board";
                                break;
                            case "5":
                                result.BoardID = "NBX";
                                result.BoardName = "New Economy Board";
                                break;
                            default:
                                // An unknown board code clears BoardName but does not assign
                                // BoardID.
                                result.BoardName = "";
                                break;
                        }
                    }

                }

                // Both calls also register the stock in indexDictionary and SectorDictionary, so
                // decoding changes shared state. They run for any string of two or more
                // characters; each one checks the string length it needs.
                result.IndexMember = ProcessRemarkToIndex(remarks, stockid);
                result.SectorMember = GetSectorNew(remarks, stockid);
                // Position 6 is also the second membership character, covering indexes 6–10. A
                // code marking slot 3 there means index 8 (ISSI), so IsSyariah agrees with ISSI
                // membership. Strings of six characters or fewer leave IsSyariah unassigned.
                if (remarks.Length > 6)
                {
                    string syariah = remarks.Substring(6, 1).ToUpper().Trim();
                    result.IsSyariah = remark2SyariahMap.Contains(syariah);
                }

                List<string> specialNotationCodeList = new List<string>();
                List<string> specialNotationRemarkList = new List<string>();
                // Positions 18–22 each carry one fixed kind of notation, and the codes are
                // collected in position order. So position 18 "B", position 19 "E" and position 21
                // "L" give "B|E|L".
                if (remarks.Length >= 19)
                {
                    string specNotCode = remarks.Substring(18, 1).ToUpper().Trim();
                    switch (specNotCode)
                    {
                        case "B":
                            specialNotationCodeList.Add(specNotCode);
                            specialNotationRemarkList.Add("(B)Bankruptcy filing against the company.");
                            break;
                        case "M":
                            specialNotationCodeList.Add(specNotCode);
                            specialNotationRemarkList.Add("(M)Moratorioum of debt payment.");
                            break;
                        default:
                            break;
                    }
                }

                if (remarks.Length >= 20)
                {
                    string specNotCode = remarks.Substring(19, 1).ToUpper().Trim();
                    if (specNotCode.Equals("E"))
                    {
                        specialNotationCodeList.Add(specNotCode);
                        specialNotationRemarkList.Add("(E)Negative equity.");
                    }

                }

                if (remarks.Length >= 21)
                {
                    string specNotCode = remarks.Substring(20, 1).ToUpper().Trim();
                    switch (specNotCode)
                    {
                        case "A":
                            specialNotationCodeList.Add(specNotCode);
                            specialNotationRemarkList.Add("(A)Adverse opinion of the audited financial report.");
                            break;
                        case "D":
                            specialNotationCodeList.Add(specNotCode);
                            specialNotationRemarkList.Add("(D)Disclaimer opinion of the audited financial report.");
                            break;
                        default:
                            break;
                    }
                }

                if (remarks.Length >= 22)
                {
                    string specNotCode = remarks.Substring(21, 1).ToUpper().Trim();
                    if (specNotCode.Equals("L"))
                    {
                        specialNotationCodeList.Add(specNotCode);
                        specialNotationRemarkList.Add("(L)Late submission of financial report.");
                    }
                }

                if (remarks.Length >= 23)
                {
                    string specNotCode = remarks.Substring(22, 1).ToUpper().Trim();
                    if (specNotCode.Equals("S"))
                    {
                        specialNotationCodeList.Add(specNotCode);
                        specialNotationRemarkList.Add("(S)No sales based on latest financial report.");
                    }
                }

                // i runs from 24 to 30, reading zero-based positions 23–29. Any listed letter may
                // appear at any of these positions, and a repeated letter is added again. Position
                // 29 is also the watch-list mark, so an "X" there both sets IsWatchList and adds
                // notation X.
                for (int i = 24; i < 31; i++)
                {
                    // Each position is checked on its own, so a string that ends inside this range
                    // still yields the notations found before its end.
                    if (remarks.Length >= i)
                    {
                        string specNotCode = remarks.Substring(i - 1, 1).ToUpper().Trim();
                        switch (specNotCode)
                        {
                            case "C":
                                specialNotationCodeList.Add(specNotCode);
                                specialNotationRemarkList.Add("(C)Lawsuit against Listed Company, its subsidiary, and/or member of Board of Directors and Board of Commisioners of Listed Company which has Material impact");
                                break;
                            case "Q":
                                specialNotationCodeList.Add(specNotCode);
                                specialNotationRemarkList.Add("(Q)Restriction of business activity of Listed Company and/or its subsidiary by regulator");
                                break;
                            case "Y":
                                specialNotationCodeList.Add(specNotCode);
                                specialNotationRemarkList.Add("(Y)Listed Company has not held Annual General Meeting of Shareholders until 6 (six) months after the end of previous year");
                                break;
                            case "F":
                                specialNotationCodeList.Add(specNotCode);
                                specialNotationRemarkList.Add("(F)Administrative sanction from OJK due to minor offense");
                                break;
                            case "G":
                                specialNotationCodeList.Add(specNotCode);
                                specialNotationRemarkList.Add("(G)Administrative sanction from OJK due to moderate offense");
                                break;
                            case "V":
                                specialNotationCodeList.Add(specNotCode);
                                specialNotationRemarkList.Add("(V)Administrative sanction from OJK due to serious offense");
                                break;
                            case "X":
                                specialNotationCodeList.Add(specNotCode);
                                specialNotationRemarkList.Add("(X)The Listed Company meets the criteria for Equity Securities Under Special Monitoring");
                                break;
                            case "N":
                                specialNotationCodeList.Add(specNotCode);
                                specialNotationRemarkList.Add("(N)Listed Company is an Issuer with Multiple Voting Shares Structure and listed on Main Board or Development Board");
                                break;
                            case "K":
                                specialNotationCodeList.Add(specNotCode);
                                specialNotationRemarkList.Add("(K)Listed Company is an Issuer with Multiple Voting Shares Structure and listed on New Economy Board");
                                break;

                            case "I":
                                specialNotationCodeList.Add(specNotCode);
                                specialNotationRemarkList.Add("(I)Listed Company is an Issuer without Multiple Voting Shares Structure and listed on New Economy Board");
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Codes are '|'-joined (for example "B|E") and remarks are newline-joined in the
                // same order, so the i-th code matches the i-th remark line. Both are "" when
                // nothing matched.
                result.CACode = string.Join("|", caCodeList.ToArray());
                result.SpecialNotationCode = string.Join("|", specialNotationCodeList.ToArray());
                result.SpecialNotationRemarks = string.Join(Environment.NewLine, specialNotationRemarkList.ToArray());
            }

            return result;
        }

        /// <summary>
        /// Maps the sector character at position 14 to a code with a trailing '|'. It accepts both
        /// the numeric codes 1–9 and the letter codes of sectorDefault: "8" gives "FINANCE|" and
        /// "A" gives "IDXENERGY|". Strings under 15 characters and unknown characters give "".
        /// Unlike GetSectorNew, it changes no registry.
        /// </summary>
        private string GetSector(string data)
        {
            if (data.Length < 15)
            {
                return "";
            }

            // The parameter is reused to hold only the sector character.
            data = data.Substring(14, 1);

            string resVal = "";
            switch (data)
            {
                case "1":
                    resVal = "AGRI|";//"AGRICULTURE";
                    break;
                case "2":
                    resVal = "MINING|";//"MINING";
                    break;
                case "3":
                    resVal = "BASIC-IND|";//"BASIC INDUSTRI AND CHEMICAL";
                    break;
                case "4":
                    resVal = "MISC-IND|";//"MISCELLANEOUS INDUSTRY";
                    break;
                case "5":
                    resVal = "CONSUMER|";//"CONSUMER GOODS";
                    break;
                case "6":
                    resVal = "PROPERTY|";//"PROPERTY and Real Estate";
                    break;
                case "7":
                    resVal = "INFRASTRUC|";//"INFRASTRUCTURE, UTILITIES AND TRANSPORTATION";
                    break;
                case "8":
                    resVal = "FINANCE|";//"FINANCE";
                    break;
                case "9":
                    resVal = "TRADE|";//"TRADE, SERVICE AND INVESTMENT";
                    break;
                case "A":
                    resVal = "IDXENERGY|";//"Energy";
                    break;
                case "B":
                    resVal = "IDXBASIC|";//"Basic Material";
                    break;
                case "C":
                    resVal = "IDXINDUST|";//"Industrial";
                    break;
                case "D":
                    resVal = "IDXNONCYC|";//"Consumer Non-Cyclicals";
                    break;
                case "E":
                    resVal = "IDXCYCLIC|";//"Consumer Cyclicals";
                    break;
                case "F":
                    resVal = "IDXHEALTH|";//"Healthcare";
                    break;
                case "G":
                    resVal = "IDXFINANCE|";//"Financial";
                    break;
                case "H":
                    resVal = "IDXPROPERT|";//"Properti & Real Estate";
                    break;
                case "I":
                    resVal = "IDXTECHNO|";//"Technology";
                    break;
                case "J":
                    resVal = "IDXINFRAS|";//"Infrastructures";
                    break;
                case "K":
                    resVal = "IDXTRANS|";//"Transportation & Logistic";
                    break;
                case "Z":
                    resVal = "IDXINVEST|";//"Listed Investment Product";
                    break;

            }

            return resVal;
        }

        /// <summary>
        /// The key is the four characters at positions 14–17: the sector letter plus three digits.
        /// For example "A121" gives "Coal Production" and "Z111" gives "Mutual Fund / ETFs".
        /// Matching is case-sensitive, and unknown keys give "". Input shorter than 19 characters
        /// gives "".
        /// </summary>
        private static string GetSubIndustry(string data)
        {
            if (data.Length < 19)
            {
                return "";
            }

            // The first key character is the same one GetSectorNew uses for the sector, so each
            // sub-industry key starts with the sector character.
            data = data.Substring(14, 4);

            string resVal = "";
            switch (data)
            {
                case "A111":
                    resVal = "Oil & Gas Production & Refinery";
                    break;
                case "A112":
                    resVal = "Oil & Gas Storage & Distribution";
                    break;
                case "A121":
                    resVal = "Coal Production";
                    break;
                case "A122":
                    resVal = "Coal Distribution";
                    break;
                case "A131":
                    resVal = "Oil & Gas Drilling Service";
                    break;
                case "A132":
                    resVal = "Oil, Gas & Coal Equipment & Services";
                    break;
                case "A211":
                    resVal = "Alternative Energy Equipment";
                    break;
                case "A221":
                    resVal = "Alternative Fuels";
                    break;

                case "B111":
                    resVal = "Basic Chemicals";
                    break;
                case "B112":
                    resVal = "Agricultural Chemicals";
                    break;
                case "B113":
                    resVal = "Specialty Chemicals";
                    break;
                case "B121":
                    resVal = "Construction Materials";
                    break;
                case "B131":
                    resVal = "Containers & Packaging";
                    break;
                case "B141":
                    resVal = "Aluminum";
                    break;
                case "B142":
                    resVal = "Cooper";
                    break;
                case "B143":
                    resVal = "Gold";
                    break;
                case "B144":
                    resVal = "Iron & Steel";
                    break;
                case "B145":
                    resVal = "Precious Metals & Minerals";
                    break;
                case "B146":
                    resVal = "Diversified Metals & Minerals";
                    break;
                case "B147":
                    resVal = "Mining Equipment & Services";
                    break;
                case "B151":
                    resVal = "Timber";
                    break;
                case "B152":
                    resVal = "Paper";
                    break;
                case "B153":
                    resVal = "Diversified Forest";
                    break;

                case "C111":
                    resVal = "Aerospace & Defense";
                    break;
                case "C121":
                    resVal = "Building Products & Fixtures";
                    break;
                case "C131":
                    resVal = "Electrical Components & Equipment";
                    break;
                case "C132":
                    resVal = "Heavy Electrical Equipment";
                    break;
                case "C141":
                    resVal = "Construction Machinery & Heavy Vehicles";
                    break;
                case "C142":
                    resVal = "Agricultural & Farm Machinery";
                    break;
                case "C143":
                    resVal = "Industrial Machinery & Components";
                    break;
                case "C211":
                    resVal = "Diversified Industrial Trading";
                    break;
                case "C221":
                    resVal = "Commercial Printing";
                    break;
                case "C222":
                    resVal = "Environmental & Facilities Services";
                    break;
                case "C223":
                    resVal = "Office Supplies";
                    break;
                case "C224":
                    resVal = "Business Support Services";
                    break;
                case "C231":
                    resVal = "Human Resource & Employment Services";
                    break;
                case "C232":
                    resVal = "Research & Consulting Services";
                    break;
                case "C311":
                    resVal = "Multi-sector Holdings";
                    break;

                case "D111":
                    resVal = "Drug Retail & Distributors";
                    break;
                case "D112":
                    resVal = "Food Retail & Distributors";
                    break;
                case "D113":
                    resVal = "Supermarkets & Convenience Store";
                    break;
                case "D211":
                    resVal = "Liquors";
                    break;
                case "D212":
                    resVal = "Soft Drinks";
                    break;
                case "D221":
                    resVal = "Dairy Products";
                    break;
                case "D222":
                    resVal = "Processed Foods";
                    break;
                case "D231":
                    resVal = "Fish, Meat, & Poultry";
                    break;
                case "D232":
                    resVal = "Plantations & Crops";
                    break;
                case "D311":
                    resVal = "Tobacco";
                    break;
                case "D411":
                    resVal = "Household Products";
                    break;
                case "D421":
                    resVal = "Personal Care Products";
                    break;


                case "E111":
                    resVal = "Auto Parts & Equipment";
                    break;
                case "E112":
                    resVal = "Tires";
                    break;
                case "E121":
                    resVal = "Car Manufacturers";
                    break;
                case "E122":
                    resVal = "Motorcycle Manufacturers";
                    break;
                case "E211":
                    resVal = "Home Furnishings";
                    break;
                case "E212":
                    resVal = "Household Appliances";
                    break;
                case "E213":
                    resVal = "Housewares & Specialties";
                    break;
                case "E311":
                    resVal = "Consumer Electronics";
                    break;
                case "E321":
                    resVal = "Sport Equipment & Hobbies Goods";
                    break;
                case "E411":
                    resVal = "Clothing, Accessories & Bags";
                    break;
                case "E412":
                    resVal = "Footwear";
                    break;
                case "E413":
                    resVal = "Textiles";
                    break;
                case "E511":
                    resVal = "Gaming Venue";
                    break;
                case "E512":
                    resVal = "Hotels, Resorts & Cruise Lines";
                    break;
                case "E513":
                    resVal = "Travel Agencies";
                    break;
                case "E514":
                    resVal = "Recreational & Sports Facilities";
                    break;
                case "E515":
                    resVal = "Restaurants";
                    break;
                case "E521":
                    resVal = "Education Services";
                    break;
                case "E522":
                    resVal = "Consumer Support Services";
                    break;
                case "E611":
                    resVal = "Advertising";
                    break;
                case "E612":
                    resVal = "Broadcasting";
                    break;
                case "E613":
                    resVal = "Cable & Satellite";
                    break;
                case "E614":
                    resVal = "Consumer Publishing";
                    break;
                case "E621":
                    resVal = "Entertainment & Movie Production";
                    break;
                case "E711":
                    resVal = "Consumer Distributors";
                    break;
                case "E721":
                    resVal = "Internet & Homeshop Retail";
                    break;
                case "E731":
                    resVal = "Department Stores";
                    break;
                case "E741":
                    resVal = "Apparel & Textile Retail";
                    break;
                case "E742":
                    resVal = "Electronics Retail";
                    break;
                case "E743":
                    resVal = "Home Improvement Retail";
                    break;
                case "E744":
                    resVal = "Specialty Stores ";
                    break;
                case "E745":
                    resVal = "Automotive Retail";
                    break;

                case "F111":
                    resVal = "Equipment";
                    break;
                case "F112":
                    resVal = "Healthcare Supplies & Distributions";
                    break;
                case "F121":
                    resVal = "Healthcare Providers";
                    break;
                case "F211":
                    resVal = "Pharmaceuticals";
                    break;
                case "F221":
                    resVal = "Healthcare Research";
                    break;

                case "G111":
                    resVal = "Banks";
                    break;
                case "G211":
                    resVal = "Consumer Financing";
                    break;
                case "G221":
                    resVal = "Venture Capital";
                    break;
                case "G222":
                    resVal = "Specialize Business Financing";
                    break;
                case "G311":
                    resVal = "Investment Management";
                    break;
                case "G312":
                    resVal = "Investment Banking & Brokerage Services";
                    break;
                case "G313":
                    resVal = "Market Operators";
                    break;
                case "G314":
                    resVal = "Investment Service Support";
                    break;
                case "G411":
                    resVal = "Insurance Brokers";
                    break;
                case "G412":
                    resVal = "General Insurance";
                    break;
                case "G413":
                    resVal = "Life Insurance";
                    break;
                case "G414":
                    resVal = "Reinsurance";
                    break;
                case "G511":
                    resVal = "Financial Holdings";
                    break;
                case "G512":
                    resVal = "Investment Companies";
                    break;

                case "H111":
                    resVal = "Real Estate Development & Management";
                    break;
                case "H112":
                    resVal = "Real Estate Services";
                    break;

                case "I111":
                    resVal = "Online Applications & Services";
                    break;
                case "I121":
                    resVal = "IT Services & Consulting";
                    break;
                case "I131":
                    resVal = "Software";
                    break;
                case "I211":
                    resVal = "Networking Equipment";
                    break;
                case "I221":
                    resVal = "Computer Hardware";
                    break;
                case "I231":
                    resVal = "Electronic Equipment & Instruments";
                    break;
                case "I232":
                    resVal = "Electronic Components & Semiconductors";
                    break;

                case "J111":
                    resVal = "Airport Operators";
                    break;
                case "J112":
                    resVal = "Highways & Railtracks";
                    break;
                case "J113":
                    resVal = "Marine Ports & Services";
                    break;
                case "J211":
                    resVal = "Heavy Constructions & Civil Engineering";
                    break;
                case "J311":
                    resVal = "Wired Telecommunication Service";
                    break;
                case "J312":
                    resVal = "Integrated Telecommunication Service";
                    break;
                case "J321":
                    resVal = "Wireless Telecommunication Services";
                    break;
                case "J411":
                    resVal = "Electric Utilities";
                    break;
                case "J421":
                    resVal = "Gas Utilities";
                    break;
                case "J431":
                    resVal = "Water Utilities";
                    break;

                case "K111":
                    resVal = "Airlines";
                    break;
                case "K121":
                    resVal = "Passenger Marine Transportation";
                    break;
                case "K131":
                    resVal = "Rail";
                    break;
                case "K132":
                    resVal = "Road Transportation";
                    break;
                case "K211":
                    resVal = "Logistics & Deliveries";
                    break;

                case "Z111":
                    resVal = "Mutual Fund / ETFs";
                    break;
                case "Z112":
                    resVal = "Real Estate Investment Trusts";
                    break;
                case "Z113":
                    resVal = "Infrastructure Investment Trusts";
                    break;
                case "Z211":
                    resVal = "Government Bonds";
                    break;
                case "Z212":
                    resVal = "Corporate Bonds";
                    break;

            }

            return resVal;
        }

        /// <summary>
        /// Reads positions 5 to 5 + totalGroupCount (5–12), stopping early at the end of the
        /// string. Each character names up to five slots through remark2IndexMap, and position p
        /// covers index numbers 5·(p−5)+1 to 5·(p−5)+5 of indexDefault. Example: "7" at position 6
        /// → slots {1, 3} plus offset 5 → 6 and 8 → "PEFINDO25" and "ISSI". Characters not in the
        /// map, such as lower-case letters, "I", "O" or a space, add nothing.
        /// </summary>
        public ConcurrentBag<string> ProcessRemarkToIndex(string remark, string stockId)
        {
            ConcurrentBag<string> data = new ConcurrentBag<string>();
            int startIndex = 5;

            int lastPosition = startIndex + totalGroupCount;
            // The upper bound is inclusive, giving positions 5 through 12. A string of five
            // characters or fewer never enters the loop and yields an empty bag.
            for (int position = startIndex; position <= lastPosition && position < remark.Length; position++)
            {
                string remarkData = remark[position].ToString();

                if (remark2IndexMap.TryGetValue(remarkData, out var slots))
                {
                    // Position 5 has offset 0 (indexes 1–5) and position 11 has offset 30 (31–35,
                    // of which only 31 and 32 exist). Position 12 can only reach 36–40, none of
                    // which are in indexDefault.
                    int groupOffset = (position - startIndex) * 5;

                    foreach (int slot in slots)
                    {
                        if (indexDefault.TryGetValue(slot + groupOffset, out var itemIndexData))
                        {
                            // The entry is created the first time a code is seen and reused by
                            // every later call on this instance. The new entry copies Code and
                            // Name from the table.
                            var si = indexDictionary.GetOrAdd(itemIndexData.Code, _ => new IndexSectorsEntity
                            {
                                Code = itemIndexData.Code,
                                Name = itemIndexData.Name
                            });

                            // ConcurrentBag keeps duplicates, so the Contains check keeps one copy
                            // per stock. Ids longer than codeLengh are not registered.
                            if (!si.StockList.Contains(stockId) && stockId.Length <= codeLengh)
                                si.StockList.Add(stockId);

                            // Added to the result whether or not the stock was registered. No code
                            // repeats within one call, because each position covers distinct index
                            // numbers.
                            data.Add(itemIndexData.Code);
                        }
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Returns "SECTORCODE | Sub-industry" and registers the stock under the sector and its
        /// sub-industry. With "G111" at positions 14–17 the result is "IDXFINANCE | Banks". Strings
        /// under 15 characters, or a sector character outside sectorDefault (including the digits),
        /// give "" and register nothing. With 15–18 characters the sector is still found but the
        /// sub-industry is "", giving "IDXFINANCE | ".
        /// </summary>
        private string GetSectorNew(string remarks, string stockId)
        {
            if (remarks.Length < 15)
                return "";

            // Computed before remarks is overwritten below, because GetSubIndustry needs the full
            // string.
            var subSector = GetSubIndustry(remarks);

            remarks = remarks.Substring(14, 1);

            if (sectorDefault.ContainsKey(remarks))
            {
                var res = sectorDefault[remarks];

                // The sector code is the registry key; the entry is created on first use and then
                // shared by later calls.
                var si = SectorDictionary.GetOrAdd(res.Code, _ => new IndexSectorsEntity
                {
                    Code = res.Code,
                    Name = res.Name
                });

                // Same rule as in ProcessRemarkToIndex: one copy per stock, and only ids of at
                // most codeLengh characters.
                if (!si.StockList.Contains(stockId) && stockId.Length <= codeLengh)
                    si.StockList.Add(stockId);

                // Sub-sector bags are keyed by the trimmed, upper-cased name, such as "BANKS". An
                // empty or unknown sub-industry gets the key "", grouping those stocks under an
                // empty-named sub-sector. The bag is created even when the stock id is too long to
                // be added.
                var ssl = si.SubSectorList.GetOrAdd(subSector.Trim().ToUpper(), _ => new ConcurrentBag<string>());

                if (!ssl.Contains(stockId) && stockId.Length <= codeLengh)
                    ssl.Add(stockId);

                // The returned sub-industry keeps its original casing, unlike the registry key,
                // and the separator here has a space on each side.
                return res.Code + " | " + subSector;
            }

            return "";
        }
    }
}
