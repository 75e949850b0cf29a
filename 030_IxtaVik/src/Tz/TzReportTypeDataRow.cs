/*
 * Row type tagged with TzTable.ReportType, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReportType )]
    public class TzReportTypeDataRow : TzDataRow {
        public TzReportTypeDataRow() { }
    }
}
