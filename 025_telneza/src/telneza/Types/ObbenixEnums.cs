using IxtaVik;

namespace ObbenixEnums
{
    /// <summary>
    /// Art der Buchung in der Tabelle "Transaction" (transactionTypeFID), wie sie der Server liest.
    /// </summary>
    public enum TransType
    {
        Transaction = TzTransactionType.Simple,
        Invoice = TzTransactionType.Invoice
    }

    /// <summary>
    /// Auswahl der Rechnungen (openStatus), wie sie der Server als <see cref="TzInvoiceSelectEnum"/> liest.
    /// </summary>
    public enum EInvoiceState
    {
        InvoiceAll = TzInvoiceSelectEnum.All,
        InvoiceOpen = TzInvoiceSelectEnum.NotConfirmedOpen
    }

    /// <summary>
    /// Berichtsgruppe (reportGroup), wie sie der Server als <see cref="TzReportGroup"/> liest.
    /// </summary>
    public enum ReportGroup
    {
        None = TzReportGroup.NONE
    }

    /// <summary>
    /// Vorgabe, die CMD_NUMRANGE_SET_DEF setzt (defEnum): der Nummernkreis der einfachen Buchungen des Geschäftsjahrs.
    /// </summary>
    public enum NumRangeDefEnum
    {
        DefaultForCustTrans = TzUserFiscalYearFilter.defSimpleNumRangeFID
    }

    /// <summary>
    /// Tabelle, für die der Nummernkreis vorgegeben wird (defTable).
    /// </summary>
    public enum NumRangeDefType
    {
        Transaction = TzTable.Transaction
    }
}
