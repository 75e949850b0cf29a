/*
 * Lists the invoice kinds a filter can select; All is the default zero value.
 */
using System;

//---------------------------------------------------------------------------------------------------------------
namespace IxtaVik
{

    public enum TzInvoiceTypeFilter 
    {
        All,
        Sales,
        CreditNote,
        Purchase,
        DebitNote
    }
    
}
