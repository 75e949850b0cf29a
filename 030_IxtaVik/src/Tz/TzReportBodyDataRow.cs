/*
 * Row type tagged with TzTable.ReportBody, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReportBody )]
    public class TzReportBodyDataRow : TzDataRow {
        public TzReportBodyDataRow() { }
    }
}
