/*
 * Row type tagged with TzTable.COATreeViewState, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.COATreeViewState )]
    public class TzCOATreeViewStateDataRow : TzDataRow {
        public TzCOATreeViewStateDataRow() { }
    }
}
