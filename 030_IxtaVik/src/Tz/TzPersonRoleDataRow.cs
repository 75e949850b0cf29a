/*
 * Row type tagged with TzTable.PersonRole, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.PersonRole )]
    public class TzPersonRoleDataRow : TzDataRow {
        public TzPersonRoleDataRow() { }
    }
}
