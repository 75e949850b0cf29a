/*
 * Row type tagged with TzTable.ReminderMessage, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.ReminderMessage )]
    public class TzReminderMessageDataRow : TzDataRow {
        public TzReminderMessageDataRow() { }
    }
}
