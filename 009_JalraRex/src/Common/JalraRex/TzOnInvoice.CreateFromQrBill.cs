/*
 * Turns a QR-bill text into a stored creditor invoice. The bill is parsed, the own pay method and
 * party are matched by the bill's account and currency, and an invoice row is filled with amounts,
 * reference, default number, an optional currency conversion and a due date. Postings and texts
 * are then generated, and invoice, transaction and texts are imported together before the new
 * invoice is returned through GetInvoice. The remaining methods hand customer invoice
 * recalculation and duplicate-posting repair to TzInvoiceCalculator. Every method returns errNone
 * on success and stops at the first error it meets.
 */
namespace JalraRex
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using TordaVo.Parsers;
	using TordaVo.Parsers.QrBillData;
	using TordaVo.Services;
	using IxtaVik;

	using Vats = System.Collections.Generic.List<System.ValueTuple<decimal, System.Nullable<decimal>>>;

	/// <summary>
	/// On-commands for invoices
	/// </summary>
	internal partial class OnInvoice : SQLTransaction
	{
		/// <summary>
		/// Invoice foreign-field flags OR-ed together into one filter value, starting from
		/// EmptyFilter.
		/// </summary>
		private static readonly TzFilter invoiceFrnFilter = TzFilter.EmptyFilter |
			TzInvoiceFrnFilter.bankID | TzInvoiceFrnFilter.bAccDossier | TzInvoiceFrnFilter.bAccID |
			TzInvoiceFrnFilter.bankName | TzInvoiceFrnFilter.city | TzInvoiceFrnFilter.line1 | TzInvoiceFrnFilter.postOffice |
			TzInvoiceFrnFilter.dName | TzInvoiceFrnFilter.dossier | TzInvoiceFrnFilter.fName |
			TzInvoiceFrnFilter.fTheir | TzInvoiceFrnFilter.fTheirContact | TzInvoiceFrnFilter.house | TzInvoiceFrnFilter.IBANNr |
			TzInvoiceFrnFilter.lName | TzInvoiceFrnFilter.ourContact | TzInvoiceFrnFilter.ourContactPhone | TzInvoiceFrnFilter.ourContactEMail |
			TzInvoiceFrnFilter.qrIBAN | TzInvoiceFrnFilter.type | TzInvoiceFrnFilter.zip |
			TzInvoiceFrnFilter.culture | TzInvoiceFrnFilter.transactionID | TzInvoiceFrnFilter.InvoiceKind |
			TzInvoiceFrnFilter.EBXML_ID | TzInvoiceFrnFilter.EBXML_Referenced_Order_ID | TzInvoiceFrnFilter.EBXML_Referenced_Order_Date |
			TzInvoiceFrnFilter.TexteId | TzInvoiceFrnFilter.TexteIdBeforeList | TzInvoiceFrnFilter.TexteIdAfterList | TzInvoiceFrnFilter.textAfterList |
			TzInvoiceFrnFilter.textBeforeList | TzInvoiceFrnFilter.MailId | TzInvoiceFrnFilter.MailIdBeforeList | TzInvoiceFrnFilter.MailIdAfterList |
			TzInvoiceFrnFilter.DossierGuid | TzInvoiceFrnFilter.KostenstelleId | TzInvoiceFrnFilter.CopyReceiverId | TzInvoiceFrnFilter.BlindReceiverId |
			TzInvoiceFrnFilter.HeaderBackgroundimageFID | TzInvoiceFrnFilter.InfoboxBackgroundimageFID | TzInvoiceFrnFilter.FooterBackgroundimageFID |
			TzInvoiceFrnFilter.PaymentDetailBackgroundimageFID | TzInvoiceFrnFilter.Custom1 | TzInvoiceFrnFilter.Custom2 | TzInvoiceFrnFilter.Custom3 |
			TzInvoiceFrnFilter.Custom4 | TzInvoiceFrnFilter.Custom5 | TzInvoiceFrnFilter.Custom6 | TzInvoiceFrnFilter.CustomerOrderNr |
			TzInvoiceFrnFilter.valutaDate | TzInvoiceFrnFilter.valutaDateIsLocked | TzInvoiceFrnFilter.BedingungeId | TzInvoiceFrnFilter.subject |
			TzInvoiceFrnFilter.createdAt | TzInvoiceFrnFilter.textFooter | TzInvoiceFrnFilter.createdBy | TzInvoiceFrnFilter.modifiedAt |
			TzInvoiceFrnFilter.modifiedBy | TzInvoiceFrnFilter.line2 | TzInvoiceFrnFilter.line3 | TzInvoiceFrnFilter.line4 |
			TzInvoiceFrnFilter.country | TzInvoiceFrnFilter.eMail | TzInvoiceFrnFilter.deliveryDate | TzInvoiceFrnFilter.ReferenceNr |
			TzInvoiceFrnFilter.ProjectId | TzInvoiceFrnFilter.bankPostOffice;

		private enum InvoiceSource
		{
			unknown = 0,
			qrBill = 1,
			payslip = 2,
			eInvoice = 3
		}

		/// <summary>
		/// Expects ds_in to hold a QrBill table whose first row has a string content column. The
		/// command runs in order: validate input, check the access right, parse, look up pay method
		/// and party, fill the invoice, generate postings, import, then reload.
		/// </summary>
		internal static TzCommandError CreateFromQrBill(TzNetClient TZ_CI)
		{
			TzCommandError result = TzCommandError.errNone;

			// check input values
			TzParameter[] required = { new TzParameter("content", typeof(string)) };
			// Input is validated before the access check and before row 0 of QrBill is read, so a
			// missing table or column becomes an error code rather than an exception.
			if ((result = CheckInputValues(TZ_CI.ds_in, "QrBill", 1, required)) != TzCommandError.errNone)
				return result;

			TzPersonRole role = TzPersonRole.role_Creditor;
			// The access area follows the role, and the Create right on it is needed before any
			// parsing or database work starts.
			TzAccessArea area = role == TzPersonRole.role_Vendor ? TzAccessArea.after_Vendorcaredit : TzAccessArea.after_Customercaredit;
			if (!TZ_CI.Access(area, TzAccessMethod.Create))
				return TzCommandError.errNotAllowedAction;

			string content = (string)TZ_CI.ds_in.Tables["QrBill"].Rows[0]["content"];

			QrBill info = null;
			QrBillParser p = new QrBillParser();
			try
			{
				info = p.Parse(content);
			}
			catch (Exception e)
			{
				// Any parser exception becomes a client error message, and the value
				// AddErrorMessage returns is the command result.
				return TZ_CI.AddErrorMessage(e.Message);
			}

			TzDBManager m = new TzDBManager(TZ_CI);

			// payMethods
			result = GetQrCodePaymethods(TZ_CI, info.Account, info.Currency, -1, out DataTable qrTable);
			if (result != TzCommandError.errNone)
				return result;

			// no qrCode
			if (qrTable.Rows.Count == 0)
				return TzCommandError.err_QrBillIANKeyNotFound;

			TzDataTable qrbillPayMethods = new TzDataTable(qrTable);

			// party
			m.Table = TzTable.tbParty;
			m.SelFlt = m.SelFlt.All;
			m.FrnFlt = m.FrnFlt.Empty | TzPartyFrnFilter.payTermID | TzPartyFrnFilter.stateID;
			// Only the first matching pay method is used, both here and for the invoice's
			// payMethodID and ownPartyID.
			m.Criteria.Add(TzPartyFilter.payMethodID, TzSQLOperator.opEQ, qrbillPayMethods.Rows[0][TzPayMethodFilter.payMethodID].IntValue);

			// The party row also brings the joined payTermID and stateID, which are read later for
			// the fallback pay term and the postings.
			result = m.dbSelect(out TzDataTable party);
			if (result != TzCommandError.errNone)
			{
				return result;
			}

			TzDataTable currencies = null;
			// Currency rates are loaded only when the bill names a currency. Otherwise currencies
			// stays null and no conversion happens.
			if (!string.IsNullOrEmpty(info.Currency))
			{
				result = OnAT.GetCurrencyRate(TZ_CI, out currencies, false, new string[] { info.Currency });
				if (result != TzCommandError.errNone)
				{
					return result;
				}
			}

			TzDataTable invoices = new TzDataTable(TzTable.tbInvoice);
			TzDataRow drInvoice = invoices.AddNewRow();
			int payMethodFID = qrbillPayMethods.Rows[0][TzPayMethodFilter.payMethodID].IntValue;
			drInvoice[TzInvoiceFilter.kind].Value = role;
			drInvoice[TzInvoiceFilter.text].Value = info.UnstructuredMessage;
			// BillingInformation is optional, so bill number and issue date stay null when the
			// bill has none.
			drInvoice[TzInvoiceFilter.fTheir].Value = info.BillingInformation?.BillNumber;
			drInvoice[TzInvoiceFilter.issueDate].Value = info.BillingInformation?.VaucherDate;
			drInvoice[TzInvoiceFilter.invoiced].Value = info.Amount;
			// Balance starts equal to the invoiced amount, because nothing has been paid yet.
			drInvoice[TzInvoiceFilter.balance].Value = info.Amount;
			drInvoice[TzInvoiceFilter.reference].Value = info.Reference;
			drInvoice[TzInvoiceFilter.payMethodID].Value = payMethodFID;
			drInvoice[TzInvoiceFilter.ownPartyID].Value = qrbillPayMethods.Rows[0].ID;
			drInvoice[TzInvoiceFrnFilter.dName].Value = party.Rows[0][TzPartyFilter.name].Value;
			drInvoice[TzInvoiceFrnFilter.dossier].Value = party.Rows[0][TzPartyFilter.dossier].Value;
			drInvoice[TzInvoiceFrnFilter.line1].Value = party.Rows[0][TzPartyFilter.line1].Value;

			// default values
			m.Table = TzTable.tbDefaultValues;
			m.SelFlt = m.SelFlt.Empty | TzIsDefaultFilter.num | TzIsDefaultFilter.defCurrencyFID | TzIsDefaultFilter.defPayTermFID;
			m.Criteria.Add(TzIsDefaultFilter.value, TzSQLOperator.opEQ, TZ_CI.ClientID);

			result = m.dbSelect(out TzDataTable defaults);
			if (result != TzCommandError.errNone)
				return result;

			if (defaults != null && defaults.Rows.Count > 0)
			{

				var dr = defaults.Rows[0];

				// The next invoice number comes from the client's default-values row.
				drInvoice["invoiceNum"].Value = dr[TzIsDefaultFilter.num].IntValue;

				if (currencies != null && currencies.Rows.Count > 0)
				{
					// Conversion happens only when the bill's currency differs from the client's
					// default currency. invoiced keeps the bill amount, while totalAmount and
					// balance are replaced by converted values.
					if (currencies.Rows[0]["currencyFID"].IntValue != defaults.Rows[0]["defCurrencyFID"].IntValue)
					{
						// Picks the first rate row dated on or before the issue date, so the
						// result depends on the row order GetCurrencyRate returns. If no row
						// qualifies, nothing is converted.
						TzDataRow selectedCurrency = currencies.Rows.AsEnumerable().Where(c => c[TzCurrencyRateFilter.rateDate].DateValue <= drInvoice[TzInvoiceFilter.issueDate].DateTimeValue).FirstOrDefault();
						if (selectedCurrency != null)
						{
							decimal rate = selectedCurrency[TzCurrencyRateFilter.rate].DecimalValue;
							drInvoice["totalAmount"].Value = TzFormat.CalcAmount(drInvoice[TzInvoiceFilter.invoiced].DecimalValue, rate, 1, TZ_CI.isVATSwissRounded);
							drInvoice["balance"].Value = TzFormat.CalcAmount(drInvoice[TzInvoiceFilter.invoiced].DecimalValue, rate, 1, TZ_CI.isVATSwissRounded);
							drInvoice["exchangeRate"].Value = rate;
						}
					}
				}
			}

			// payTerm
			if (info.BillingInformation != null && info.BillingInformation.Conditions.Length != 0)
			{
				List<(int days, decimal discount)> conditions = new List<(int days, decimal discount)>();
				foreach (Condition input in info.BillingInformation?.Conditions)
				{
					conditions.Add((input.Days, input.Discount));
				}

				result = GetPayterm(TZ_CI, conditions.ToArray(), out int p_termFID, out bool p_isDefault);
				if (result != TzCommandError.errNone)
				{
					return result;
				}

				// A term ID of -1 means no pay term was found, and then no due date is set.
				// Otherwise the first condition's days are added: an issue date of 1 March with 30
				// days gives a due date of 31 March.
				if (p_termFID != -1)
				{
					drInvoice[TzInvoiceFilter.dueDate].Value = drInvoice[TzInvoiceFilter.issueDate].DateTimeValue.AddDays(conditions[0].days);
					drInvoice[TzInvoiceFilter.payTermID].Value = p_termFID;
				}
			}
			else
			{
				m.Table = TzTable.tbPayTerm;
				m.SelFlt = m.SelFlt.All;
				// Fallback: the party's pay term. Its plusDays value is added to the issue date in
				// the same way.
				m.Criteria.Add(TzPayTermFilter.payTermID, TzSQLOperator.opEQ, party.Rows[0][TzPartyFrnFilter.payTermID].IntValue);
				TzDataTable payTerms;
				result = m.dbSelect(out payTerms);
				if (result != TzCommandError.errNone)
				{
					return result;
				}
				if (payTerms.Rows.Count > 0)
				{
					drInvoice[TzInvoiceFilter.dueDate].Value = drInvoice[TzInvoiceFilter.issueDate].DateTimeValue.AddDays(payTerms.Rows[0][TzPayTermFilter.plusDays].IntValue);
					drInvoice[TzInvoiceFilter.payTermID].Value = payTerms.Rows[0].ID;
				}
			}

			TzDataTable trans = new TzDataTable(TzTable.tbTransaction);
			TzDataRow drTrans = trans.AddNewRow();
			drTrans[TzTransactionFilter.kind].Value = 3;
			DateTime issueDate = drInvoice[TzInvoiceFilter.issueDate].DateValue;
			// The transaction is posted on the invoice's issue date.
			drTrans[TzTransactionFilter.postingDate].Value = issueDate;

			// Each entry pairs a VAT rate with its optional amount from the bill's VAT details.
			Vats vats = new Vats();
			if (info.BillingInformation != null)
				foreach (Vat vat in info.BillingInformation.VatDetails)
				{
					vats.Add((vat.Rate, vat.Amount));
				}

			DataTable defaultTexts = null;
			result = OnDefaultText.GetTextByType(TZ_CI, TzJokerType.tyPaymentText, ref defaultTexts);
			if (result != TzCommandError.errNone)
			{
				return result;
			}

			// Only text indexes 1 and 2 are used, as the two header lines. Other indexes are
			// ignored and the footer stays empty.
			string footerText = string.Empty;
			(string HeaderText1, string HeaderText2) header = (string.Empty, string.Empty);
			foreach (DataRow dr in defaultTexts.Rows)
			{
				int index = Convert.ToInt32(dr["textIndex"]);
				string text = Convert.ToString(dr["text"]).Trim();

				// just consider layout texts
				if (index == 1)
				{
					header.HeaderText1 = text;
				}
				else if (index == 2)
				{
					header.HeaderText2 = text;
				}
			}

			// Postings are generated from an export of the invoice row as it stands at this point.
			// The returned texts table is imported later.
			result = GenerateInvoicePostings(TZ_CI, issueDate, payMethodFID, vats.ToArray(),
				invoices.Export(), qrbillPayMethods.Rows[0][TzPayMethodFilter.payMethodGroupID].IntValue, party.Rows[0][TzPartyFrnFilter.stateID].IntValue,
				footerText, header, true, role, out TzDataTable texts);

			if (result != TzCommandError.errNone)
			{
				return result;
			}

			// A generated text replaces the bill's unstructured message. This must happen before
			// the export below so that the import sees it.
			if (texts.Rows.Count != 0)
			{
				drInvoice[TzInvoiceFilter.text].Value = texts.Rows[0]["text"].StringTrimValue;
			}

			// Invoice, transaction and texts go into one DataSet and are imported through the
			// transaction table filter as an edit import.
			System.Data.DataSet ds = new System.Data.DataSet();
			ds.Tables.Add(invoices.Export());
			ds.Tables.Add(trans.Export());
			ds.Tables.Add(texts.Export());

			TzFilter impFilter = (TzFilter.EmptyFilter | TzTable.tbTransaction);
			TzDataManager im = new TzDataManager(TZ_CI, true);
			result = im.Import(TzImportKind.ikEdit, impFilter, ds);
			if (result != TzCommandError.errNone)
				return result;

			// return created invoice
			TzTransactionManager r = (im.GetManager(TzTable.tbTransaction) as TzTransactionManager);
			// The transaction manager reports the new invoice's ID. Setting it as the row Guid
			// lets GetInvoice reload and return the stored invoice.
			drInvoice.Guid = r.lastInvoiceID;
			result = GetInvoice(TZ_CI, drInvoice, false, false, false, null);

			return result;
		}

		/// <summary>
		/// Lists customer invoices with recalculated amounts and adds them to the client's output
		/// tables.
		/// </summary>
		internal static TzCommandError SelectRecalculationInvoices(TzNetClient TZ_CI)
		{
			DataTable invoices = null;
			TzCommandError result = TzInvoiceCalculator.SelectRecalculatedAmounts(TZ_CI, TzPersonRole.role_Customer, ref invoices);
			if (result != TzCommandError.errNone)
				return result;

			TZ_CI.AddOutTable(invoices);
			return TzCommandError.errNone;
		}

		/// <summary>
		/// Requires an Invoice table with an invoiceID column of type Guid. Its rows are passed to
		/// the calculator, which updates the amounts for the customer role.
		/// </summary>
		internal static TzCommandError RecalculateInvoiceAmounts(TzNetClient TZ_CI)
		{
			// check input values
			TzCommandError result = CheckOnInputValues(TZ_CI.ds_in, "Invoice", -1, "invoiceID", "System.Guid");
			if (result != TzCommandError.errNone)
				return result;
			DataTable newInv = TZ_CI.ds_in.Tables["Invoice"];
			result = TzInvoiceCalculator.UpdateRecalculatedAmounts(TZ_CI, TzPersonRole.role_Customer, newInv);
			if (result != TzCommandError.errNone)
				return result;

			return TzCommandError.errNone;
		}

		/// <summary>
		/// Lists invoices with duplicate postings as an output table.
		/// </summary>
		internal static TzCommandError SelectDuplicateRecalculationInvoices(TzNetClient TZ_CI)
		{
			TzCommandError result = TzCommandError.errNone;
			DataTable invoices = null;
			result = TzInvoiceCalculator.SelectInvoicesWithDuplicatePostings(TZ_CI, ref invoices);
			if (result != TzCommandError.errNone)
				return result;
			TZ_CI.AddOutTable(invoices);
			return TzCommandError.errNone;
		}

		/// <summary>
		/// Updates the amounts of invoices with duplicate postings. The calculator's result code is
		/// returned unchanged.
		/// </summary>
		internal static TzCommandError RecalculateDuplicateInvoiceAmounts(TzNetClient TZ_CI)
		{
			return TzInvoiceCalculator.UpdateInvoicesWithDuplicatePostings(TZ_CI);
		}
	}
}
