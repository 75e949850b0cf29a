/*
 * Row type tagged with TzTable.AccountType, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.AccountType )]
    public class TzAccountTypeDataRow : TzDataRow {
        public TzAccountTypeDataRow() { }
    }
}
