/*
 * Builds a transaction list report from postings. CreateFilter extends the base filter with a date
 * range taken from SQLTransaction.GetDates, plus a transaction type and a transaction selector
 * that start as unset. GetDataMember reads those values back. If the incoming dataset already
 * carries a Posting table, that table becomes the data and is detached from the dataset. Otherwise
 * postings for the current fiscal year are selected, narrowed by transaction or type and by dates.
 */
using System;
using System.Collections.Generic;
using System.Data;

using IxtaVik;

namespace JalraRex
{
    class TzTransactionListReport : TzGLReport
    {
        #region PROPERTIES
        internal override TzReportType Type { get { return TzReportType.rptTransactionList; } }
        #endregion

        #region FUNCTIONS

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError error = base.CreateFilter(TZ_CI);
            if (error != TzCommandError.Ok)
                return error;

            // These are initial values only; GetDates fills both through ref.
            DateTime dateFrom = DateTime.Now, dateUntil = DateTime.Now;

            error = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
            if (error != TzCommandError.Ok)
                return error;

            m_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
            m_reportFilter.Columns.Add("dateUntil", typeof(DateTime));
            m_reportFilter.Columns.Add("transactionTypeFID", typeof(int));
            m_reportFilter.Columns.Add("transactionFID", typeof(Guid));

            DataRow row = m_reportFilter.Rows[0];
            // -1 and Guid.Empty mean nothing is selected, and GetDataMember tests for exactly
            // these values before adding criteria.
            row["transactionTypeFID"] = -1;
            row["transactionFID"] = Guid.Empty;
            row["dateFrom"] = dateFrom;
            row["dateUntil"] = dateUntil;

            return error;
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError error = TzCommandError.Ok;

            // These casts assume CreateFilter has run, so that row 0 holds both columns.
            int transactionType = (int)m_reportFilter.Rows[0]["transactionTypeFID"];
            Guid transactionID = (Guid)m_reportFilter.Rows[0]["transactionFID"];

            if (TZ_CI.ds_in.Tables.Contains("Posting"))
            {
                m_dataMember = TZ_CI.ds_in.Tables["Posting"];
                // Detaching the table gives it to m_dataMember alone. A later call without a fresh
                // Posting table queries the database instead.
                TZ_CI.ds_in.Tables.Remove("Posting");
            }
            else
            {
                TzDBDataViewManager dataView = null;

                error = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.Posting, ref dataView);
                if (error != TzCommandError.Ok)
                    return error;

                DateTime dateFrom = DateTime.Now, dateUntil = DateTime.Now;
                // The dates are fetched again only to compare them with the filter's range.
                error = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
                if (error != TzCommandError.Ok)
                    return error;

                DateTime dateStart = (DateTime)FilterRow["dateFrom"], dateEnd = (DateTime)FilterRow["dateUntil"];

                TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Posting);
                dbm.Criteria.Add(TzPostingFrnFilter.fiscalYearFID, TzSQLOperator.Eq, TZ_CI.FiscalYearID, true);
                // A specific transaction takes precedence over the transaction type. When both are
                // unset, only the fiscal year limits the selection.
                if (transactionID != Guid.Empty)
                    dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.Eq, transactionID, true);
                else if (transactionType != -1)        
                    dbm.Criteria.Add(TzPostingFrnFilter.j21tabTransactionType, TzSQLOperator.Eq, transactionType, true);

                // Only calendar dates are compared. If the filter still holds the range GetDates
                // returns, no date criteria are added. Changing either end adds both bounds.
                if (dateStart.Date != dateFrom.Date || dateEnd.Date != dateUntil.Date)
                {
                    dbm.Criteria.Add(TzPostingFrnFilter.j20tabTransactionDate, TzSQLOperator.Ge, dateStart, true);
                    dbm.Criteria.Add(TzPostingFrnFilter.j20tabTransactionDate, TzSQLOperator.Le, dateEnd, true);
                }

                dataView.FillDBManager(dbm, false);
                error = dbm.dbSelect(out m_dataMember);
                return error;
            }
            return error;
        }
        #endregion
    }
}
