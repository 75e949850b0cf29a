/*
 * Row type tagged with TzTable.Depreciation; ToString returns the StringTrimValue of its
 * TzDepreciationFilter.name entry.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Depreciation )]
    public class TzDepreciationDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzDepreciationFilter.name ].StringTrimValue;
        }

        public TzDepreciationDataRow() { }
    }
}
