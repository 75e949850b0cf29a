/*
 * Binds the generic manager to invoice views. Every invoice manager issues DataViewDoList, the
 * receivables and payables bases fix the view type, and the two concrete managers fix the row
 * class that MapData fills. ReceivablesInvoiceDataView is used for receivables and
 * PayablesInvoiceDataView for payables.
 */
using System.Runtime.InteropServices;
using IxtaVik;
using System.Data;

namespace DradaVel.DataView
{
    [ComVisible(false)]
    public class InvoiceDataViewManagerBase<TDataView, TClass> : DataViewManager<TDataView, TClass>
        where TDataView : TzDataView, new()
        where TClass : new()
    {
        internal override TzCommand Command
        {
            get { return TzCommand.DataViewDoList; }
        }
    }

    [ComVisible(false)]
    public class ReceivablesDataViewManagerBase<TClass> : InvoiceDataViewManagerBase<TzDataViewReceivablesInvoice, TClass>
        where TClass : new()
    {
    }

    [ComVisible(false)]
    public class PayablesDataViewManagerBase<TClass> : InvoiceDataViewManagerBase<TzDataViewPayablesInvoice, TClass>
        where TClass : new()
    {
    }

    [ComVisible(false)]
    public class ReceivablesDataViewManager : ReceivablesDataViewManagerBase<ReceivablesInvoiceDataView>
    {
    }

    [ComVisible(false)]
    public class PayablesDataViewManager : PayablesDataViewManagerBase<PayablesInvoiceDataView>
    {
    }
}
