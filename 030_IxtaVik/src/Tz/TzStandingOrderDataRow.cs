/*
 * Row type tagged with TzTable.StandingOrder, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.StandingOrder )]
    public class TzStandingOrderDataRow : TzDataRow {
        public TzStandingOrderDataRow() { }
    }
}
