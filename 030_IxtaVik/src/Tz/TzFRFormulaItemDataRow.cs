/*
 * Row type tagged with TzTable.FRFormulaItem, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.FRFormulaItem )]
    public class TzFRFormulaItemDataRow : TzDataRow {
        public TzFRFormulaItemDataRow() { }
    }
}
