/*
 * Row type tagged with TzTable.CostCenterMethod, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.CostCenterMethod )]
    public class TzCostCenterMethodDataRow : TzDataRow {
        public TzCostCenterMethodDataRow() { }
    }
}
