/*
 * Both methods turn a list of GUIDs into a quoted, comma-separated SQL IN list and run a query
 * through a new TzDBManager built from the given connection info. Each fills the caller's
 * DataTable with a computed reminder level. Both use the same rules for that level: it is 0 when
 * the invoice total is negative, and otherwise it is capped at the debtor's maxReminderLevel when
 * that value is nonzero. dbGetInvoiceLevelByDate gives one level per invoice as of a date, and
 * dbCalcDetailLevel gives the level each reminder detail row stands for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex.SqlQueries
{
    class InvoiceReminder
    {

        /// <summary>
        /// Returns, for each listed invoice, invoiceFID and its reminder level counted only from
        /// reminders whose valueDate falls strictly before the given date.
        /// </summary>
        internal static TzCommandError dbGetInvoiceLevelByDate(IDBInfo dbInfo, IList invoiceIDs, DateTime date, ref DataTable dtInvoice)
        {
            TzDBManager _dbm = new TzDBManager(dbInfo);
            string strInvoiceIds = string.Empty;
            foreach (Guid value in invoiceIDs)
            {
                // For GUIDs a and b the loop yields 'a','b'; the empty-string check stops a
                // leading comma from being added before the first value.
                strInvoiceIds = strInvoiceIds + (strInvoiceIds == string.Empty ? string.Empty : ",") + "'" + value + "'";
            }
            // MAX over reminder details with no matching rows gives NULL, so IsNull falls back to
            // the invoice's own reminderLevel. For example, a raw level of 3 with debtor max 2
            // gives 2, while debtor max 0 leaves the 3 uncapped.
            _dbm.CommandText = "SELECT invoiceID as invoiceFID,((SELECT CASE\r\n               WHEN [Invoice].totalAmount < 0 THEN 0 \r\n\t\t\t   WHEN [InvRemLevel].maxReminderLevel != 0 AND [InvRemLevel].remLevel > [InvRemLevel].maxReminderLevel THEN [InvRemLevel].maxReminderLevel \r\n\t\t\t   ELSE [InvRemLevel].remLevel END\r\n\t\t        FROM\r\n\t\t\t\t(SELECT IsNull(MAX([RemDet].reminderLevel),[Invoice].reminderLevel) as remLevel, MIN([DebReminder].maxReminderLevel) as maxReminderLevel\r\n\t             FROM [ReminderDetail] [RemDet] \r\n\t             LEFT JOIN [Reminder] [Rem] ON RemDet.reminderFID = [Rem].reminderID \r\n\t\t\t\t LEFT JOIN [Debtor] [DebReminder] ON [DebReminder].partyFID = [Invoice].partyFID\r\n\t             WHERE\t[RemDet].invoiceFID = [Invoice].invoiceID AND [Rem].valueDate < @reminderDate)AS [InvRemLevel]) ) as reminderLevel \r\n\t\t\t\t\t\r\n                 FROM [Invoice]\r\n                        WHERE invoiceID IN ( " + strInvoiceIds + " )";
            _dbm.CommandParameters.AddWithValue("@reminderDate", date);
            return _dbm.dbFill("Invoice", out dtInvoice);
        }

        /// <summary>
        /// Returns currentLevel and reminderDetailID for each listed reminder detail, with no
        /// parameters bound; only the IDs in the IN list shape the query.
        /// </summary>
        internal static TzCommandError dbCalcDetailLevel(IDBInfo dbInfo, IList reminderDetailIDs, ref DataTable dtReminderDetail)
        {
            TzDBManager _dbm = new TzDBManager(dbInfo);
            string strReminderDetailIDs = string.Empty;
            foreach (Guid ItemId in reminderDetailIDs)
            {
                strReminderDetailIDs += (strReminderDetailIDs == string.Empty ? string.Empty : ",") + "'" + ItemId.ToString() + "'";
            }
            // The raw level is the count of the invoice's detail rows at or below the current
            // reminder's level that were due, plus the invoice's base level. A row is due when the
            // ReminderFee days for its level, counted from the latest lower-level reminder date
            // (or the invoice due date), land no later than 23:59 of that reminder's value date.
            // With no fee row, the day count is NULL, so the row is not counted.
            _dbm.CommandText = "SELECT (SELECT CASE\r\n               WHEN [Invoice].totalAmount < 0 THEN 0 \r\n\t\t\t   WHEN [InvRemLevel].maxReminderLevel != 0 AND [InvRemLevel].remLevel > [InvRemLevel].maxReminderLevel THEN [InvRemLevel].maxReminderLevel \r\n\t\t\t   ELSE [InvRemLevel].remLevel END\r\n\t\tFROM\r\n\t\t\t\t(SELECT COUNT(*) + [Invoice].reminderLevel as remLevel,MIN([DebReminder].maxReminderLevel) as maxReminderLevel  \r\n\t             FROM [ReminderDetail] [RemDet] \r\n\t             LEFT JOIN [Reminder] [Rem] ON RemDet.reminderFID = [Rem].reminderID \r\n\t\t\t\t LEFT JOIN [Debtor] [DebReminder] ON [DebReminder].partyFID = [Invoice].partyFID\r\n\t             LEFT JOIN [ReminderFee] [RemFee] ON [RemFee].dayOrder = [Rem].reminderLevel AND [RemFee].clientFID = [Invoice].clientFID\t\t\r\n\t             WHERE\t[RemDet].invoiceFID = [Invoice].invoiceID AND [Rem].reminderLevel <= CurrentReminder.reminderLevel AND\r\n\t\t\t                DATEADD(d,[RemFee].days,IsNull((\r\n                                    SELECT Max(R.valueDate) \r\n\t\t                            FROM ReminderDetail RD \r\n\t\t                            LEFT JOIN Reminder R ON R.reminderID = RD.reminderFID\r\n\t\t                            WHERE R.reminderLevel < [Rem].reminderLevel AND RD.invoiceFID = [RemDet].invoiceFID ), [Invoice].dueDate))\r\n                                    <= DATEADD(minute, 60 * 24 - 1,[Rem].valueDate )) AS [InvRemLevel])as currentLevel, reminderDetailID\r\n                        FROM ReminderDetail\r\n                        LEFT JOIN Reminder AS CurrentReminder ON reminderID = reminderFID\r\n                        LEFT JOIN Invoice ON invoiceID = invoiceFID\r\n                        WHERE reminderDetailID IN ( " + strReminderDetailIDs + " )";
            return _dbm.dbFill("ReminderDetail", out dtReminderDetail);
        }
    }
}
