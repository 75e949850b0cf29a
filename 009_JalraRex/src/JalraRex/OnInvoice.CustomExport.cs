using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Rechnungen für den eigenen Export (CMD_INVOICE_GET_CUSTOM_EXPORT, 015 TzInvoiceDVManager ▸ Export ▸ Custom Export):
	/// bllGetInvoicesForCustomExport aus JalraRex/OnInvoice.DeleteAndCustomExport.cs, in dieses Schema gebracht. Die Namen
	/// jenes Schemas sind hier: docDat invoiceDate, freeNum freeInvoiceNum, docBal balance, docAmt totalAmount, name1 partyName,
	/// party partyFID, role personRoleFID, relAcc accountCode (Rechnung) bzw. partyNum (Partei), partyID partyNum,
	/// docCurrencyID currencyFID, rateEx exchangeRate, rateExUnit currencyUnit; der Mandant steht in clientFID.
	/// </summary>
	internal partial class OnInvoice
	{
		internal static TzCommandError bllGetInvoicesForCustomExport(TzNetClient TZ_CI)
		{
			TzCommandError ret = TzCommandError.NoError;
			TzDBDataViewManager tzDV = null;
			ret = TzDBDataViewManager.GetInstance(TZ_CI, ref tzDV);
			if (ret != TzCommandError.NoError)
				return ret;

			TzPersonRole personRole = TzPersonRole.None;
			switch (tzDV.DataViewEnum)
			{
				case TzDataViewEnum.ReceivablesInvoice:
					if (!TZ_CI.Access(TzAccessArea.InvoiceCustomer, TzAccessMethod.Show))
						return TzCommandError.ErrorAccessDenied;
					personRole = TzPersonRole.Customer;
					break;
				case TzDataViewEnum.PayablesInvoice:
					if (!TZ_CI.Access(TzAccessArea.InvoiceProvider, TzAccessMethod.Show))
						return TzCommandError.ErrorAccessDenied;
					personRole = TzPersonRole.Provider;
					break;
			}

			TzDBManager dbM = new TzDBManager(TZ_CI, TzTable.Invoice);
			dbM.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);
			dbM.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
			DataTable originDataTable = null;

			tzDV.FillDBManager(dbM);
			dbM.SelFlt = dbM.SelFlt.Empty | TzInvoiceFilter.invoiceDate
				| TzInvoiceFilter.freeInvoiceNum
				| TzInvoiceFilter.totalAmount
				| TzInvoiceFilter.partyFID
				| TzInvoiceFilter.personRoleFID
				| TzInvoiceFilter.exchangeRate
				;
			dbM.FrnFlt = dbM.FrnFlt.Empty | TzInvoiceFrnFilter.balance
				| TzInvoiceFrnFilter.partyName
				| TzInvoiceFrnFilter.accountCode
				| TzInvoiceFrnFilter.partyNum
				| TzInvoiceFrnFilter.currencyFID
				| TzInvoiceFrnFilter.currencyUnit
				;
			ret = tzDV.FillDBTable(dbM, ref originDataTable, false);
			if (ret != TzCommandError.NoError)
				return ret;

			var parties = new List<int>();
			foreach (DataRow invRow in originDataTable.Rows)
			{
				if (!parties.Contains((int)invRow["partyFID"]))
					parties.Add((int)invRow["partyFID"]);
			}

			DataTable partiesTable = null;
			dbM.Table = TzTable.Party;
			dbM.SelFlt = dbM.SelFlt.Empty | TzPartyFilter.companyRegistrationNum
				| TzPartyFilter.id
				| TzPartyFilter.partyNum
				;
			dbM.FrnFlt = dbM.FrnFlt.Empty;
			dbM.Criteria.Add(TzPartyFilter.id, TzSQLOperator.IN, parties);
			ret = dbM.dbSelect(out partiesTable);
			if (ret != TzCommandError.NoError)
				return ret;

			partiesTable.Columns.Add("invoicesBalance", typeof(decimal));
			partiesTable.Columns.Add("personRoleFID", typeof(decimal));

			foreach (DataRow partyRow in partiesTable.Rows)
			{
				DataTable instantPartyInvoicesTable = null;

				dbM.Table = TzTable.Invoice;
				dbM.FrnFlt = dbM.FrnFlt.Empty | TzInvoiceFrnFilter.balance;
				dbM.Criteria.Add(TzInvoiceFilter.partyFID, TzSQLOperator.EqualTo, partyRow["partyID"]);
				dbM.Criteria.Add(TzInvoiceFrnFilter.isOpen, TzSQLOperator.EqualTo, 1);
				dbM.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.EqualTo, (int)personRole);
				dbM.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);
				ret = dbM.dbSelect(out instantPartyInvoicesTable);
				if (ret != TzCommandError.NoError)
					return ret;

				decimal balance = 0;

				foreach (DataRow instantInvoicesRow in instantPartyInvoicesTable.Rows)
				{
					balance += (decimal)instantInvoicesRow["balance"];
				}

				partyRow["personRoleFID"] = (int)personRole;
				partyRow["invoicesBalance"] = balance;
			}

			originDataTable.Columns.Remove("partyFID");
			partiesTable.Columns.Remove("partyID");

			TZ_CI.AddOutTable(originDataTable);
			TZ_CI.AddOutTable(partiesTable);

			return ret;
		}
	}
}
