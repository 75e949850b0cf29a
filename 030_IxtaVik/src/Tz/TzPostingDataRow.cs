/*
 * Row of the posting table. SetAccount copies an account's ID, currency FID, code and currency
 * code into the posting, and also its VAT FID and VAT code when setVAT is true.
 */
using System.Data;

namespace IxtaVik {
    [TzTableName( TzTable.Posting )]
    public class TzPostingDataRow : TzDataRow {
        public TzPostingDataRow() {
        }
        public TzPostingDataRow( DataRow dr ) : base( dr ) {
        }
        public TzPostingDataRow( TzDataRow dr ) : base( dr, false ) {
        }

        public void SetAccount( TzAccountDataRow account, bool setVAT = false ) {
            // A null account leaves the posting unchanged rather than clearing its account fields.
            if ( account != null ) {
                this[ TzPostingFilter.accountFID ].Value = account.ID;
                this[ TzPostingFrnFilter.currencyFID ].Value = account.CurrencyFID;
                this[ TzPostingFrnFilter.accountCode ].Value = account.Code;
                this[ TzPostingFrnFilter.currencyCode ].Value = account.CurrencyCode;
                if ( setVAT ) {
                    this[ TzPostingFilter.vatFID ].Value = account[ TzAccountFilter.vatFID ].IntValue;
                    this[ TzPostingFrnFilter.vatCode ].Value = account[ TzAccountFrnFilter.vatCode ].StringTrimValue;
                }
            }
        }
    }
}
