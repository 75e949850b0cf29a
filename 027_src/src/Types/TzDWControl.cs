namespace IxtaVik
{
    public enum TzDWControl
    {
        [TzLocalization(TzLocalizationItem.InfoBarCode, "barCode")]
        barCode,
        [TzLocalization(TzLocalizationItem.InfoInvoiceNum, "invoiceNum")]
        invoiceNum,
        [TzLocalization(TzLocalizationItem.InfoFreeInvoiceNum, "freeInvoiceNum")]
        freeInvoiceNum,
        // Namen, unter denen die Rechnungsmaske (015 InvoiceTransactionEditor) ihre Felder an DocuWare meldet
        InvoiceNum = invoiceNum,
        InvoiceLink = freeInvoiceNum,
        InvoiceBarCode = barCode,
    }
}
