/*
 * Row type tagged with TzTable.Template; ToString returns the StringTrimValue of its code entry.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Template )]
    public class TzTemplateDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzTemplateFilter.code ].StringTrimValue;
        }

        public TzTemplateDataRow() { }
    }
}
