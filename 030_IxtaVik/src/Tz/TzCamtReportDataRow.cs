/*
 * Row type tagged with TzTable.CamtReport, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.CamtReport )]
    public class TzCamtReportDataRow : TzDataRow {
        public TzCamtReportDataRow() { }
    }
}
