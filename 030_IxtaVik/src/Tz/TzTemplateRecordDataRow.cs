/*
 * Row type tagged with TzTable.TemplateRecord, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.TemplateRecord )]
    public class TzTemplateRecordDataRow : TzDataRow {
        public TzTemplateRecordDataRow() { }
    }
}
