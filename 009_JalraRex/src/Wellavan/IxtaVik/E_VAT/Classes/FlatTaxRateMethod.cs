/*
 * Flat tax rate method whose per-rate supplies also name an activity.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class FlatTaxRateMethod : TaxRateMethod<ActivityTurnoverTaxRate>
    { }
}
