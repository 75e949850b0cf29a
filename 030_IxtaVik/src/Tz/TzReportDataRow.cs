namespace IxtaVik {
    [TzTableName( TzTable.Report )]
    public class TzReportDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzReportFrnFilter.name ].StringTrimValue;
        }

        public TzReportDataRow() { }
    }
}
