/*
 * Imports report-transaction links and builds their export filters by export kind. Each row's
 * transaction Guid is replaced from the hashTransactions map held by the transaction manager, so
 * that map must be filled before these rows are checked. The report Guid is then remapped through
 * parent.FindID. Duplicate rows are removed and inserts are bulk.
 */
using System;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    internal class TzReportTransactionManager : TzTableManager
    {
        #region TzTableManager Members

        internal override TzTable TableEnum
        {
            get { return TzTable.ReportTransaction; }
        }

        internal override void Init()
        {
            base.Init();
            isRemoveDuplicatedRows = true;
            bulkInsert = true;
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            // isDeleted ist nicht nötig, da die Systemvorschauen nach der Berichtssprache
            // gefiltert werden. Diese ist nicht gleichzeitig entweder DELETED_UI_ID
            // oder DELETED_SYS_STAT.

            Guid transFID = row[TzReportTransactionFilter.TransactionFID].GuidValue;
            // A transaction Guid missing from hashTransactions refuses the row with
            // WrongReportTransactionFID.
            TzTransactionManager tm = parent.GetManager(TzTable.Transaction) as TzTransactionManager;
            if (tm.hashTransactions.ContainsKey(transFID))
                row[TzReportTransactionFilter.TransactionFID].Value = tm.hashTransactions[transFID];
            else
                return TzCommandError.WrongReportTransactionFID;

            Guid reportFID = row[TzReportTransactionFilter.ReportFID].GuidValue;
            Guid dbReportFID = Guid.Empty;

            // The transaction id is already remapped in the row when a missing report fails it
            // with WrongReportTransactionReportFID.
            if (parent.FindID(TzTable.Report, reportFID, ref dbReportFID))
                row[TzReportTransactionFilter.ReportFID].Value = dbReportFID;
            else
                return TzCommandError.WrongReportTransactionReportFID;

            return base.OnCheckRow(row);
        }

        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            // The three tests compare one ExportKind, so at most one of these blocks adds filters;
            // other kinds get only the language filter.
            if (parent.ExportKind == TzExportKind.AllFiscalYears)
            {
                criteria.Add(TzReportTransactionFrnFilter.ClientFID, TzSQLOperator.EqualTo, parent.clientID, true);
            }

            if (parent.ExportKind == TzExportKind.AllClients)
            {
                criteria.Add(TzReportTransactionFrnFilter.FiscalYearFID, TzSQLOperator.EqualTo, parent.fiscalYearID, true);
            }

            if (parent.ExportKind == TzExportKind.AssignedClients)
            {
                criteria.Add(TzReportTransactionFrnFilter.ClientFID, TzSQLOperator.EqualTo, parent.clientID, true);
                // Only links whose transaction element was created after mandalinkDocDate are
                // exported for assigned clients.
                criteria.Add(TzReportTransactionFrnFilter.TransElementCreationDate, TzSQLOperator.GreaterThan, parent.mandalinkDocDate, true);
            }
            // Every export kind is limited to the run's report language.
            criteria.Add(TzReportTransactionFrnFilter.LanguageID, TzSQLOperator.EqualTo, parent.reportLanguageID, true);
            return base.PrepareExportCriteria(criteria);
        }
        #endregion TzTableManager Members
    }
}
