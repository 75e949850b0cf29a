/*
 * Server-side fiscal year commands for a client session: listing the client's fiscal years for the
 * new-year wizard, creating a new fiscal year, and fetching one year by id. Each command reads its
 * parameters from ds_in, runs its queries through one TzDBManager that it reuses, and returns
 * results through AddOutTable. Creating a year runs in a fixed order. It validates and imports the
 * year row, sets up number ranges (copied from the session's current FiscalYearID or a single
 * default) and optionally copies budgets. It then reloads the row, attaches the result account,
 * creates the user fiscal year record and refreshes the client cache and every session of the same
 * client. A step that returns anything other than Success ends the command with that code, and
 * later steps are skipped.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Microsoft.Extensions.Logging;
using System.Transactions;
using IxtaVik;
using System.Data.OleDb;

namespace JalraRex
{
    /// <summary>
    /// This class has all methods which called via
    /// service proxy and calls the server's methods
    /// </summary>
    public partial class TzNetClient : INetClient
    {
        // SetControlISO: nach TzNetClient.ControlISO.cs verschoben (im Build)

        #region Fiscal Year Functions
        // Code und Name des Nummernkreises, den ein neues Geschäftsjahr ohne kopierte Nummernkreise erhält
        const string defNumRangeCode = "1";
        const string defNumRangeName = "Standard";

        /// <summary>
        /// Returns two tables for the wizard: every fiscal year of this client, newest DateFrom
        /// first, then the account table from OnAT.GetAccountTable. If either read fails, its code
        /// is returned and neither table is added to the output.
        /// </summary>
        internal TzCommandError bllFYWizard()
        {
            TzCommandError retValue = TzCommandError.Success;

            TzDBManager DBManager = new TzDBManager(this, false);

            DBManager.Table = TzTable.FiscalYear;
            DBManager.SelFlt = DBManager.SelFlt.All;
            DBManager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.IsEqual, this.ClientID);
            DBManager.Order.Add(TzFiscalYearFilter.DateFrom, SortOrder.DESCENDING);
            DataTable fyDT = null;
            retValue = DBManager.dbSelect(out fyDT);
            if (retValue != TzCommandError.Success) return retValue;

            DataTable atDT = null;
            retValue = OnAT.GetAccountTable(this, ref atDT);
            if (retValue != TzCommandError.Success) return retValue;

            AddOutTable(fyDT);
            AddOutTable(atDT);

            return retValue;
        }

        /// <summary>
        /// Creates a fiscal year from the single FiscalYear row in ds_in. Number ranges and budget
        /// copies follow the FiscalYearWizardSettings row when one is sent. On success the reloaded
        /// year row is output.
        /// </summary>
        internal TzCommandError bllNewFY()
        {
            TzCommandError retValue = TzCommandError.NoError;

            DataSet dsIn = this.ds_in;
            DataSet dsOut = this.ds_out;
            string inTableName = "FiscalYear";

            // Stops unless the FiscalYear input table passes CheckOnInputValues for the listed
            // column names and .NET types; the numeric arguments are passed as they stand.
            if ((retValue = CheckOnInputValues(dsIn, inTableName, 1, "name", "System.String", 24, 1, "dateFrom", "System.DateTime",
            "dateUntil", "System.DateTime", "docdateFrom", "System.DateTime", "docdateUntil", "System.DateTime", "closedFlag", "System.Boolean", "resultAccountFID", "System.Int32")) != TzCommandError.Success)
                return retValue;

            TzDBManager DBManager = new TzDBManager(this, false);

            TzDataRow FYRow = new TzDataRow(dsIn.Tables[inTableName].Rows[0]);

            // Dates are cut to midnight, so time parts sent by the caller are not stored;
            // ClientID, Timestamp and UserFID are taken from the session and override anything in
            // the input.
            FYRow[TzFiscalYearFilter.DateFrom].Value = FYRow[TzFiscalYearFilter.DateFrom].DateTimeValue.Date;
            FYRow[TzFiscalYearFilter.DateUntil].Value = FYRow[TzFiscalYearFilter.DateUntil].DateTimeValue.Date;
            FYRow[TzFiscalYearFilter.DocDateFrom].Value = FYRow[TzFiscalYearFilter.DocDateFrom].DateTimeValue.Date;
            FYRow[TzFiscalYearFilter.DocDateUntil].Value = FYRow[TzFiscalYearFilter.DocDateUntil].DateTimeValue.Date;
            FYRow[TzFiscalYearFilter.ClientID].Value = this.ClientID;
            FYRow[TzFiscalYearFilter.Timestamp].Value = DateTime.Now;
            FYRow[TzFiscalYearFilter.UserFID].Value = this.UserID;

            // -1 means no result account. Any other id must match an existing Account row, or
            // c_prtSetACRequried is returned before anything is written.
            if (FYRow[TzFiscalYearFilter.ResultAccountFID].IntValue != -1)
            {
                TzDataTable rowDT = null;
                DBManager.Table = TzTable.Account;
                DBManager.SelFlt = DBManager.SelFlt.Empty | TzAccountFilter.AccountID;
                DBManager.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.IsEqual, FYRow[TzFiscalYearFilter.ResultAccountFID].IntValue);
                retValue = DBManager.dbSelect(out rowDT);
                if (retValue != TzCommandError.Success) return retValue;

                // in diesem Schema gibt es keine Kontoart "Hauptbuch": das Konto muss bestehen
                if (rowDT.Rows.Count == 0)
                    return TzCommandError.c_prtSetACRequried;
            }

            // The chosen result account is set aside and the row is imported with -1. The account
            // is attached through TzResultManager.SetResultAccount only after the year exists and
            // has been reloaded.
            int resAFID = FYRow[TzFiscalYearFilter.ResultAccountFID].IntValue;
            FYRow[TzFiscalYearFilter.ResultAccountFID].Value = -1;

            FYRow[TzFiscalYearFilter.DateFrom].Value = FYRow[TzFiscalYearFilter.DateFrom].DateTimeValue.Date;
            FYRow[TzFiscalYearFilter.DateUntil].Value = FYRow[TzFiscalYearFilter.DateUntil].DateTimeValue.Date;
            FYRow[TzFiscalYearFilter.DocDateFrom].Value = FYRow[TzFiscalYearFilter.DocDateFrom].DateTimeValue.Date;
            FYRow[TzFiscalYearFilter.DocDateUntil].Value = FYRow[TzFiscalYearFilter.DocDateUntil].DateTimeValue.Date;


            TzDataManager dataManager = new TzDataManager(this, true);
            // Later steps use FYRow.PKey as the new year's id, so they all run after this import.
            retValue = dataManager.ImportLocalRow(FYRow);
            if (retValue != TzCommandError.Success) return retValue;

            // If the wizard settings table passes the check, number ranges and budgets follow the
            // settings; otherwise the else branch creates one default number range.
            if ((retValue = CheckOnInputValues(dsIn, "FiscalYearWizardSettings", 1, "copyNumRange", "System.Boolean", "resetNumRange", "System.Boolean", "copyBudgetKind", "System.Int32", "copyBudget", "System.Boolean")) == TzCommandError.Success)
            {
                bool copyNumRange = (bool)dsIn.Tables["FiscalYearWizardSettings"].Rows[0]["copyNumRange"];
                bool resetNumRange = (bool)dsIn.Tables["FiscalYearWizardSettings"].Rows[0]["resetNumRange"];
                // The stored int is cast straight to TzCopyBudgetKind; the check above ensures the
                // column is an Int32.
                TzCopyBudgetKind copyBudgetKind = (TzCopyBudgetKind)(int)dsIn.Tables["FiscalYearWizardSettings"].Rows[0]["copyBudgetKind"];
                bool copyBudget = (bool)dsIn.Tables["FiscalYearWizardSettings"].Rows[0]["copyBudget"];


                TzDataTable NumRangeDT = null;
                // Source ranges come from FiscalYearID, the session's current year, not from the
                // new year. IsDefault is read alongside as a foreign field.
                if (copyNumRange)
                {
                    DBManager.Table = TzTable.NumRange;
                    DBManager.SelFlt = DBManager.SelFlt.Empty | TzNumRangeFilter.NumRangeCode | TzNumRangeFilter.NumRangeName | TzNumRangeFilter.CurrentValue | TzNumRangeFilter.StartValue;
                    DBManager.FrnFlt = DBManager.FrnFlt.Empty | TzNumRangeFrnFilter.IsDefault;

                    DBManager.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.IsEqual, FiscalYearID);

                    retValue = DBManager.dbSelect(out NumRangeDT);

                    if (retValue != TzCommandError.Success)
                        return retValue;
                }

                // When copying is off or the source year has no ranges, one in-memory range is
                // built from defNumRangeCode and defNumRangeName, with current and start value 1
                // and flagged as default. The loop below therefore always inserts at least one
                // row.
                if (NumRangeDT == null || NumRangeDT.Rows.Count == 0)
                {
                    NumRangeDT = new TzDataTable(TzTable.NumRange);

                    NumRangeDT.Rows.Add(NumRangeDT.NewRow());

                    NumRangeDT.Rows[0][TzNumRangeFilter.NumRangeName].Value = defNumRangeName;
                    NumRangeDT.Rows[0][TzNumRangeFilter.NumRangeCode].Value = defNumRangeCode;
                    NumRangeDT.Rows[0][TzNumRangeFilter.CurrentValue].Value = 1;
                    NumRangeDT.Rows[0][TzNumRangeFilter.StartValue].Value = 1;
                    NumRangeDT.Rows[0][TzNumRangeFrnFilter.IsDefault].Value = 1;
                }

                // Only the first row flagged IsDefault becomes the year's default range, and if
                // none is flagged, -1 is written as NumRangeFID. Example: flags false, true, true
                // make the second row's new id the default.
                int defaultNWID = -1;
                foreach (TzDataRow numRangeRow in NumRangeDT.Rows)
                {
                    bool isDefault = false;
                    if (defaultNWID == -1 && numRangeRow[TzNumRangeFrnFilter.IsDefault].BooleanValue)
                    {
                        isDefault = true;
                    }

                    // Resetting makes the copied range start over: CurrentValue takes StartValue,
                    // for example 57 goes back to 1.
                    if (resetNumRange)
                    {
                        numRangeRow[TzNumRangeFilter.CurrentValue].Value = numRangeRow[TzNumRangeFilter.StartValue].Value;
                    }

                    TzDataTable insDT = null;
                    // The manager is reset and given this row as its data, so the insert writes
                    // this row's fields under the new year's id and returns the new NumRangeID in
                    // insDT.
                    DBManager.Reset();
                    DBManager.DataRow = numRangeRow;
                    DBManager.DataRow[TzNumRangeFilter.FiscalYearFID].Value = FYRow.PKey.IntValue;

                    DBManager.SelFlt = DBManager.SelFlt.Empty | TzNumRangeFilter.NumRangeID;
                    retValue = DBManager.dbInsert(out insDT);
                    if (retValue != TzCommandError.Success) return retValue;

                    if (isDefault)
                    {
                        defaultNWID = insDT.Rows[0].PKey.IntValue;
                    }
                }

                //set default NW
                DBManager.Table = TzTable.FiscalYear;
                // Only NumRangeFID is updated, on the fiscal year whose FiscalYearID is the new
                // year's key.
                DBManager.UpdFlt = DBManager.UpdFlt.Empty | TzFiscalYearFilter.NumRangeFID;
                DBManager.DataRow[TzFiscalYearFilter.NumRangeFID].Value = defaultNWID;
                DBManager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.IsEqual, FYRow.PKey.IntValue);
                retValue = DBManager.dbUpdate();
                if (retValue != TzCommandError.Success) return retValue;


                // Each budget of the session's current year is copied into the new year as a fresh
                // row with BudgetID -1 and the new FiscalYearFID.
                if (copyBudget)
                {
                    DataTable budgetDT = null;
                    DBManager.Table = TzTable.Budget;
                    DBManager.SelFlt = DBManager.SelFlt.Empty | TzBudgetFilter.BudgetName | TzBudgetFilter.Comment | TzBudgetFilter.BudgetID;

                    DBManager.Criteria.Add(TzBudgetFilter.FiscalYearFID, TzSQLOperator.IsEqual, FiscalYearID);

                    retValue = DBManager.dbSelect(out budgetDT);

                    if (retValue != TzCommandError.Success)
                        return retValue;

                    foreach (DataRow budgetDR in budgetDT.Rows)
                    {
                        TzDataRow budgetRow = new TzDataRow(TzTable.Budget);
                        budgetRow.Import(budgetDR, false);
                        budgetRow[TzBudgetFilter.BudgetID].Value = -1;
                        budgetRow[TzBudgetFilter.FiscalYearFID].Value = FYRow.PKey.IntValue;

                        // refBudgetID keeps the source id because refBudgetFID may be set to -1
                        // below. Comparing refBudgetID with the current year's DefaultBudget
                        // decides whether SaveBudget gets true for the copy.
                        int refBudgetFID = (int)budgetDR["budgetID"];
                        int refBudgetID = refBudgetFID;

                        DataTable BPDT = null;
                        DBManager.Table = TzTable.BudgetPeriod;
                        // Konten und Kostenstellen des Budgets (so liest sie OnBudget.SaveBudget)
                        DBManager.SelFlt = DBManager.SelFlt.Empty | TzBudgetPeriodFilter.Account | TzBudgetPeriodFilter.CostCenter;
                        // The distinct account and cost center pairs of the source budget's
                        // periods are passed to SaveBudget.
                        DBManager.Criteria.Add(TzBudgetPeriodFilter.BudgetFID, TzSQLOperator.IsEqual, refBudgetFID);
                        retValue = DBManager.dbSelectDistinct(out BPDT);
                        if (retValue != TzCommandError.Success) return retValue;

                        // Only FiscalYearWithAmounts passes the source budget id to SaveBudget as
                        // its reference; the other kinds pass -1.
                        if (copyBudgetKind != TzCopyBudgetKind.FiscalYearWithAmounts)
                        {
                            refBudgetFID = -1;
                        }
                        DataTable BDT = null;
                        DataTable BGDT = null;
                        Dictionary<int, List<int>> tbg = null;

                        // SaveBudget fills BDT, whose first row holds the new budgetID used below,
                        // and tbg, keyed by account id with a list of ids per account that the
                        // summarized copy spreads amounts over.
                        retValue = OnBudget.SaveBudget(this, budgetRow, refBudgetID == FiscalYearRow[TzFiscalYearFilter.DefaultBudget].IntValue, true, refBudgetFID, BPDT, ref BGDT, ref BDT, out tbg);
                        if (retValue != TzCommandError.Success) return retValue;

                        // For summarized copies, each account's balance in the current year is
                        // read and split across its tbg entries as Total-period amounts. BPDT
                        // first supplies the account ids for the IsIn list and is then reused to
                        // hold the balances.
                        if (copyBudgetKind == TzCopyBudgetKind.BudgetWithAmountsSummarized)
                        {
                            DBManager.Table = TzTable.Account;
                            DBManager.SelFlt = DBManager.SelFlt.Empty | TzAccountFilter.AccountID;
                            DBManager.FrnFlt = DBManager.FrnFlt.Empty | TzAccountFrnFilter.balance;
                            DBManager.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.IsIn, TableColumnToArray(BPDT, TzBudgetPeriodFilter.Account));
                            DBManager.SetParam(TzFieldParam.fiscalYearFID, FiscalYearID);
                            retValue = DBManager.dbSelect(out BPDT);
                            if (retValue != TzCommandError.Success) return retValue;
                            foreach (int accountFID in tbg.Keys)
                            {
                                // Takes the balance from the first row for this account; any
                                // rounding error from the even split goes into the last part.
                                decimal balance = (decimal)BPDT.Select("accountID = " + accountFID)[0]["balance"];
                                decimal remainingBalance = balance;
                                for (int i = 0; i < tbg[accountFID].Count; i++)
                                {
                                    decimal splitAmount = default;
                                    // With several parts, every part but the last gets the balance
                                    // divided evenly and rounded to two places, and the last part
                                    // gets what remains, so the parts add up exactly. Example:
                                    // 100.00 over three parts gives 33.33, 33.33 and 33.34. With
                                    // one part, the whole balance rounded to two places is saved.
                                    if (tbg[accountFID].Count > 1 && i == (tbg[accountFID].Count - 1))
                                    {
                                        splitAmount = remainingBalance;
                                    }
                                    else
                                    {
                                        splitAmount = decimal.Round(balance / tbg[accountFID].Count, 2);
                                    }


                                    DataTable BODT = null;
                                    retValue = OnBudget.SaveAmount(this, (int)BDT.Rows[0]["budgetID"], accountFID,
                                                                                    tbg[accountFID][i], FYRow.PKey.IntValue,
                                                                                    DateTime.Now, splitAmount, TzBudgetPeriods.Total,
                                                                                    TzBudgetPeriods.Total, ref BODT);
                                    if (retValue != TzCommandError.Success) return retValue;

                                    remainingBalance -= splitAmount;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                //create default nummerkreis, add default nummerkreisID
                DBManager.Table = TzTable.NumRange;
                // Without valid wizard settings, the new year gets one range from defNumRangeCode
                // and defNumRangeName that starts at 1, and that range's id becomes the year's
                // NumRangeFID.
                DBManager.SelFlt = DBManager.SelFlt.Empty | TzNumRangeFilter.NumRangeID;
                DBManager.DataRow[TzNumRangeFilter.NumRangeName].Value = defNumRangeName;
                DBManager.DataRow[TzNumRangeFilter.NumRangeCode].Value = defNumRangeCode;
                DBManager.DataRow[TzNumRangeFilter.FiscalYearFID].Value = FYRow.PKey.IntValue;
                DBManager.DataRow[TzNumRangeFilter.CurrentValue].Value = 1;
                DBManager.DataRow[TzNumRangeFilter.StartValue].Value = 1;

                DataTable nrInsDT = null;

                retValue = DBManager.dbInsert(out nrInsDT);
                if (retValue != TzCommandError.Success) return retValue;

                //set default NW
                DataTable fyInsDT = null;
                DBManager.Table = TzTable.FiscalYear;
                DBManager.SelFlt = DBManager.SelFlt.Empty | TzFiscalYearFilter.NumRangeFID;
                DBManager.UpdFlt = DBManager.UpdFlt.Empty | TzFiscalYearFilter.NumRangeFID;
                DBManager.DataRow[TzFiscalYearFilter.NumRangeFID].Value = (int)nrInsDT.Rows[0]["numRangeID"];
                DBManager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.IsEqual, FYRow.PKey.IntValue);

                retValue = DBManager.dbUpdate(out fyInsDT);
                if (retValue != TzCommandError.Success) return retValue;
            }

            // The new year is read back in full, with the WithAccounts foreign fields, so the
            // result account step, the output and the cache refresh all work from the stored row.
            DBManager.Table = TzTable.FiscalYear;
            DBManager.SelFlt = DBManager.SelFlt.All;
            DBManager.FrnFlt = DBManager.FrnFlt.Empty | TzFiscalYearFrnFilter.WithAccounts;
            DBManager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.IsEqual, FYRow.ID);

            TzDataTable fyDT;
            retValue = DBManager.dbSelect(out fyDT);
            if (retValue != TzCommandError.Success) return retValue;
            FYRow = fyDT.Rows[0];

            retValue = TzResultManager.SetResultAccount(DBManager.DBInfo, FYRow.ID, resAFID);
            if (retValue != TzCommandError.Success)
                return retValue;

            int userFYID = -1;
            // A user fiscal year record is created for the new year; userFYID is not used further
            // here.
            retValue = CreateUserFiscalYear_by_FiscalYear(FYRow.ID, out userFYID);
            if (retValue != TzCommandError.Success) return retValue;

            this.AddOutTable(FYRow.ExportToDataTable(), null, true);

            // The client cache is refreshed with the reloaded year, and every session sharing this
            // ClientGUID is sent the updated client data through SendGlobalClients.
            sqlHelper.ClientCache.GetData(ClientGUID).RefreshFiscalYears(fyDT);

            foreach (INetClient netClient in Server.FindClientsByClientGUID(ClientGUID))
            {
                netClient.SendGlobalClients(this);
            }

            return retValue;
        }

        /// <summary>
        /// Returns one fiscal year, chosen by the FiscalYearID in the single input row, together
        /// with its UserID foreign field, and then the account table.
        /// </summary>
        internal TzCommandError bllGetFY()
        {
            TzCommandError retValue = TzDataManager.CheckInputValues(this, TzTable.FiscalYear, 1, TzFilter.EmptyFilter | TzFiscalYearFilter.FiscalYearID);
            if (retValue != TzCommandError.Success) return retValue;

            TzDataTable fyDT = new TzDataTable(TzTable.FiscalYear, ds_in);
            TzDataRow fyDR = fyDT.Rows[0];
            
            TzDBManager DBManager = new TzDBManager(this, TzTable.FiscalYear);
            DBManager.SelFlt = DBManager.SelFlt.All;
            DBManager.FrnFlt = DBManager.FrnFlt.Empty | TzFiscalYearFrnFilter.UserID;
            DBManager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.IsEqual, this.ClientID);
            // Because ClientID is filtered as well, an id that belongs to another client gives an
            // empty table instead of that client's row.
            DBManager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.IsEqual, fyDR.ID);

            DataTable outDT;
            retValue=DBManager.dbSelect(out outDT);
            if(retValue != TzCommandError.Success)
                return retValue;
            this.AddOutTable(outDT);
            DataTable AccountTypeDT = null;
            retValue = OnAT.GetAccountTable(this, ref AccountTypeDT);
            if (retValue != TzCommandError.Success) return retValue;
            this.AddOutTable(AccountTypeDT);

            return retValue;
        }
        #endregion
    }
}
