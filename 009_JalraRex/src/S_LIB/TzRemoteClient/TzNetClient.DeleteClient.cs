using System;

using MediatR;
using Obbenix.Core.Messages.CamtReports;
using Obbenix.Core.Common.DTO.CamtReports;

using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Löschen eines Mandanten mit allen seinen Daten (DeleteClient), aus TzNetClient.cs daneben hierher verschoben
	/// (der Rest jener Datei ist noch nicht im Build); gerufen von der Mandantenmigration (CMD_SYSTEM_DB_MIGRATION).
	/// </summary>
	public partial class TzNetClient
	{
		internal TzCommandError DeleteClient(Guid clientGUID, out TzDataRow dr_Client, DradeRen db = null)
		{
			dr_Client = null;

			if (db == null)
			{
				db = sqlHelper.FindDB(clientGUID);

				if (db == null)
				{
					return TzCommandError.ClientNotFound;
				}
			}

			TzCommandError ret;

			ret = sqlHelper.InitSQL(db, null, true);

			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			TzDBManager dbm = sqlHelper.DBM;

			dbm.Table = TzTable.Client;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzClientFilter.ClientGUID, TzSQLOperator.Equal, clientGUID);
			TzDataTable dt;
			ret = dbm.dbSelect(out dt);
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			if (dt.Rows.Count == 0)
			{
				return TzCommandError.NotFound;
			}

			dr_Client = dt.Rows[0];

			dr_Client[TzClientFrnFilter.DBID].Value = db.ID;

			int clientID = dr_Client.ID;

            var res = Send<ListResult>(new ListQuery());
            if (res.ret != TzCommandError.TC_Ok)
            {
                return res.ret;
            }

            foreach (var report in res.data.Reports)
            {
                var res_del = Send<Unit>(new DeleteCommand { ReportId = report.camtReportId });
                if (res_del.ret != TzCommandError.TC_Ok)
                {
                    return res_del.ret;
                }
            }

            dbm.Table = TzTable.ReportTitle;
            dbm.Criteria.Add(TzReportTitleFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

            ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			TzDataTable dtReport = null;

			dbm.Table = TzTable.Report;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzReportFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbSelect(out dtReport);
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			if (dtReport.Rows.Count > 0)
			{
				TzRemover remover = new TzRemover(dtReport.Export());
				ret = remover.Remove(this, ds_out);
				if (ret != TzCommandError.TC_Ok)
				{
					return ret;
				}

			}

			dbm.Table = TzTable.BudgetPeriod;
			dbm.Criteria.Add(TzBudgetPeriodFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Budget;
			dbm.Criteria.Add(TzBudgetFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.ReminderDetail;
			dbm.Criteria.Add(TzReminderDetailFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Reminder;
			dbm.Criteria.Add(TzReminderFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.ReminderMessage;
			dbm.Criteria.Add(TzReminderMessageFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.ReminderMessageTitle;
			dbm.Criteria.Add(TzReminderMessageTitleFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Payment;
			dbm.Criteria.Add(TzPaymentFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.PaymentRun;
			dbm.Criteria.Add(TzPaymentRunFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.StandingOrderInvoice;
			dbm.Criteria.Add(TzStandingOrderInvoiceFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.StandingOrder;
			dbm.Criteria.Add(TzStandingOrderFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.InvoiceBalance;
			dbm.Criteria.Add(TzInvoiceBalanceFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Invoice;
			dbm.Criteria.Add(TzInvoiceFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Posting;
			dbm.Criteria.Add(TzPostingFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.TransactionLink;
			dbm.Criteria.Add(TzTransactionLinkFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.RecurrentTransactionLink;
			dbm.Criteria.Add(TzRecurrentTransactionLinkFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Transaction;
			dbm.Criteria.Add(TzTransactionFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.PaymentOrderInvoice;
			dbm.Criteria.Add(TzPaymentOrderInvoiceFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.PaymentOrderTransaction;
			dbm.Criteria.Add(TzPaymentOrderTransactionFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.PaymentOrderDetail;
			dbm.Criteria.Add(TzPaymentOrderDetailFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.PaymentOrder;
			dbm.Criteria.Add(TzPaymentOrderFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.BankLink;
			dbm.Criteria.Add(TzBankLinkFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Debtor;
			dbm.Criteria.Add(TzDebtorFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();

			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Creditor;
			dbm.Criteria.Add(TzCreditorFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Person;
			dbm.Criteria.Add(TzPersonFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.PayMethod;
			dbm.Criteria.Add(TzPayMethodFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Party;
			dbm.Criteria.Add(TzPartyFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}


			dbm.Table = TzTable.CostCenterMethod;
			dbm.Criteria.Add(TzCostCenterMethodFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.CostCenter;
			dbm.Criteria.Add(TzCostCenterFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Assignment;
			dbm.Criteria.Add(TzAssignmentFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Account;
			dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Balance;
			dbm.Criteria.Add(TzBalanceFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.CounterDetail;
			dbm.Criteria.Add(TzCounterDetailFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.COATreeViewState;
			dbm.Criteria.Add(TzCOATreeViewStateFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.COATreeView;
			dbm.Criteria.Add(TzCOATreeViewFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.COAView;
			dbm.Criteria.Add(TzCOAViewFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.COA;
			dbm.Criteria.Add(TzCOAFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.AccountArea;
			dbm.Criteria.Add(TzAccountAreaFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Bank;
			dbm.Criteria.Add(TzBankFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.BankAccount;
			dbm.Criteria.Add(TzBankAccountFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.CurrencyRate;
			dbm.Criteria.Add(TzCurrencyRateFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Currency;
			dbm.Criteria.Add(TzCurrencyFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Country;
			dbm.Criteria.Add(TzCountryFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Depreciation;
			dbm.Criteria.Add(TzDepreciationFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.NumberRange;
			dbm.Criteria.Add(TzNumRangeFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.InterestRate;
			dbm.Criteria.Add(TzInterestRateFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Interest;
			dbm.Criteria.Add(TzInterestFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Language;
			dbm.Criteria.Add(TzLanguageFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.Partner;
			dbm.Criteria.Add(TzPartnerFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}


			dbm.Table = TzTable.PayTermDetail;
			dbm.Criteria.Add(TzPayTermDetailFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.PayTerm;
			dbm.Criteria.Add(TzPayTermFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.ReminderFee;
			dbm.Criteria.Add(TzReminderFeeFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.VATRate;
			dbm.Criteria.Add(TzVATRateFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();

			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.VATGroupDetail;
			dbm.Criteria.Add(TzVATGroupDetailFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.VATPeriodGroup;
			dbm.Criteria.Add(TzVATPeriodGroupFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();

			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}


			dbm.Table = TzTable.VATPeriod;
			dbm.Criteria.Add(TzVATPeriodFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.VAT;
			dbm.Criteria.Add(TzVATFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}
			dbm.Table = TzTable.UserClient;
			dbm.Criteria.Add(TzUserClientFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.UserFiscalYear;
			dbm.Criteria.Add(TzUserFiscalYearFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.FiscalYear;
			dbm.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}
			// DELETE IN DERIVED TABLES TO PREVENT CONSTRAINTS ERRORS


			//##################################
			//###  Deleting the client self    #
			//##################################

			dbm.Table = TzTable.Client;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzClientFilter.ClientFID, TzSQLOperator.Equal, clientID);
			TzDataTable dtClient;
			ret = dbm.dbSelect(out dtClient);
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.IsDefault;
			dbm.Criteria.Add(TzIsDefaultFilter.ClientFID, TzSQLOperator.Equal, clientID);

			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			dbm.Table = TzTable.MandaLink;
			dbm.Criteria.Add(TzMandaLinkFilter.ClientFID, TzSQLOperator.Equal, clientID);
			ret = dbm.dbDelete();
			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			TzRemover remover2 = new TzRemover(dtClient.Export());
			ret = remover2.Remove(this, ds_out);

			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			GetDBInfo(ref db, false, false, true);

			TzSQLHelper.userClientCache.Delete(clientGUID);
			TzSQLHelper.clientCache.Delete(clientGUID);

			return ret;
		}
	}
}
