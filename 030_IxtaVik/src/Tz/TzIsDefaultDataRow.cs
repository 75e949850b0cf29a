/*
 * Row type tagged with TzTable.IsDefault, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.IsDefault )]
    public class TzIsDefaultDataRow : TzDataRow {
        public TzIsDefaultDataRow() { }
    }
}
