using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Data;
using System.Xml.Serialization;
using Microsoft.SqlServer.Server;

namespace IxtaVik.DataView
{
    /// <summary>
    /// Base class for invoice data view. Databinification depends on TClass. DateView depends on TDataView  
    /// </summary>
    /// <typeparam name="TDataView">TzDataViewInvoice object data type</typeparam>
    /// <typeparam name="TClass">Invoice data type</typeparam>
    public class InvoiceDataViewManagerBase<TDataView, TClass> : DataViewManager<TDataView, TClass> where TDataView : TzDataView, new() where TClass : new()
    {
        internal override TzCommand Command
        {
            get { return TzCommand.CMD_INVOICES_GET; }
        }

        // -------------------
        //      CONSTUCT
        // -------------------

        public InvoiceDataViewManagerBase():base()
        {
        }
    }

    /// <summary>
    /// manager for receivables
    /// </summary>
    /// <typeparam name="TClass">Reciveable invoice data type</typeparam>
    public class ReceivablesDataViewManagerBase<TClass> : InvoiceDataViewManagerBase<TzDataViewReceivablesInvoice, TClass> where TClass : new()
    {
        public ReceivablesDataViewManagerBase():base()
        {
        }
    }

    /// <summary>
    /// Manager for payables
    /// </summary>
    /// <typeparam name="TClass">Payable invoice data type</typeparam>
    public class PayablesDataViewManagerBase<TClass> : InvoiceDataViewManagerBase<TzDataViewPayablesInvoice, TClass> where TClass : new()
    {
        public PayablesDataViewManagerBase() : base()
        {
        }
    }

    /// <summary>
    /// Implementation of manager for Receivables
    /// </summary>
    public class ReceivablesDataViewManager : ReceivablesDataViewManagerBase<ReceivablesInvoiceDataView>
    {
    }

    /// <summary>
    /// Implementation for Payables
    /// </summary>
    public class PayablesDataViewManager : PayablesDataViewManagerBase<PayablesInvoiceDataView>
    {
    }
}
