/*
 * Row of the bank account table. ToString uses ToStringMethod when it is set and otherwise returns
 * the untrimmed name, while NameStringMethod returns the trimmed name of any row passed in.
 */
namespace IxtaVik {
    [TzTableName( TzTable.BankAccount )]
    public class TzBankAccountDataRow : TzDataRow {
        public override string ToString() {
            if ( ToStringMethod != null ) return ToStringMethod( this );
            return this[ TzBankAccountFilter.name ].StringValue;
        }

        public static string NameStringMethod( TzDataRow row ) {
            return row[ TzBankAccountFilter.name ].StringTrimValue;
        }

        public TzBankAccountDataRow() { }
    }
}
