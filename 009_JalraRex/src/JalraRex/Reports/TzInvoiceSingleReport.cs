/*
 * Builds the data for a single-invoice report used by sales and purchase invoices, and PersonRole
 * chooses whether debtor or creditor data goes with it. CreateFilter adds the invoiceID key to the
 * filter row. GetDataMember reads that key to select the invoice header, its postings, the party
 * with its debtor or creditor record, a client flag, the layout flags and the report titles. These
 * tables are linked through a shared invoiceRel column and AddRelation, and per-rate VAT totals
 * are added as an extra table. SaveReportFilter and GetFilter store and return the per-client
 * layout flags and titles, and both use values sent in ds_in over database rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
	/// Genric base class for sales invoice and purchase invoice
	/// </summary>
	internal abstract class TzInvoiceSingleReport : TzReportBase
    {

        /// <summary>
        /// Selects which party record goes out with the report: Debtor sends the debtor table, and
        /// any other value sends the creditor table.
        /// </summary>
        protected abstract TzPersonRole PersonRole { get; }

		internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
		{
            // The base filter is built first, and its error is passed straight back, so invoiceID
            // is only added to a filter the base accepted.
            TzCommandError cmd = base.CreateFilter(TZ_CI);
			if (cmd != TzCommandError.tzcNoError)
				return cmd;

            this.m_reportFilter.Columns.Add("invoiceID", typeof(Guid));
            // The key starts as Guid.Empty. GetDataMember casts this cell with (Guid), so it must
            // hold a Guid and never DBNull. Row 0 must already exist after the base call, or the
            // indexer throws.
            this.m_reportFilter.Rows[0]["invoiceID"] = Guid.Empty;

            return TzCommandError.tzcNoError;
		}
    internal override TzCommandError SaveReportFilter(TzNetClient TZ_CI)
    {
      TzCommandError cmd = base.SaveReportFilter(TZ_CI);
      if (cmd != TzCommandError.tzcNoError)
        return cmd;
      // One DB manager serves both the flag update and the title rewrite, and Table is set again
      // before each operation.
      TzDBManager db = new TzDBManager(TZ_CI);


      // Update
      if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "IsDefault", 1, new object[] { "inclSenderAddressIR", "System.Boolean", "isLeftPositionIR", "System.Boolean", "isVATIncludedIR", "System.Boolean", "useVATIR", "System.Boolean", "useTotalRow1IR", "System.Boolean" }) == TzCommandError.tzcNoError)
      {

        // Runs only when the IsDefault check on ds_in passes. The client's invoiceReportFilter row
        // then takes the five booleans from the first IsDefault row.
        db.Table = TzTable.invoiceReportFilter;
        db.DataRow[TzIsDefaultFilter.inclSenderAddressIR].Value = TZ_CI.ds_in.Tables["IsDefault"].Rows[0]["inclSenderAddressIR"];
        db.DataRow[TzIsDefaultFilter.isLeftPositionIR].Value = TZ_CI.ds_in.Tables["IsDefault"].Rows[0]["isLeftPositionIR"];
        db.DataRow[TzIsDefaultFilter.isVATIncludedIR].Value = TZ_CI.ds_in.Tables["IsDefault"].Rows[0]["isVATIncludedIR"];
        db.DataRow[TzIsDefaultFilter.useVATIR].Value = TZ_CI.ds_in.Tables["IsDefault"].Rows[0]["useVATIR"];
        db.DataRow[TzIsDefaultFilter.useTotalRow1IR].Value = TZ_CI.ds_in.Tables["IsDefault"].Rows[0]["useTotalRow1IR"];


        db.Criteria.Add(TzIsDefaultFilter.clientID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);


        // Update
        db.UpdFlt = db.UpdFlt.Empty | TzIsDefaultFilter.inclSenderAddressIR | TzIsDefaultFilter.isLeftPositionIR | TzIsDefaultFilter.isVATIncludedIR | TzIsDefaultFilter.useTotalRow1IR | TzIsDefaultFilter.useVATIR;

        // UpdFlt limits the UPDATE to the five flag columns, so the other columns of the client's
        // row keep their stored values.
        cmd = db.dbUpdate();
        if (cmd != TzCommandError.tzcNoError)
          return cmd;
      }

      // Report titles are replaced as a set: every stored row keyed to this client is deleted,
      // then every ReportTitle row from ds_in is inserted. A failing delete or insert stops at
      // once and returns its error code.
      if (TzDataManager.CheckOptionalInputValues(TZ_CI, TzTable.reportTitle, (Int32)(-1), new TzFilter(typeof(TzReportTitleFilter)).All) == TzCommandError.tzcNoError)
      {

        db.Table = TzTable.reportTitle;
        db.Criteria.Add(TzReportTitleFrnFilter.reportFID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);
        cmd = db.dbDelete();
        if (cmd != TzCommandError.tzcNoError)
          return cmd;
        TzDataTable dtRpt = new TzDataTable(TZ_CI.ds_in.Tables["ReportTitle"]);
        foreach (TzDataRow drRpt in dtRpt)
        {
          db.Table = TzTable.reportTitle;
          // Each input row becomes the manager's DataRow for one insert.
          db.DataRow = drRpt;

          cmd = db.dbInsert();
          if (cmd != TzCommandError.tzcNoError)
            return cmd;
        }
      }
      return TzCommandError.tzcNoError;

    }
		/// <summary>
		/// Returns the layout flags, the client's languages and the report titles as filter tables.
		/// Flags and titles come from ds_in when its check passes, and they are copied so the
		/// output tables are separate from the input ones. Otherwise they are read from the
		/// database for this client. Languages are always read from the database.
		/// </summary>
		internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
		{
			
            TzCommandError cmd = base.GetFilter(TZ_CI, dtFilter);
			if (cmd != TzCommandError.tzcNoError)
				return cmd;

            TzDBManager db = new TzDBManager(TZ_CI);
			DataTable dtIsDefault = null;

            if (TzDataManager.CheckOptionalInputValues(TZ_CI, TzTable.invoiceReportFilter, (Int32)1, new TzFilter(typeof(TzReportTitleFilter)).Empty | TzIsDefaultFilter.inclSenderAddressIR | TzIsDefaultFilter.isLeftPositionIR | TzIsDefaultFilter.isVATIncludedIR | TzIsDefaultFilter.useTotalRow1IR | TzIsDefaultFilter.useVATIR)== TzCommandError.tzcNoError)
			{
				dtIsDefault = TZ_CI.ds_in.Tables["IsDefault"].Copy();

			} 
			else
			{
				db.Table = TzTable.invoiceReportFilter;
				db.SelFlt = db.SelFlt.Empty | TzIsDefaultFilter.inclSenderAddressIR | TzIsDefaultFilter.isLeftPositionIR | TzIsDefaultFilter.isVATIncludedIR | TzIsDefaultFilter.useTotalRow1IR | TzIsDefaultFilter.useVATIR;

				db.Criteria.Add(TzIsDefaultFilter.clientID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);

				cmd = db.dbSelect(out dtIsDefault);
				if (cmd != TzCommandError.tzcNoError)
					return cmd;
				
	
			}


			DataTable dtReportTitle = null;
			if (TzDataManager.CheckOptionalInputValues(TZ_CI, TzTable.reportTitle, (Int32)(-1), new TzFilter(typeof(TzReportTitleFilter)).All) == TzCommandError.tzcNoError)
			{
				dtReportTitle = TZ_CI.ds_in.Tables["ReportTitle"].Copy();

			} 
			else
			{


				db.Table = TzTable.reportTitle;
				db.SelFlt = db.SelFlt.All;

				db.Criteria.Add(TzReportTitleFrnFilter.reportFID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);
				cmd = db.dbSelect(out dtReportTitle);
				if (cmd != TzCommandError.tzcNoError)
					return cmd;
				

			}

			DataTable dtLanguage = null;
			db.Table = TzTable.language;
			db.SelFlt = db.SelFlt.All;

			db.Criteria.Add(TzLanguageFilter.clubFID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);
			cmd = db.dbSelect(out dtLanguage);
			if (cmd != TzCommandError.tzcNoError)
				return cmd;
			
			

			// The tables are added in this order: flags, then languages, then titles.
			AddOutReportFilterTable(TZ_CI, dtIsDefault);
			AddOutReportFilterTable(TZ_CI, dtLanguage);
			AddOutReportFilterTable(TZ_CI, dtReportTitle);
			return cmd;


		}

		/// <summary>
		/// Assembles the report dataset for the invoice in FilterRow["invoiceID"]. The selects
		/// depend on each other in order: the header gives partyFID, the party gives languageFID,
		/// and that language picks the titles. Any failing select returns its error before
		/// relations or output tables are added.
		/// </summary>
		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
		{
			TzCommandError cmd = TzCommandError.tzcNoError;

			DataTable dtFilter = null;
            TzDBManager db = new TzDBManager(TZ_CI, TzTable.invoice);

			db.Table = TzTable.invoice;
			db.SelFlt = db.SelFlt.All;
            // die Felder der Rechnung in diesem Schema (Beleg, Partei, Zahlungsweg, Währung, MWST-Code, Zahlungsbedingung, Saldo)
            // statt der Verweise eines anderen Produkts (Journale, Kassen, B2B, Tarife ...)
            db.FrnFlt = db.FrnFlt.Empty | TzInvoiceFrnFilter.docNum
                                                | TzInvoiceFrnFilter.docDate
                                                | TzInvoiceFrnFilter.partyNum
                                                | TzInvoiceFrnFilter.freePartyNum
                                                | TzInvoiceFrnFilter.partyName
                                                | TzInvoiceFrnFilter.partyShortName
                                                | TzInvoiceFrnFilter.payMethodName
                                                | TzInvoiceFrnFilter.payMethodAccountNum
                                                | TzInvoiceFrnFilter.payMethodBankCode
                                                | TzInvoiceFrnFilter.payMethodBankSwift
                                                | TzInvoiceFrnFilter.payMethodPayslipCode
                                                | TzInvoiceFrnFilter.currencyCode
                                                | TzInvoiceFrnFilter.currencyUnit
                                                | TzInvoiceFrnFilter.vatCode
                                                | TzInvoiceFrnFilter.payTermCode
                                                | TzInvoiceFrnFilter.payTermDueDays
                                                | TzInvoiceFrnFilter.payTermDescription
                                                | TzInvoiceFrnFilter.balance;






			// This may return no row. Later steps check dtFilter.Rows.Count before they write into
			// the header.
			db.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.tzsEqual, (Guid)this.FilterRow["invoiceID"], true);
			// The current fiscal year goes to the invoice select as a parameter.
			db.SetParam(TzFieldParam.fiscalYearID, TZ_CI.FiscalYearID);
			
			cmd = db.dbSelect(out dtFilter);
			if (cmd != TzCommandError.tzcNoError)
				return cmd;

			DataTable dtIsDefault = null;
			// The flags come from ds_in when present there, and otherwise from the client's stored
			// row, just as in GetFilter.
			if (TzDataManager.CheckOptionalInputValues(TZ_CI, TzTable.invoiceReportFilter, (Int32)1, new TzFilter(typeof(TzReportTitleFilter)).Empty | TzIsDefaultFilter.inclSenderAddressIR | TzIsDefaultFilter.isLeftPositionIR | TzIsDefaultFilter.isVATIncludedIR | TzIsDefaultFilter.useTotalRow1IR | TzIsDefaultFilter.useVATIR) == TzCommandError.tzcNoError)
			{
				dtIsDefault = TZ_CI.ds_in.Tables["IsDefault"].Copy();

			} 
			else
			{
				db.Table = TzTable.invoiceReportFilter;
				db.SelFlt = db.SelFlt.Empty | TzIsDefaultFilter.inclSenderAddressIR | TzIsDefaultFilter.isLeftPositionIR | TzIsDefaultFilter.isVATIncludedIR | TzIsDefaultFilter.useTotalRow1IR | TzIsDefaultFilter.useVATIR;

				db.Criteria.Add(TzIsDefaultFilter.clientID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);

				cmd = db.dbSelect(out dtIsDefault);
				if (cmd != TzCommandError.tzcNoError)
					return cmd;
				
	
			}

			DataTable dtClient = null;
			db.Table = TzTable.client;
			// Only the client's vatSimplefied flag is read, and it decides whether the single-VAT
			// check below runs.
			db.SelFlt = db.SelFlt.Empty | TzClientFilter.vatSimplefied;
			// ein Logo des Mandanten (TzClientFrnFilter.logo) hat dieses Schema nicht
			db.FrnFlt = db.FrnFlt.Empty;
			db.Criteria.Add(TzClientFilter.clientID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);
			cmd = db.dbSelect(out dtClient);
			if (cmd != TzCommandError.tzcNoError)
				return cmd;

			DataTable dtInvoiceRow = null;
			db.Table = TzTable.posting;
			db.SelFlt = db.SelFlt.All;
            // Konto, Gegenkonto, MWST-Code, Kostenstelle und Währung der Buchung (statt der Verweise eines anderen Produkts)
            db.FrnFlt = db.FrnFlt.Empty | TzPostingFrnFilter.accountCode
                                        | TzPostingFrnFilter.accountName
                                        | TzPostingFrnFilter.contraAccountCode
                                        | TzPostingFrnFilter.vatCode
                                        | TzPostingFrnFilter.costCenterCode
                                        | TzPostingFrnFilter.costCenterName
                                        | TzPostingFrnFilter.currencyCode;

			db.Criteria.Add(TzPostingFilter.invoiceFID, TzSQLOperator.tzsEqual, (Guid)this.FilterRow["invoiceID"], true);

			cmd = db.dbSelect(out dtInvoiceRow);
			if (cmd != TzCommandError.tzcNoError)
				return cmd;
			// in diesem Schema steht NULL, wo der Bericht false und -1 (kein MWST-Code, keine Sprache, kein MWST-Konto) liest
			if (dtClient.Rows[0]["vatSimplefied"] as Boolean? == true)
			{
				// With simplified VAT, all postings of the invoice itself (transactionFID equal to
				// invoiceFID) must share one VAT code, and NULL codes count as -1 and are skipped.
				// Example: vatFID 3, NULL, 3 passes. Example: vatFID 3 then 5 returns
				// tzcMultipleVat before any output is built.
				Int32 intFirst = -1;
				foreach (DataRow row in dtInvoiceRow.Rows)
				{
					if ((Guid)row["transactionFID"] == (Guid)row["invoiceFID"])
					{

						if (intFirst != -1 && (row["vatFID"] as Int32? ?? -1) != -1)
						{
							if (intFirst != (row["vatFID"] as Int32? ?? -1))
							{
								return TzCommandError.tzcMultipleVat;
							}
						}
						if (intFirst == -1)
						{
							intFirst = row["vatFID"] as Int32? ?? -1;
						}
					}
				}
			}
				//Fill party Data;
			Int32 iPartyFID = -1;
			// Without an invoice row the key stays -1, so the party, debtor and creditor selects
			// look up party -1.
			if (dtFilter.Rows.Count > 0)
			{
				iPartyFID = dtFilter.Rows[0]["partyFID"] as Int32? ?? -1;
			}

			DataTable dtParty = null;
			db.Table = TzTable.party;
			db.SelFlt = db.SelFlt.All;
			// die Kontaktperson der Partei
			db.FrnFlt = db.FrnFlt.Empty | TzPartyFrnFilter.personTitle | TzPartyFrnFilter.personFirstName | TzPartyFrnFilter.personLastName;

			db.Criteria.Add(TzPartyFilter.partyID, TzSQLOperator.tzsEqual, iPartyFID, true);
			cmd = db.dbSelect(out dtParty);
			if (cmd != TzCommandError.tzcNoError)
				return cmd;

			// Both debtor and creditor are read here, and PersonRole later decides which one is
			// output.
			DataTable dtDebtor = null;
			db.Table = TzTable.debtor;
			db.SelFlt = db.SelFlt.All;

			db.Criteria.Add(TzDebtorFilter.partyFID, TzSQLOperator.tzsEqual, iPartyFID, true);
			cmd = db.dbSelect(out dtDebtor);
			if (cmd != TzCommandError.tzcNoError)
				return cmd;

			DataTable dtCreditor = null;
			db.Table = TzTable.creditor;
			db.SelFlt = db.SelFlt.All;

			db.Criteria.Add(TzCreditorFilter.partyFID, TzSQLOperator.tzsEqual, iPartyFID, true);
			cmd = db.dbSelect(out dtCreditor);
			if (cmd != TzCommandError.tzcNoError)
				return cmd;


			//Fill Report Title;
			Int32 iLanguageFID = -1;
			// The party's language selects the report titles. It stays -1 when there is no party
			// row or its languageFID is NULL.
			if (dtParty.Rows.Count > 0)
			{
				iLanguageFID = dtParty.Rows[0]["languageFID"] as Int32? ?? -1;
			}

			DataTable dtReportTitle = null;
			// Titles sent in ds_in are used instead of the language-based database lookup.
			if (TzDataManager.CheckOptionalInputValues(TZ_CI, TzTable.reportTitle, (Int32)(-1), new TzFilter(typeof(TzReportTitleFilter)).All) == TzCommandError.tzcNoError)
			{
				dtReportTitle = TZ_CI.ds_in.Tables["ReportTitle"].Copy();

			} 
			else
			{


				db.Table = TzTable.reportTitle;
				db.SelFlt = db.SelFlt.All;

				db.Criteria.Add(TzReportTitleFilter.languageFID, TzSQLOperator.tzsEqual, iLanguageFID, true);
				cmd = db.dbSelect(out dtReportTitle);
				if (cmd != TzCommandError.tzcNoError)
					return cmd;
				

			}

			// Each title column is appended to the header with a title_ prefix, so it cannot clash
			// with invoice column names. Values come only from the first title row, and only when
			// both tables have a row; otherwise the new columns stay empty.
			foreach (DataColumn objColumn in dtReportTitle.Columns)
			{
				dtFilter.Columns.Add("title_" + objColumn.ColumnName, objColumn.DataType);
				if (dtFilter.Rows.Count > 0 && dtReportTitle.Rows.Count > 0)
				{
					dtFilter.Rows[0]["title_" + objColumn.ColumnName] = dtReportTitle.Rows[0][objColumn];
				}
			}

			dtFilter.Columns.Add("inclSenderAddressIR", typeof(Boolean));
			dtFilter.Columns.Add("isLeftPositionIR", typeof(Boolean));
			dtFilter.Columns.Add("isVATIncludedIR", typeof(Boolean));
			dtFilter.Columns.Add("useTotalRow1IR", typeof(Boolean));
			dtFilter.Columns.Add("useVATIR", typeof(Boolean));
			// The layout flags are copied from the first IsDefault row onto the header row, so the
			// report reads them next to the invoice fields.
			if (dtFilter.Rows.Count > 0)
			{
				dtFilter.Rows[0]["inclSenderAddressIR"] = dtIsDefault.Rows[0]["inclSenderAddressIR"];
				dtFilter.Rows[0]["isLeftPositionIR"] = dtIsDefault.Rows[0]["isLeftPositionIR"];
				dtFilter.Rows[0]["isVATIncludedIR"] = dtIsDefault.Rows[0]["isVATIncludedIR"];
				dtFilter.Rows[0]["useTotalRow1IR"] = dtIsDefault.Rows[0]["useTotalRow1IR"];
				dtFilter.Rows[0]["useVATIR"] = dtIsDefault.Rows[0]["useVATIR"];
			}
			// The rename gives every linked table the same key name: postings link through
			// transactionFID, and the header through invoiceID.
			dtInvoiceRow.Columns["transactionFID"].ColumnName = "invoiceRel"; 
			dtFilter.Columns["invoiceID"].ColumnName = "invoiceRel";

			
			// Party, debtor and creditor have no invoice key, so one is added and set on the first
			// row only, the row the relations attach to.
			dtParty.Columns.Add("invoiceRel", typeof(Guid));
			dtDebtor.Columns.Add("invoiceRel", typeof(Guid));
			dtCreditor.Columns.Add("invoiceRel", typeof(Guid));
			if (dtParty.Rows.Count > 0)
				dtParty.Rows[0]["invoiceRel"] = (Guid)this.FilterRow["invoiceID"];
			// The party table is the parent of the header and, below, of the debtor or creditor
			// record. It is also returned as m_dataMember.
			AddRelation(dtParty.Columns["invoiceRel"], dtFilter.Columns["invoiceRel"]);
			if (this.PersonRole == TzPersonRole.Debtor)
			{
				if (dtDebtor.Rows.Count > 0)
					dtDebtor.Rows[0]["invoiceRel"] = (Guid)this.FilterRow["invoiceID"];
				AddRelation(dtParty.Columns["invoiceRel"], dtDebtor.Columns["invoiceRel"]);
				AddOutReportTable(TZ_CI, dtDebtor);
			}
			else
			{
                if (dtCreditor.Rows.Count > 0)
                    dtCreditor.Rows[0]["invoiceRel"] = (Guid)this.FilterRow["invoiceID"];
				AddRelation(dtParty.Columns["invoiceRel"], dtCreditor.Columns["invoiceRel"]);
				AddOutReportTable(TZ_CI, dtCreditor);
			}



			// Sums the postings that have a VAT account into per-rate totals, in base and foreign
			// currency, and debit postings are negated. Example at rate 8.1: a credit of 100 with
			// VAT 8.1 and a debit of 20 with VAT 1.62 give net 80 and VAT 6.48.
			Dictionary<Decimal, Decimal[]> VatAmounts = new Dictionary<Decimal, Decimal[]>();
			Dictionary<Decimal,Decimal[]> FCVatAmounts = new Dictionary<Decimal,Decimal[]>();
			dtInvoiceRow.Columns.Add("isCCPosting", typeof(Boolean));
            foreach (DataRow dr in dtInvoiceRow.Rows)
            {
                // Set for every posting, whether or not it has a VAT account.
                dr["isCCPosting"] = ((TzPostingType)dr["postingTypeFID"] == TzPostingType.CCPosting);
                if ((dr["vatAccountFID"] as Int32? ?? -1) != -1)
                {
                    // The rate is the dictionary key, so postings with the same percentage share
                    // one total even when their VAT codes differ.
                    Decimal vatPercent = (Decimal)dr["vatPercent"];
                    Int32 debetRule = (Boolean)dr["isDebit"] == true ? -1 : 1;
                    Decimal amount = (Decimal)dr["amount"] * debetRule;
                    Decimal vatAmount = (Decimal)dr["vatAmount"] * debetRule;

                    Decimal fcAmount = (Decimal)dr["fcAmount"] * debetRule;
                    Decimal vatFCAmount = (Decimal)dr["vatFcAmount"] * debetRule;

                    if (VatAmounts.ContainsKey(vatPercent) == false)
                    {
                        VatAmounts.Add(vatPercent, new Decimal[2] { amount, vatAmount });
                        FCVatAmounts.Add(vatPercent, new Decimal[2] { fcAmount, vatFCAmount });
                    }
                    else
                    {
                        // The arrays are reference types, so these lines add into the stored entry
                        // in place.
                        VatAmounts[vatPercent][0] = (Decimal)VatAmounts[vatPercent][0] + amount;
                        VatAmounts[vatPercent][1] = (Decimal)VatAmounts[vatPercent][1] + vatAmount;

                        FCVatAmounts[vatPercent][0] = (Decimal)FCVatAmounts[vatPercent][0] + fcAmount;
                        FCVatAmounts[vatPercent][1] = (Decimal)FCVatAmounts[vatPercent][1] + vatFCAmount;
                    }
                }
            }
			
			DataTable dtVatAmounts = new DataTable("VATAmounts");
			dtVatAmounts.Columns.Add("vatRate", typeof(Decimal));
			dtVatAmounts.Columns.Add("netAmount", typeof(Decimal));
			dtVatAmounts.Columns.Add("vatAmount", typeof(Decimal));

			dtVatAmounts.Columns.Add("netAmountFc", typeof(Decimal));
			dtVatAmounts.Columns.Add("vatAmountFc", typeof(Decimal));

			dtVatAmounts.Columns.Add("invoiceRel", typeof(Guid));

			// Writes one output row per rate, in dictionary order. Each row carries the invoice
			// id, so the relation below attaches it to the header.
			foreach (Decimal vatPercent in VatAmounts.Keys)
			{
				DataRow row = dtVatAmounts.NewRow();
				dtVatAmounts.Rows.Add(row);
				row["vatRate"] = vatPercent;
				row["netAmount"] = VatAmounts[vatPercent][0];
				row["vatAmount"] = VatAmounts[vatPercent][1];
				row["netAmountFc"] = FCVatAmounts[vatPercent][0];
				row["vatAmountFc"] = FCVatAmounts[vatPercent][1];
				row["invoiceRel"] = (Guid)this.FilterRow["invoiceID"];
			}
			AddRelation(dtFilter.Columns["invoiceRel"], dtInvoiceRow.Columns["invoiceRel"]);
			AddRelation(dtFilter.Columns["invoiceRel"], dtVatAmounts.Columns["invoiceRel"]);
			AddOutReportTable(TZ_CI, dtFilter);
			AddOutReportTable(TZ_CI, dtInvoiceRow);
			AddOutReportTable(TZ_CI, dtVatAmounts);

			// m_dataMember is set to the party table, the top of the relation chain built above.
			this.m_dataMember = dtParty;

			return TzCommandError.tzcNoError;
		}
	}
}
