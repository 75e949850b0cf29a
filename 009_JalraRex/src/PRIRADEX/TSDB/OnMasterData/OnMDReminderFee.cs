/*
 * Maintains a client's reminder fees, each holding days, a fee and a dayOrder position. bllGet
 * reads them through the ReminderFee data view. bllSave either inserts a new fee at the end of the
 * order or updates the days and fee of an existing one. bllDelete removes fees, renumbers the
 * remaining ones from 1 upward, and then returns an error if a reminder uses a dayOrder above the
 * new count. Together, save and delete keep dayOrder numbered from 1 without gaps, as long as the
 * stored numbers already are.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using IxtaVik;

namespace JalraRex
{
    class OnMDReminderFee : SQLTransaction
    {

        #region GET
        internal static TzCommandError bllGet(TzNetClient TZ_CI)
        {
            TzCommandError err = TzCommandError.Fail;
            TzDBManager dbManager = new TzDBManager(TZ_CI, TzTable.ReminderFee);
            // Limits fees to the session's client before the view adds its own columns and
            // filters.
            dbManager.Criteria.Add(TzReminderFeeFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

            //Instance of the object that fills client views (grids, comboboxes, etc)
            TzDBDataViewManager dataviewManager = null;
            if ((err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.ReminderFee, ref dataviewManager)) != TzCommandError.None)
                return err;

            //Fill the DBManager with global filters, procedures and columns.
            dataviewManager.FillDBManager(dbManager, true);

            //Get the TzDataTable to fill the client view.
            DataTable tdt = null;
            if ((err = dataviewManager.FillDBTable(dbManager, ref tdt)) != TzCommandError.None)
                return err;

            //Add it to the table to clients.
            TZ_CI.AddOutTable(tdt);
            return err;
        }
        #endregion

        #region Delete
        /// <summary>
        /// read data from ds_in(ReminderFee) delete one row.
        /// </summary>
        internal static TzCommandError bllDelete(TzNetClient TZ_CI, DataSet ds_in, DataSet ds_out)
        {
            TzCommandError err = TzCommandError.Fail;
            string inTableStrig = TzTable.ReminderFee.ToString();
            #region Check Input Data and String for db

            // Each input row must carry an Int32 reminderfeeID, and the whole input table is
            // handed to TzRemover.
            if ((err = CheckOnInputValues(ds_in, inTableStrig, -1, "reminderfeeID", "System.Int32")) != TzCommandError.None)
                return err;

            #endregion

            //Initialize an object that will delete entities from DB. Table to delete.
            TzRemover remover = new TzRemover(TZ_CI.InTables[inTableStrig]);
            if ((err = remover.Remove(TZ_CI, TZ_CI.ds_out)) != TzCommandError.None)
                return err;

            DataTable reminderFee = null;

            //change dayOrder that bigger than day.order

            TzDBManager dbManager = new TzDBManager(TZ_CI);
            dbManager.Table = TzTable.ReminderFee;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzReminderFeeFilter.ReminderFeeID | TzReminderFeeFilter.DayOrder;
            dbManager.Criteria.Add(TzReminderFeeFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            // The remaining fees are read in ascending dayOrder, so the renumbering keeps their
            // relative order.
            dbManager.Order.Add(TzReminderFeeFilter.DayOrder, SortOrder.Asc);
            if ((err = dbManager.dbSelect(out reminderFee)) != TzCommandError.None)
                return err;

            DataTable reminderFeeCommit = reminderFee.Clone();

            // Each remaining fee gets its position as its new dayOrder, with one update per row.
            // For example, stored orders 1, 3, 4 left after deleting order 2 become 1, 2, 3.
            int orderCounter = 1;
            foreach (DataRow dr in reminderFee.Rows)
            {
                dr["dayOrder"] = orderCounter;

                // Reset runs before every update, and the table, value, update filter and ID
                // criterion are set afresh, so each update is built from the current row alone.
                dbManager.Reset();
                dbManager.Table = TzTable.ReminderFee;
                dbManager.DataRow[TzReminderFeeFilter.DayOrder].Value = orderCounter;
                dbManager.UpdFlt = dbManager.UpdFlt.Empty | TzReminderFeeFilter.DayOrder;
                dbManager.Criteria.Add(TzReminderFeeFilter.ReminderFeeID, TzSQLOperator.Equal, (int)dr["reminderFeeID"], true);
                if ((err = dbManager.dbUpdate()) != TzCommandError.None)
                    return err;

                // The row copied to the reply already carries its new dayOrder, set in memory
                // above.
                reminderFeeCommit.ImportRow(dr);
                orderCounter++;
            }

            TzDataTable reminder = null;
            dbManager.Table = TzTable.Reminder;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzReminderFilter.DayOrder;
            // Only the client's reminder with the highest dayOrder is read. If it exceeds
            // orderCounter - 1, the number of fees left, the call returns
            // ReminderDayOrderExceeded; for example, with two fees left, a reminder at dayOrder 3
            // fails.
            dbManager.TopValue = 1;
            dbManager.Criteria.Add(TzReminderFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            dbManager.Order.Add(TzReminderFilter.DayOrder, SortOrder.Desc);
            if ((err = dbManager.dbSelect(out reminder)) != TzCommandError.None)
                return err;

            //Check to see if a reminder exists with order greater than the new maximum
            if (reminder.Rows.Count > 0 && reminder.Rows[0][TzReminderFilter.DayOrder].IntValue > (orderCounter - 1))
                return TzCommandError.ReminderDayOrderExceeded; //exception

            TZ_CI.AddOutTable(reminderFeeCommit);
            return err;
        }
        #endregion

        #region Save
        internal static TzCommandError bllSave(TzNetClient TZ_CI, DataSet ds_in, DataSet ds_out)
        {
            TzCommandError err = TzCommandError.Fail;
            string inTableStrig = TzTable.ReminderFee.ToString();
            #region Check Input Data and String
            // The required columns are an Int32 reminderfeeID and days and a Decimal fee; only the
            // first row is saved.
            if ((err = CheckOnInputValues(ds_in, inTableStrig, 1, "reminderfeeID", "System.Int32", "days", "System.Int32", "fee", "System.Decimal")) != TzCommandError.None)
                return err;
            #endregion
            #region Save Data
            DataTable dtTable = TZ_CI.InTables[inTableStrig];
            TzDataRow dr = new TzDataRow(dtTable.Rows[0]);
            // ClientID is always taken from the session and overwrites any value the client sent.
            dr[TzReminderFeeFilter.ClientID].Value = TZ_CI.ClientID;
            TzDBManager dbManager = new TzDBManager(TZ_CI);
            dbManager.Table = TzTable.ReminderFee;

            //It's a new record.
            if (dr.PKey.IntValue == -1)
            {
                int checkCount = 0;
                dbManager.Criteria.Add(TzReminderFeeFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
                if ((err = dbManager.dbCount(out checkCount)) != TzCommandError.None)//we need to generate a dayOrder here
                    return err;

                // A new fee goes after all of the client's existing fees: with 3 stored, the count
                // becomes 4 and that is its dayOrder.
                dr[TzReminderFeeFilter.DayOrder].Value = ++checkCount;

                dbManager.DataRow = dr;
                if ((err = dbManager.dbInsert()) != TzCommandError.None)
                    return err;
            }
            else
            {
                //The day order is not edited from the client. Only days and fee.
                dbManager.DataRow = dr;
                // UpdFlt limits the update to Days and Fee, so the stored dayOrder and ClientID of
                // the row matched by primary key are kept.
                dbManager.UpdFlt = dbManager.UpdFlt.Empty | TzReminderFeeFilter.Days | TzReminderFeeFilter.Fee;
                dbManager.Criteria.Add(TzReminderFeeFilter.ReminderFeeID, TzSQLOperator.Equal, dr.PKey.IntValue, true);
                if ((err = dbManager.dbUpdate()) != TzCommandError.None)
                    return err;
            }
            #endregion

            // The saved row is returned with the session's ClientID and, for a new fee, the
            // dayOrder it was given.
            TZ_CI.AddOutTable(dr.ExportToDataTable());
            return err;
        }

        #endregion
    }
}
