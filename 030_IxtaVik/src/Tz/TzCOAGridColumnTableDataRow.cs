namespace IxtaVik {
    [TzTableName( TzTable.COAGridColumn )]
    public class TzCOAGridColumnTableDataRow : TzDataRow {
        public TzCOAGridColumnTableDataRow() { }
    }
}
