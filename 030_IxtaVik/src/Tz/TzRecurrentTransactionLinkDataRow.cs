/*
 * Row type tagged with TzTable.RecurrentTransactionLink, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.RecurrentTransactionLink )]
    public class TzRecurrentTransactionLinkDataRow : TzDataRow {
        public TzRecurrentTransactionLinkDataRow() { }
    }
}
