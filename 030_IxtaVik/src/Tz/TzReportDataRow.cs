/*
 * Row of the report table; ToString returns the trimmed name, and ReportTitle returns the same
 * name cell for direct reading or writing.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Report )]
    public class TzReportDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzReportFrnFilter.name ].StringTrimValue;
        }

        public TzReportDataRow() { }

        /// <summary>Name (Titel) des Berichts</summary>
        public TzDataCell ReportTitle { get { return this[ TzReportFrnFilter.name ]; } }
    }
}
