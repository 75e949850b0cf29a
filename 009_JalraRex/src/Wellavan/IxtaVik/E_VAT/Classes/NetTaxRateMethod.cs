/*
 * Net tax rate method using TurnoverTaxRate entries for its supplies per rate.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class NetTaxRateMethod : TaxRateMethod<TurnoverTaxRate>
    { }
}
