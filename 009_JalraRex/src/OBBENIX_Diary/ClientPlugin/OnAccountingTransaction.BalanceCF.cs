namespace JalraRex
{
    using System;
    using System.Data;
    using IxtaVik;

    // Saldovorträge der Bilanzkonten für die Rückbuchungen (015 TzFormBackPostingsCF): aus OnAccountingTransaction.cs hierher verschoben
    internal partial class OnAT : SQLTransaction
    {
        /// <summary>
        /// Account balances with carry forward and the num ranges of the fiscal year
        /// </summary>
        public static TzCommandError GetAccountBalanceCF(TzNetClient TZ_CI)
        {
            TzCommandError Error = CheckOnInputValues(TZ_CI.ds_in, "Settings", 1, new object[] { "date", typeof(DateTime).ToString() });
            if (Error != TzCommandError.NoError)
                return Error;

            DateTime DateFrom = DateTime.Now;
            DateTime DateUntil = DateTime.Now;

            Error = GetDates(TZ_CI, ref DateFrom, ref DateUntil);
            if (Error != TzCommandError.NoError)
                return Error;

            DateFrom = (DateTime)TZ_CI.ds_in.Tables["Settings"].Rows[0]["date"];
            TzDBManager dbm = new TzDBManager(TZ_CI, false);
            dbm.Table = TzTable.Account;
            dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.ID;

            // Bilanzkonten: in diesem Schema die Kontoarten Aktiven (1) und Passiven (2)
            Error = dbm.AddCriteria(TzAccountFilter.accTypeFID, TzSQLOperator.IN, new System.Collections.Generic.List<int> { 1, 2 }).
            AddCriteria(TzAccountFrnFilter.Client, TzSQLOperator.eq, TZ_CI.ClientID).dbSelect(out DataTable dt_Account);

            if (Error != TzCommandError.NoError)
                return Error;

            Error = TzReportCalculator.GetAccountsBalancesNoDataView(TZ_CI, TZ_CI.ClientID, false, TableColumnToArray(dt_Account, "accountID"), DateFrom, DateUntil, ref dt_Account);
            if (Error != TzCommandError.NoError)
                return Error;

            if (dt_Account.Rows.Count == 0)
                return TzCommandError.DB_OBJECT_NOT_FOUND;

            foreach (DataRow row in dt_Account.Rows)
            {
                if ((int)row["accTypeFID"] == 2 ||
                    (int)row["accTypeFID"] == 3)
                {
                    row["balance"] = -(decimal)row["balance"];
                    row["balanceFC"] = -(decimal)row["balanceFC"];
                    row["balanceCF"] = -(decimal)row["balanceCF"];
                    row["balanceCFFC"] = -(decimal)row["balanceCFFC"];
                }
            }

            dbm.Table = TzTable.NumRange;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzNumRangeFrnFilter.Default;
            dbm.Criteria.Add(TzNumRangeFilter.FYID, TzSQLOperator.eq, TZ_CI.FiscalYearID);

            Error = dbm.dbSelect(out DataTable dt_NumRange);
            if (Error != TzCommandError.NoError)
                return Error;

            TZ_CI.AddOutTable(dt_Account);
            TZ_CI.AddOutTable(dt_NumRange);

            return Error;
        }
    }
}
