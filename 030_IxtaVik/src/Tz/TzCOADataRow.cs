/*
 * Row type tagged with TzTable.COA, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.COA )]
    public class TzCOADataRow : TzDataRow {
        public TzCOADataRow() { }
    }
}
