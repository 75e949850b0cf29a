/*
 * Row type tagged with TzTable.Assignment, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Assignment )]
    public class TzAssignmentDataRow : TzDataRow {
        public TzAssignmentDataRow() { }
    }
}
