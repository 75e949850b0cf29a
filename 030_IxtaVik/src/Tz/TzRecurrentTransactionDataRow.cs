/*
 * Row type tagged with TzTable.RecurrentTransaction, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.RecurrentTransaction )]
    public class TzRecurrentTransactionDataRow : TzDataRow {
        public TzRecurrentTransactionDataRow() { }
    }
}
