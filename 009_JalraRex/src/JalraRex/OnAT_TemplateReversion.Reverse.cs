using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Rückbuchungen (015 TzGeneralLedgerNavPane.CreateBackPostings, TzFormBackPostings): die Belege der Auswahl im Journal
	/// (CMD_TRANSACTION_REVERSE_GET) und ihre Stornobelege (CMD_TRANSACTION_REVERSE_SAVE). Aus bllGetReversedTransaction und
	/// bllReverseTransaction von OnAT_TemplateReversion.cs in dieses Schema gebracht: die Auswahl ist die Buchungsansicht des
	/// Journals (TzPostingDVManager, mit dem Filter, den der Client zuletzt hielt), der Stornobeleg geht durch den Import
	/// (TzTransactionManager), seine Verbindung zum Original steht in TransactionLink (die Spalte hasBackPosting des Belegs
	/// liest sie). Nicht übernommen: die Berichte der Maske (Report) und das Klonen angehängter Dokumente.
	/// </summary>
	internal partial class OnAT
	{
		/// <summary>
		/// Ausgabe: ReferenceInfo (selectionResult: Belege der Auswahl, reverseSelectionCount: höchstens auf einmal),
		/// Posting (die Buchungen der ersten reverseSelectionCount Belege, wie die Ansicht sie liefert), NumRange (die
		/// Nummernkreise des Geschäftsjahrs des Stornodatums, Belegdatum + 1 Tag), VATNextPeriod (vatID, code der
		/// MWST-Codes mit Satz in der MWST-Periode, die am Stornodatum beginnt).
		/// </summary>
		internal static TzCommandError bllGetReversedTransaction(TzNetClient TZ_CI)
		{
			TzCommandError ret;
			TzDBDataViewManager selection;
			if ((ret = TzDBDataViewManager.CreateDVManagerByType(TZ_CI, TzDataViewEnum.Posting, out selection)) != TzCommandError.OK)
				return ret;
			TzDBManager dbMgr = new TzDBManager(TZ_CI, TzTable.Posting);
			if ((ret = selection.FillDBManager(dbMgr, false)) != TzCommandError.OK)
				return ret;
			dbMgr.Criteria.Add(TzPostingFrnFilter.fiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
			dbMgr.Criteria.Add(TzPostingFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			DataTable postings;
			if ((ret = dbMgr.dbSelect(out postings)) != TzCommandError.OK)
				return ret;

			// die Belege der Auswahl in der Reihenfolge der Ansicht
			List<Guid> transactionIDs = postings.Rows.Cast<DataRow>().Select(r => (Guid)r["transactionFID"]).Distinct().ToList();
			int reverseSelectionCount = TzServer.Settings.ReverseSelectionCount;
			DataTable refsList = new DataTable("ReferenceInfo");
			refsList.Columns.Add("selectionResult", typeof(int));
			refsList.Columns.Add("reverseSelectionCount", typeof(int));
			refsList.Rows.Add(transactionIDs.Count, reverseSelectionCount);
			HashSet<Guid> selected = new HashSet<Guid>(transactionIDs.Take(reverseSelectionCount));
			foreach (DataRow dr in postings.Rows.Cast<DataRow>().ToList())
			{
				if (!selected.Contains((Guid)dr["transactionFID"]))
					postings.Rows.Remove(dr);
			}

			// alle Belege müssen dasselbe Datum haben
			DateTime transactionDate = DateTime.MinValue;
			foreach (DataRow dr in postings.Rows)
			{
				DateTime docDate = Convert.ToDateTime(dr["docDate"]);
				if (transactionDate == DateTime.MinValue)
					transactionDate = docDate;
				if (transactionDate.Date != docDate.Date)
					return TzCommandError.ReverseDatesNotEqual;
			}

			DataTable numRangeTab = null;
			if (transactionDate != DateTime.MinValue)
			{
				DateTime reverseDate = transactionDate.Date.AddDays(1);
				TzDataTable fiscalYears;
				dbMgr.Table = TzTable.FiscalYear;
				dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzFiscalYearFilter.fiscalYearID;
				dbMgr.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
				dbMgr.Criteria.Add(TzFiscalYearFilter.dateFrom, TzSQLOperator.LowerEqual, reverseDate);
				dbMgr.Criteria.Add(TzFiscalYearFilter.dateUntil, TzSQLOperator.Greater, reverseDate);	// dateUntil ist der erste Tag danach
				if ((ret = dbMgr.dbSelect(out fiscalYears)) != TzCommandError.OK)
					return ret;
				if (fiscalYears.Rows.Count == 0)
					return TzCommandError.HasNoNextFiscalYear;

				dbMgr.Table = TzTable.NumRange;
				dbMgr.SelFlt = dbMgr.SelFlt.All;
				dbMgr.FrnFlt = dbMgr.FrnFlt.Empty | TzNumRangeFrnFilter.isDefault;
				dbMgr.Criteria.Add(TzNumRangeFilter.fiscalYearFID, TzSQLOperator.Equal, fiscalYears.Rows[0].ID);
				if ((ret = dbMgr.dbSelect(out numRangeTab)) != TzCommandError.OK)
					return ret;

				TzDataTable vpDT;
				dbMgr.Table = TzTable.VATPeriod;
				dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzVATPeriodFilter.vatPeriodID;
				dbMgr.Criteria.Add(TzVATPeriodFilter.dateFrom, TzSQLOperator.Equal, reverseDate);
				dbMgr.Criteria.Add(TzVATPeriodFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
				if ((ret = dbMgr.dbSelect(out vpDT)) != TzCommandError.OK)
					return ret;
				if (vpDT.Rows.Count > 0)
				{
					DataTable rates;
					dbMgr.Table = TzTable.VATRate;
					dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzVATRateFilter.vatFID;
					dbMgr.Criteria.Add(TzVATRateFilter.vatPeriodFID, TzSQLOperator.Equal, vpDT.Rows[0].ID);
					if ((ret = dbMgr.dbSelect(out rates)) != TzCommandError.OK)
						return ret;
					List<int> vatIDs = rates.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["vatFID"])).Distinct().ToList();
					vatIDs.Add(-1);
					DataTable vNext;
					dbMgr.Table = TzTable.VAT;
					dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzVATFilter.vatID | TzVATFilter.code;
					dbMgr.Criteria.Add(TzVATFilter.vatID, TzSQLOperator.In, vatIDs);
					if ((ret = dbMgr.dbSelect(out vNext)) != TzCommandError.OK)
						return ret;
					vNext.TableName = "VATNextPeriod";
					TZ_CI.AddOutTable(vNext, null, true);
				}
			}
			else
			{
				numRangeTab = new TzDataTable(TzTable.NumRange).Export();
			}

			postings.TableName = "Posting";
			numRangeTab.TableName = "NumRange";
			TZ_CI.AddOutTable(refsList, null, true);
			TZ_CI.AddOutTable(postings, null, true);
			TZ_CI.AddOutTable(numRangeTab, null, true);
			return TzCommandError.OK;
		}

		/// <summary>
		/// Eingabe: Transaction [1..N] (transactionID, docNum, numRangeFID), ReverseFilter [1] (swapDebit, useCustomText,
		/// customText, docGroup), VATConvertion [0..N] (originalID, convertionID: MWST-Code der Buchung und sein Ersatz).
		/// Je Beleg ein Stornobeleg am Tag nach dem Belegdatum mit der Belegnummer der Eingabe und der Belegart docGroup:
		/// Soll und Haben getauscht (swapDebit) oder die Beträge mit umgekehrtem Vorzeichen, wahlweise mit eigenem Text.
		/// Nur Belege des aktuellen Geschäftsjahrs mit gleichem Datum; ein Beleg mit unsichtbarer Buchung wird nicht storniert.
		/// </summary>
		internal static TzCommandError bllReverseTransaction(TzNetClient TZ_CI)
		{
			TzCommandError ret = CheckOnInputValues(TZ_CI.ds_in, "Transaction", -1, "transactionID", "System.Guid");
			if (ret != TzCommandError.OK) return ret;
			ret = CheckOnInputValues(TZ_CI.ds_in, "ReverseFilter", 1, "swapDebit", "System.Boolean", "useCustomText", "System.Boolean", "customText", "System.String", -1, "docGroup", "System.String", -1);
			if (ret != TzCommandError.OK) return ret;
			DataTable requestTable = TZ_CI.ds_in.Tables["Transaction"];
			DataRow config = TZ_CI.ds_in.Tables["ReverseFilter"].Rows[0];
			bool swapDebit = (bool)config["swapDebit"];
			bool useCustomText = (bool)config["useCustomText"];
			string customText = config.IsNull("customText") ? string.Empty : (string)config["customText"];
			string docGroup = config.IsNull("docGroup") ? string.Empty : (string)config["docGroup"];
			Dictionary<int, int> vatConvertion = new Dictionary<int, int>();
			if (CheckOnOptionalInputValues(TZ_CI.ds_in, "VATConvertion", -1, "originalID", "System.Int32", "convertionID", "System.Int32") == TzCommandError.OK
				&& TZ_CI.ds_in.Tables.Contains("VATConvertion"))
			{
				foreach (DataRow dr in TZ_CI.ds_in.Tables["VATConvertion"].Rows)
					vatConvertion[(int)dr["originalID"]] = (int)dr["convertionID"];
			}

			List<Guid> ids = requestTable.Rows.Cast<DataRow>().Select(r => (Guid)r["transactionID"]).ToList();
			TzDBManager dbMgr = new TzDBManager(TZ_CI);
			DataTable transactionTab;
			dbMgr.Table = TzTable.Transaction;
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			dbMgr.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.In, ids);
			dbMgr.Criteria.Add(TzTransactionFilter.fiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);	// nur das aktuelle Geschäftsjahr
			dbMgr.Criteria.Add(TzTransactionFilter.isDeleted, TzSQLOperator.Equal, false);
			if ((ret = dbMgr.dbSelect(out transactionTab)) != TzCommandError.OK) return ret;
			if (transactionTab.Rows.Count == 0)
				return TzCommandError.DATA_NOT_AVAILABLE;

			DataTable postingTab;
			dbMgr.Table = TzTable.Posting;
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			dbMgr.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.In, ids);
			dbMgr.Order.Add(TzPostingFilter.postingIndex);
			if ((ret = dbMgr.dbSelect(out postingTab)) != TzCommandError.OK) return ret;

			DateTime docDate = DateTime.MinValue;
			foreach (DataRow dr in transactionTab.Rows)
			{
				if (docDate == DateTime.MinValue)
					docDate = (DateTime)dr["docDate"];
				if (docDate != (DateTime)dr["docDate"])
					return TzCommandError.ReverseDatesNotEqual;
			}

			DataTable newTransactionTab = transactionTab.Clone();
			DataTable newPostingTab = postingTab.Clone();
			newTransactionTab.TableName = "Transaction";
			newPostingTab.TableName = "Posting";
			List<Tuple<Guid, Guid>> links = new List<Tuple<Guid, Guid>>();
			foreach (DataRow dr in transactionTab.Rows)
			{
				Guid originalID = (Guid)dr["transactionID"];
				DataRow request = requestTable.Rows.Cast<DataRow>().First(r => (Guid)r["transactionID"] == originalID);
				DataRow[] originalPostings = postingTab.Select("transactionFID = '" + originalID + "'");
				// ist eine Buchung unsichtbar, kann der Beleg nicht storniert werden
				if (originalPostings.Any(p => (bool)p["isInvisible"]))
					return TzCommandError.InvisiblePostingFound;

				Guid newID = Guid.NewGuid();
				DataRow nt = newTransactionTab.Rows.Add(dr.ItemArray);
				nt["transactionID"] = newID;
				// Rechnungen und Zahlungen werden als allgemeiner Beleg storniert (die Art wählt der Import nach der Anzahl Buchungen)
				int type = (int)nt["transactionTypeFID"];
				if (type != (int)TzTransactionType.Simple && type != (int)TzTransactionType.Compound)
					nt["transactionTypeFID"] = 0;
				nt["docDate"] = docDate.AddDays(1);
				nt["docType"] = docGroup;
				nt["docNum"] = requestTable.Columns.Contains("docNum") && !request.IsNull("docNum") ? (int)request["docNum"] : -1;
				nt["hasDocument"] = false;

				foreach (DataRow pdr in originalPostings)
				{
					DataRow np = newPostingTab.Rows.Add(pdr.ItemArray);
					np["postingID"] = Guid.NewGuid();
					np["transactionFID"] = newID;
					if (swapDebit)
						np["isDebit"] = !(bool)pdr["isDebit"];
					else
					{
						foreach (string column in new[] { "amount", "fcAmount", "vatAmount", "vatFcAmount" })
							np[column] = -(decimal)pdr[column];
					}
					if (useCustomText)
						np["text"] = customText;
					int vatID = (int)pdr["vatFID"];
					if (vatConvertion.ContainsKey(vatID))
						np["vatFID"] = vatConvertion[vatID];
				}
				links.Add(Tuple.Create(originalID, newID));
			}

			using (DataSet ds = new DataSet())
			{
				ds.Tables.Add(newTransactionTab);
				ds.Tables.Add(newPostingTab);
				TzDataManager importer = new TzDataManager(TZ_CI, true);
				importer.errHandling = TzDataManager.ErrorHandling.Break;
				if ((ret = importer.Import(TzImportKind.Copy, TzFilter.EmptyFilter | TzTable.Transaction, ds)) != TzCommandError.OK)
					return ret;
			}

			// Stornobeleg mit dem Original verbinden
			foreach (Tuple<Guid, Guid> link in links)
			{
				TzDBManager linkMgr = new TzDBManager(TZ_CI, TzTable.TransactionLink);
				linkMgr.DataRow[TzTransactionLinkFilter.transactionLinkID].Value = Guid.NewGuid();
				linkMgr.DataRow[TzTransactionLinkFilter.originTransactionFID].Value = link.Item1;
				linkMgr.DataRow[TzTransactionLinkFilter.linkedTransactionFID].Value = link.Item2;
				if ((ret = linkMgr.dbInsert()) != TzCommandError.OK)
					return ret;
			}
			return TzCommandError.OK;
		}
	}
}
