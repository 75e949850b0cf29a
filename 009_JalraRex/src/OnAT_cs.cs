/*
 * Builds account data for the current client and creates a transaction from a saved report.
 * GetAccountExtension reads the current year's accounts, the previous year's balances and the
 * budget periods of the linked budget year. It adds prevBalance and budget columns per account,
 * hides balances the user may not read, and returns the table as output. CreateTransactionByReport
 * validates the Settings input and lets GetTransaction fill the output Transaction and Posting
 * tables. It then loads the report and its filter, refuses a report that already has linked
 * transactions, passes each income VAT group to AddPosting and inserts a balancing row at the top.
 */
namespace JalraRex
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using AssGeneral;
    using DradeRia;
    using Obbenix.JsonObjects;
    using Obbenix.JsonObjects.Base;
    using Action;
    using Action.Account.BudgetSync;
    using static Action.Batch.BatchHelper;
    using Action.Common;
    using Action.Invoice;
    using Action.Invoice.EInvoice;
    using Action.Inventory.BuildingBlock;
    using Action.MFApiClient;
    using Action.Payment.PaymentRunCreators;
    using Action.Payment.Payments;
    using Action.Payment.PaymentTermsCreators;
    using Action.Payment.SwissQr;
    using Action.Inventory.PriceList;
    using Action.Quantity;
    using Action.Quantity.Stock;
    using Action.Quantity.Stock.WipOnProgress.Service;
    using Action.Report;
    using Action.Report.ReportElements.Filter;
    using Action.Report.ReportElements.Filter.ReportFilterElement;
    using Action.Reports.Inventory.StockBilanceByDates;
    using Action.Reports.RentAssistent;
    using static Action.Invoice.RecalculateAmounts;
    using Action.Translator;
    using Action.VAT;
    using Action.Voyage;
    using Action.Factor;
    using Action.Appointment;
    using Action.Currency;
    using Action.SystemSetting;
    using Action.Person;
    using Action.Inventory.Article;
    using Action.Inventory;
    using Action.Inventory.PriceCalculation;
    using Action.Transaction;
    using Action.Inventory.BOMVersion;
    using Action.Reports.Inventory;
    using Action.Quantity.Receipt;
    using static Action.Account.OpeningBalance.OpeningBalanceHelper;
    using Action.Layout;
    using Action.Reports.Account.CashDisposition;
    using Action.Batch;
    using Action.Analysis.LogisticProcess;
    using Action.DmsAdapter;
    using Action.DocumentManagment;
    using Action.Shared.Functions;
    using TVMS.Action.ColumnLayoutManagment;
    using TVMS.Action.Shared;
    using IxtaVik;
    using Action.Account.Account;
    using Action.Inventory.Picking;
    using Action.SystemSetting.LayoutSectionSetting;
    using Action.Reports.TimeTracking.WorkFromHome.EmployeeCachedWorkHours;
    using Action.Account.VATDateCorrection;
    using static JalraRex.Action.Function;
    using JalraRex.Action.Reports.VAT;
    using JalraRex.Action.Reports.VAT.VatCalulators.Model;
    using JalraRex.Action.Reports.VAT.VatCalulators.Calculators;
    using JalraRex.Action.Account.Demerge;
    using JalraRex.Action.Account.AccountHeading;
    using JalraRex.Action.Sales.Pricing;
    using JalraRex.Action.Inventory.WarehouseManagment;
    using JalraRex.Action.Transaction.PostingView;
    using Action.Cashier.Cash.Movement;
    using Action.Quantity.Stock.StockView.LogicalStockView;
    using JalraRex.Action.Sales.SalesPlanning;
    using Action.SystemSetting.LicenceManagement.Influence.CheckRights;
    using Action.SystemSetting.LicenceManagement.Influence.Disable;
    using TVMS.Action.Transaction;
    using Action.Rights;
    using Action.Shared.ComboBoxInput;
    using Action.Shared.DataCacheService;
    using Action.Shared.SessionClient.LayoutAccess;
    using Action.VAT.ClientVATPeriodEditor;
    using Action.Reports.Finance.DeviationCategoryByPosting;
    using TVMS.Action.Batch;
    using TVMS.Action.Quantity.Stock.StockView.LogicalStockView;
    using TVMS.Action.Quantity.Stock.StockView.PhysicalStockView;
    using TVMS.Action.Quantity.Stock;
    using TVMS.Action.Service;
    using IxtaVik.MessageLog;
    using IxtaVik.Service;
    using TVMS.Action.Booking;
    using TVMS.Action.Booking.BookingDestinationSpecification;
    using TVMS.Action.Booking.BookingManagement;
    using TVMS.Action.Booking.Views;
    using TVMS.Action.Booking.Views.BookingView;

    partial class OnAT : JalraRex.SQLTransaction
    {
        /// <summary>
        /// Returns the first select error unchanged; on success the accounts table, with its two
        /// added columns, is added to the output and NoError is returned.
        /// </summary>
        internal static IxtaVik.TzCommandError GetAccountExtension(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError error = TzCommandError.NoError;

            // One manager serves all four selects; each block sets Table and its filters again
            // before adding its criteria and selecting.
            TzDBManager dbManager = new TzDBManager(TZ_CI);
            DataTable dtAccounts = null;
            dbManager.Table = TzTable.Account;
            dbManager.SelFlt = TzAccountFilter.All;
            dbManager.FrnFlt = TzAccountFrnFilter.noBalance
                | TzAccountFrnFilter.structuredBalance
                | TzAccountFrnFilter.structuredResult
                | TzAccountFrnFilter.subAccountNumber;
            dbManager.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            // The fiscal year parameter picks the current year's balances, while the second select
            // below uses the previous year's ID with the same client criterion.
            dbManager.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);

            error = dbManager.dbSelect(out dtAccounts);
            if (error != TzCommandError.NoError)
                return error;

            DataTable dtPreviousAccounts = null;
            dbManager.Table = TzTable.Account;
            dbManager.SelFlt = TzAccountFilter.All;
            // Only noBalance and structuredBalance are requested here, since the loop reads just
            // the balance column of the previous year's rows.
            dbManager.FrnFlt = TzAccountFrnFilter.noBalance
                | TzAccountFrnFilter.structuredBalance;
            dbManager.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            dbManager.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.PreviousFiscalYearID);

            error = dbManager.dbSelect(out dtPreviousAccounts);
            if (error != TzCommandError.NoError)
                return error;

            TzDataTable dtFiscalYear = null;
            dbManager.Table = TzTable.FiscalYear;
            // Only the budgetFiscalYearFID of the current fiscal year is read; it names the year
            // whose budget periods are summed.
            dbManager.SelFlt = TzFiscalYearFilter.budgetFiscalYearFID;
            dbManager.Criteria.Add(TzFiscalYearFilter.fiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID);

            error = dbManager.dbSelect(out dtFiscalYear);
            if (error != TzCommandError.NoError)
                return error;

            DataTable dtBudgetPeriods = null;
            dbManager.Table = TzTable.BudgetPeriod;
            dbManager.SelFlt = TzBudgetPeriodFilter.accountFID
                | TzBudgetPeriodFilter.amount;
            // Budget periods are filtered by the budget fiscal year taken from the first fiscal
            // year row, not by the current fiscal year itself.
            dbManager.Criteria.Add(TzBudgetPeriodFilter.fiscalYearFID, TzSQLOperator.EqualTo, dtFiscalYear.Rows[0][TzFiscalYearFilter.budgetFiscalYearFID].Value);

            error = dbManager.dbSelect(out dtBudgetPeriods);
            if (error != TzCommandError.NoError)
                return error;

            // Both columns are added after the selects, so they start empty and the loop sets them
            // to 0 for each row before filling them.
            dtAccounts.Columns.Add("prevBalance", typeof(decimal));
            dtAccounts.Columns.Add("budget", typeof(decimal));

            foreach (DataRow account in dtAccounts.Rows)
            {
                // The stored flag stays true only if the user lacks read access to
                // accNoAccBalanceAccess. For example, flag true with access gives false, flag true
                // without access stays true, and flag false always stays false.
                account["noAccBalance"] = (bool)account["noAccBalance"] && !TZ_CI.Access(TzAccessArea.accNoAccBalanceAccess, TzAccessMethod.read);

                account["prevBalance"] = 0;
                account["budget"] = 0;

                // Accounts whose balance stays hidden get their balance overwritten with 0 and
                // keep 0 for prevBalance and budget.
                if (!(bool)account["noAccBalance"])
                {
                    var accountID = (int)account["accountID"];

                    // The first previous-year row with the same accountID supplies prevBalance;
                    // with no match it stays 0.
                    var searchAccounts = dtPreviousAccounts.Select("accountID = " + accountID);
                    if (searchAccounts.Length > 0)
                        account["prevBalance"] = searchAccounts[0]["balance"];

                    // All budget periods of the account are summed; for example, amounts 100, 250
                    // and -50 give a budget of 300.
                    var searchPeriods = dtBudgetPeriods.Select("accountFID = " + accountID);
                    foreach (var period in searchPeriods)
                        account["budget"] = (decimal)account["budget"] + (decimal)period["amount"];
                }
                else account["balance"] = 0;
            }

            TZ_CI.AddOutTable(dtAccounts);

            return TzCommandError.NoError;
        }

        /// <summary>
        /// Returns NoData if the report is not found, ReportDataFileReadError if transactions
        /// already reference it, NoAmountToPost if no remainder arises, and otherwise the result of
        /// AnalizeDefNumRange.
        /// </summary>
        internal static TzCommandError CreateTransactionByReport(TzNetClient TZ_CI)
        {
            // Checks the Settings table for the three named columns with the given types before
            // they are read from its first row and cast.
            var error = CheckOnInputValues(TZ_CI.ds_in, "Settings", 1, "reportID", typeof(System.Guid), "transactionTypeFID", typeof(int),
                "transactionEditorTypeFID", typeof(int));

            if (error != TzCommandError.NoError)
                return error;

            var reportID = (System.Guid)TZ_CI.ds_in.Tables["Settings"].Rows[0]["reportID"];
            var transactionTypeFID = (int)TZ_CI.ds_in.Tables["Settings"].Rows[0]["transactionTypeFID"];
            var transactionEditorTypeFID = (int)TZ_CI.ds_in.Tables["Settings"].Rows[0]["transactionEditorTypeFID"];

            // The template row carries type, editor type and the creating report into
            // GetTransaction, which fills the output Transaction and Posting tables read back
            // below.
            var transactionStyle = new TzDataRow(TzTable.Transaction);
            transactionStyle[TzTransactionFilter.transactionTypeFID].Value = transactionTypeFID;
            transactionStyle[TzTransactionFrnFilter.transactionEditorTypeFID].Value = transactionEditorTypeFID;
            transactionStyle[TzTransactionFrnFilter.creatingReportFID].Value = reportID;

            error = GetTransaction(TZ_CI, transactionStyle);
            if (error != TzCommandError.NoError)
                return error;

            // These are the output tables themselves, so the date and postings written later go
            // straight into the result.
            var dtTransaction = TZ_CI.ds_out.Tables["Transaction"];
            var dtPosting = TZ_CI.ds_out.Tables["Posting"];

            DataTable dtReport = null;
            var dbManager = new TzDBManager(TZ_CI);
            dbManager.Table = TzTable.Report;
            dbManager.SelFlt = TzReportFilter.All;
            dbManager.FrnFlt = TzReportFrnFilter.All;
            // The lookup is limited to the requested report ID, the report type value 59 and the
            // current client.
            dbManager.Criteria.Add(TzReportFilter.reportID, TzSQLOperator.EqualTo, reportID);
            dbManager.Criteria.Add(TzReportFilter.reportType, TzSQLOperator.EqualTo, 59);
            dbManager.Criteria.Add(TzReportFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

            error = dbManager.dbSelect(out dtReport);
            if (error != TzCommandError.NoError)
                return error;

            if (dtReport == null || dtReport.Rows.Count < 1)
                return TzCommandError.NoData;

            // A report object of the stored type is built, loaded from the row, and then its
            // filter and data member are fetched; the filter's dateUntil is used below.
            var report = TzReportsManager.GetReportByType((TzReportType)(int)dtReport.Rows[0]["reportType"]);
            report.RefreshFromTable(dtReport);
            error = report.GetFilter(TZ_CI, null);
            if (error != TzCommandError.NoError)
                return error;
            error = report.GetDataMember(TZ_CI);
            if (error != TzCommandError.NoError)
                return error;

            DataTable dtVATGroups;
            dbManager.Table = TzTable.VATGroupDetail;
            dbManager.SelFlt = TzVATGroupDetailFilter.All;
            dbManager.FrnFlt = TzVATGroupDetailFrnFilter.vatGroupName
                | TzVATGroupDetailFrnFilter.vatGroupType
                | TzVATGroupDetailFrnFilter.vatRateRate
                | TzVATGroupDetailFrnFilter.vatGroupIncome
                | TzVATGroupDetailFrnFilter.vatGroupIsDefault
                | TzVATGroupDetailFrnFilter.vatGroupNumber;
            // Only income VAT groups of the current VAT period are read. The grouping loop starts
            // a new group whenever vatGroupFID changes, so it relies on rows of one group being
            // adjacent in this vatGroupNumber order.
            dbManager.Criteria.Add(TzVATGroupDetailFrnFilter.vatGroupIncome, TzSQLOperator.EqualTo, true);
            dbManager.Criteria.Add(TzVATGroupDetailFrnFilter.vatPeriodFID, TzSQLOperator.EqualTo, TZ_CI.VatPeriodID);
            dbManager.Criteria.Add(TzVATGroupDetailFrnFilter.vatRateVatPeriodFID, TzSQLOperator.EqualTo, TZ_CI.VatPeriodID);
            dbManager.Order.Add(TzVATGroupDetailFrnFilter.vatGroupNumber);

            error = dbManager.dbSelect(out dtVATGroups);
            if (error != TzCommandError.NoError)
                return error;

            // The transaction's document date is taken from the report filter's dateUntil.
            dtTransaction.Rows[0]["docDate"] = (DateTime)report.ReportFilter.Rows[0]["dateUntil"];
            dbManager.Table = TzTable.ReportTransaction;
            dbManager.Criteria.Add(TzReportTransactionFilter.reportFID, TzSQLOperator.EqualTo, reportID);

            int count;
            // Any existing ReportTransaction row for this report stops the method, so a report
            // already linked to transactions is not posted again.
            error = dbManager.dbCount(out count);
            if (error != TzCommandError.NoError)
                return error;

            if (count > 0)
                return TzCommandError.ReportDataFileReadError;

            // The remainder stays null until AddPosting sets it; it is passed by ref so its value
            // carries across all groups.
            decimal? remainder = null;
            var grouped = new List<List<DataRow>>();
            Guid groupVatGUID = Guid.Empty;
            // Consecutive rows are gathered per vatGroupFID; for example, rows with group A, A, B,
            // A give three lists: [A, A], [B] and [A].
            foreach (DataRow vatGroup in dtVATGroups.Rows)
            {
                if (groupVatGUID != (Guid)vatGroup["vatGroupFID"])
                {
                    groupVatGUID = (Guid)vatGroup["vatGroupFID"];
                    grouped.Add(new List<DataRow>());
                }

                grouped[grouped.Count - 1].Add(vatGroup);
            }

            // Groups are passed in order, and the first error is returned at once, leaving any
            // postings already added in the output table.
            foreach (var group in grouped)
            {
                error = AddPosting(group, report, ref remainder, dtPosting);
                if (error != TzCommandError.NoError)
                    return error;
            }

            // A null remainder means nothing was posted and yields NoAmountToPost. Otherwise a row
            // with accountFID -1 is inserted at index 0, holding the absolute remainder in both
            // amount and fcAmount. For example, -120.50 gives 120.50 as debit, and 80 gives 80 as
            // credit.
            if (remainder.HasValue)
            {
                var row = dtPosting.NewRow();
                dtPosting.Rows.InsertAt(row, 0);
                row["amount"] = Math.Abs((decimal)remainder);
                row["fcAmount"] = Math.Abs((decimal)remainder);
                row["accountFID"] = -1;
                row["isDebit"] = (decimal)remainder < 0;
            }
            else return TzCommandError.NoAmountToPost;

            // Once the postings are complete, the method's final result comes from
            // AnalizeDefNumRange.
            return AnalizeDefNumRange(TZ_CI);
        }
    }
}
