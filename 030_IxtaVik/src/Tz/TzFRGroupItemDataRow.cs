/*
 * Row type tagged with TzTable.FRGroupItem, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.FRGroupItem )]
    public class TzFRGroupItemDataRow : TzDataRow {
        public TzFRGroupItemDataRow() { }
    }
}
