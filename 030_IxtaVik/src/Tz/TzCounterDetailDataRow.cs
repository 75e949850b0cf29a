/*
 * Row type tagged with TzTable.CounterDetail, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.CounterDetail )]
    public class TzCounterDetailDataRow : TzDataRow {
        public TzCounterDetailDataRow() { }
    }
}
