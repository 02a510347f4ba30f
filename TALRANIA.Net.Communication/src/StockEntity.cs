/*
 * Carries one stock's reference and trading attributes as plain settable properties. Instances
 * sort by StockId through CompareTo, and Clone gives a member-by-member copy. Apart from
 * IntructionCode and SectorColor, string properties stay null after the parameterless constructor.
 */
using System;
using System.ComponentModel;

namespace TALRANIA.Net.Communication
{
    public class StockEntity : ICloneable, IComparable<StockEntity>
    {
		#region --- Member Variable ---
		public string StockId { get; set; }
		public string StockName { get; set; }
		public string StockType { get; set; }
		public string Scriptless { get; set; }
		public double LotInShare { get; set; }
		public string PreOpening { get; set; }
		public string CurrencyId { get; set; }
		public string StockOptionId { get; set; }
		public double ClosePrice { get; set; }
		public double Liquidity { get; set; }
		public double Haircut { get; set; }
		public double IncomeTax { get; set; }
		public double MinimumStep { get; set; }
		public bool Margin { get; set; }
		public bool Short { get; set; }
		public int RecordRowNumber { get; set; }
		public int RecordCount { get; set; }
		public string SuspendBuy { get; set; }
		public string SuspendSell { get; set; }
		public string VersionRevision { get; set; }
		public string SectorID { get; set; }
		public double MarginHaircut { get; set; }
		public double RegProductLimit { get; set; }
		public double MarginProductLimit { get; set; }
		public double InstProductLimit { get; set; }
		public double RegMultiplier { get; set; }
		public double OTMultiplier { get; set; }
		public string StockCategory { get; set; }
		public string MarketId { get; set; }
		public string Status { get; set; }
		public string Remarks2 { get; set; }
		public bool isSyariah { get; set; }
		public double ExercisePrice { get; set; }
		public string MarginPlus { get; set; }
		public string MinimumTopUp { get; set; }
		public string MinimumSubscribes { get; set; }
		public string StrikePrice { get; set; }

		/// <summary>
		/// Browsable(false) hides a property from property grids and other
		/// System.ComponentModel-aware views, while leaving it readable and writable in code.
		/// </summary>
		[Browsable(false)]
		public bool IsWatchList { get; set; }

        [Browsable(false)]
        public string SpecialNotation { get; set; }

        [Browsable(false)]
        public string SpecialNotationRemarks { get; set; }

        public bool Akselerasi { get; set; }

		[Browsable(false)]
		public string BoardType { get; set; }

		/// <summary>
		/// Starts as an empty string rather than null, so it can be read without a null check.
		/// </summary>
		public string IntructionCode { get; set; } = "";

		public string SectorColor { get; set; } = "";

		[Browsable(false)]
		public long RowVersion { get; set; }

		public double ListedShares { get; set; }

		//Harga IPO
		public double IpoPrice { get; set; }

		public double PriceARA { get; set; }
		public double PriceARB { get; set; }

        #endregion

        #region --- Constructor ---

        public StockEntity()
        {
        }

        #endregion

        #region --- Function ---

        /// <summary>
        /// Orders by StockId using string.CompareTo, which is culture-sensitive. A null other sorts
        /// before this instance by returning 1. This instance's StockId must be non-null, or the
        /// call throws.
        /// </summary>
        public int CompareTo(StockEntity other)
        {
            if (other == null)
            {
                return 1;
            }
            else
            {
                return StockId.CompareTo(other.StockId);
            }
        }

        /// <summary>
        /// All members are strings or value types, so the copy can be changed without affecting the
        /// original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
