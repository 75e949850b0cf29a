namespace IxtaVik
{
    public enum TzDWControl
    {
        [TzLocalization(TzLocalizationItem.InfoBarCode, "barCode")]
        barCode,
        [TzLocalization(TzLocalizationItem.InfoInvoiceNum, "invoiceNum")]
        invoiceNum,
        [TzLocalization(TzLocalizationItem.InfoFreeInvoiceNum, "freeInvoiceNum")]
        freeInvoiceNum
    }
}
