using System;
using System.Collections;
using System.Data;
using System.Linq;
using IxtaVik;
using TZHelper;

namespace JalraRex
{
	/*!
	 * \class	TzInvoiceBaseReport
	 * \brief	Base report class for invoices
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
			row["partyFID"]			= -1;
			row["personRoleFID"]	= -1;
			row["accountFID"]		= -1;
			row["openStatus"]		= 0;
			row["reportDate"]		= DateTime.Now;
			row["invoiceFID"]		= Guid.Empty;
			row["withDueDate"]		= false;
			row["withDetails"]		= false;
			row["sinceFirstLimit"]	= 30;
			row["sinceSecondLimit"]	= 15;
			row["afterFirstLimit"]	= 15;
			row["afterSecondLimit"] = 30;
			row["inclNotAuthorized"]= true;
			row["onlyNotAuthorized"]= false;
			row["authorizerFID"]	= -1;
			row["invoiceOrder"]		= (int)TzInvoiceReportOrder.Valuta;
			row["newPagePerParty"]	= false;
			row["partyNumFrom"]		= 0;
			row["partyNumTo"]		= 0;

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

		/*!
		 * \fn	TzCommandError OnGetInvoiceList(TzNetClient TZ_CI, ref DataTable dtInvoice)
		 */
		internal virtual TzCommandError OnGetInvoiceList(TzNetClient TZ_CI, ref DataTable dtInvoice)
		{
			TzCommandError Ret = TzCommandError.Failed;

			// filter parameters
			int partyFilter			= (Convert.IsDBNull(m_reportFilter.Rows[0]["partyFID"]))		? -1: (int)m_reportFilter.Rows[0]["partyFID"];
			int personRoleFilter	= (Convert.IsDBNull(m_reportFilter.Rows[0]["personRoleFID"]))	? (int)TzRoleID.Unknown: (int)m_reportFilter.Rows[0]["personRoleFID"];
			int openStatusFilter	= (Convert.IsDBNull(m_reportFilter.Rows[0]["openStatus"]))		? 0 : (int)m_reportFilter.Rows[0]["openStatus"];
			
			DateTime reportDate		= (Convert.IsDBNull(m_reportFilter.Rows[0]["reportDate"]))		? DateTime.Now: (DateTime)m_reportFilter.Rows[0]["reportDate"];
			// If date is not provided set it to current date...
			if (reportDate == DateTime.MinValue)
				reportDate = DateTime.Now;

			Guid invoiceFilter		= (Convert.IsDBNull(m_reportFilter.Rows[0]["invoiceFID"]))		? Guid.Empty: (Guid)m_reportFilter.Rows[0]["invoiceFID"];
			bool withDue			= (Convert.IsDBNull(m_reportFilter.Rows[0]["withDueDate"]))		? false: (bool)m_reportFilter.Rows[0]["withDueDate"];
			bool withPartialPayment = (Convert.IsDBNull(m_reportFilter.Rows[0]["withDetails"]))		? false: (bool)m_reportFilter.Rows[0]["withDetails"];
			// check parameters of the range of the clients (partyNoFrom / partyNoTill)
			if ((int)FilterRow["partyNumTo"] < (int)FilterRow["partyNumFrom"])
				return TzCommandError.CIVException;
				
			TzInvoiceReportOrder invoiceOrder = (TzInvoiceReportOrder)(int)FilterRow["invoiceOrder"];
			DateTime beginDateScreen = DateTime.Now, endDateScreen = DateTime.Now;
			Ret = SQLTransaction.GetDates(TZ_CI, ref  beginDateScreen, ref endDateScreen);
			if (Ret != TzCommandError.OK)
				return Ret;

			// Modify reportDate to include the time
			reportDate = new DateTime(reportDate.Year, reportDate.Month, reportDate.Day, 23, 59, 59);

			// Limit reportDate to be maximal what is existing at the screen where user is known...
			if (endDateScreen > reportDate)
				endDateScreen = reportDate;

			TzLenderBorrowerPosition position = TzReportBase.GetTzLenderBorrowerPosition(Group);

			TzDataViewEnum viewEnum = (TzDataViewEnum)(-1);
			if (position == TzLenderBorrowerPosition.Creditor)
			{
				viewEnum = TzDataViewEnum.infoCreditorInvoice;
			}
			else
			{
				viewEnum = TzDataViewEnum.infoDebitorInvoice;
			}
			TzDBManager dbMan = new TzDBManager(TZ_CI, TzTable.Invoice);

			//expanded usage for account type filterable account
			TzDBDataViewManager dataviewman = null;
			TzCommandError err = TzDBDataViewManager.GetInstance(TZ_CI, viewEnum, ref dataviewman);
			if ( err != TzCommandError.OK)
				return err;
			if (HideOpenInvocieFilter == true)
				(dataviewman as TzInvoiceDVManager).HideOpenInvoiceFilter();
			dataviewman.FillDBManager(dbMan);
			// end of filterable account
			if (HideOpenInvocieFilter == true)
				(dataviewman as TzInvoiceDVManager).RestoreOpenInvoiceFilter();

			Ret = OnModifyDBManager(TZ_CI, dbMan);
			if (Ret != TzCommandError.OK)
				return Ret;

			dbMan.SelFlt=dbMan.SelFlt.All;
			dbMan.FrnFlt=dbMan.FrnFlt.Empty|
				TzInvoiceFrnFilter.BorrowerLenderRelationFID|TzInvoiceFrnFilter.BorrowerLenderRelationID|
				TzInvoiceFrnFilter.PartyRelationFID|TzInvoiceFrnFilter.PartyRelationID|
				TzInvoiceFrnFilter.accountNumber|TzInvoiceFrnFilter.balance|TzInvoiceFrnFilter.balanceFC|
				TzInvoiceFrnFilter.currencyID|TzInvoiceFrnFilter.currencyMarketAbbreviation|
				TzInvoiceFrnFilter.customBalance|TzInvoiceFrnFilter.customBalanceFC|TzInvoiceFrnFilter.freeCode|
				TzInvoiceFrnFilter.closingOptionCID|TzInvoiceFrnFilter.invoiceAmount|
				TzInvoiceFrnFilter.invoiceAmountFC|TzInvoiceFrnFilter.invoiceDate|TzInvoiceFrnFilter.isOpen|
				TzInvoiceFrnFilter.isAuthorized|TzInvoiceFrnFilter.metaobjectProxyID|
				TzInvoiceFrnFilter.metaObjectTID|TzInvoiceFrnFilter.openingOptionCID|
				TzInvoiceFrnFilter.partyAdminCode|TzInvoiceFrnFilter.partyLegalName|
				TzInvoiceFrnFilter.partyLocalAbbreviatedName|TzInvoiceFrnFilter.partyLocalName|
				TzInvoiceFrnFilter.partyNumber|TzInvoiceFrnFilter.partyStatus|TzInvoiceFrnFilter.bookTID |TzInvoiceFrnFilter.accountTID |
				TzInvoiceFrnFilter.resvBalance|TzInvoiceFrnFilter.resvBalanceFC|TzInvoiceFrnFilter.resvCustomBalance|
				TzInvoiceFrnFilter.resvCustomBalanceFC|TzInvoiceFrnFilter.userID|TzInvoiceFrnFilter.userName|
				TzInvoiceFrnFilter.userIDABR|TzInvoiceFrnFilter.userShortName|
				TzInvoiceFrnFilter.authorizerAdminCode|TzInvoiceFrnFilter.authorizerFID|TzInvoiceFrnFilter.authorizerLegalName|
				TzInvoiceFrnFilter.authorizerLocalAbr|TzInvoiceFrnFilter.authorizerLocalName|
				TzInvoiceFrnFilter.authorizerPartyNumber|TzInvoiceFrnFilter.authorizerPartyStatus;
			// client must be logged client
			dbMan.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.Equal , TZ_CI.ClientID, true);
			// party must be specified one
			if (partyFilter != -1)
				dbMan.Criteria.Add(TzInvoiceFilter.partyFID, TzSQLOperator.Equal ,partyFilter, true);

			// role must be specified
			if ( personRoleFilter!=(int)TzRoleID.Unknown && personRoleFilter!=-1)
				dbMan.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, personRoleFilter, true);

			// party range from
			if ( (int)FilterRow["partyNumFrom"]>0 )
				dbMan.Criteria.Add(TzInvoiceFrnFilter.partyNumber, TzSQLOperator.Greater , (int)FilterRow["partyNumFrom"], true);
			// party range end to
			if ( (int)FilterRow["partyNumTo"]>0 )
				dbMan.Criteria.Add(TzInvoiceFrnFilter.partyNumber, TzSQLOperator.Less , (int)FilterRow["partyNumTo"], true);
			
			switch ((TzInvoiceSelectEnum)openStatusFilter)
			{
				case TzInvoiceSelectEnum.Unprocessed:
					// Sense: invoice date must be earlier than today (value date)
					dbMan.Criteria.Add(TzInvoiceFilter.valueDate, TzSQLOperator.GreaterEqual, beginDateScreen, true);
					dbMan.Criteria.Add(TzInvoiceFilter.valueDate, TzSQLOperator.LessEqual, endDateScreen, true);
					break;
				case TzInvoiceSelectEnum.Open:
					// Sense: open and not closed invoice at given date...
					// ( rested &lt; invoiceDate && balance != 0 ) || (balanceFC&lt;invoiceDateFC AND balanceFC!=0)
					dbMan.Criteria.BeginGroup();
					dbMan.Criteria.BeginGroup();
					dbMan.Criteria.Add(TzInvoiceFilter.valueDate, TzSQLOperator.Less, endDateScreen, true);
					dbMan.Criteria.GroupOperator(TzSQLGroupOperator.And);
					dbMan.Criteria.Add(TzInvoiceFrnFilter.balance, TzSQLOperator.NotEqual, (Decimal)0, true);
					dbMan.Criteria.EndGroup();

					dbMan.Criteria.GroupOperator(TzSQLGroupOperator.Or);
					dbMan.Criteria.BeginGroup();
					dbMan.Criteria.Add(TzInvoiceFrnFilter.resvInvoiceDate, TzSQLOperator.Less, endDateScreen, true);
					dbMan.Criteria.GroupOperator(TzSQLGroupOperator.And);
					dbMan.Criteria.Add(TzInvoiceFrnFilter.resvBalance, TzSQLOperator.NotEqual, (Decimal)0, true);
					dbMan.Criteria.EndGroup();

					// ( resInvoiceDate >= resting ) AND ( resInvoiceDate >= endDateScreen ) AND ( resvBalanceAmount != 0 )
					dbMan.Criteria.GroupOperator(TzSQLGroupOperator.Or);
					dbMan.Criteria.BeginGroup();
					dbMan.Criteria.Add(TzInvoiceFrnFilter.resvInvoiceDate, TzSQLOperator.Less, endDateScreen, true);
					dbMan.Criteria.GroupOperator(TzSQLGroupOperator.And);
					dbMan.Criteria.Add(TzInvoiceFrnFilter.resvInvoiceDate, TzSQLOperator.GreaterEqual, TzInvoiceFilter.valueDate, true);
					dbMan.Criteria.GroupOperator(TzSQLGroupOperator.And);
					dbMan.Criteria.Add(TzInvoiceFrnFilter.resvBalance, TzSQLOperator.NotEqual, (Decimal)0, true);
					dbMan.Criteria.GroupOperator(TzSQLGroupOperator.And);
					dbMan.Criteria.Add(TzInvoiceFilter.valueDate, TzSQLOperator.GreaterEqual, endDateScreen, true);
					dbMan.Criteria.EndGroup();

					dbMan.Criteria.EndGroup();
					dbMan.Criteria.GroupOperator(TzSQLGroupOperator.And);
					break;
				case TzInvoiceSelectEnum.Closed:
					// Sense: enforced closed invoices
					//
					// (balanceAmount==0 AND invoiceDate &lt;= moment) OR (plusplusAccountFID != undefined)
					dbMan.Criteria.Add(TzInvoiceFilter.valueDate, TzSQLOperator.LessEqual, endDateScreen, true);
					dbMan.Criteria.Add(TzInvoiceFrnFilter.plusPlusAccountFID, TzSQLOperator.NotEqual, TzConstants.AllFID, true);
					dbMan.Criteria.Add(TzInvoiceFrnFilter.customBalance, TzSQLOperator.Equal, (Decimal)0, true);
					break;
			}

			dbMan.SetParam(TzFieldParam.Date_BeginningCapitalization, reportDate.Date);
			dbMan.SetParam(TzFieldParam.Date_BeginningAccountPlan, beginDateScreen);
			dbMan.SetParam(TzFieldParam.Date_EndAccountPlan, endDateScreen.Date);

			if ( invoiceFilter != Guid.Empty )
				// apply specific invoice from drill down...
				dbMan.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.Equal, invoiceFilter, true);

			if ( invoiceOrder != TzInvoiceReportOrder.Unknown )
			{
				dbMan.Order.Reset();
				switch(invoiceOrder)//sense: sorting
				{
					case TzInvoiceReportOrder.Number:
						dbMan.Order.Add(TzInvoiceFrnFilter.invoiceNumber);
						break;
					case TzInvoiceReportOrder.Valuta:
						dbMan.Order.Add(TzInvoiceFrnFilter.invoiceDate);
						break;
					case TzInvoiceReportOrder.Claim:
						dbMan.Order.Add(TzInvoiceFrnFilter.resvInvoiceDate);
						break;
				}
				dbMan.Order.Add(TzInvoiceFrnFilter.metaobjectName, true);
				dbMan.Order.Add(TzInvoiceFilter.valueDate);	
			}
			// Period year must be selected in order to show invoices with no payments...
			dbMan.SetParam(TzFieldParam.GlobalPeriodYearFID, TZ_CI.FiscalYearID);
			Ret = dbMan.dbSelect(out dtInvoice);
					
			return Ret;
		}

		/*!
		 * \fn	TzCommandError TzReportBase.GetReport()
		 */
		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
		{
			#region ---- first query ----
			TzCommandError Ret = OnGetInvoiceList(TZ_CI, ref m_dataMember);
			if (Ret != TzCommandError.OK) 
				return Ret;

			int partyFilter		= (Convert.IsDBNull(m_reportFilter.Rows[0]["partyFID"]))		? -1: (int)m_reportFilter.Rows[0]["partyFID"];
			int personRoleFilter= (Convert.IsDBNull(m_reportFilter.Rows[0]["personRoleFID"]))	? -1: (int)m_reportFilter.Rows[0]["personRoleFID"];
			int openStatusFilter= (Convert.IsDBNull(m_reportFilter.Rows[0]["openStatus"]))		? 0 : (int)m_reportFilter.Rows[0]["openStatus"];
			DateTime reportDate	= (Convert.IsDBNull(m_reportFilter.Rows[0]["reportDate"]))		? DateTime.Now: (DateTime)m_reportFilter.Rows[0]["reportDate"];
			Guid invoiceFilter	= (Convert.IsDBNull(m_reportFilter.Rows[0]["invoiceFID"]))		? Guid.Empty: (Guid)m_reportFilter.Rows[0]["invoiceFID"];
			bool withDue		= (Convert.IsDBNull(m_reportFilter.Rows[0]["withDueDate"]))		? false: (bool)m_reportFilter.Rows[0]["withDueDate"];
			bool withPartialPayment=(Convert.IsDBNull(m_reportFilter.Rows[0]["withDetails"]))	? false: (bool)m_reportFilter.Rows[0]["withDetails"];
			bool onlyAuthorized = ! (bool)m_reportFilter.Rows[0]["inclNotAuthorized"];
			bool notAuthorized = (bool)FilterRow["onlyNotAuthorized"];
			int authorizerFilter = (int)FilterRow["authorizerFID"];
			int accountFilter = (int)FilterRow["accountFID"];			

			DateTime beginDateScreen = DateTime.Now, endDateScreen = DateTime.Now;
			Ret = SQLTransaction.GetDates(TZ_CI, ref beginDateScreen, ref endDateScreen);
			if (Ret != TzCommandError.OK)
				return Ret;

			m_dataMember.Columns.Add("creditLine", typeof(Decimal));
			m_dataMember.Columns.Add("freeCode", typeof(String));
			bool removedRow = false;
			for(int i = 0; i < m_dataMember.Rows.Count; ++i)
			{
				if (Group == TzReportGroup.Debit)
				{
					m_dataMember.Rows[i]["creditLine"]=m_dataMember.Rows[i]["debtorCreditLine"];
					m_dataMember.Rows[i]["freeCode"]=m_dataMember.Rows[i]["debtorFreeCode"];
				}
				else
				{
					m_dataMember.Rows[i]["creditLine"]=m_dataMember.Rows[i]["creditorCreditLine"];
					m_dataMember.Rows[i]["freeCode"]=m_dataMember.Rows[i]["creditorFreeCode"];
				}

				TzDataRow invoice = new TzDataRow((DataRow)m_dataMember.Rows[i]);

				#region replace balance information of "main" invoice with those of child Global
				// BEG 001025: use customBalances as balance!!!
				if (invoice[TzInvoiceFrnFilter.resvBalance].DecimalValue != invoice[TzInvoiceFrnFilter.balance].DecimalValue)
				{
					// balances
					m_dataMember.Rows[i]["balance"]			= invoice[TzInvoiceFrnFilter.resvBalance].DecimalValue
						- invoice[TzInvoiceFrnFilter.balance].DecimalValue;
					m_dataMember.Rows[i]["totalAmount"]		= invoice[TzInvoiceFilter.invoiceAmount].DecimalValue
						- invoice[TzInvoiceFrnFilter.balance].DecimalValue;
					m_dataMember.Rows[i]["balanceFC"]		= invoice[TzInvoiceFrnFilter.resvBalanceFC].DecimalValue
						- invoice[TzInvoiceFrnFilter.balanceFC].DecimalValue;
					m_dataMember.Rows[i]["totalAmountFC"]	= invoice[TzInvoiceFilter.invoiceAmountFC].DecimalValue
						- invoice[TzInvoiceFrnFilter.balanceFC].DecimalValue;
					// custom balances
					m_dataMember.Rows[i]["customBalance"]	= invoice[TzInvoiceFrnFilter.resvCustomBalance].DecimalValue
						- invoice[TzInvoiceFrnFilter.balance].DecimalValue;
					m_dataMember.Rows[i]["customBalanceFC"]	= invoice[TzInvoiceFrnFilter.resvCustomBalanceFC].DecimalValue
						- invoice[TzInvoiceFrnFilter.balanceFC].DecimalValue;
					// invoice dates
					m_dataMember.Rows[i]["invoiceDate"]	= invoice[TzInvoiceFrnFilter.resvInvoiceDate].Value;
				}
				// END 001025
				// ein Outstanding einer Global-Faktura
				if (invoice[TzInvoiceFrnFilter.resvAfterCustomBalance].DecimalValue != decimal.Zero &&
					invoice[TzInvoiceFilter.valueDate].DateValue > reportDate)
				{
					// balances
					m_dataMember.Rows[i]["balance"]			= invoice[TzInvoiceFrnFilter.resvAfterCustomBalance].DecimalValue;
					m_dataMember.Rows[i]["balanceFC"]		= invoice[TzInvoiceFrnFilter.resvAfterCustomBalanceFC].DecimalValue;
					// custom balances
					m_dataMember.Rows[i]["customBalance"]	= invoice[TzInvoiceFrnFilter.resvAfterCustomBalance].DecimalValue;
					m_dataMember.Rows[i]["customBalanceFC"]	= invoice[TzInvoiceFrnFilter.resvAfterCustomBalanceFC].DecimalValue;
					// invoice dates
					m_dataMember.Rows[i]["invoiceDate"]		= invoice[TzInvoiceFrnFilter.resvAfterInvoiceDate].Value;
				}
				#endregion				
				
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
					if ((int)m_dataMember.Rows[i]["accountFID"] != accountFilter)
					{						
						m_dataMember.Rows.RemoveAt(i--);
					}
				}
			}
			#endregion

			#region save dates of due
			// if report of dues needed
			TzDBManager dbMan = new TzDBManager(TZ_CI);
			if (withDue)
			{
				m_dataMember.Columns.Add("dueSince3", typeof(Decimal));
				m_dataMember.Columns.Add("dueSince2", typeof(Decimal));
				m_dataMember.Columns.Add("dueSince1", typeof(Decimal));
				m_dataMember.Columns.Add("dueWithin1", typeof(Decimal));
				m_dataMember.Columns.Add("dueWithin2", typeof(Decimal));
				m_dataMember.Columns.Add("dueWithin3", typeof(Decimal));

				int sinceFirstLimit = (int)m_reportFilter.Rows[0]["sinceFirstLimit"];
				int sinceSecondLimit=(int)m_reportFilter.Rows[0]["sinceSecondLimit"];
				int afterFirstLimit = (int)m_reportFilter.Rows[0]["afterFirstLimit"];
				int afterSecondLimit=(int)m_reportFilter.Rows[0]["afterSecondLimit"];
				foreach (DataRow row in m_dataMember.Rows)
				{
					TimeSpan tsDue = reportDate.Subtract((DateTime)row["dueDate"]);
					int daysDue = tsDue.Days;
					
					if (daysDue > (int)sinceFirstLimit)
						row["dueSince3"]=row["customBalance"];
					if (daysDue <= (int)sinceFirstLimit && daysDue > (int)sinceSecondLimit)
						row["dueSince2"]=row["customBalance"];
					if (daysDue <= (int)sinceSecondLimit && daysDue > 0)
						row["dueSince1"]=row["customBalance"];					
					if (daysDue <= (int)0 && daysDue > (int)-afterFirstLimit)
						row["dueWithin1"]=row["customBalance"];
					if (daysDue <= (int)-afterFirstLimit && daysDue >= (int)-afterSecondLimit)
						row["dueWithin2"]=row["customBalance"];
					if (daysDue < (int)-afterSecondLimit)
						row["dueWithin3"]=row["customBalance"];
				}		
			}
			#endregion

			#region get partial payments (not in absence of local procedures)
			
			//new since 2002-08-27: new query mechanism enables different cutting dates
			// get original invoice sums as well as the sums of their partial payments

			TzDataTable partialInvoice = new TzDataTable (TzTable.Posting); //stores partial previous payments

			if ( withPartialPayment || SubstractPartyPayment )
			{
				if ( m_dataMember.Rows.Count > 0 )
				{
					ArrayList command = SQLTransaction.TableColumnToArray(m_dataMember, "invoiceID");
					if ( ! SubstractPartyPayment )
					{
						dbMan.Reset();
						dbMan.Table= TzTable.Posting;
						dbMan.SelFlt=dbMan.SelFlt.All;
						dbMan.FrnFlt=dbMan.FrnFlt.Empty|
							TzPostingFrnFilter.accountTID|TzPostingFrnFilter.accountFID|TzPostingFrnFilter.accountNumber|
							TzPostingFrnFilter.accountName|TzPostingFrnFilter.accountDefaultCurFID|TzPostingFrnFilter.accountDefaultCur|
							TzPostingFrnFilter.accountSum|TzPostingFrnFilter.metaobjectTID|TzPostingFrnFilter.metaobjectFID|
							TzPostingFrnFilter.metaobjectProxyID|TzPostingFrnFilter.partyNumber|TzPostingFrnFilter.partyLegalName|
							TzPostingFrnFilter.partyLocalName|TzPostingFrnFilter.partyLocalAbbreviatedName|TzPostingFrnFilter.partyAdminCode|
							TzPostingFrnFilter.openingAccountFID|TzPostingFrnFilter.openingCustomBalance|TzPostingFrnFilter.openingAccountName|
							TzPostingFrnFilter.openingAccountNumber|TzPostingFrnFilter.openingCurrencyFID|TzPostingFrnFilter.openingCurrencyID|
							TzPostingFrnFilter.openingCurrencyMarketAbr|TzPostingFrnFilter.openingSum|TzPostingFrnFilter.closingAccountFID|
							TzPostingFrnFilter.closingCustomBalance|TzPostingFrnFilter.closingAccountName|
							TzPostingFrnFilter.closingAccountNumber|TzPostingFrnFilter.closingCurrencyFID|TzPostingFrnFilter.closingCurrencyID|
							TzPostingFrnFilter.closingCurrencyMarketAbr|TzPostingFrnFilter.closingSum|
							TzPostingFrnFilter.invoiceStatus|TzPostingFrnFilter.borrowerLenderFID|TzPostingFrnFilter.borrowerLenderID|
							TzPostingFrnFilter.invoicePartyFID|TzPostingFrnFilter.invoicePartyLegalName|TzPostingFrnFilter.invoicePartyLocalName|
							TzPostingFrnFilter.invoicePartyLocalAbr|TzPostingFrnFilter.invoicePartyAdminCode|TzPostingFrnFilter.invoicePartyNumber|
							TzPostingFrnFilter.invoiceNoteCID|TzPostingFrnFilter.invoiceNoteNumber|TzPostingFrnFilter.dateHistory|
							TzPostingFrnFilter.originalSum|TzPostingFrnFilter.originalAmount|TzPostingFrnFilter.metaobjectName|
							TzPostingFrnFilter.dueDate|TzPostingFrnFilter.leadingAccount|TzPostingFrnFilter.invoiceAmount|
							TzPostingFrnFilter.invoiceCustomBalance|TzPostingFrnFilter.invoiceCurrencyFID|TzPostingFrnFilter.invoiceCurrencyID|
							TzPostingFrnFilter.invoiceCurrencyMarketAbr|TzPostingFrnFilter.invoiceAccountFID|TzPostingFrnFilter.invoiceAccountNumber|
							TzPostingFrnFilter.invoiceAccountName|TzPostingFrnFilter.partyFID|TzPostingFrnFilter.personRoleFID|
							TzPostingFrnFilter.rootFIPFID|TzPostingFrnFilter.rootFIPTID|TzPostingFrnFilter.postingType|TzPostingFrnFilter.postingTypeNumber|
							TzPostingFrnFilter.postingTypeName|TzPostingFrnFilter.postingTypeAbr;

						dbMan.Criteria.Add(TzPostingFilter.metaobjectFID,TzSQLOperator.In,command,true);
						Ret = dbMan.dbSelectSplit(out partialInvoice, command, false);
						if (Ret != TzCommandError.OK)
							return Ret;
					}
					else//substract partial payments
					{
						dbMan.Reset();
						dbMan.Table = TzTable.Posting;
						dbMan.SelFlt=dbMan.SelFlt.All;
						dbMan.FrnFlt=dbMan.FrnFlt.Empty|
							TzPostingFrnFilter.accountTID|TzPostingFrnFilter.accountFID|TzPostingFrnFilter.accountNumber|
							TzPostingFrnFilter.accountName|TzPostingFrnFilter.accountDefaultCurFID|TzPostingFrnFilter.accountDefaultCur|
							TzPostingFrnFilter.accountSum|TzPostingFrnFilter.metaobjectTID|TzPostingFrnFilter.metaobjectFID|
							TzPostingFrnFilter.metaobjectProxyID|TzPostingFrnFilter.partyNumber|TzPostingFrnFilter.partyLegalName|
							TzPostingFrnFilter.partyLocalName|TzPostingFrnFilter.partyLocalAbbreviatedName|TzPostingFrnFilter.partyAdminCode|
							TzPostingFrnFilter.partyStatus|TzPostingFrnFilter.partyFreeCode|
							TzPostingFrnFilter.openingAccountFID|TzPostingFrnFilter.openingCustomBalance|TzPostingFrnFilter.openingAccountName|
							TzPostingFrnFilter.openingAccountNumber|TzPostingFrnFilter.openingCurrencyFID|TzPostingFrnFilter.openingCurrencyID|
							TzPostingFrnFilter.openingCurrencyMarketAbr|TzPostingFrnFilter.openingSum|TzPostingFrnFilter.closingAccountFID|
							TzPostingFrnFilter.closingCustomBalance|TzPostingFrnFilter.closingAccountName|
							TzPostingFrnFilter.closingAccountNumber|TzPostingFrnFilter.closingCurrencyFID|TzPostingFrnFilter.closingCurrencyID|
							TzPostingFrnFilter.closingCurrencyMarketAbr|TzPostingFrnFilter.closingSum|
							TzPostingFrnFilter.invoiceStatus|TzPostingFrnFilter.borrowerLenderFID|TzPostingFrnFilter.borrowerLenderID|
							TzPostingFrnFilter.invoicePartyFID|TzPostingFrnFilter.invoicePartyLegalName|TzPostingFrnFilter.invoicePartyLocalName|
							TzPostingFrnFilter.invoicePartyLocalAbr|TzPostingFrnFilter.invoicePartyAdminCode|TzPostingFrnFilter.invoicePartyNumber|
							TzPostingFrnFilter.invoiceNoteCID|TzPostingFrnFilter.invoiceNoteNumber|TzPostingFrnFilter.dateHistory|
							TzPostingFrnFilter.originalSum|TzPostingFrnFilter.originalAmount|TzPostingFrnFilter.metaobjectName|
							TzPostingFrnFilter.dueDate|TzPostingFrnFilter.leadingAccount|TzPostingFrnFilter.invoiceAmount|
							TzPostingFrnFilter.invoiceCustomBalance|TzPostingFrnFilter.invoiceCurrencyFID|TzPostingFrnFilter.invoiceCurrencyID|
							TzPostingFrnFilter.invoiceCurrencyMarketAbr|TzPostingFrnFilter.invoiceAccountFID|TzPostingFrnFilter.invoiceAccountNumber|
							TzPostingFrnFilter.invoiceAccountName|TzPostingFrnFilter.partyFID|TzPostingFrnFilter.personRoleFID|
							TzPostingFrnFilter.rootFIPFID|TzPostingFrnFilter.rootFIPTID|TzPostingFrnFilter.postingType|TzPostingFrnFilter.postingTypeNumber|
							TzPostingFrnFilter.postingTypeName|TzPostingFrnFilter.postingTypeAbr;
						dbMan.Criteria.Add(TzPostingFilter.metaobjectFID,TzSQLOperator.In,command,true);
						dbMan.SetParam(TzFieldParam.Date_BeginningCapitalization, reportDate);
						dbMan.SetParam(TzFieldParam.Date_BeginningAccountPlan, beginDateScreen);
						dbMan.SetParam(TzFieldParam.Date_EndAccountPlan, endDateScreen);
						dbMan.Order.Add(TzPostingFilter.transactionFID);
						Ret = dbMan.dbSelectSplit(out partialInvoice, command, false);
						if (Ret != TzCommandError.OK)
							return Ret;

						// calculate rel proportions in case of global child
						foreach (TzDataRow drow in partialInvoice.Rows)
						{
							if ( drow["invoiceAmount"].DecimalValue != Decimal.Zero &&
								drow["invoiceCustomBalance"].DecimalValue != Decimal.Zero &&
								drow["invoiceCustomBalance"].DecimalValue != drow["invoiceAmount"].DecimalValue)
							{
								decimal relProp = drow["invoiceCustomBalance"].DecimalValue/drow["invoiceAmount"].DecimalValue;
								drow["amount"].Value		= relProp * drow["amount"].DecimalValue;
								drow["vatAmount"].Value		= relProp * drow["vatAmount"].DecimalValue;
								drow["fcAmount"].Value		= relProp * drow["fcAmount"].DecimalValue;
								drow["vatFcAmount"].Value	= relProp * drow["vatFcAmount"].DecimalValue;
							}
						}						
					}					
				}
			}
			#endregion

			DataTable tmp = partialInvoice.Export();
			tmp.Columns["transactionFID"].ColumnName = "invoiceRel";
			m_dataMember.Columns["invoiceID"].ColumnName = "invoiceRel";
			AddRelation(m_dataMember.Columns["invoiceRel"], tmp.Columns["invoiceRel"]);		
			TzReportBase.AddOutReportTable(TZ_CI, tmp);

			Guid relID = Guid.Empty;
			if (m_dataMember.Rows.Count > 0)
				relID = (Guid)m_dataMember.Rows[0]["invoiceRel"];

			DataTable credits, debits, balance;
			Ret = TzReportCalculator.CalculateRecapitualtion(TZ_CI, relID, tmp, out credits, out debits, out balance);
			if (Ret !=TzCommandError.OK)
				return Ret;

			credits.Columns["relID"].ColumnName = "invoiceRel";
			debits.Columns["relID"].ColumnName = "invoiceRel";
			balance.Columns["relID"].ColumnName = "invoiceRel";

			AddRelation(m_dataMember.Columns["invoiceRel"], credits.Columns["invoiceRel"]);
			AddRelation(m_dataMember.Columns["invoiceRel"], debits.Columns["invoiceRel"]);
			AddRelation(m_dataMember.Columns["invoiceRel"], balance.Columns["invoiceRel"]);

			TzReportBase.AddOutReportTable(TZ_CI, credits);
			TzReportBase.AddOutReportTable(TZ_CI, debits);
			TzReportBase.AddOutReportTable(TZ_CI, balance);

			return TzCommandError.OK;
			#endregion
		}
		
		internal override TzCommandError OnAfterSelectFilter(TzNetClient TZ_CI)
		{
			TzCommandError Ret = base.OnAfterSelectFilter(TZ_CI);
			if (Ret != TzCommandError.OK)
				return Ret;

			#region if new filter exist set default filter value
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

			TzDBManager dbMan = new TzDBManager(TZ_CI);
			
			// needed for authorized from pull down			
			DataTable dtUser;
			Ret = TZ_CI.GetClientUsers(TZ_CI, TZ_CI.ClientID, out dtUser);
			if (Ret != TzCommandError.OK)
				return Ret;

			DataRow[] rows = dtUser.Select("userID = " + FilterRow["authorizerFID"]);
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
		protected virtual bool UseValueDate { get { return true; } }
		protected virtual bool UseAuthorizedFilter { get { return false; } }
		protected virtual bool HideOpenInvocieFilter { get { return false; } }
		protected virtual bool SubstractPartyPayment { get { return true; } }	// should be used in where information definitly come from posting!!
		#endregion

		#endregion
	}
}
