/*
 * Row type tagged with TzTable.Language; ToString returns the StringTrimValue of its code entry.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Language )]
    public class TzLanguageDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzLanguageFilter.code ].StringTrimValue;
        }

        public TzLanguageDataRow() { }
    }
}
