/*
 * Row type tagged with TzTable.ReportTitle, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReportTitle )]
    public class TzReportTitleDataRow : TzDataRow {
        public TzReportTitleDataRow() { }
    }
}
