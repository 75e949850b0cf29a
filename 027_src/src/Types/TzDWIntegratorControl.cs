namespace IxtaVik
{
    public enum TzDWIntegratorControl
    {
        de_InvoiceNum,
        tb_FreeInvoiceNum,
        tb_BarCode
    }
}
