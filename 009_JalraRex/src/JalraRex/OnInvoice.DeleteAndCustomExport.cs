/*
 * Deletes a client's invoices and builds the data for a custom invoice export. The delete path
 * first checks the input. It then loads the requested invoices of the current client and checks
 * each row for delete access, payment links and the document-date window. Only then does it delete
 * the rows, wind back the stored next free number when deleted numbers sat just below it, and pass
 * the deleted rows to TzRemover. The export path reads invoices through the current data view. It
 * then loads each referenced party and adds the sum of that party's open invoice balances for the
 * chosen role, and returns both tables to the client.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using IxtaVik;

#endregion

namespace JalraRex
{
	internal partial class OnInvoice : SQLTransaction
	{
		/// <summary>
		/// Runs in a fixed order: validate, load, check every row, then delete. A failed check
		/// returns before any row is deleted. A failure inside the delete loop returns at once and
		/// skips the free-number update and the TzRemover steps.
		/// </summary>
		internal static TzCommandError bllDeleteInvoice(TzNetClient TZ_CI)
		{
			var dsIn = TZ_CI.ds_in;
			var dsOut = TZ_CI.ds_out;

			// CheckOnInputValues must pass before any other input is read, and its error code is
			// returned unchanged.
			var ret = CheckOnInputValues(TZ_CI.ds_in, "Invoice", -1, "invoiceID", "System.Guid");
			if (ret != TzCommandError.NoError)
				return ret;
			DataTable invTableIn = TZ_CI.ds_in.Tables["Invoice"];
			DataTable settingsTable = TZ_CI.ds_in.Tables["Settings"];
			// withWarning defaults to true when the Settings table, its first row or the column is
			// missing, and only the first row is read. When it is false, the date-window check
			// below is skipped; the flag is also passed on to DeleteInvoiceByID.
			bool isWithWarning = 
				settingsTable != null && settingsTable.Rows.Count > 0 && settingsTable.Columns.Contains("withWarning") ? 
				(bool)settingsTable.Rows[0]["withWarning"] :
				true;

			// An empty id list counts as success with nothing done. Ids that match no invoice of
			// this client instead give ErrorRecordDoesNotExist further down.
			ArrayList invIdsIn = TableColumnToArray(invTableIn, "invoiceID");
			if (invIdsIn.Count == 0)
				return TzCommandError.NoError;

			var invTableOut = null as DataTable;

			var dbM = new TzDBManager(TZ_CI, TzTable.Invoice);
			dbM.SelFlt = dbM.SelFlt.Empty | TzInvoiceFilter.docDat
				| TzInvoiceFilter.freeNum
				| TzInvoiceFilter.role
				| TzInvoiceFilter.id
				| TzInvoiceFilter.isDeferred
				;
			dbM.FrnFlt = dbM.FrnFlt.Empty | TzInvoiceFrnFilter.paymentFID
				| TzInvoiceFrnFilter.relAcc
				| TzInvoiceFrnFilter.docDat
				| TzInvoiceFrnFilter.docYear
				;
			// The reference criterion drops ids that belong to another client from invTableOut
			// without reporting them.
			dbM.Criteria.Add(TzInvoiceFilter.id, TzSQLOperator.IN, invIdsIn);
			dbM.Criteria.Add(TzInvoiceFilter.reference, TzSQLOperator.EqualTo, TZ_CI.ClientID);
			dbM.Order.Add(TzInvoiceFilter.docDat, SortOrder.Descending);
			ret = dbM.dbSelect(out invTableOut);
			if (ret != TzCommandError.NoError)
				return ret;

			DateTime invDateMin = DateTime.MinValue;
			DateTime invDateMax = DateTime.MinValue;
			// GetDocDates fills the allowed window [invDateMin, invDateMax]. Any invoice with
			// docYear above zero and docDat outside the window stops the whole delete while
			// warnings are on.
			ret = GetDocDates(TZ_CI, ref invDateMin, ref invDateMax);
			if (ret != TzCommandError.NoError)
				return ret;

			var collProt = new TzErrorProtocol(TzTable.Invoice);

			if (invTableOut.Rows.Count == 0)
				return TzCommandError.ErrorRecordDoesNotExist;

			// This first pass changes nothing. An access or date failure returns immediately,
			// while payment-link problems are collected so that every offending invoice is
			// reported together.
			foreach (System.Data.DataRow dr in invTableOut.Rows)
			{
				var invRow = new TzDataRow(dr);
				// Role Customer maps to the InvoiceCustomer area, and any other role value maps to
				// InvoiceProvider.
				var accessArea = invRow[TzInvoiceFilter.role].IntValue == (int)TzPersonRole.Customer ? TzAccessArea.InvoiceCustomer : TzAccessArea.InvoiceProvider;
				if (!TZ_CI.Access(accessArea, TzAccessMethod.Delete))
					return TzCommandError.ErrorAccessDenied;
				if (invRow[TzInvoiceFrnFilter.paymentFID].BooleanValue)
					collProt.Add(new TzErrorItem(TzCommandError.ErrorPaymentInvoiceDoesNotExist, invRow));
				var docDat = invRow[TzInvoiceFrnFilter.docDat].DateValue;
				var docYear = invRow[TzInvoiceFrnFilter.docYear].IntValue;
				if (isWithWarning && docYear > 0)
				{
					if (docDat < invDateMin || docDat > invDateMax)
						return TzCommandError.ErrorDocDateOutOfRange;
				}
			}

			// Any invoice with paymentFID set aborts before deletion. The protocol is returned as
			// an extra output table together with ErrorNegativeInfo.
			if (collProt.Count > 0)
			{
				TZ_CI.AddOutTable(collProt.ToDataTable());
				return TzCommandError.ErrorNegativeInfo;
			}

			// vysporadame dalsi volne cislo vydanych resp. prijatych dokladu
			dbM.Table = TzTable.IsDefault;
			dbM.SelFlt = dbM.SelFlt.Empty | TzIsDefaultFilter.id
				| TzIsDefaultFilter.nextInvNum
				| TzIsDefaultFilter.nextRecNum
				;
			dbM.Criteria.Add(TzIsDefaultFilter.reference, TzSQLOperator.EqualTo, TZ_CI.ClientID);
			ret = dbM.dbSelect(out TzDataTable isDefTable);
			if (ret != TzCommandError.NoError)
				return ret;
			// Only the first IsDefault row of the client is used. It holds both stored next
			// numbers, nextRecNum for the provider side and nextInvNum for the customer side.
			TzDataRow isDefRow = isDefTable.Rows[0];

			var providerNextFreeData = new FreeNumData(isDefRow[TzIsDefaultFilter.nextRecNum].StringTrimValue);
			var customerNextFreeData = new FreeNumData(isDefRow[TzIsDefaultFilter.nextInvNum].StringTrimValue);

			// dočasná kolekce pro udržování volného čísla dokladů zůstávajících po smazávání pod nimi
			// na jeden format může existovat více takových volných čísel, proto je potřeba je udržet a v případě, že mohou být přidružena, tak přidat
			var providerRecNumDatas = new HashSet<FreeNumData>();
			var customerInvNumDatas = new HashSet<FreeNumData>();

			#region delete invoices
			// pro následnou aktualizaci obchodů (samostatné DT pro obchody a pro ostatní doklady)
			DataTable providerDelTable = invTableOut.Clone();
			DataTable otherDelTable = invTableOut.Clone();

			// The second pass deletes rows in the order of invTableOut, which is descending
			// docDat.
			foreach (object obj in invTableOut.Rows)
			{
				var invRow = new TzDataRow((DataRow)obj);
				var changeType = (TzPersonRole)invRow[TzInvoiceFilter.role].IntValue;
				var isDeferred = invRow[TzInvoiceFilter.isDeferred].BooleanValue;
				var freeNum = invRow[TzInvoiceFilter.freeNum].StringTrimValue;
				if (!isDeferred)
				{
					// Deferred invoices never reach DeleteInvoiceByID; the method ends with
					// ErrorInvoiceIsDeferred at the first one it meets.
					ret = DeleteInvoiceByID(TZ_CI, TZ_CI.ClientID, invRow.Guid, false, isWithWarning);
					if (ret != TzCommandError.NoError)
						return ret;
				}
				else
				{
					return TzCommandError.ErrorInvoiceIsDeferred;
				}
				if (isDeferred)
					providerDelTable.ImportRow((DataRow)obj);
				else
				{
					// A deleted invoice's number is kept only when its free part matches the
					// stored next number's free part, compared case-insensitively. The HashSet
					// holds one entry per equal FreeNumData.
					if (!string.IsNullOrEmpty(freeNum))
					{
						var invFreeNumData = new FreeNumData(freeNum);
						if (changeType == TzPersonRole.Customer)
						{
							if (StringComparer.OrdinalIgnoreCase.Compare(customerNextFreeData.free, invFreeNumData.free) == 0 && !customerInvNumDatas.Contains(invFreeNumData))
								customerInvNumDatas.Add(invFreeNumData);
						}
						else
						{
							if (StringComparer.OrdinalIgnoreCase.Compare(providerNextFreeData.free, invFreeNumData.free) == 0 && !providerRecNumDatas.Contains(invFreeNumData))
								providerRecNumDatas.Add(invFreeNumData);
						}
					}
					otherDelTable.ImportRow((DataRow)obj);
				}
			}
			#endregion

			var updFilter = TzFilter.EmptyFilter;

			#region update next free invoice/payment number
			if (customerInvNumDatas.Count > 0)
			{
				bool isModified = false;
				var datasList = new List<FreeNumData>(customerInvNumDatas.Count);
				foreach (var freeNumData in customerInvNumDatas)
				{
					datasList.Add(freeNumData);
				}

				// The loop takes the head of the sorted list and stops at the first number that is
				// not exactly one below the current next number, so the result depends on how
				// FreeNumData orders. With a head order of 9, 8, 6 and next 10, next becomes 9,
				// then 8, and stops at 6 because 8 is not 7.
				datasList.Sort();
				while (datasList.Count > 0)
				{
					var toDecrement = datasList[0];
					if (customerNextFreeData.num != (toDecrement.num + 1))
						break;
					customerNextFreeData.num = toDecrement.num;
					datasList.RemoveAt(0);
					isModified = true;
				}
				// Only a changed number is written back and added to updFilter, so the update
				// touches just that column.
				if (isModified)
				{
					updFilter |= TzIsDefaultFilter.nextInvNum;
					isDefRow[TzIsDefaultFilter.nextInvNum].Value = customerNextFreeData.ToString();
				}
			}

			if (providerRecNumDatas.Count > 0)
			{
				bool isModified = false;
				var datasList = new List<FreeNumData>(providerRecNumDatas.Count);
				foreach (var freeNumData in providerRecNumDatas)
				{
					datasList.Add(freeNumData);
				}
				// Same wind-back as the customer side, applied to nextRecNum.
				datasList.Sort();
				while (datasList.Count > 0)
				{
					var toDecrement = datasList[0];
					if (providerNextFreeData.num != (toDecrement.num + 1))
						break;
					providerNextFreeData.num = toDecrement.num;
					datasList.RemoveAt(0);
					isModified = true;
				}
				if (isModified)
				{
					updFilter |= TzIsDefaultFilter.nextRecNum;
					isDefRow[TzIsDefaultFilter.nextRecNum].Value = providerNextFreeData.ToString();
				}
			}
			// The update is keyed on the IsDefault row id and is skipped when neither number
			// moved.
			if (updFilter.Count > 0)
			{
				dbM.DataRow = isDefRow;
				dbM.UpdFlt = updFilter;
				dbM.Criteria.Add(TzIsDefaultFilter.id, TzSQLOperator.EqualTo, isDefRow.ID);
				ret = dbM.dbUpdate();
				if (ret != TzCommandError.NoError)
					return ret;
			}
			#endregion

			#region update businesses
			if (providerDelTable.Rows.Count > 0)
			{
				TzRemover obchody = new TzRemover(providerDelTable);
				ret = obchody.Remove(TZ_CI, TZ_CI.ds_out);
				if (ret != TzCommandError.NoError)
					return ret;
			}
			#endregion

			#region update others invoices
			if (otherDelTable.Rows.Count > 0)
			{
				// The remover for the other deleted invoices also receives the Business and
				// CashReceipt table values, and false is passed as its third argument.
				var additionalColumns = new List<Enum>() { TzTable.Business, TzTable.CashReceipt };
				TzRemover otherRemover = new TzRemover(otherDelTable, additionalColumns);
                ret = otherRemover.Remove(TZ_CI, TZ_CI.ds_out, false);
				if (ret != TzCommandError.NoError)
					return ret;
			}
			#endregion

			return TzCommandError.NoError;
		}
		internal static TzCommandError bllGetInvoicesForCustomExport(TzNetClient TZ_CI)
		{
			TzCommandError ret = TzCommandError.NoError;
			TzDBDataViewManager tzDV = null;
			ret = TzDBDataViewManager.GetInstance(TZ_CI, ref tzDV);
			if (ret != TzCommandError.NoError)
				return ret;

			TzPersonRole personRole = TzPersonRole.None;
			// The role comes from the data view. ECInvoices needs Show access to customer
			// invoices, and ECInvoices2 needs it for provider invoices. Any other view leaves the
			// role as None and performs no access check.
			switch (tzDV.DataViewEnum)
			{
				case TzDataViewEnum.ECInvoices:
					if (!TZ_CI.Access(TzAccessArea.InvoiceCustomer, TzAccessMethod.Show))
						return TzCommandError.ErrorAccessDenied;
					personRole = TzPersonRole.Customer;
					break;
				case TzDataViewEnum.ECInvoices2:
					if (!TZ_CI.Access(TzAccessArea.InvoiceProvider, TzAccessMethod.Show))
						return TzCommandError.ErrorAccessDenied;
					personRole = TzPersonRole.Provider;
					break;
			}

			TzDBManager dbM = new TzDBManager(TZ_CI, TzTable.Invoice);
			dbM.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);
			dbM.Criteria.Add(TzInvoiceFilter.reference, TzSQLOperator.EqualTo, TZ_CI.ClientID);
			DataTable originDataTable = null;

			tzDV.FillDBManager(dbM);
			// SelFlt and FrnFlt are assigned after FillDBManager, so these column choices are the
			// ones in effect when FillDBTable runs.
			dbM.SelFlt = dbM.SelFlt.Empty | TzInvoiceFilter.docDat
				| TzInvoiceFilter.freeNum
				| TzInvoiceFilter.docBal
				| TzInvoiceFilter.docAmt
				| TzInvoiceFilter.name1
				| TzInvoiceFilter.party
				| TzInvoiceFilter.role
				;
			dbM.FrnFlt = dbM.FrnFlt.Empty | TzInvoiceFrnFilter.relAcc
				| TzInvoiceFrnFilter.partyID
				| TzInvoiceFrnFilter.docCurrencyID
				| TzInvoiceFrnFilter.partyFID
				| TzInvoiceFrnFilter.rateEx
				| TzInvoiceFrnFilter.rateExUnit
				;
			ret = tzDV.FillDBTable(dbM, ref originDataTable, false);
			if (ret != TzCommandError.NoError)
				return ret;

			// Collects distinct party ids with a linear Contains per row. The int cast throws if
			// partyFID is null.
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
				| TzPartyFilter.relAcc
				;
			dbM.FrnFlt = dbM.FrnFlt.Empty;
			dbM.Criteria.Add(TzPartyFilter.id, TzSQLOperator.IN, parties);
			ret = dbM.dbSelect(out partiesTable);
			if (ret != TzCommandError.NoError)
				return ret;

			partiesTable.Columns.Add("invoicesBalance", typeof(decimal));
			partiesTable.Columns.Add("personRoleFID", typeof(decimal));

			// For each party, sums the balance of its open invoices of the selected role within
			// the fiscal year. A party with no open invoices gets 0.
			foreach (DataRow partyRow in partiesTable.Rows)
			{
				DataTable instantPartyInvoicesTable = null;
				
				dbM.Table = TzTable.Invoice;
				dbM.SelFlt = dbM.SelFlt.Empty | TzInvoiceFilter.docBal;
				dbM.FrnFlt = dbM.FrnFlt.Empty | TzInvoiceFrnFilter.partyID;
				dbM.Criteria.Add(TzInvoiceFilter.party, TzSQLOperator.EqualTo, partyRow["partyID"]);
				dbM.Criteria.Add(TzInvoiceFrnFilter.isOpen, TzSQLOperator.EqualTo, 1);
				dbM.Criteria.Add(TzInvoiceFilter.role, TzSQLOperator.EqualTo, (int)personRole);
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

			// The id columns are removed after use so they do not reach the output. The invoice
			// table is added first, then the parties table.
			originDataTable.Columns.Remove("partyFID");
			partiesTable.Columns.Remove("partyID");

			TZ_CI.AddOutTable(originDataTable);
			TZ_CI.AddOutTable(partiesTable);

			return ret;
		}
	}
}
