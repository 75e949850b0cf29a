/*
 * Row type tagged with TzTable.ESRDetail, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ESRDetail )]
    public class TzESRDetailDataRow : TzDataRow {
        public TzESRDetailDataRow() { }
    }
}
