/*
 * Row type tagged with TzTable.PartyProduct; ToString returns the StringTrimValue of its
 * productCode entry.
 */
namespace IxtaVik {
    [TzTableName( TzTable.PartyProduct )]
    public class TzPartyProductDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzPartyProductFilter.productCode ].StringTrimValue;
        }

        public TzPartyProductDataRow() { }
    }
}
