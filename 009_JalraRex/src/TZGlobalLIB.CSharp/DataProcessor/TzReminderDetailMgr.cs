/*
 * Imports and exports ReminderDetail rows, each of which points at a Reminder and an invoice.
 * PreImport takes the invoice Guid map built by the Transaction manager and fails with
 * NoInvoicesReference without it. OnCheckRow uses that map to replace each row's InvoiceGuid and
 * notes whether any row arrived with level -1. PostImport then has a stored procedure compute
 * those levels and writes them back. Export limits rows by date for two export kinds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal class TzReminderDetailManager : TzTableManager
    {

        /// <summary>
        /// Maps incoming invoice Guids to the Guids to store; it is shared with the Transaction
        /// manager and extended by OnCheckRow on delete imports.
        /// </summary>
        private Hashtable hashInvoices;
        /// <summary>
        /// Set by OnCheckRow when any row's Level is -1; PostImport recalculates levels only when
        /// it is true.
        /// </summary>
        private bool isEmptyLevelExists;

        internal override TzTable TableEnum
        {
            get
            {
                return TzTable.ReminderDetail;
            }
        }

        internal override TzCommandError PreImport()
        {
            // Cleared at the start of each import so that an earlier run cannot trigger a
            // recalculation.
            isEmptyLevelExists = false;
            TzCommandError Result = base.PreImport();
            if (TzCommandError.OK != Result)
                return Result;

            //получаем Invoices hashTable из TzTransactionManager, если он есть
            var manager = parent.GetManager(TzTable.Transaction);
            if (manager != null)
            {
                TzTransactionManager mngr = (TzTransactionManager)manager;
                hashInvoices = mngr.hashInvoices;
            }
            // If there is no Transaction manager or its map is null, the import stops here with
            // NoInvoicesReference.
            if (hashInvoices == null)
                return TzCommandError.NoInvoicesReference;

            return Result;
        }

        #region Process data
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            TzCommandError Result = TzCommandError.OK;

            if (row[TzReminderDetailFilter.Level].IntValue == -1)
                isEmptyLevelExists = true;


            // The ReminderID is a Guid; FindID must resolve it, or the row fails before the
            // invoice check.
            Guid pkeyFGuid = row[TzReminderDetailFilter.ReminderID].GuidValue;
            Guid maxPkey = Guid.Empty;
            if (parent.FindID(TzTable.Reminder, pkeyFGuid, ref maxPkey))
                row[TzReminderDetailFilter.ReminderID].Value = maxPkey;
            else
                return TzCommandError.ReminderDetailNotFindMasterReminderTable;


            Guid invoiceGuid = row[TzReminderDetailFilter.InvoiceGuid].GuidValue;
            Guid tmpInvoiceGuid = Guid.Empty;
            // The Hashtable indexer returns null for a missing key, which sends the row to the
            // fallback below.
            object obj1 = hashInvoices[invoiceGuid];
            if (obj1 != null)
            {
                tmpInvoiceGuid = (Guid)obj1;
                row[TzReminderDetailFilter.InvoiceGuid].Value = tmpInvoiceGuid;
            }
            else
            {
                //т.к. в большинстве случаев Invoices и InvoiceFinished - это одна и таже таблица, и мы даже в страшном сне не можем ожиадть откуда пришли данные.
                if (parent.ImportKind == TzImportKind.Delete)
                {
                    // On delete imports only, the invoice is accepted if exactly one unfinished
                    // invoice of this client has the Guid. It is then added to the map as mapping
                    // to itself, so later rows with the same Guid hit the map. Zero or several
                    // matches leave tmpInvoiceGuid empty, and the row fails.
                    dbm.Table = (Enum)TzTable.Invoice;
                    dbm.Criteria.Add(TzInvoiceFilter.Guid, TzSQLOperator.Equal, invoiceGuid, true);
                    dbm.Criteria.Add(TzInvoiceFilter.IsFinished, TzSQLOperator.Equal, false, true);
                    dbm.Criteria.Add(TzInvoiceFilter.ClientFID, TzSQLOperator.Equal, parent.clientID, true);

                    int count = 0;
                    Result = dbm.dbCount(out count);
                    if (TzCommandError.OK != Result)
                        return Result;

                    if (count == 1)
                    {
                        tmpInvoiceGuid = invoiceGuid;
                        hashInvoices.Add(invoiceGuid, tmpInvoiceGuid);
                    }
                }

                if (tmpInvoiceGuid == Guid.Empty)
                    return TzCommandError.ReminderDetailNotFindMasterInvoiceTable;
            }

            return base.OnCheckRow(row);
        }

        /// <summary>
        /// Expects dt_Temp to hold one group of duplicate rows: the row at index 0 is kept and rows
        /// 1 to cnt-1 are deleted by Guid. Example: cnt 3 gives a list of capacity 2 and deletes
        /// the rows at indexes 1 and 2.
        /// </summary>
        internal override TzCommandError ProcessingDuplicatedRows(DataTable dt_Temp)
        {
            //если в наборах данных есть дубликаты, то оставляем ПОСЛЕДНИЙ из них
            TzCommandError Result = TzCommandError.OK;

            TzDataRow dataRow = new TzDataRow(dt_Temp.Rows[0]);
            // Warns once about the parent Reminder of the kept row, if that Reminder can be found.
            TzDataRow dtTemp = parent.FindRow(TzTable.Reminder, TzReminderFilter.ID, dataRow[TzReminderDetailFilter.ReminderID].GuidValue);
            if (dtTemp != null)
            {
                Result = AddError(new TzWarningItem(TzCommandError.DuplicatedReminderIgnored, dtTemp));
                if (TzCommandError.OK != Result)
                    return Result;
            }

            int cnt = dt_Temp.Rows.Count;
            List<Guid> dIDs = new List<Guid>(cnt - 1);

            for (int i = 1; i < cnt; i++)
            {
                dataRow = new TzDataRow(dt_Temp.Rows[i]);

                // Warnings for each dropped detail are added only in debug mode; the delete
                // happens either way.
                if (TzTypesSettings.isDebugMode)
                {
                    Result = AddError(new TzWarningItem(TzCommandError.DuplicatedReminderDetailIgnored, dataRow));
                    if (TzCommandError.OK != Result)
                        return Result;
                }
                dIDs.Add(dataRow.Guid);
            }

            dbm.Table = (Enum)TableEnum;
            // Deletes by primary key in a single InList delete and returns its result as is.
            dbm.Criteria.Add(PKey.Enum, TzSQLOperator.InList, dIDs, true);
            Result = dbm.dbDelete();

            return Result;
        }

        internal override TzCommandError PostImport()
        {
            if (isEmptyLevelExists)
            {
                //в ReminderDetail уровень расчитывается в Stored Procedure
                //  1. читаем из трансформаци все ID записей, значение уровня у которых было "-1"
                //  2. вызываем для них процедуру расчёта уровня
                //  3. записываем результаты в TzReminderDetailFilter.Level

                //1. выбираем из трансформации все значения у которых мы передали уровень "-1"
                DataTable dt;
                // Selects the IDs of this client's stored details that are still at level -1.
                dbm.Table = (Enum)TzTable.ReminderDetail;
                dbm.SelFlt = dbm.SelFlt.Empty | TzReminderDetailFilter.ID;
                dbm.Criteria.Add(TzReminderDetailFilter.Level, TzSQLOperator.Equal, -1, true);
                dbm.Criteria.Add(TzReminderDetailFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID, true);
                TzCommandError Result = dbm.dbSelect(out dt);
                if (TzCommandError.OK != Result)
                    return Result;

                //2. вызываем для них процедуру расчёта уровня
                DataTable dtCalcLevel = null;
                // The ID column becomes an array for the level procedure, which returns rows with
                // reminderDetailID and currentLevel columns.
                Result = JalraRex.SqlQueries.InvoiceReminder.dbCalcDetailLevel(TZ_CI, SQLTransaction.TableColumnToArray(dt, TzReminderDetailFilter.ID), ref dtCalcLevel);
                if (Result != TzCommandError.OK)
                {
                    return Result;
                }

                //3. записываем результаты в таблицу InvoiceReminderDetail
                foreach (DataRow row in dtCalcLevel.Rows)
                {
                    // Issues one update per result row; UpdFlt limits the write to the Level
                    // column, and the first failure stops the loop.
                    dbm.Table = (Enum)TzTable.ReminderDetail;
                    dbm.DataRow[TzReminderDetailFilter.Level].Value = row["currentLevel"];
                    dbm.Criteria.Add(TzReminderDetailFilter.ID, TzSQLOperator.Equal, row["reminderDetailID"], true);
                    dbm.UpdFlt = dbm.UpdFlt.Empty | TzReminderDetailFilter.Level;
                    Result = dbm.dbUpdate();
                    if (TzCommandError.OK != Result)
                    {
                        return Result;
                    }
                }
            }

            return base.PostImport();
        }

        internal override TzCommandError Export()
        {
            //таблица загружаетсся в разбивку по разным ДатаСеам
            TzCommandError Result = TzCommandError.OK;
            // For these two export kinds, and only if DS_OUT already holds an Invoice table, rows
            // are fetched for the client with Date up to parent.FYEnd or parent.mandalinkDocDate,
            // and the base Export is skipped. Every other case uses the base Export.
            if (parent.ExportKind == TzExportKind.TransitionalPeriod || parent.ExportKind == TzExportKind.OutboundDocuments)
            {
                if (DS_OUT.Tables["Invoice"] != null)
                {
                    DataTable dt = null;
                    TzCriteria criteria = new TzCriteria();

                    switch (parent.ExportKind)
                    {
                        case TzExportKind.TransitionalPeriod:
                            criteria.Add(TzReminderDetailFrnFilter.Date, TzSQLOperator.LessEqual, parent.FYEnd, true);
                            break;
                        case TzExportKind.OutboundDocuments:
                            criteria.Add(TzReminderDetailFrnFilter.Date, TzSQLOperator.LessEqual, parent.mandalinkDocDate, true);
                            break;
                    }

                    Result = parent.FindData(ref dt, TableEnum, enumClientFID, criteria);
                    if (TzCommandError.OK != Result)
                        return Result;
                    else
                        return TzCommandError.OK;
                }
            }
            return base.Export();
        }

        #endregion
    }
}
