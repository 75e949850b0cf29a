/*
 * Row of the pay type table; PaymentType casts the payTypeID column to TzPaymentType and back, and
 * ToString returns the untrimmed locName column.
 */
namespace IxtaVik {
    [TzTableName( TzTable.PayType )]
    public class TzPayTypeDataRow : TzDataRow {
        public TzPaymentType PaymentType {
            get { return ( TzPaymentType ) this[ TzPayTypeFilter.payTypeID ].IntValue; }
            set { this[ TzPayTypeFilter.payTypeID ].Value = ( int ) value; }
        }

        public override string ToString() {
            return this[ TzPayTypeFrnFilter.locName ].StringValue;
        }

        public TzPayTypeDataRow() { }
    }
}
