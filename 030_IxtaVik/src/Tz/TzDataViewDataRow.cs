/*
 * Row type tagged with TzTable.DataView; ToString returns the StringTrimValue of its name entry.
 */
namespace IxtaVik {
    [TzTableName( TzTable.DataView )]
    public class TzDataViewDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzDataViewFilter.name ].StringTrimValue;
        }

        public TzDataViewDataRow() { }
    }
}
