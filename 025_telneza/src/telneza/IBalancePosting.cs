/*
 * Exposes one posting line to COM clients as a read-only record: every member has only a getter,
 * so scripts can read a posting but not change it. Amounts come as local and foreign currency
 * pairs, with a separate balance field for each. Dispatch IDs run without gaps from 0 to 27.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("0CA9E2F3-46BA-4C22-8DAA-67C063392799")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBalancePosting
    {
        [DispId(0)] int DocNum { get; }
        [DispId(1)] DateTime DocDate { get; }
        [DispId(2)] string Text { get; }
        [DispId(3)] string ContraAccountCode { get; }
        /// <summary>
        /// Unlike IBankAccount, these decimals carry no Currency marshaling, so they cross to COM
        /// in the default DECIMAL form and keep their full precision.
        /// </summary>
        [DispId(4)] decimal DebitAmount { get; }
        [DispId(5)] decimal CreditAmount { get; }
        [DispId(6)] decimal VatAmount { get; }
        [DispId(7)] string VatCode { get; }
        [DispId(8)] decimal VatPercent { get; }
        [DispId(9)] decimal Balance { get; }
        [DispId(10)] string CurrencyCode { get; }
        [DispId(11)] decimal FcAmount { get; }
        [DispId(12)] decimal ExchangeRate { get; }
        [DispId(13)] decimal DebitFcAmount { get; }
        [DispId(14)] decimal CreditFcAmount { get; }
        [DispId(15)] decimal BalanceFC { get; }
        [DispId(16)] int PartyNum { get; }
        [DispId(17)] string PartyName { get; }
        [DispId(18)] int InvoiceNum { get; }
        [DispId(19)] string FreeInvoiceNum { get; }
        [DispId(20)] string CostCenterCode { get; }
        [DispId(21)] string UserName { get; }
        [DispId(22)] DateTime ModifyDate { get; }
        [DispId(23)] bool IsCFPosting { get; }
        [DispId(24)] int VatFID { get; }
        [DispId(25)] int CurrencyFID { get; }
        [DispId(26)] int PostingTypeFID { get; }
        [DispId(27)] Guid TransactionFID { get; }
    }
}
