/*
 * Row type tagged with TzTable.BankConnectionSettings; its static NameStringMethod reads the name
 * entry from whichever TzDataRow it is given, not only from this class.
 */
namespace IxtaVik {
    [TzTableName( TzTable.BankConnectionSettings )]
    public class TzBankConnectionSettingsDataRow : TzDataRow {
        public static string NameStringMethod( TzDataRow row ) {
            return row[ TzBankConnectionSettingsFilter.name ].StringTrimValue;
        }

        public TzBankConnectionSettingsDataRow() { }
    }
}
