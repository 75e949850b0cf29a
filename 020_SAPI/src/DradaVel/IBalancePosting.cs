using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Posting of expression account statement
    /// </summary>
    [Guid("A5060428-F459-407F-B1FE-A9471771F80E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBalancePosting
    {
        /// <summary>
        /// Document number
        /// </summary>
        [DispId(0)]
        int DocNum { get; }
        /// <summary>
        /// Document date
        /// </summary>
        [DispId(1)]
        DateTime DocDate { get; }
        /// <summary>
        /// Posting text
        /// </summary>
        [DispId(2)]
        string Text { get; }
        /// <summary>
        /// Contra account code
        /// </summary>
        [DispId(3)]
        string ContraAccountCode { get; }
        /// <summary>
        /// Debit amount
        /// </summary>
        [DispId(4)]
        decimal DebitAmount { get; }
        /// <summary>
        /// Credit amont
        /// </summary>
        [DispId(5)]
        decimal CreditAmount { get; }
        /// <summary>
        /// VAT amount
        /// </summary>
        [DispId(6)]
        decimal VatAmount { get; }
        /// <summary>
        /// VAT type
        /// </summary>
        [DispId(7)]
        string VatCode { get; }
        /// <summary>
        /// VAT percentage
        /// </summary>
        [DispId(8)]
        decimal VatPercent { get; }
        /// <summary>
        /// Balance
        /// </summary>
        [DispId(9)]
        decimal Balance { get; }
        /// <summary>
        /// Currency
        /// </summary>
        [DispId(10)]
        string CurrencyCode { get; }
        /// <summary>
        /// FC amount
        /// </summary>
        [DispId(11)]
        decimal FcAmount { get; }
        /// <summary>
        /// Exchange rate
        /// </summary>
        [DispId(12)]
        decimal ExchangeRate { get; }
        /// <summary>
        /// Debit FC amount
        /// </summary>
        [DispId(13)]
        decimal DebitFcAmount { get; }
        /// <summary>
        /// Credit FC amount
        /// </summary>
        [DispId(14)]
        decimal CreditFcAmount { get; }
        /// <summary>
        /// FC balance
        /// </summary>
        [DispId(15)]
        decimal BalanceFC { get; }
        /// <summary>
        /// Party number
        /// </summary>
        [DispId(16)]
        int PartyNum { get; }
        /// <summary>
        /// Party name
        /// </summary>
        [DispId(17)]
        string PartyName { get; }
        /// <summary>
        /// Invoice or AR item number
        /// </summary>
        [DispId(18)]
        int InvoiceNum { get; }
        /// <summary>
        /// Invoice number
        /// </summary>
        [DispId(19)]
        string FreeInvoiceNum { get; }
        /// <summary>
        /// Cost center code
        /// </summary>
        [DispId(20)]
        string CostCenterCode { get; }
        /// <summary>
        /// User name
        /// </summary>
        [DispId(21)]
        string UserName { get; }
        /// <summary>
        /// Entry date
        /// </summary>
        [DispId(22)]
        DateTime ModifyDate { get; }
        /// <summary>
        /// Flag yes for result posting
        /// </summary>
        [DispId(23)]
        bool IsCFPosting { get; }
        /// <summary>
        /// VAT ID
        /// </summary>
        [DispId(24)]
        int VatFID { get; }
        /// <summary>
        /// Currency ID
        /// </summary>
        [DispId(25)]
        int CurrencyFID { get; }
        /// <summary>
        /// Type of posting ID
        /// </summary>
        [DispId(26)]
        int PostingTypeFID { get; }
        /// <summary>
        /// Transaction ID
        /// </summary>
        [DispId(27)]
        Guid TransactionFID { get; }
        /// <summary>
        /// Type of document
        /// </summary>
        [DispId(28)]
        string DocType { get; }
        /// <summary>
        /// Flag if the posting has any document (scanned)
        /// </summary>
        [DispId(29)]
        bool HasAnyDocument { get; }
    }
}
