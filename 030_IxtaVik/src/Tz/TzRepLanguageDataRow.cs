/*
 * Row type tagged with TzTable.RepLanguage; ToString returns the StringTrimValue of its
 * TzRepLanguageFilter.name entry.
 */
namespace IxtaVik {
    [TzTableName( TzTable.RepLanguage )]
    public class TzRepLanguageDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzRepLanguageFilter.name ].StringTrimValue;
        }

        public TzRepLanguageDataRow() { }
    }
}
