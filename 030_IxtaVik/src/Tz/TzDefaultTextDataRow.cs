/*
 * Row type tagged with TzTable.DefaultText, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.DefaultText )]
    public class TzDefaultTextDataRow : TzDataRow {
        public TzDefaultTextDataRow() { }
    }
}
