using System.Windows.Forms;
using IxtaVik;

namespace PelvaTor
{
    public enum ChooseInvoiceMode
    {
        ESRPayments,
        StandingOrder,
        // Name der Rechnungsauswahl (015 TzFormChooseInvoice): offene Rechnung zu einer Zahlung wählen
        Order = ESRPayments,
    }

}
