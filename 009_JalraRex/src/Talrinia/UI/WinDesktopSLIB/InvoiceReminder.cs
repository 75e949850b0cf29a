/*
 * Reads invoice reminder levels from the database for a list of IDs, either per invoice as of a
 * cutoff date or per reminder detail line as reached by that detail's own reminder. Both methods
 * turn the Guid IDs into a quoted, comma-separated IN list, put it into the SQL of a fresh
 * TzDBManager and fill a DataTable through dbFill, returning its TzCommandError. In both queries a
 * negative invoice total forces level 0, and a nonzero debtor maximum caps the level.
 */
using System;
using System.Collections;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    class InvoiceReminder : SQLTransaction
    { 
        /// <summary>
        /// for FastReminder.
        /// 
        /// Get reminder level of each invoice in list  - the maximum of:
        ///     1- the MaxLevel of last reminder of invoice
        ///     2- the biggest level reminder of invoice's debtor
        ///     3- invoice reminder
        ///     
        ///     and if level >client's  MaxReminder -> max reminder
        /// </summary>
        internal static TzCommandError dbGetInvoiceLevelByDate(IDBInfo dbInfo, IList invoiceIDs, DateTime date, ref DataTable dtInvoice)
        {
            TzDBManager dbm = new TzDBManager(dbInfo, false);

            string invoicesInCriteria = string.Empty;

            // Each Guid becomes a quoted literal, and a comma is added only once the string is
            // non-empty, so IDs a and b give 'a','b'.
            foreach (Guid invoiceID in invoiceIDs)
                invoicesInCriteria = invoicesInCriteria + (invoicesInCriteria == String.Empty ? string.Empty : ",") + "'" + invoiceID.ToString() + "'";

            // The inner subquery aggregates without GROUP BY, so it yields one row per invoice
            // even with no matching details; MAX is then NULL and IsNull falls back to the
            // invoice's stored reminderLevel. For example, details at levels 1 and 2 before the
            // date give level 2, or 1 when the debtor's maxReminderLevel is 1.
            dbm.CommandText = @"SELECT invoiceID as invoiceFID,((SELECT CASE
               WHEN [Invoice].totalAmount < 0 THEN 0 
			   WHEN [InvRemLevel].maxReminderLevel != 0 AND [InvRemLevel].remLevel > [InvRemLevel].maxReminderLevel THEN [InvRemLevel].maxReminderLevel 
			   ELSE [InvRemLevel].remLevel END
		        FROM
				(SELECT IsNull(MAX([RemDet].reminderLevel),[Invoice].reminderLevel) as remLevel, MIN([DebReminder].maxReminderLevel) as maxReminderLevel
	             FROM [ReminderDetail] [RemDet] 
	             LEFT JOIN [Reminder] [Rem] ON RemDet.reminderFID = [Rem].reminderID 
				 LEFT JOIN [Debtor] [DebReminder] ON [DebReminder].partyFID = [Invoice].partyFID
	             WHERE	[RemDet].invoiceFID = [Invoice].invoiceID AND [Rem].valueDate < @reminderDate)AS [InvRemLevel]) ) as reminderLevel 
					
                 FROM [Invoice]
                        WHERE invoiceID IN ( " + invoicesInCriteria + " )";

            // Only reminders whose valueDate is strictly earlier than this value are counted.
            dbm.CommandParameters.AddWithValue("@reminderDate", date);

            // The table holds one row per found invoice with columns invoiceFID and reminderLevel.
            return dbm.dbFill("Invoice", out dtInvoice);
        }

        /// <summary>
        /// Level reached per reminder detail: the invoice's stored reminderLevel plus the count of
        /// its detail rows whose reminder level is at most the current reminder's level and whose
        /// fee interval had passed by the end of that reminder's value day.
        /// </summary>
        internal static TzCommandError dbCalcDetailLevel(IDBInfo dbInfo, IList reminderDetailIDs, ref DataTable dtReminderDetail)
        {
            TzDBManager dbm = new TzDBManager(dbInfo, false);
            string reminderDetailsInClause = string.Empty;

            foreach (Guid reminderDetailID in reminderDetailIDs)
                reminderDetailsInClause = reminderDetailsInClause + (reminderDetailsInClause == String.Empty ? string.Empty : ",") + "'" + reminderDetailID.ToString() + "'";

            // The fee interval is ReminderFee.days for the reminder's level and client, counted
            // from the latest lower-level reminder of the invoice, or from dueDate when none
            // exists; for example, dueDate plus 10 days landing on the reminder's value day
            // counts, since the limit is valueDate plus 1439 minutes. With no matching fee row
            // DATEADD yields NULL and that detail is not counted.
            dbm.CommandText = @"SELECT (SELECT CASE
               WHEN [Invoice].totalAmount < 0 THEN 0 
			   WHEN [InvRemLevel].maxReminderLevel != 0 AND [InvRemLevel].remLevel > [InvRemLevel].maxReminderLevel THEN [InvRemLevel].maxReminderLevel 
			   ELSE [InvRemLevel].remLevel END
		FROM
				(SELECT COUNT(*) + [Invoice].reminderLevel as remLevel,MIN([DebReminder].maxReminderLevel) as maxReminderLevel  
	             FROM [ReminderDetail] [RemDet] 
	             LEFT JOIN [Reminder] [Rem] ON RemDet.reminderFID = [Rem].reminderID 
				 LEFT JOIN [Debtor] [DebReminder] ON [DebReminder].partyFID = [Invoice].partyFID
	             LEFT JOIN [ReminderFee] [RemFee] ON [RemFee].dayOrder = [Rem].reminderLevel AND [RemFee].clientFID = [Invoice].clientFID		
	             WHERE	[RemDet].invoiceFID = [Invoice].invoiceID AND [Rem].reminderLevel <= CurrentReminder.reminderLevel AND
			                DATEADD(d,[RemFee].days,IsNull((
                                    SELECT Max(R.valueDate) 
		                            FROM ReminderDetail RD 
		                            LEFT JOIN Reminder R ON R.reminderID = RD.reminderFID
		                            WHERE R.reminderLevel < [Rem].reminderLevel AND RD.invoiceFID = [RemDet].invoiceFID ), [Invoice].dueDate))
                                    <= DATEADD(minute, 60 * 24 - 1,[Rem].valueDate )) AS [InvRemLevel])as currentLevel, reminderDetailID
                        FROM ReminderDetail
                        LEFT JOIN Reminder AS CurrentReminder ON reminderID = reminderFID
                        LEFT JOIN Invoice ON invoiceID = invoiceFID
                        WHERE reminderDetailID IN ( " + reminderDetailsInClause + " )";

            // Columns are currentLevel and reminderDetailID.
            return dbm.dbFill("ReminderDetail", out dtReminderDetail);
        }
	}
}
