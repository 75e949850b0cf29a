/*
 * Row type tagged with TzTable.ReportString, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReportString )]
    public class TzReportStringDataRow : TzDataRow {
        public TzReportStringDataRow() { }
    }
}
