/*
 * Row type tagged with TzTable.BankLink, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.BankLink )]
    public class TzBankLinkDataRow : TzDataRow {
        public TzBankLinkDataRow() { }
    }
}
