/*
 * Holds the parsed values of one stock's remarks as plain settable properties, with no logic of
 * its own.
 */
using System.Collections.Concurrent;

namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// What SecurityRemarksManager reads from one stock's remarks string.
    /// </summary>
    public class SecurityRemarksData
    {
        public string Code { get; set; }
        public string CorporateActionData { get; set; }
        public string StockType { get; set; }
        public bool PreOpeningStock { get; set; }
        public string BoardID { get; set; }
        public string BoardName { get; set; }
        public bool IsWatchList { get; set; }
        /// <summary>
        /// This has no initializer, so it stays null until a bag is assigned. The bag then lets
        /// several threads add index codes at once.
        /// </summary>
        public ConcurrentBag<string> IndexMember { get; set; }
        public string SectorMember { get; set; }
        public bool IsSyariah { get; set; }
        public string CACode { get; set; }
        public string SpecialNotationCode { get; set; }
        public string SpecialNotationRemarks { get; set; }
    }
}
