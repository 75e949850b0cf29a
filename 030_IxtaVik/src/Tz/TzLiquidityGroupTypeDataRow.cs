/*
 * Row type tagged with TzTable.LiquidityGroupType; ToString returns the StringTrimValue read with
 * the TzLiquidityGroupTypeFrnFilter.locName key.
 */
namespace IxtaVik {
    [TzTableName( TzTable.LiquidityGroupType )]
    public class TzLiquidityGroupTypeDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzLiquidityGroupTypeFrnFilter.locName ].StringTrimValue;
        }

        public TzLiquidityGroupTypeDataRow() { }
    }
}
