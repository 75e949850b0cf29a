/*
 * Row of the bank table, with two static row-to-string functions that return the trimmed code or
 * the trimmed name of any row passed in.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Bank )]
    public class TzBankDataRow : TzDataRow {
        public static string CodeStringMethod( TzDataRow row ) {
            return row[ TzBankFilter.code ].StringTrimValue;
        }

        public static string NameStringMethod( TzDataRow row ) {
            return row[ TzBankFilter.name ].StringTrimValue;
        }

        public TzBankDataRow() { }
    }
}
