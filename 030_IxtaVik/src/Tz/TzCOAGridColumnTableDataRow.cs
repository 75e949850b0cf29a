/*
 * Row of the table that holds one column definition of a chart-of-accounts grid with several
 * amounts. Each field is returned as a TzDataCell, so callers read and write the underlying cell
 * directly, and nothing is converted or typed here.
 */
namespace IxtaVik {
    [TzTableName( TzTable.COAGridColumn )]
    public class TzCOAGridColumnTableDataRow : TzDataRow {
        public TzCOAGridColumnTableDataRow() { }

        // Felder einer Spalte der Bilanz mit mehreren Beträgen (TzBalanceSheet, 015)
        public TzDataCell COAGridColumnID { get { return this[ TzCOAGridColumnFilter.coaGridColumnID ]; } }
        public TzDataCell ColumnOrder { get { return this[ TzCOAGridColumnFilter.columnOrder ]; } }
        public TzDataCell ColumnType { get { return this[ TzCOAGridColumnFilter.columnType ]; } }
        public TzDataCell FiscalYearFID { get { return this[ TzCOAGridColumnFilter.fiscalYearFID ]; } }
        public TzDataCell BudgetFID { get { return this[ TzCOAGridColumnFilter.budgetFID ]; } }
        // Platzhalter der Daten (Joker), z.B. Beginn des Geschäftsjahres
        public TzDataCell DateFrom { get { return this[ TzCOAGridColumnFilter.dateFromJoker ]; } }
        public TzDataCell DateTo { get { return this[ TzCOAGridColumnFilter.dateUntilJoker ]; } }
        /// <summary>
        /// Mapped to the isPreviousYear column; the property name and the column name differ, so
        /// find usages by the filter value.
        /// </summary>
        public TzDataCell NumberOfPreviousFiscalYear { get { return this[ TzCOAGridColumnFilter.isPreviousYear ]; } }
        public TzDataCell BalanceCF { get { return this[ TzCOAGridColumnFilter.isBalanceCF ]; } }
        public TzDataCell AmountPercentage { get { return this[ TzCOAGridColumnFilter.isPercentage ]; } }
        // Formel einer Differenzspalte (verweist auf andere Spalten über ihre Reihenfolge)
        public TzDataCell Formula { get { return this[ TzCOAGridColumnFilter.value ]; } }
        public TzDataCell KeyValue { get { return this[ TzCOAGridColumnFilter.value ]; } }
        public TzDataCell BalanceTitle { get { return this[ TzCOAGridColumnFilter.balanceTitle ]; } }
        public TzDataCell PLTitle { get { return this[ TzCOAGridColumnFilter.nominalTitle ]; } }
        public TzDataCell ColumnTitle { get { return this[ TzCOAGridColumnFilter.columnName ]; } }
    }
}
