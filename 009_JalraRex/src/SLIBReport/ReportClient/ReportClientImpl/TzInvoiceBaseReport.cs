using System;
using System.Collections;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/*!
	 * \class	TzInvoiceBaseReport
	 * \brief	Base report class for invoices
	 *
	 * In dieses Schema gebracht: die Rechnung trägt ihre Rolle (Invoice.personRoleFID: Debitor oder Kreditor nach der
	 * Berichtsgruppe), ihr offener Betrag am Stichtag ist customBalance (bestätigte Zahlungen bis zum Stichtag, Parameter
	 * discountDate), die Zahlungen sind die Buchungen anderer Belege auf die Rechnung (Posting.invoiceFID).
	 * Das Lesen der Rechnungen je Rolle unterliegt der Lizenz der Debitoren/Kreditoren (TzDBManager).
	 */
	internal abstract class TzInvoiceBaseReport : TzReportBase
	{
		#region ---- signature ----
		internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
		{
			TzCommandError Ret = base.CreateFilter(TZ_CI);
			if (Ret!=TzCommandError.OK)
				return Ret;

			m_reportFilter.Columns.Add("partyFID", typeof(int) );
			m_reportFilter.Columns.Add("personRoleFID", typeof(int) );
			m_reportFilter.Columns.Add("accountFID", typeof(int) );
			m_reportFilter.Columns.Add("openStatus", typeof(int) );
			m_reportFilter.Columns.Add("reportDate", typeof(DateTime) );
			m_reportFilter.Columns.Add("invoiceFID", typeof(Guid) );
			m_reportFilter.Columns.Add("withDueDate", typeof(bool) );
			m_reportFilter.Columns.Add("withDetails", typeof(bool) );
			m_reportFilter.Columns.Add("sinceFirstLimit", typeof(int) );
			m_reportFilter.Columns.Add("sinceSecondLimit", typeof(int) );
			m_reportFilter.Columns.Add("afterFirstLimit", typeof(int) );
			m_reportFilter.Columns.Add("afterSecondLimit", typeof(int) );
			m_reportFilter.Columns.Add("inclNotAuthorized", typeof(bool) );
			m_reportFilter.Columns.Add("onlyNotAuthorized", typeof(bool) );
			m_reportFilter.Columns.Add("authorizerFID", typeof(int) );
			m_reportFilter.Columns.Add("invoiceOrder", typeof(int) );
			m_reportFilter.Columns.Add("newPagePerParty", typeof(bool) );
			m_reportFilter.Columns.Add("partyNumFrom", typeof(int) );
			m_reportFilter.Columns.Add("partyNumTo", typeof(int) );

			// set reportFilter default values
			DataRow row = m_reportFilter.Rows[0];
			// Rows[0] must exist after base.CreateFilter; -1 means no restriction for the id
			// filters.
			row["partyFID"]			= -1;
			row["personRoleFID"]	= -1;
			row["accountFID"]		= -1;
			row["openStatus"]		= (int)TzInvoiceSelectEnum.NotClosed;
			row["reportDate"]		= DateTime.Now;
			row["invoiceFID"]		= Guid.Empty;
			row["withDueDate"]		= false;
			row["withDetails"]		= false;
			// Overdue buckets split at 15 and 30 days past due, and coming-due buckets at 15 and
			// 30 days ahead.
			row["sinceFirstLimit"]	= 30;
			row["sinceSecondLimit"]	= 15;
			row["afterFirstLimit"]	= 15;
			row["afterSecondLimit"] = 30;
			row["inclNotAuthorized"]= true;
			row["onlyNotAuthorized"]= false;
			row["authorizerFID"]	= -1;
			// die Sortierung nach Valuta (TzInvoiceReportOrder.Valuta) hat dieses Schema nicht: ohne Wahl nach dem Rechnungsdatum
			row["invoiceOrder"]		= (int)TzInvoiceReportOrder.None;
			row["newPagePerParty"]	= false;
			// 0 leaves the party number range open at that end.
			row["partyNumFrom"]		= 0;
			row["partyNumTo"]		= 0;

			// The default report date (now) is clamped into the date range of the user's screen.
			DateTime beginDateScreen = DateTime.Now, endDateScreen = DateTime.Now;
			Ret = SQLTransaction.GetDates(TZ_CI, ref beginDateScreen, ref endDateScreen);
			if (Ret != TzCommandError.OK)
				return Ret;

			// Set the report date havin in mind current screen where user is known...
			if ((DateTime)FilterRow["reportDate"] < beginDateScreen)
				FilterRow["reportDate"] = beginDateScreen;

			if ((DateTime)FilterRow["reportDate"] > endDateScreen)
				FilterRow["reportDate"] = endDateScreen;
			return TzCommandError.OK;
		}

		/// <summary>
		/// Rolle der Rechnungen des Berichts: Kreditoren für die Gruppe der Kreditoren, sonst Debitoren (anstelle von
		/// TzReportBase.GetTzLenderBorrowerPosition eines anderen Schemas)
		/// </summary>
		protected virtual TzPersonRole PersonRole
		{
			// Any group other than PAYABLES is treated as debtors.
			get { return Group == TzReportGroup.PAYABLES ? TzPersonRole.CreditorPerson : TzPersonRole.DebtorPerson; }
		}

		/*!
		 * \fn	TzCommandError OnGetInvoiceList(TzNetClient TZ_CI, ref DataTable dtInvoice)
		 */
		internal virtual TzCommandError OnGetInvoiceList(TzNetClient TZ_CI, TzDBManager dbMan, ref DataTable dtInvoice)
		{
			TzCommandError Ret = TzCommandError.Failed;

			// filter parameters
			int partyFilter			= (Convert.IsDBNull(m_reportFilter.Rows[0]["partyFID"]))		? -1: (int)m_reportFilter.Rows[0]["partyFID"];
			int openStatusFilter	= (Convert.IsDBNull(m_reportFilter.Rows[0]["openStatus"]))		? 0 : (int)m_reportFilter.Rows[0]["openStatus"];
			
			// A missing or MinValue date falls back to now.
			DateTime reportDate		= (Convert.IsDBNull(m_reportFilter.Rows[0]["reportDate"]))		? DateTime.Now: (DateTime)m_reportFilter.Rows[0]["reportDate"];
			// If date is not provided set it to current date...
			if (reportDate == DateTime.MinValue)
				reportDate = DateTime.Now;

			Guid invoiceFilter		= (Convert.IsDBNull(m_reportFilter.Rows[0]["invoiceFID"]))		? Guid.Empty: (Guid)m_reportFilter.Rows[0]["invoiceFID"];
			// check parameters of the range of the clients (partyNoFrom / partyNoTill)
			int partyNumFrom = Convert.IsDBNull(FilterRow["partyNumFrom"]) ? 0 : (int)FilterRow["partyNumFrom"];
			int partyNumTo = Convert.IsDBNull(FilterRow["partyNumTo"]) ? 0 : (int)FilterRow["partyNumTo"];
			// 0 means no bound. An inverted range is rejected instead of returning an empty list.
			if (partyNumTo > 0 && partyNumTo < partyNumFrom)
				return TzCommandError.CIVException;
				
			TzInvoiceReportOrder invoiceOrder = Convert.IsDBNull(FilterRow["invoiceOrder"]) ? TzInvoiceReportOrder.None : (TzInvoiceReportOrder)(int)FilterRow["invoiceOrder"];
			DateTime beginDateScreen = DateTime.Now, endDateScreen = DateTime.Now;
			Ret = SQLTransaction.GetDates(TZ_CI, ref  beginDateScreen, ref endDateScreen);
			if (Ret != TzCommandError.OK)
				return Ret;

			// Modify reportDate to include the time
			reportDate = new DateTime(reportDate.Year, reportDate.Month, reportDate.Day, 23, 59, 59);

			// Limit reportDate to be maximal what is existing at the screen where user is known...
			if (endDateScreen > reportDate)
				endDateScreen = reportDate;

			// Creditor reports read the payables invoice view, all others the receivables view.
			TzDataViewEnum viewEnum = PersonRole == TzPersonRole.CreditorPerson ? TzDataViewEnum.PayablesInvoice : TzDataViewEnum.ReceivablesInvoice;
			dbMan.Table = TzTable.Invoice;

			//expanded usage for account type filterable account
			TzDBDataViewManager dataviewman = null;
			TzCommandError err = TzDBDataViewManager.GetInstance(TZ_CI, viewEnum, false, ref dataviewman);
			if ( err != TzCommandError.OK)
				return err;
			// die Kriterien der Ansicht; Felder und Reihenfolge setzt der Bericht
			(dataviewman as TzInvoiceDVManager).HideOpenInvoiceFilter();
			err = dataviewman.FillDBManagerCriteria(dbMan);
			(dataviewman as TzInvoiceDVManager).RestoreOpenInvoiceFilter();
			if (err != TzCommandError.OK)
				return err;
			// end of filterable account

			Ret = OnModifyDBManager(TZ_CI, dbMan);
			if (Ret != TzCommandError.OK)
				return Ret;

			// Both debtor and creditor columns are fetched; GetDataMember copies the ones matching
			// PersonRole into creditLine and freeCode.
			dbMan.SelFlt=dbMan.SelFlt.All;
			// die Felder der Rechnung in diesem Schema (Beleg, Partei, Zahlungsweg mit Konto und Währung, Salden)
			dbMan.FrnFlt=dbMan.FrnFlt.Empty|
				TzInvoiceFrnFilter.docNum|TzInvoiceFrnFilter.docDate|TzInvoiceFrnFilter.isConfirmed|
				TzInvoiceFrnFilter.partyNum|TzInvoiceFrnFilter.freePartyNum|TzInvoiceFrnFilter.partyName|
				TzInvoiceFrnFilter.partyShortName|TzInvoiceFrnFilter.partyCity|
				TzInvoiceFrnFilter.debtorCreditLine|TzInvoiceFrnFilter.creditorCreditLine|
				TzInvoiceFrnFilter.debtorFreeCode|TzInvoiceFrnFilter.creditorFreeCode|
				TzInvoiceFrnFilter.accountFID|TzInvoiceFrnFilter.accountCode|TzInvoiceFrnFilter.accountName|
				TzInvoiceFrnFilter.currencyFID|TzInvoiceFrnFilter.currencyCode|TzInvoiceFrnFilter.payTermCode|
				TzInvoiceFrnFilter.vatCode|TzInvoiceFrnFilter.userName|TzInvoiceFrnFilter.authorizerName|
				TzInvoiceFrnFilter.balance|TzInvoiceFrnFilter.balanceFC|
				TzInvoiceFrnFilter.customBalance|TzInvoiceFrnFilter.customBalanceFC|
				TzInvoiceFrnFilter.currentReminder|TzInvoiceFrnFilter.lastReminderDate|TzInvoiceFrnFilter.inPaymentRunNum;
			// client must be logged client
			dbMan.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.Equal , TZ_CI.ClientID, true);
			// role of the report group (debtor or creditor)
			dbMan.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)PersonRole, true);
			dbMan.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.Equal, false, true);
			// party must be specified one
			if (partyFilter != -1)
				dbMan.Criteria.Add(TzInvoiceFilter.partyFID, TzSQLOperator.Equal ,partyFilter, true);

			// party range from
			if ( partyNumFrom>0 )
				dbMan.Criteria.Add(TzInvoiceFrnFilter.partyNum, TzSQLOperator.GreaterEqual , partyNumFrom, true);
			// party range end to
			if ( partyNumTo>0 )
				dbMan.Criteria.Add(TzInvoiceFrnFilter.partyNum, TzSQLOperator.LessEqual , partyNumTo, true);

			// invoices of the report date: issued until then (the journal: in the fiscal year until then)
			dbMan.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessEqual, endDateScreen, true);
			// In journal mode the open status is ignored and invoices are bounded to the screen's
			// date range instead.
			if (HideOpenInvocieFilter)
				dbMan.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.GreaterEqual, beginDateScreen, true);
			else
			{
				// Any other value, including the default NotClosed, adds no balance criterion
				// here.
				switch ((TzInvoiceSelectEnum)openStatusFilter)
				{
					case TzInvoiceSelectEnum.NotConfirmedOpen:
						// Sense: still open after the payments until the report date, also those of payment runs not yet
						// confirmed (an invoice in a payment run is not shown)
						dbMan.Criteria.Add(TzInvoiceFrnFilter.customNotConfirmedBalance, TzSQLOperator.NotEqual, 0, true);
						break;
					case TzInvoiceSelectEnum.ConfirmedOpen:
						// Sense: open after the confirmed payments until the report date (also those in a payment run)
						dbMan.Criteria.Add(TzInvoiceFrnFilter.customBalance, TzSQLOperator.NotEqual, 0, true);
						break;
				}
			}

			if (invoiceFilter != Guid.Empty)
				// apply specific invoice from drill down...
				dbMan.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.Equal, invoiceFilter, true);

			// The optional party key sorts first; invoice date and number always follow, so None
			// sorts by date.
			dbMan.Order.Reset();
			switch(invoiceOrder)//sense: sorting
			{
				case TzInvoiceReportOrder.PartyNum:
					dbMan.Order.Add(TzInvoiceFrnFilter.partyNum);
					break;
				case TzInvoiceReportOrder.PartyShortName:
					dbMan.Order.Add(TzInvoiceFrnFilter.partyShortName);
					break;
				case TzInvoiceReportOrder.PartyFreeNum:
					dbMan.Order.Add(TzInvoiceFrnFilter.freePartyNum);
					break;
			}
			dbMan.Order.Add(TzInvoiceFilter.invoiceDate);
			dbMan.Order.Add(TzInvoiceFilter.invoiceNum);
			// Period year must be selected in order to show invoices with no payments...
			dbMan.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);
			// the open amounts at the report date
			dbMan.SetParam(TzFieldParam.discountDate, reportDate);
			Ret = dbMan.dbSelect(out dtInvoice);
					
			return Ret;
		}

		/// <summary>
		/// Hook of the derived reports on the selection of the invoices
		/// </summary>
		protected virtual TzCommandError OnModifyDBManager(TzNetClient TZ_CI, TzDBManager dbMan)
		{
			return TzCommandError.OK;
		}

		/*!
		 * \fn	TzCommandError TzReportBase.GetReport()
		 */
		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
		{
			// Each run gets its own TzDBManager, which OnGetInvoiceList and the posting query then
			// share.
			return GetDataMember(TZ_CI, new TzDBManager(TZ_CI));
		}

		/// <summary>
		/// Die Daten des Berichts über den Datenbankzugriff dbMan (mit dessen Lizenzprüfung)
		/// </summary>
		internal TzCommandError GetDataMember(TzNetClient TZ_CI, TzDBManager dbMan)
		{
			#region ---- first query ----
			TzCommandError Ret = OnGetInvoiceList(TZ_CI, dbMan, ref m_dataMember);
			if (Ret != TzCommandError.OK) 
				return Ret;

			DateTime reportDate	= (Convert.IsDBNull(m_reportFilter.Rows[0]["reportDate"]))		? DateTime.Now: (DateTime)m_reportFilter.Rows[0]["reportDate"];
			bool withDue		= (Convert.IsDBNull(m_reportFilter.Rows[0]["withDueDate"]))		? false: (bool)m_reportFilter.Rows[0]["withDueDate"];
			bool withPartialPayment=(Convert.IsDBNull(m_reportFilter.Rows[0]["withDetails"]))	? false: (bool)m_reportFilter.Rows[0]["withDetails"];
			// Only an explicit false excludes unauthorized invoices; DBNull counts as include.
			bool onlyAuthorized = !Convert.IsDBNull(FilterRow["inclNotAuthorized"]) && ! (bool)m_reportFilter.Rows[0]["inclNotAuthorized"];
			// onlyNotAuthorized is tested first and wins over inclNotAuthorized.
			bool notAuthorized = !Convert.IsDBNull(FilterRow["onlyNotAuthorized"]) && (bool)FilterRow["onlyNotAuthorized"];
			int authorizerFilter = Convert.IsDBNull(FilterRow["authorizerFID"]) ? -1 : (int)FilterRow["authorizerFID"];
			int accountFilter = Convert.IsDBNull(FilterRow["accountFID"]) ? -1 : (int)FilterRow["accountFID"];

			// These unified columns let the layout use one name whatever the role.
			m_dataMember.Columns.Add("creditLine", typeof(Decimal));
			m_dataMember.Columns.Add("freeCode", typeof(String));
			bool removedRow = false;
			for(int i = 0; i < m_dataMember.Rows.Count; ++i)
			{
				if (PersonRole == TzPersonRole.DebtorPerson)
				{
					m_dataMember.Rows[i]["creditLine"]=m_dataMember.Rows[i]["debtorCreditLine"];
					m_dataMember.Rows[i]["freeCode"]=m_dataMember.Rows[i]["debtorFreeCode"];
				}
				else
				{
					m_dataMember.Rows[i]["creditLine"]=m_dataMember.Rows[i]["creditorCreditLine"];
					m_dataMember.Rows[i]["freeCode"]=m_dataMember.Rows[i]["creditorFreeCode"];
				}

				// die Salden einer Sammelrechnung (resvBalance, resvAfterCustomBalance ... eines anderen Schemas) gibt es hier
				// nicht: der offene Betrag am Stichtag ist customBalance der Rechnung selbst

				#region calculate reports in local dataset (in absence of local procedures)

				// is authorized invoice needed...
				if (UseAuthorizedFilter && (onlyAuthorized || notAuthorized))
				{
					removedRow = false;
					// only unauthorized invoices
					if (notAuthorized)
					{								
						if ((bool)m_dataMember.Rows[i]["isAuthorized"])
						{						
							// RemoveAt(i--) steps the index back so the row that moves into slot i
							// is not skipped. removedRow then keeps the authorizer check below
							// from reading the neighbouring row, which Rows[i] now points to.
							m_dataMember.Rows.RemoveAt(i--);						
							removedRow = true;
						}					
					}
					// not unauthorize is equal to authorized						
					else if(onlyAuthorized && !(bool)m_dataMember.Rows[i]["isAuthorized"])
					{						
						m_dataMember.Rows.RemoveAt(i--);
						removedRow = true;
					}
				
					// authorized invoice must match specific authorizer							
					if (!removedRow && authorizerFilter != -1)
					{						
						if ((int)m_dataMember.Rows[i]["authorizerFID"] != authorizerFilter)						
						{						
							m_dataMember.Rows.RemoveAt(i--);
							removedRow = true;
						}					
					}
				}				
				#endregion
			}
			
			#region delete rows where are no specified account
			// handle filter account
			if (accountFilter != -1)
			{
				for (int i=0; i < m_dataMember.Rows.Count; ++i)
				{
					// The account filter runs in memory after the query; invoices without an
					// account are removed whenever a filter account is set.
					if (Convert.IsDBNull(m_dataMember.Rows[i]["accountFID"]) || (int)m_dataMember.Rows[i]["accountFID"] != accountFilter)
					{						
						m_dataMember.Rows.RemoveAt(i--);
					}
				}
			}
			#endregion

			#region save dates of due
			// if report of dues needed
			if (withDue)
			{
				m_dataMember.Columns.Add("dueSince3", typeof(Decimal));
				m_dataMember.Columns.Add("dueSince2", typeof(Decimal));
				m_dataMember.Columns.Add("dueSince1", typeof(Decimal));
				m_dataMember.Columns.Add("dueWithin1", typeof(Decimal));
				m_dataMember.Columns.Add("dueWithin2", typeof(Decimal));
				m_dataMember.Columns.Add("dueWithin3", typeof(Decimal));

				// When withDueDate is set, all four limits must hold values. The since-ranges
				// assume sinceFirstLimit >= sinceSecondLimit, and the within-ranges assume
				// afterFirstLimit <= afterSecondLimit; otherwise a middle bucket stays empty.
				int sinceFirstLimit = (int)m_reportFilter.Rows[0]["sinceFirstLimit"];
				int sinceSecondLimit=(int)m_reportFilter.Rows[0]["sinceSecondLimit"];
				int afterFirstLimit = (int)m_reportFilter.Rows[0]["afterFirstLimit"];
				int afterSecondLimit=(int)m_reportFilter.Rows[0]["afterSecondLimit"];
				foreach (DataRow row in m_dataMember.Rows)
				{
					// The result is in whole days, positive when overdue. Example with the
					// defaults 30/15/15/30: due the 1st, report on the 31st gives 30 days, which
					// goes to dueSince2. 31 days or more goes to dueSince3, and 0 to -14 goes to
					// dueWithin1. Each row fills at most one bucket and the others stay DBNull.
					// dueDate must not be DBNull.
					TimeSpan tsDue = reportDate.Date.Subtract(((DateTime)row["dueDate"]).Date);
					int daysDue = tsDue.Days;
					
					if (daysDue > sinceFirstLimit)
						row["dueSince3"]=row["customBalance"];
					if (daysDue <= sinceFirstLimit && daysDue > sinceSecondLimit)
						row["dueSince2"]=row["customBalance"];
					if (daysDue <= sinceSecondLimit && daysDue > 0)
						row["dueSince1"]=row["customBalance"];					
					if (daysDue <= 0 && daysDue > -afterFirstLimit)
						row["dueWithin1"]=row["customBalance"];
					if (daysDue <= -afterFirstLimit && daysDue >= -afterSecondLimit)
						row["dueWithin2"]=row["customBalance"];
					if (daysDue < -afterSecondLimit)
						row["dueWithin3"]=row["customBalance"];
				}		
			}
			#endregion

			#region get partial payments
			
			// the payments of the invoices until the report date: the postings of other transactions on the invoice
			// (the open amount itself comes with the invoice, customBalance)
			DataTable partialInvoice = null;
			// The posting query runs only with invoices left, so the IN list never is empty.
			if ( withPartialPayment && m_dataMember.Rows.Count > 0 )
			{
				ArrayList command = SQLTransaction.TableColumnToArray(m_dataMember, "invoiceID");
				// The same dbMan that selected the invoices is switched to postings here.
				dbMan.Table= TzTable.Posting;
				dbMan.SelFlt=dbMan.SelFlt.All;
				dbMan.FrnFlt=dbMan.FrnFlt.Empty|
					TzPostingFrnFilter.docNum|TzPostingFrnFilter.docDate|TzPostingFrnFilter.isConfirmed|TzPostingFrnFilter.isDeleted|
					TzPostingFrnFilter.accountCode|TzPostingFrnFilter.accountName|TzPostingFrnFilter.currencyCode|
					TzPostingFrnFilter.paymentTransactionTypeFID;
				dbMan.Criteria.Add(TzPostingFilter.invoiceFID,TzSQLOperator.IN,command,true);
				dbMan.Criteria.Add(TzPostingFrnFilter.isConfirmed, TzSQLOperator.Equal, true, true);
				dbMan.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false, true);
				dbMan.Criteria.Add(TzPostingFrnFilter.docDate, TzSQLOperator.LessEqual, new DateTime(reportDate.Year, reportDate.Month, reportDate.Day, 23, 59, 59), true);
				dbMan.Order.Add(TzPostingFrnFilter.docDate);
				Ret = dbMan.dbSelect(out partialInvoice);
				if (Ret != TzCommandError.OK)
					return Ret;
				// the postings of the invoice's own transaction are no payments
				foreach (DataRow drow in partialInvoice.Select("transactionFID = invoiceFID"))
					partialInvoice.Rows.Remove(drow);
			}
			#endregion

			if (partialInvoice != null)
			{
				// Both key columns get the same name before the relation is built. After this,
				// m_dataMember has no "invoiceID" column, but only when details were requested.
				partialInvoice.Columns["invoiceFID"].ColumnName = "invoiceRel";
				m_dataMember.Columns["invoiceID"].ColumnName = "invoiceRel";
				AddRelation(m_dataMember.Columns["invoiceRel"], partialInvoice.Columns["invoiceRel"]);
				TzReportBase.AddOutReportTable(TZ_CI, partialInvoice);
			}
			// die Rekapitulation der Buchungen (TzReportCalculator.CalculateRecapitualtion) ist noch nicht im Build

			return TzCommandError.OK;
			#endregion
		}
		
		internal override TzCommandError OnAfterSelectFilter(TzNetClient TZ_CI)
		{
			TzCommandError Ret = base.OnAfterSelectFilter(TZ_CI);
			if (Ret != TzCommandError.OK)
				return Ret;

			#region if new filter exist set default filter value
			// On each new filter selection the report date is reset to today, clamped into the
			// screen range, and a previously chosen date is dropped.
			if ( m_reportFilter != null && m_reportFilter.Columns.Contains("reportDate") )
			{
				FilterRow["reportDate"] = DateTime.Now;

				DateTime beginDateScreen = DateTime.Now, endDateScreen = DateTime.Now;
				Ret = SQLTransaction.GetDates(TZ_CI, ref beginDateScreen, ref endDateScreen);
				if (Ret != TzCommandError.OK)
					return Ret;

				// Set the report date having in mind current screen where user is known...
				if ((DateTime)FilterRow["reportDate"] < beginDateScreen)
					FilterRow["reportDate"] = beginDateScreen;

				if ((DateTime)FilterRow["reportDate"] > endDateScreen)
					FilterRow["reportDate"] = endDateScreen;
			}
			#endregion

			return TzCommandError.OK;
		}

		internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
		{
			TzCommandError Ret = base.GetFilter(TZ_CI, dtFilter);//to create member Filter
			if (Ret !=  TzCommandError.OK)
				return Ret;

			// Columns are added only when absent, so a filter table that already has them keeps
			// its values.
			if (! m_reportFilter.Columns.Contains("partyFID")) 
				m_reportFilter.Columns.Add("partyFID", typeof(int));
			if (! m_reportFilter.Columns.Contains("personRoleFID"))
				m_reportFilter.Columns.Add("personRoleFID", typeof(int));
			if (! m_reportFilter.Columns.Contains("openStatus"))
				m_reportFilter.Columns.Add("openStatus", typeof(int));
			if (! m_reportFilter.Columns.Contains("reportDate"))
				m_reportFilter.Columns.Add("reportDate", typeof(DateTime));
			if (! m_reportFilter.Columns.Contains("invoiceFID"))
				m_reportFilter.Columns.Add("invoiceFID", typeof(Guid));
			if (! m_reportFilter.Columns.Contains("withDueDate"))
				m_reportFilter.Columns.Add("withDueDate", typeof(bool));
			if (! m_reportFilter.Columns.Contains("withDetails"))
				m_reportFilter.Columns.Add("withDetails", typeof(bool));
			if (! m_reportFilter.Columns.Contains("sinceFirstLimit"))
				m_reportFilter.Columns.Add("sinceFirstLimit", typeof(int));
			if (! m_reportFilter.Columns.Contains("sinceSecondLimit"))
				m_reportFilter.Columns.Add("sinceSecondLimit", typeof(int));
			if (! m_reportFilter.Columns.Contains("afterFirstLimit"))
				m_reportFilter.Columns.Add("afterFirstLimit", typeof(int));
			if (! m_reportFilter.Columns.Contains("afterSecondLimit"))
				m_reportFilter.Columns.Add("afterSecondLimit", typeof(int));
			if (! m_reportFilter.Columns.Contains("authorizerName"))
				m_reportFilter.Columns.Add("authorizerName", typeof(string));

			// needed for authorized from pull down			
			DataTable dtUser;
			Ret = TZ_CI.GetClientUsers(TZ_CI, TZ_CI.ClientID, out dtUser);
			if (Ret != TzCommandError.OK)
				return Ret;

			// Without an authorizer, or with one not among the client's users, the name is empty.
			DataRow[] rows = Convert.IsDBNull(FilterRow["authorizerFID"]) ? new DataRow[0] : dtUser.Select("userID = " + FilterRow["authorizerFID"]);
			if (rows.Length > 0)
				FilterRow["authorizerName"] = (string)rows[0]["name"];
			else
				FilterRow["authorizerName"] = String.Empty;

			TzReportBase.AddOutReportFilterTable(TZ_CI, dtUser);

			// needed for account choiche
			DataTable dtAccount = null;
			Ret = OnAT.GetAccountTable(TZ_CI, ref dtAccount, -1); // all used account table
			if (Ret != TzCommandError.OK)
				return Ret;
			TzReportBase.AddOutReportFilterTable(TZ_CI, dtAccount);

			return Ret;
		}

		#region overrideable implementation
		/// <summary>
		/// While false, the authorization and authorizer filters are ignored.
		/// </summary>
		protected virtual bool UseAuthorizedFilter { get { return false; } }
		/// <summary>ohne Auswahl der offenen Rechnungen: alle Rechnungen des Geschäftsjahres bis zum Stichtag (Journal)</summary>
		protected virtual bool HideOpenInvocieFilter { get { return false; } }
		// UseValueDate und SubstractPartyPayment (Valuta und Teilzahlungen der Sammelrechnung eines anderen Schemas) entfallen:
		// der offene Betrag am Stichtag kommt in diesem Schema mit der Rechnung (customBalance)
		#endregion

		#endregion
	}
}
