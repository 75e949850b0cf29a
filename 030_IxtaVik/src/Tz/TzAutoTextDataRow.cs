/*
 * Row type tagged with TzTable.AutoText, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.AutoText )]
    public class TzAutoTextDataRow : TzDataRow {
        public TzAutoTextDataRow() { }
    }
}
