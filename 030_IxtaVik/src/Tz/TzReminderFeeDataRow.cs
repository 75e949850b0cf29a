/*
 * Row type tagged with TzTable.ReminderFee, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReminderFee )]
    public class TzReminderFeeDataRow : TzDataRow {
        public TzReminderFeeDataRow() { }
    }
}
