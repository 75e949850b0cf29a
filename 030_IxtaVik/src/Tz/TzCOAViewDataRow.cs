/*
 * Row type tagged with TzTable.COAView, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.COAView )]
    public class TzCOAViewDataRow : TzDataRow {
        public TzCOAViewDataRow() { }
    }
}
