/*
 * Row type tagged with TzTable.Person, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Person )]
    public class TzPersonDataRow : TzDataRow {
        public TzPersonDataRow() { }
    }
}
