/*
 * Holds one client's account record: identity, trading limits and margin ratios, commissions,
 * contact and bank details, IPO identifiers and report flags, all as plain settable properties.
 * The constructor runs initDefaultVlaue, which gives most properties an empty string, false, 0 or
 * -1; the four IPO strings are left null and PortfolioHeader false. GetClientCategory maps
 * category text to the nested eClientCategory enum, the two approve method getters turn stored
 * integer codes into display text through one shared table, and Clone makes a shallow copy.
 */
using System;

namespace TALRANIA.Net.Communication
{
    public class ClientEntity : ICloneable
    {
        #region Simple Accessors
        public string ClientID { get; set; }
        public string ClientName { get; set; }
        public string ClientType { get; set; }
        public string ClientCategory { get; set; }
        /// <summary>
        /// Not derived from ClientCategory by this class; callers can fill it from the text with
        /// GetClientCategory.
        /// </summary>
        public eClientCategory EnumClientCategory { get; set; }
        public bool Group { get; set; }
        public string GroupID { get; set; }
        public string Nationality { get; set; }
        public bool Afiliated { get; set; }
        public string OfficeID { get; set; }
        public string SalesPersonID { get; set; }

        public bool Void { get; set; }
        public bool Suspend { get; set; }
        public bool SuspendBuy { get; set; }
        public bool SuspendSell { get; set; }
        public bool FullSubscribed { get; set; }
        public bool NoSubscribed { get; set; }
        public int Tplus { get; set; }
        public double CreditLimit { get; set; }
        public double MaxCreditLimit { get; set; }
        public double MinCreditLimit { get; set; }
        public double CashMargin { get; set; }
        public double StockMargin { get; set; }
        public double MarginRatio { get; set; }
        public double TopUpRatio { get; set; }
        public double ForceSellRatio { get; set; }
        public double CollateralLimit { get; set; }
        public double Shortlimit { get; set; }
        public double BuyCommissionPercent { get; set; }
        public double SellCommissionPercent { get; set; }
        public bool NoApprove { get; set; }
        public bool AllowShortSell { get; set; }
        public bool MarginStockOnly { get; set; }
        public bool ShortSellStockOnly { get; set; }
        /// <summary>
        /// Integer codes shown through approveMethodParse; -1, the constructor's value, is not one
        /// of the named codes and displays as "-1".
        /// </summary>
        public int BuyApproveMethod { get; set; }
        public int SellApproveMethod { get; set; }
        public string ClientIDReguler { get; set; }

        public int RecordNo { get; set; }
        public int RecordTotal { get; set; }

        public string ComplianceID { get; set; }
        public string DealerID { get; set; }
        public string ControllerID { get; set; }
        public string AltCode { get; set; }
        public double BuyLimit { get; set; }
        public double SellLimit { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Cellular { get; set; }
        public string BankAcc { get; set; }
        public double CommissionOT { get; set; }
        public bool AllowShortSellStockOnly { get; set; }
        public string FixRoutingCode { get; set; }
        #endregion

        #region New FIX Extend
        public string Address { get; set; }
        public string Email { get; set; }
        public double NetAssets { get; set; }
        public double WHTPercent { get; set; }
        public double MinimumFee { get; set; }
        public double OTCFee { get; set; }
        public double OverLimit { get; set; }
        public string PaymentTerm { get; set; }
        public double PenaltyPercent { get; set; }
        #endregion

        #region Report Extend
        public string RDN { get; set; }
        public string InterBank { get; set; }
        public string BankIDSavings { get; set; }

        public string BankID1 { get; set; }
        public string BankAccountNo1 { get; set; }
        public string BankAccountName1 { get; set; }

        public string BankID2 { get; set; }
        public string BankAccountNo2 { get; set; }
        public string BankAccountName2 { get; set; }

        public string BankID3 { get; set; }
        public string BankAccountNo3 { get; set; }
        public string BankAccountName3 { get; set; }

        public string BankID4 { get; set; }
        public string BankAccountNo4 { get; set; }
        public string BankAccountName4 { get; set; }
        #endregion

        #region IPO info
        /// <summary>
        /// Not set by the constructor, so these stay null until assigned.
        /// </summary>
        public string KSEISubAccountNo { get; set; }
        public string KSEISingleID { get; set; }
        public string InvestorFundAccountID { get; set; }
        public string RiskProfileLevel { get; set; }
        #endregion

        #region other report
        public bool PortfolioHeader { get; set; }
        #endregion

        public long RowVersion { get; set; }

        /// <summary>
        /// eUnknown is ordinal 0 and so equals default(eClientCategory), but GetClientCategory
        /// never returns it and the constructor starts at eReguler.
        /// </summary>
        public enum eClientCategory
        {
            eUnknown,
            eReguler,
            eMargin,
            eSyariah,
            eInstitusi,
            eShort
        };

        #region Complex Accessors
        /// <summary>
        /// e.g. ClientID "C1" and ClientName "N" give "C1 - N"; ClientAltName does the same with
        /// AltCode in front.
        /// </summary>
        public string ClientIDName { get { return ClientID + " - " + ClientName; } }
        public string ClientAltName { get { return AltCode + " - " + ClientName; } }

        #endregion

        /// <summary>
        /// Maps codes 0 to 4 to their display names; any other value, such as the default -1 or 7,
        /// is returned as its number in text.
        /// </summary>
        private string approveMethodParse(int approveMethod)
        {
            switch (approveMethod)
            {
                case 0: return "Allow Order";
                case 1: return "Full Approve";
                case 2: return "Partial Approve";
                case 3: return "Full Reject";
                case 4: return "Partial Reject";
                default: return approveMethod.ToString();
            }
        }

        /// <summary>
        /// Buy and sell getters share approveMethodParse, so both sides use the same code table.
        /// </summary>
        public string GetBuyApproveMethodString()
        {
            return approveMethodParse(this.BuyApproveMethod);
        }

        public string GetSellApproveMethodString()
        {
            return approveMethodParse(this.SellApproveMethod);
        }

        /// <summary>
        /// Matches case-insensitively through ToUpper, e.g. "margin" gives eMargin; any unmatched
        /// text, including "" or "REGULER", gives eReguler. A null category throws
        /// NullReferenceException.
        /// </summary>
        public static eClientCategory GetClientCategory(string category)
        {
            switch (category.ToUpper())
            {
                case "RG-SYARIAH": return eClientCategory.eSyariah;
                case "MARGIN": return eClientCategory.eMargin;
                case "INSTITUSI": return eClientCategory.eInstitusi;
                case "SHORT": return eClientCategory.eShort;
                default: return eClientCategory.eReguler;
            }
        }

        public ClientEntity()
        {
            initDefaultVlaue();
        }

        /// <summary>
        /// Strings start empty rather than null, so ClientIDName and ClientAltName give " - " on a
        /// fresh instance instead of relying on null concatenation.
        /// </summary>
        private void initDefaultVlaue()
        {
            ClientID = "";
            ClientName = "";
            ClientType = "";
            ClientCategory = "";
            // Starts at eReguler, the same fallback GetClientCategory uses, not eUnknown.
            EnumClientCategory = eClientCategory.eReguler;
            Group = false;
            GroupID = "";
            Nationality = "";
            Afiliated = false;
            OfficeID = "";
            SalesPersonID = "";
            Void = false;
            Suspend = false;
            SuspendBuy = false;
            SuspendSell = false;
            FullSubscribed = false;
            NoSubscribed = false;
            Tplus = 0;
            CreditLimit = 0;
            MaxCreditLimit = 0;
            MinCreditLimit = 0;
            CashMargin = 0;
            StockMargin = 0;
            MarginRatio = 0;
            TopUpRatio = 0;
            ForceSellRatio = 0;
            CollateralLimit = 0;
            Shortlimit = 0;
            BuyCommissionPercent = 0;
            SellCommissionPercent = 0;
            NoApprove = false;
            AllowShortSell = false;
            MarginStockOnly = false;
            ShortSellStockOnly = false;
            // -1 is outside the codes 0 to 4, so the getters return "-1" until a real method is
            // set.
            BuyApproveMethod = -1;
            SellApproveMethod = -1;
            ClientIDReguler = "";
            RecordNo = 0;
            RecordTotal = 0;
            ComplianceID = "";
            DealerID = "";
            ControllerID = "";
            AltCode = "";
            BuyLimit = 0;
            SellLimit = 0;
            Phone = "";
            Fax = "";
            Cellular = "";
            BankAcc = "";
            CommissionOT = 0;
            AllowShortSellStockOnly = false;
            FixRoutingCode = "";
            Address = "";
            Email = "";
            NetAssets = 0;
            WHTPercent = 0;
            MinimumFee = 0;
            OTCFee = 0;
            OverLimit = 0;
            PaymentTerm = "";
            PenaltyPercent = 0;
            RDN = "";
            InterBank = "";
            BankIDSavings = "";
            BankID1 = "";
            BankAccountNo1 = "";
            BankAccountName1 = "";
            BankID2 = "";
            BankAccountNo2 = "";
            BankAccountName2 = "";
            BankID3 = "";
            BankAccountNo3 = "";
            BankAccountName3 = "";
            BankID4 = "";
            BankAccountNo4 = "";
            BankAccountName4 = "";
            RowVersion = 0;
        }

        /// <summary>
        /// Shallow copy; the fields are strings, numbers, bools or the enum, so assigning a
        /// property on the copy leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
