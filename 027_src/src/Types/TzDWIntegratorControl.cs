namespace IxtaVik
{
    public enum TzDWIntegratorControl
    {
        de_InvoiceNum,
        tb_FreeInvoiceNum,
        tb_BarCode,
        // Namen, unter denen die Rechnungsmasken (015 InvoiceTransactionEditor) ihre Felder für DocuWare benennen
        InvoiceNum = de_InvoiceNum,
        FreeInvoiceNum = tb_FreeInvoiceNum,
        InvoiceBarCode = tb_BarCode,
    }
}
