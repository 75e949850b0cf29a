/*
 * Row type tagged with TzTable.InterestRate, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.InterestRate )]
    public class TzInterestRateDataRow : TzDataRow {
        public TzInterestRateDataRow() { }
    }
}
