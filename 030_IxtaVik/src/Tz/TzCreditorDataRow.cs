/*
 * Row type tagged with TzTable.Creditor, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Creditor )]
    public class TzCreditorDataRow : TzDataRow {
        public TzCreditorDataRow() { }
    }
}
