namespace JalraRex
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using IxtaVik;
    using System;

    /// <summary>
    /// Saldo eines Kontos bis zu einem Datum (CMD_GET_ACCOUNT_CUSTOM_BALANCE, 024 TzClientManager.GetAccountBalanceByDate):
    /// aus OnAccountingTransaction.cs dieses Ordners hierher verschoben.
    /// </summary>
    internal partial class OnAT : SQLTransaction
    {
        /// <summary>
        /// Custom balance of a single account up to a date
        /// </summary>
        public static TzCommandError GetAccountCustomBalance(TzNetClient TZ_CI)
        {
            TzCommandError Error = CheckOnInputValues(TZ_CI.ds_in, "Account", 1, new object[] { "accountID", typeof(int).ToString(), "date", typeof(DateTime).ToString() });
            if (Error != TzCommandError.NoError)
                return Error;

            DataTable dt_Result = null;

            DateTime DateFrom = DateTime.Now;
            DateTime DateUntil = DateTime.Now;

            Error = GetDates(TZ_CI, ref DateFrom, ref DateUntil);
            if (Error != TzCommandError.NoError)
                return Error;

            DateUntil = (DateTime)TZ_CI.ds_in.Tables["Account"].Rows[0]["date"];
            int refID = (int)TZ_CI.ds_in.Tables["Account"].Rows[0]["accountID"];
            IList ids = new List<int>() { refID };
            Error = TzReportCalculator.GetAccountsBalancesNoDataView(TZ_CI, TZ_CI.ClientID, false, ids, DateFrom, DateUntil, ref dt_Result);

            if (Error != TzCommandError.NoError)
                return Error;

            if (dt_Result.Rows.Count == 0)
                return TzCommandError.DB_OBJECT_NOT_FOUND;

            if ((int)dt_Result.Rows[0]["accTypeFID"] == 2 ||
                (int)dt_Result.Rows[0]["accTypeFID"] == 3)
            {
                dt_Result.Rows[0]["balance"] = -(decimal)dt_Result.Rows[0]["balance"];
                dt_Result.Rows[0]["balanceFC"] = -(decimal)dt_Result.Rows[0]["balanceFC"];
            }

            TZ_CI.AddOutTable(dt_Result);

            return Error;
        }
    }
}
