/*
 * Row type tagged with TzTable.CurrencyRate, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.CurrencyRate )]
    public class TzCurrencyDataRateRow : TzDataRow {
        public TzCurrencyDataRateRow() { }
    }
}
