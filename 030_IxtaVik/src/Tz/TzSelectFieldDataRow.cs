/*
 * Row type tagged with TzTable.SelectField, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.SelectField )]
    public class TzSelectFieldDataRow : TzDataRow {
        public TzSelectFieldDataRow() { }
    }
}
