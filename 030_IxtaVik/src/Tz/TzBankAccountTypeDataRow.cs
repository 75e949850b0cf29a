/*
 * Row type tagged with TzTable.BankAccountType, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.BankAccountType )]
    public class TzBankAccountTypeDataRow : TzDataRow {
        public TzBankAccountTypeDataRow() { }
    }
}
