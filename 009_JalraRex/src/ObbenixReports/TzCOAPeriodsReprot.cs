namespace JalraRex
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using IxtaVik;

    /// <summary>
    /// Kontenplan mit drei Perioden (COA_PERIODS). Keine Quelle hält die Klasse: aus ihrem Namen, dem Filter der
    /// Eigenschaften (TzCOAPeriodsReportFilterInfo, 015 TzReportCOAPeriodsPropertiesControl), den Texten der Spalten
    /// (TzCOAPeriodsStringAliases: periodName1..3) und dem Mehrspaltenbericht daneben (TzMultiAmountReport) geschrieben. Je
    /// Spalte (balance1..3) der Saldo der Konten im Zeitraum der Spalte (mit Saldovortrag oder nur die Bewegung) oder ihr
    /// Budget; Gruppen, Zähler und Ergebnis summiert TzCOABaseReport wie die Salden.
    /// </summary>
    internal class TzCOAPeriodsReprot : TzGLCOABaseReport
    {
        private static readonly string[] columnNames = { "first", "second", "third" };
        private readonly Dictionary<int, decimal>[] m_amounts = new Dictionary<int, decimal>[3];

        internal override TzReportType Type => TzReportType.COA_PERIODS;

        protected override string[] AmountFields => new[] { "balance1", "balance2", "balance3" };

        // der Anteil am Vergleichselement je Spalte (compareBalance1..3)
        protected override string OnGetCompareField(string fieldName) => "compareBalance" + fieldName.Substring("balance".Length);

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.OK)
                return err;

            for (int i = 1; i <= 3; i++)
            {
                m_reportFilter.Columns.Add("dateFrom" + i, typeof(DateTime));
                m_reportFilter.Columns.Add("dateUntil" + i, typeof(DateTime));
                m_reportFilter.Columns.Add("isBalance" + i, typeof(bool));
                m_reportFilter.Columns.Add("isBalanceCF" + i, typeof(bool));
                m_reportFilter.Columns.Add(columnNames[i - 1] + "FiscalYearFID", typeof(int));
                m_reportFilter.Columns.Add(columnNames[i - 1] + "BudgetFID", typeof(int));
                m_reportFilter.Columns.Add("periodName" + i, typeof(string));
                FilterRow["dateFrom" + i] = FilterRow["dateFrom"];
                FilterRow["dateUntil" + i] = FilterRow["dateUntil"];
                FilterRow["isBalance" + i] = true;
                FilterRow["isBalanceCF" + i] = true;
                FilterRow[columnNames[i - 1] + "FiscalYearFID"] = TZ_CI.FiscalYearID;
                FilterRow[columnNames[i - 1] + "BudgetFID"] = -1;
            }
            return TzCommandError.OK;
        }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError err = base.GetFilter(TZ_CI, dtFilter);
            if (err != TzCommandError.OK)
                return err;

            // die Auswahllisten der Eigenschaften: alle Geschäftsjahre und Budgets des Mandanten
            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
            DataTable dtFiscalYear = null;
            dbm.Table = TzTable.FiscalYear;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            dbm.Order.Add(TzFiscalYearFilter.dateFrom);
            err = dbm.dbSelect(out dtFiscalYear);
            if (err != TzCommandError.OK)
                return err;

            DataTable dtBudget = null;
            dbm.Table = TzTable.Budget;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzBudgetFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            err = dbm.dbSelect(out dtBudget);
            if (err != TzCommandError.OK)
                return err;

            // der Titel einer Spalte: das Geschäftsjahr ihres Zeitraums oder der Name ihres Budgets
            for (int i = 1; i <= 3; i++)
            {
                DataRow[] named = (bool)FilterRow["isBalance" + i]
                    ? dtFiscalYear.Select("fiscalYearID = " + FilterRow[columnNames[i - 1] + "FiscalYearFID"])
                    : dtBudget.Select("budgetID = " + FilterRow[columnNames[i - 1] + "BudgetFID"]);
                FilterRow["periodName" + i] = named.Length > 0 ? named[0]["name"] : string.Empty;
            }

            dtFiscalYear.TableName = "AllFiscalYears";
            dtBudget.TableName = "AllBudgets";
            AddOutReportFilterTable(TZ_CI, dtFiscalYear);
            AddOutReportFilterTable(TZ_CI, dtBudget);
            return TzCommandError.OK;
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
            DataTable dtAccount = null;
            TzCommandError err = OnAT.GetAccountTable(TZ_CI, ref dtAccount);
            if (err != TzCommandError.OK)
                return err;
            IList accountFIDs = SQLTransaction.TableColumnToArray(dtAccount, "accountID");
            if (accountFIDs.Count == 0)
                accountFIDs.Add(-1);

            for (int i = 1; i <= 3; i++)
            {
                DateTime dateFrom = (DateTime)FilterRow["dateFrom" + i];
                DateTime dateUntil = (DateTime)FilterRow["dateUntil" + i];
                Dictionary<int, decimal> amounts = m_amounts[i - 1] = new Dictionary<int, decimal>();
                if ((bool)FilterRow["isBalance" + i])
                {
                    // der Saldo im Zeitraum; ohne Saldovortrag nur die Bewegung des Zeitraums
                    DataTable dtBalance = null;
                    err = TzReportCalculator.GetAccountsBalancesWithDataView(TZ_CI, accountFIDs, dateFrom, dateUntil, ref dtBalance);
                    if (err != TzCommandError.OK)
                        return err;
                    foreach (DataRow dr in dtBalance.Rows)
                        amounts[(int)dr["accountID"]] = (decimal)dr["balance"] - ((bool)FilterRow["isBalanceCF" + i] ? 0 : (decimal)dr["balanceCF"]);
                }
                else
                {
                    // das Budget im Zeitraum, bei Passiven und Ertrag im Haben
                    DataTable dtBudget = null;
                    dbm.Table = TzTable.BudgetPeriod;
                    dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetPeriodFilter.accountFID | TzBudgetPeriodFilter.amount;
                    dbm.FrnFlt = dbm.FrnFlt.Empty | TzBudgetPeriodFrnFilter.accTypeFID;
                    dbm.Criteria.Add(TzBudgetPeriodFilter.budgetFID, TzSQLOperator.Equal, FilterRow[columnNames[i - 1] + "BudgetFID"], true);
                    dbm.Criteria.Add(TzBudgetPeriodFilter.periodDate, TzSQLOperator.GreaterEqual, dateFrom, true);
                    dbm.Criteria.Add(TzBudgetPeriodFilter.periodDate, TzSQLOperator.LessEqual, dateUntil, true);
                    err = dbm.dbSelect(out dtBudget);
                    if (err != TzCommandError.OK)
                        return err;
                    foreach (DataRow dr in dtBudget.Rows)
                    {
                        int accType = Convert.ToInt32(dr["accTypeFID"]);
                        decimal amount = (decimal)dr["amount"];
                        if (accType == (int)TzAccountTypeEnum.Liabilities || accType == (int)TzAccountTypeEnum.Revenue)
                            amount = -amount;
                        decimal sum;
                        amounts.TryGetValue((int)dr["accountFID"], out sum);
                        amounts[(int)dr["accountFID"]] = sum + amount;
                    }
                }
            }
            return base.GetDataMember(TZ_CI);
        }

        protected override TzCommandError OnFillAmountFields(int accountFID, DataRow drAccount)
        {
            for (int i = 1; i <= 3; i++)
            {
                decimal amount;
                m_amounts[i - 1].TryGetValue(accountFID, out amount);
                drAccount["balance" + i] = amount;
            }
            return TzCommandError.OK;
        }
    }
}
