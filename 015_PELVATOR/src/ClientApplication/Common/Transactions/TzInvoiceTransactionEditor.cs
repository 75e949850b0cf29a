// ReSharper disable once UnusedMember.Global
namespace PelvaTor
{
    public partial class TzInvoiceTransactionEditor : TzCompoundTransactionEditor
    {
        public enum InvoiceButtonState
        {
            FirstPosting,
            UpdatePosting,
            SaveInvoice
        }
    }
}
