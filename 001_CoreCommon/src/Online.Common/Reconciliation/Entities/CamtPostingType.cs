/*
 * Defines three posting kinds; every further name is an alias that shares the normal or fee value.
 */
namespace Obbenix.Core.Common.Reconciliation.Entities
{
    public enum CamtPostingType
    {
        normal,
        fee,
        FCToAcc,

        // Namen der Aufrufer
        MainPosting = normal,
        Transaction = normal,
        InvoicePayment = normal,
        Fee = fee,
        FeePosting = fee,
        Commission = fee,
        Charge = fee,
        Charges = fee,
    }
}
