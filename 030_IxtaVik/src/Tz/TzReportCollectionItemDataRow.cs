/*
 * Row type tagged with TzTable.ReportCollectionItem, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReportCollectionItem )]
    public class TzReportCollectionItemDataRow : TzDataRow {
        public TzReportCollectionItemDataRow() { }
    }
}
