/*
 * Row type tagged with TzTable.Balance, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Balance )]
    public class TzBalanceDataRow : TzDataRow {
        public TzBalanceDataRow() { }
    }
}
