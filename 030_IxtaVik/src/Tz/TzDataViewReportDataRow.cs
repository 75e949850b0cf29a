/*
 * Row type tagged with TzTable.DataViewReport, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.DataViewReport )]
    public class TzDataViewReportDataRow : TzDataRow {
        public TzDataViewReportDataRow() { }
    }
}
