/*
 * Row type tagged with TzTable.ReminderMessageTitle, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReminderMessageTitle )]
    public class TzReminderMessageTitleDataRow : TzDataRow {
        public TzReminderMessageTitleDataRow() { }
    }
}
