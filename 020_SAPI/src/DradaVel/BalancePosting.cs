/*
 * Carries one account posting as a COM-visible object. Unlike the other row classes, every value
 * sits in an ordinary auto-property instead of going through the inherited column indexer, and no
 * table is named for the base, so amounts, codes and keys are filled and read purely as plain .NET
 * properties.
 */
namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM callers reach these members
    /// only through IBalancePosting.
    /// </summary>
    [Guid("CB99CE99-E4A7-40E9-98D6-08BC15AB53D3"), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class BalancePosting : TzDataRow, IBalancePosting
    {
        public int DocNum { get; set; }
        public string DocType { get; set; }
        public System.DateTime DocDate { get; set; }
        public string Text { get; set; }
        public string AccountCode { get; set; }
        public string ContraAccountCode { get; set; }
        public decimal DebitAmount { get; set; }
        public decimal CreditAmount { get; set; }
        public decimal VatAmount { get; set; }
        public string VatCode { get; set; }
        public decimal VatPercent { get; set; }
        public decimal Balance { get; set; }
        public string CurrencyCode { get; set; }
        public decimal FcAmount { get; set; }
        public decimal ExchangeRate { get; set; }
        public decimal DebitFcAmount { get; set; }
        public decimal CreditFcAmount { get; set; }
        public decimal BalanceFC { get; set; }
        public int PartyNum { get; set; }
        public string PartyName { get; set; }
        public int InvoiceNum { get; set; }
        public string FreeInvoiceNum { get; set; }
        public string CostCenterCode { get; set; }
        public string UserName { get; set; }
        public System.DateTime ModifyDate { get; set; }
        public bool IsCFPosting { get; set; }

        public int VatFID { get; set; }
        public int CurrencyFID { get; set; }
        public int PostingTypeFID { get; set; }
        /// <summary>
        /// Unlike the integer foreign keys beside it, the transaction key is a Guid.
        /// </summary>
        public Guid TransactionFID { get; set; }
        public bool HasAnyDocument { get; set; }
        public int PostingIndex { get; set; }
        public bool IsInCostCenterTransaction { get; set; }

        /// <summary>
        /// Nested postings of the same type; nothing here creates the array, so it stays null until
        /// a caller assigns one.
        /// </summary>
        public BalancePosting[] ContraPostings { get; set; }
    }
}
