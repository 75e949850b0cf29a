/*
 * Row type tagged with TzTable.ReminderDetail, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReminderDetail )]
    public class TzReminderDetailDataRow : TzDataRow {
        public TzReminderDetailDataRow() { }
    }
}
