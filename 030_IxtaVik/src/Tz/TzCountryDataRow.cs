/*
 * Row type tagged with TzTable.Country; ToString returns the StringTrimValue of its code entry.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Country )]
    public class TzCountryDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzCountryFilter.code ].StringTrimValue;
        }

        public TzCountryDataRow() { }
    }
}
