// ReSharper disable once UnusedMember.Global
namespace PelvaTor
{
    public partial class TzInvoiceTransactionEditor : TzCompoundTransactionEditor
    {
        public enum InvoiceButtonState
        {
            FirstPosting,
            UpdatePosting,
            SaveInvoice,
            // Name, unter dem die Schaltfläche der ersten Buchung (Client/transactioneditors) den Zustand prüft
            CreatePosting = FirstPosting,
        }
    }
}
