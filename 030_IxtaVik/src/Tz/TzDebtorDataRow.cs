/*
 * Row type tagged with TzTable.Debtor, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Debtor )]
    public class TzDebtorDataRow : TzDataRow {
        public TzDebtorDataRow() { }
    }
}
