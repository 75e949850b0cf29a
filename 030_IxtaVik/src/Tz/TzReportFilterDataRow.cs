/*
 * Row type tagged with TzTable.ReportFilter, built empty or from another TzDataRow passing false.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReportFilter )]
    public class TzReportFilterDataRow : TzDataRow {
        public TzReportFilterDataRow() { }
        public TzReportFilterDataRow( TzDataRow row ) : base( row, false ) { }
    }
}
