/*
 * Row type tagged with TzTable.AccountArea; ToString returns the StringTrimValue of its
 * TzAccountAreaFilter.name entry.
 */
namespace IxtaVik {
    [TzTableName( TzTable.AccountArea )]
    public class TzAccountAreaDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzAccountAreaFilter.name ].StringTrimValue;
        }

        public TzAccountAreaDataRow() { }
    }
}
