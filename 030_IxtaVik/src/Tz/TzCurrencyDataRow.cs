/*
 * Row type tagged with TzTable.Currency; ToString returns the StringTrimValue of its isoCode
 * entry.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Currency )]
    public class TzCurrencyDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzCurrencyFilter.isoCode ].StringTrimValue;
        }

        public TzCurrencyDataRow() { }
    }
}
