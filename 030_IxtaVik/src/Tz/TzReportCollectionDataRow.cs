/*
 * Row type tagged with TzTable.ReportCollection, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReportCollection )]
    public class TzReportCollectionDataRow : TzDataRow {
        public TzReportCollectionDataRow() { }
    }
}
