/*
 * Row type tagged with TzTable.ReportTransaction, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReportTransaction )]
    public class TzReportTransactionDataRow : TzDataRow {
        public TzReportTransactionDataRow() { }
    }
}
