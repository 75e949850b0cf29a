/*
 * Row type tagged with TzTable.DBInfo, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.DBInfo )]
    public class TzDBInfoDataRow : TzDataRow {
        public TzDBInfoDataRow() { }
    }
}
