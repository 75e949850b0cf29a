/*
 * Row type tagged with TzTable.ConsolidationClient, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ConsolidationClient )]
    public class TzConsolidationClientDataRow : TzDataRow {
        public TzConsolidationClientDataRow() { }
    }
}
