/*
 * Row type tagged with TzTable.ReportFilterBody, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReportFilterBody )]
    public class TzReportFilterBodyDataRow : TzDataRow {
        public TzReportFilterBodyDataRow() { }
    }
}
