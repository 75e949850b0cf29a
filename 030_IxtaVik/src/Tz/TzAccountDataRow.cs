/*
 * Wraps one row of the account table and exposes its trimmed code, trimmed currency code and
 * currency foreign key as typed values. ToString shows the trimmed code, and
 * TzPostingDataRow.SetAccount reads all three to copy them into a posting.
 */
using System.Data;

namespace IxtaVik {
    [TzTableName( TzTable.Account )]
    public class TzAccountDataRow : TzDataRow {
        public TzAccountDataRow() {
        }
        public TzAccountDataRow( DataRow dr ) : base( dr ) {
        }
        public TzAccountDataRow( TzDataRow dr ) : base( dr, false ) {
        }

        public override string ToString() {
            return this[ TzAccountFrnFilter.code ].StringTrimValue;
        }

        public string Code {
            get { return this[ TzAccountFrnFilter.code ].StringTrimValue; }
        }

        public string CurrencyCode {
            get { return this[ TzAccountFrnFilter.currencyCode ].StringTrimValue; }
        }

        public int CurrencyFID {
            get { return this[ TzAccountFilter.currencyFID ].IntValue; }
        }
    }
}
