/*
 * Row type tagged with TzTable.Reminder that can be built empty, from a System.Data DataRow, or
 * from another TzDataRow.
 */
using System.Data;

namespace IxtaVik {
    [TzTableName( TzTable.Reminder )]
    public class TzReminderDataRow : TzDataRow {
        public TzReminderDataRow() {
        }
        public TzReminderDataRow( DataRow dr ) : base( dr ) {
        }
        public TzReminderDataRow( TzDataRow dr ) : base( dr, false ) {
        }
    }
}
