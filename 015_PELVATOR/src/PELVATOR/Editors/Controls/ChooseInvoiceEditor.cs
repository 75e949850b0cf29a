using System.Windows.Forms;
using IxtaVik;

namespace PelvaTor
{
    public enum ChooseInvoiceMode
    {
        ESRPayments,
        StandingOrder
    }

}
