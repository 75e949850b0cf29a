/*
 * Builds the posting rows for a payment from its invoice rows, sorts a batch of invoices into
 * groups that are paid together, and resolves a bank account to its ledger account.
 * ParseInvoiceToPosting first adds a control-account row to the posting table. It then reads that
 * account's currency data and the client VAT flags, and lets CreatePostingsByInvoice append rows
 * for each invoice. After an optional bank-fee row, it nets debits against credits and either
 * fills the control row with the offsetting amount or removes it. CreatePostingSchema supplies the
 * column layout and defaults that these rows rely on.
 */
using System;
using System.Data;

namespace JalraRex
{
	internal partial class OnPayment : SQLTransaction
	{

		//	Analisiert die übergebenen Rechnungen (Zahlungsbelege) und leitet Buchungen daraus ab.
		private static IxtaVik.TzCommandError ParseInvoiceToPosting(TzNetClient TZ_CI,
			ref DataTable dtPosting, ref DataTable dtInvoice, DataTable dtDefault, DataTable dtDiscAccount,
			DataTable dtWriteOffAccount, DataTable dtFeeAccount, IxtaVik.TzPersonRole personRole,
			IxtaVik.TzJokerType jokerType, Type jokerEnumType, bool vatAutoDefault,
			out string strPaymentText, DateTime paymentDate, decimal decFee, decimal? decFeeKC, decimal feeRate, int intContrAccountFID,
			out decimal decTotalAmount, out decimal decTotalAmountFC, out decimal decRate, out int intPaymentCurrencyFID, out bool isMoneyAccount)
		{
			//	Rückgabewert aus TzCommandError:
			IxtaVik.TzCommandError result = IxtaVik.TzCommandError.cmdOK;

			//	Setzen Sie Rückgabewerte
			strPaymentText = string.Empty;
			// Out parameters must be assigned before the first early return, so every error path
			// hands back these zero defaults.
			decTotalAmount = 0;
			decTotalAmountFC = 0;
			decRate = 0;
			intPaymentCurrencyFID = 0;
			isMoneyAccount = false;

			// Sums of absolute invoice amounts, used only to derive the average conversion rate in
			// decRate.
			decimal totalInvoices = 0;
			decimal totalInvoicesFC = 0;

			//	Erstelle und fülle Kontrollkonto-Zeile
			DataRow dataRow = dtPosting.NewRow();
			// The control row is added first so it stays at index 0, which lets the balance loop
			// skip it by starting at 1; later it is either filled with the offsetting amount or
			// removed.
			dataRow["accountFID"] = intContrAccountFID;
			dtPosting.Rows.Add(dataRow);

			//	Bestimme Art des Kontrollkonts
			IxtaVik.TzDBManager dbManager = new IxtaVik.TzDBManager(TZ_CI, false, null);

			dbManager.Table = IxtaVik.TzTable.Account;
			dbManager.SelFlt = dbManager.SelFlt.Empty | IxtaVik.TzAccountFilter.AccountID | IxtaVik.TzAccountFilter.CurrencyFID | IxtaVik.TzAccountFilter.IsMoneyAcc;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | IxtaVik.TzAccountFrnFilter.CurrencyRate | IxtaVik.TzAccountFrnFilter.CurrencyUnit;
			dbManager.Criteria.Add(IxtaVik.TzAccountFilter.AccountID, IxtaVik.TzSQLOperator.Equal, intContrAccountFID, true);

			DataTable dtContr = null;
			// dtContr can come back with no rows, for example when no account matches
			// intContrAccountFID; several later branches test Rows.Count for exactly this case.
			result = dbManager.dbSelect(out dtContr);
			if (result != IxtaVik.TzCommandError.cmdOK)
				return result;

			if (dtContr.Rows.Count > 0)
			{
				// Looks up the newest reference rate dated on or before paymentDate; because the
				// order is descending, row 0 is the latest such rate.
				dbManager.Table = IxtaVik.TzTable.CurrencyRate;
				dbManager.SelFlt = dbManager.SelFlt.Empty | IxtaVik.TzCurrencyRateFilter.CtrRateReference;
				dbManager.Criteria.Add(IxtaVik.TzCurrencyRateFilter.DefCurrencyFID, IxtaVik.TzSQLOperator.Equal, (int)dtContr.Rows[0]["currencyFID"], true);
				dbManager.Criteria.Add(IxtaVik.TzCurrencyRateFilter.RateDate, IxtaVik.TzSQLOperator.LessEqual, paymentDate, true);
				dbManager.Order.Add(IxtaVik.TzCurrencyRateFilter.RateDate, IxtaVik.SortOrder.Descending);

				IxtaVik.TzDataTable tzdtDefaultRate = null;
				result = dbManager.dbSelect(out tzdtDefaultRate);
				if (result != IxtaVik.TzCommandError.cmdOK)
					return result;
				if (tzdtDefaultRate.Rows.Count > 0)
				{
					// Only the in-memory row is overwritten; the fee rate and the control row's
					// exchangeRate read this value later.
					dtContr.Rows[0]["currencyRate"] = tzdtDefaultRate.Rows[0][IxtaVik.TzCurrencyRateFilter.CtrRateReference].DecimalValue;
				}
			}
			// False when the control account was not found.
			isMoneyAccount = dtContr.Rows.Count != 0 && (bool)dtContr.Rows[0]["isMoneyAcc"];

			//	Bestimme Einstellungen für die Mehrwertsteuer
			dbManager.Table = IxtaVik.TzTable.Client;
			dbManager.SelFlt = dbManager.SelFlt.Empty | IxtaVik.TzClientFilter.VatRequired | IxtaVik.TzClientFilter.VatSimplified;
			// The loop below reads row 0 of this result without checking, so a client row must
			// exist.
			dbManager.Criteria.Add(IxtaVik.TzClientFilter.ClientID, IxtaVik.TzSQLOperator.Equal, TZ_CI.ClientID, true);

			DataTable dtClientVatSettings = null;
			result = dbManager.dbSelect(out dtClientVatSettings);
			if (result != IxtaVik.TzCommandError.cmdOK)
				return result;

			DataTable dtDefTexts = null;
			result = OnDefaultText.GetTextByType(TZ_CI, jokerType, ref dtDefTexts, -1);
			if (result != IxtaVik.TzCommandError.cmdOK)
				return result;

			// textMngr resolves the default-text placeholders for invoice, bank-fee and
			// control-account texts.
			PaymentDefaultTextManager textMngr = new PaymentDefaultTextManager(jokerEnumType, dtDefTexts);

			//	Bestimme Gleichartigkeit der Rechnungen
			//	(Ist für die Berechnung der Buchungsdifferenz notwendig)
			System.Collections.Generic.List<int> currencyFIDList = new System.Collections.Generic.List<int>();

			// The list starts with the home currency, so its later count covers the home currency
			// plus every other currency involved.
			if (!currencyFIDList.Contains((int)dtDefault.Rows[0]["defCurrencyFID"]))
				currencyFIDList.Add((int)dtDefault.Rows[0]["defCurrencyFID"]);

			// Collects each invoice's paymentRate; the average is tried later as the control row's
			// exchange rate.
			System.Collections.Generic.List<decimal> list = new System.Collections.Generic.List<decimal>();

			//	Erzeuge Buchungszeilen aus den Belegen
			foreach (DataRow invRow in dtInvoice.Rows)
			{
				//	Ersetze die Platzhalter durch Standardtexte des Belegs (nur bei Zahlungsbelegen)
				if (jokerType == IxtaVik.TzJokerType.DebitPayment
					&& IxtaVik.DataRowHelper.GetSafeValue(invRow, "text", string.Empty) == string.Empty)
				{
					// Only for DebitPayment with an empty text; the invoice row itself is changed,
					// and the caller sees the change through the ref table.
					invRow["text"] = textMngr.GetString(IxtaVik.TzPaymentPostingTextTypes.DefInvoicePosting, invRow);
				}

				decimal decBuff, decBuffFC;

				//	PostingTable aufspalten
				result = CreatePostingsByInvoice(TZ_CI, ref dtPosting, out decBuff, out decBuffFC, (int)dtDefault.Rows[0]["defCurrencyFID"], invRow,
					dtDiscAccount, dtWriteOffAccount, dtContr, personRole, textMngr, (bool)dtClientVatSettings.Rows[0]["vatRequired"] && vatAutoDefault, (bool)dtClientVatSettings.Rows[0]["vatSimplefied"]);
				if (result != IxtaVik.TzCommandError.cmdOK)
					return result;

				list.Add((decimal)invRow["paymentRate"]);

				if (!currencyFIDList.Contains((int)invRow["currencyFID"]))
					currencyFIDList.Add((int)invRow["currencyFID"]);

				//	Hinzufügen für Kontrollkontoberechnung
				decTotalAmount += decBuff;	//	inkl. Rundungsdifferenzen
				decTotalAmountFC += decBuffFC;
				totalInvoices += Math.Abs(decBuff);
				totalInvoicesFC += Math.Abs(decBuffFC);
			}

			// With no foreign amounts the rate is fixed at 1, which also avoids dividing by zero.
			if (totalInvoicesFC == 0)
				decRate = 1;
			else
				decRate = Math.Abs(totalInvoices / totalInvoicesFC);

			//	Erstelle und fülle ggf. Konto der Bankspesen
			if (decFee != 0)
			{
				// A non-zero fee needs a fee account; without one the whole parse fails.
				if (dtFeeAccount.Rows.Count == 0)
				{
					return IxtaVik.TzCommandError.paymentBankFeeAccFIDInvalid;
				}
				DataRow row = dtPosting.NewRow();
				// A feeRate of 1 posts the fee with the same figure in both currencies.
				if (feeRate == 1)
				{
					row["amount"] = decFee;
					row["fcAmount"] = decFee;
				}
				else
				{
					// A feeRate of -1 means the rate is taken from the fee account when no control
					// account was given (-1), and otherwise from the control account.
					if (feeRate == -1)
						feeRate = intContrAccountFID == -1 ? (decimal)dtFeeAccount.Rows[0]["currencyRate"] : (decimal)dtContr.Rows[0]["currencyRate"];

					// fcAmount keeps the fee as passed in; decFee is then replaced by its
					// home-currency value, either the explicit decFeeKC or the amount converted
					// with the rate and currency unit.
					row["fcAmount"] = decFee;
					if (decFeeKC.HasValue)
					{
						decFee = decFeeKC.Value;
					}
					else
					{
						decFee = IxtaVik.TzFormat.CalcAmount(decFee, feeRate, intContrAccountFID == -1 ? (decimal)dtFeeAccount.Rows[0]["currencyUnit"]
							: (decimal)dtContr.Rows[0]["currencyUnit"], TZ_CI.isKCSwissRounded);
					}

					row["amount"] = decFee;
				}

				row["text"] = textMngr.GetString(IxtaVik.TzPaymentPostingTextTypes.DefBankFeePosting, dtInvoice);
				row["accountFID"] = (int)dtFeeAccount.Rows[0]["accountID"];
				row["isDebit"] = true;
				row["exchangeRate"] = feeRate;
				row["postingTypeFID"] = 6;
				dtPosting.Rows.Add(row);
				// A creditor fee lowers the control total and any other role raises it, e.g. a fee
				// of 5 for a creditor subtracts 5.
				int multiplier = (personRole == IxtaVik.TzPersonRole.Creditor) ? -1 : 1;
				decTotalAmount += multiplier * decFee;
				decTotalAmountFC += multiplier * (decimal)row["fcAmount"];
			}

			//	Aktualisiere Verwendungszweck der Kontrollkontozeile
			strPaymentText = textMngr.GetString(IxtaVik.TzPaymentPostingTextTypes.DefControlAccText, dtInvoice);

			//	Berechne Balance:
			//	Belastungen haben ein positives, Guthaben ein negatives Vorzeichen
			decimal balance = 0;

			// Rounds every row except the control row to cents, away from zero (10.005 becomes
			// 10.01), then nets debit minus credit including VAT.
			for (int i = 1; i < dtPosting.Rows.Count; i++)
			{
				dtPosting.Rows[i]["amount"] = decimal.Round((decimal)dtPosting.Rows[i]["amount"], 2, MidpointRounding.AwayFromZero);
				dtPosting.Rows[i]["vatAmount"] = decimal.Round((decimal)dtPosting.Rows[i]["vatAmount"], 2, MidpointRounding.AwayFromZero);
				dtPosting.Rows[i]["fcAmount"] = decimal.Round((decimal)dtPosting.Rows[i]["fcAmount"], 2, MidpointRounding.AwayFromZero);
				dtPosting.Rows[i]["vatFcAmount"] = decimal.Round((decimal)dtPosting.Rows[i]["vatFcAmount"], 2, MidpointRounding.AwayFromZero);

				if ((bool)dtPosting.Rows[i]["isDebit"] == true)
				{
					balance += (decimal)dtPosting.Rows[i]["amount"] +
						(decimal)dtPosting.Rows[i]["vatAmount"];
				}
				else
				{
					balance -= ((decimal)dtPosting.Rows[i]["amount"] +
						(decimal)dtPosting.Rows[i]["vatAmount"]);
				}
			}

			//	Buchungsdifferenz vorhanden?
			if (Math.Abs(balance) >= 0.01M)
			{
				//	Sonderfall: KK in KW und alle Rechnungen in Fremdwährung
				//	KK-FC darf noch nicht gesetzt sein:
				if (decTotalAmountFC != 0 && dtContr.Rows.Count == 0)
				{
					// Foreign totals cannot be booked without a control account.
					return IxtaVik.TzCommandError.paymentAccountFIDInvalid;
				}

				//	Runden auf 2 Stellen um Berechnungsrundungsfehler zu beseitigen (hat nichts mit Rundungstyp-KW zu tun)
				if (Math.Abs(decimal.Round(balance, 2, MidpointRounding.AwayFromZero)) !=
					Math.Abs(decimal.Round(decTotalAmount, 2, MidpointRounding.AwayFromZero)))
				{
					return IxtaVik.TzCommandError.paymentInvalidBalance;
				}

				//	Setze Umrechnungskurs der Kontrollkonto-Zeile
				dataRow["exchangeRate"] = (dtContr.Rows.Count == 0 ? (object)1 : dtContr.Rows[0]["currencyRate"]);

				//	Setze Auszifferungskennzeichen und betrag
				decimal decKCAmount = (Math.Abs(balance) / balance) * Math.Abs(decTotalAmount);
				decimal decFCAmount = (Math.Abs(balance) / balance) * Math.Abs(decTotalAmountFC);

				// A debit surplus makes the control row a credit; a credit surplus makes it a
				// debit with the amounts negated back to positive, so -50 becomes a debit of 50.
				if (balance > 0)
				{
					dataRow["isDebit"] = false;
					dataRow["amount"] = decKCAmount;
					dataRow["fcAmount"] = decFCAmount;
				}
				else
				{
					dataRow["isDebit"] = true;
					balance = -balance;
					dataRow["amount"] = -decKCAmount;
					dataRow["fcAmount"] = -decFCAmount;
				}

				//	Recalculate Exchange rate
				if (dtContr.Rows.Count > 0 && (int)dtDefault.Rows[0]["defCurrencyFID"] != (int)dtContr.Rows[0]["currencyFID"]
					|| currencyFIDList.Count > 1)
				{
					decimal exchRate = 0.0m;
					foreach (decimal rate in list)
						exchRate += rate;

					// Averages the invoice payment rates to 6 places (1.05 and 1.07 give 1.06) and
					// keeps the average only if it reproduces the control row's KC amount to the
					// cent; otherwise the ratio-based decRate is used.
					exchRate = decimal.Round(exchRate / list.Count, 6);

					if (Math.Abs(decimal.Round(IxtaVik.TzFormat.CalcAmount(decFCAmount, exchRate, 1, TZ_CI.isKCSwissRounded), 2, MidpointRounding.AwayFromZero)) ==
						Math.Abs(decimal.Round(decKCAmount, 2, MidpointRounding.AwayFromZero)))
					{
						dataRow["exchangeRate"] = exchRate;
						decRate = exchRate;
					}
					else
					{
						dataRow["exchangeRate"] = decRate;
					}
				}

				//	Setze Text des Kontrollkontos:
				dataRow["text"] = strPaymentText;
				// From here on decRate is whatever rate the control row ended up with.
				decRate = (decimal)dataRow["exchangeRate"];

				//	Spezialfall: KW in KK und alle Invoices in gleicher KK-FC:
				//	--> Füge die Buchung in KK ein (d.h. FC(Buchung) = KK)
				if (decTotalAmountFC == 0)
				{
					// Stays null until the first invoice is read and becomes -1 once two invoices
					// differ in currency.
					int? currentInvCurrencyFID = null;
					foreach (DataRow invRow in dtInvoice.Rows)
					{
						if (currentInvCurrencyFID == null)
						{
							currentInvCurrencyFID = (int)invRow["currencyFID"];
						}
						else if (currentInvCurrencyFID.Value != (int)invRow["currencyFID"])
						{
							//	Invoices in unterschiedlichen FC
							currentInvCurrencyFID = -1;
							break;
						}
					}

					if (currentInvCurrencyFID.Value != -1)
					{
						//	Füge Buchung in FC ein:
						DataRow newRow = dtPosting.NewRow();
						// Copies the control row into a new row appended at the end and removes
						// the original.
						newRow.ItemArray = dataRow.ItemArray;
						dtPosting.Rows.Remove(dataRow);
						dtPosting.Rows.Add(newRow);

						//	Bestimme Konten in der Invoices-FC
						dbManager.Reset();
						dbManager.Table = IxtaVik.TzTable.Currency;
						dbManager.SelFlt = dbManager.SelFlt.Empty | IxtaVik.TzCurrencyFilter.CurrencyCode | IxtaVik.TzCurrencyFilter.CurrencyName |
							IxtaVik.TzCurrencyFilter.ExchangeDiffGain | IxtaVik.TzCurrencyFilter.ExchangeDiffDebit;
						dbManager.Criteria.Add(IxtaVik.TzCurrencyFilter.CurrencyID, IxtaVik.TzSQLOperator.Equal, currentInvCurrencyFID.Value, true);

						IxtaVik.TzDataTable dtCurrency = null;
						result = dbManager.dbSelect(out dtCurrency);
						if (result != IxtaVik.TzCommandError.cmdOK)
							return result;
						if (dtCurrency.Rows.Count == 0)
							return IxtaVik.TzCommandError.invalidCurrencyFID;
						// A value of -1 for either exchange-difference account means it is not
						// configured, and the payment is refused.
						if (dtCurrency.Rows[0][IxtaVik.TzCurrencyFilter.ExchangeDiffGain].IntValue == -1
							|| dtCurrency.Rows[0][IxtaVik.TzCurrencyFilter.ExchangeDiffDebit].IntValue == -1)
						{
							return IxtaVik.TzCommandError.paymentPostingCurRateAccInvalid;
						}

						//	Bestimme intern. Auszif. Kennzeichen
						int intDebitIntAccountFID = dtCurrency.Rows[0][IxtaVik.TzCurrencyFilter.ExchangeDiffGain].IntValue;
						int intCreditIntAccountFID = dtCurrency.Rows[0][IxtaVik.TzCurrencyFilter.ExchangeDiffDebit].IntValue;

						// For creditors a debit row goes to the ExchangeDiffGain account and a
						// credit row to ExchangeDiffDebit; for other roles the mapping is
						// reversed.
						if (personRole == IxtaVik.TzPersonRole.Creditor)
						{
							newRow["accountFID"] = ((bool)newRow["isDebit"]) ?
								intDebitIntAccountFID : intCreditIntAccountFID;
						}
						else
						{
							newRow["accountFID"] = (!(bool)newRow["isDebit"]) ?
								intDebitIntAccountFID : intCreditIntAccountFID;
						}

						newRow["fcAmount"] = newRow["amount"];
						// This branch runs only when decTotalAmountFC is 0, so decTotalAmount
						// becomes 0 here.
						decTotalAmount = decTotalAmountFC;
					}
				}
			}
			else
			{
				//	Keine Buchungsdifferenz vorhanden,
				//	löschen der Kontrollkontozeile
				dtPosting.Rows.Remove(dataRow);
			}

			// -1 when there is no control account; otherwise the payment account's currency joins
			// the distinct-currency list.
			intPaymentCurrencyFID = dtContr.Rows.Count == 0 ? -1 : (int)dtContr.Rows[0]["currencyFID"];
			if (intPaymentCurrencyFID != -1 && !currencyFIDList.Contains(intPaymentCurrencyFID))
				currencyFIDList.Add(intPaymentCurrencyFID);
			// At most two currencies may take part; for example home CHF, EUR invoices and a USD
			// account make three and fail.
			if (currencyFIDList.Count > 2)
			{
				return IxtaVik.TzCommandError.invalidInvoiceCurrency;
			}

			//	Strings kürzen falls zu lang:
			foreach (DataRow row in dtPosting.Rows)
			{
				// The length test uses the trimmed text but the cut is taken from the untrimmed
				// text; shorter texts are simply trimmed.
				if (row["text"].ToString().Trim().Length > 255)
				{
					row["text"] = row["text"].ToString().Substring(0, 255);
				}
				else
				{
					row["text"] = row["text"].ToString().Trim();
				}
			}

			return IxtaVik.TzCommandError.cmdOK;
		}


		//	Erzeugt das strukturgleiche Schema der Posting Liste
		private static DataTable CreatePostingSchema(Guid guidTransactionID)
		{
			// Every row created from this table inherits transactionFID from guidTransactionID
			// through the column default.
			DataTable dtPosting = new DataTable("Posting")
			{
				Columns = {
					{ "postingID", Type.GetType("System.Guid" ) },
					{ "transactionFID", Type.GetType("System.Guid") },
					{ "invoiceFID", Type.GetType("System.Guid") },
					{ "costCenterFID", Type.GetType("System.Int32") },
					{ "accountFID", Type.GetType("System.Int32") },
					{ "text", Type.GetType("System.String") },
					{ "freeCode", Type.GetType("System.String") },
					{ "exchangeRate", Type.GetType("System.Decimal") },
					{ "postingIndex", Type.GetType("System.Int32") },
					{ "amount", Type.GetType("System.Decimal") },
					{ "fcAmount", Type.GetType("System.Decimal") },
					{ "postingTypeFID", Type.GetType("System.Int32") },
					{ "isDebit", Type.GetType("System.Boolean") },
					{ "vatFID", Type.GetType("System.Int32") },
					{ "vatAmount", Type.GetType("System.Decimal") },
					{ "vatFcAmount", Type.GetType("System.Decimal") },
					{ "vatAccountFID", Type.GetType("System.Int32") },
					{ "vatPercent", Type.GetType("System.Decimal") },
					{ "vatQuote", Type.GetType("System.Decimal") },
					{ "isInclusive", Type.GetType("System.Boolean") }
				}
			};

			// ParseInvoiceToPosting casts amount, vatAmount, fcAmount, vatFcAmount and isDebit
			// without null checks, so rows built with NewRow depend on these defaults.
			dtPosting.Columns["postingID"].DefaultValue = Guid.Empty;
			dtPosting.Columns["transactionFID"].DefaultValue = guidTransactionID;
			dtPosting.Columns["invoiceFID"].DefaultValue = Guid.Empty;
			dtPosting.Columns["vatFID"].DefaultValue = -1;
			dtPosting.Columns["costCenterFID"].DefaultValue = -1;
			dtPosting.Columns["exchangeRate"].DefaultValue = 1;
			dtPosting.Columns["amount"].DefaultValue = 0;
			dtPosting.Columns["fcAmount"].DefaultValue = 0;
			// New rows default to CreditorLoanPosting; the bank-fee row sets its own posting type.
			dtPosting.Columns["postingTypeFID"].DefaultValue = IxtaVik.TzPostingType.CreditorLoanPosting;
			dtPosting.Columns["text"].DefaultValue = string.Empty;
			dtPosting.Columns["freeCode"].DefaultValue = string.Empty;
			dtPosting.Columns["postingIndex"].DefaultValue = -1;
			// A row that only has accountFID set, such as the initial control row, counts as a
			// credit by default.
			dtPosting.Columns["isDebit"].DefaultValue = false;
			dtPosting.Columns["vatAmount"].DefaultValue = 0;
			dtPosting.Columns["vatFcAmount"].DefaultValue = 0;
			dtPosting.Columns["vatPercent"].DefaultValue = 0;
			dtPosting.Columns["vatAccountFID"].DefaultValue = -1;
			dtPosting.Columns["vatQuote"].DefaultValue = 0;
			dtPosting.Columns["isInclusive"].DefaultValue = true;

			return dtPosting;
		}


		// CreatePaymentDetailSchema: nach JalraRex/OnPayment.ESR.cs verschoben (im Build)


		//	Teilt die übergebenen Zahlungsbelege in folgenden Gruppen auf:
		//	 - Zahlungsbelege der gegebenen Bankkonto-FID
		//	   - Mit selber Währung und demselben Buchungsdatum
		//	     (sind zusammengelegte Belege)
		//	 - alle übrigen (wiederholte Aufrufe von DoPayment)
		private static void SeparateInvoiceList(int intBankAccountFID, ref DataTable dtNewInvCollection,
			ref DataTable dtInvoices, out int intCurrencyFID, out DateTime datePayment,
			out decimal totalAmount)
		{
			// -1 means no bank account was given, and the first invoice's bankAccountFID becomes
			// the grouping key; dtInvoices must therefore have at least one row.
			bool isGivenBankFIDValid = intBankAccountFID != -1;

			// Clone copies only the schema; it collects the rows that do not match the grouping
			// key.
			DataTable dtInvoicesClone = dtInvoices.Clone();

			totalAmount = 0;

			if (!isGivenBankFIDValid)
				intBankAccountFID = (int)dtInvoices.Rows[0]["bankAccountFID"];

			intCurrencyFID = (int)dtInvoices.Rows[0]["currencyFID"];
			datePayment = ((DateTime)dtInvoices.Rows[0]["paymentDate"]).Date;

			foreach (DataRow row in dtInvoices.Rows)
			{
				if (isGivenBankFIDValid)
					row["bankAccountFID"] = intBankAccountFID;

				// Rows match on bank account, currency and payment day, with the time of day
				// ignored.
				if (intBankAccountFID == (int)row["bankAccountFID"] &&
					intCurrencyFID == (int)row["currencyFID"] &&
					datePayment == ((DateTime)row["paymentDate"]).Date)
				{
					// Sums toPayKC of the matched rows, e.g. 120.50 and 79.50 give 200.00.
					totalAmount += (decimal)row["toPayKC"];
					dtNewInvCollection.ImportRow(row);
				}
				else
				{
					dtInvoicesClone.ImportRow(row);
				}
			}

			foreach (DataRow row in dtNewInvCollection.Rows)
			{
				// Every row in the collection, including any present before the call, receives the
				// current row count.
				row["postingNumber"] = dtNewInvCollection.Rows.Count;
			}

			// The caller's table is replaced by the remainder, so repeated calls use up one group
			// at a time.
			dtInvoices = dtInvoicesClone;
		}


		//	Erkennt Konto- und Personen-FID aus gegebenen Daten
		private static IxtaVik.TzCommandError RecognizeAccount(TzNetClient TZ_CI, ref DataTable dtPayment, ref DataTable dtDetail,
			bool boolIsConfirmed, int intBankAccount, IxtaVik.TzPersonRole personRole)
		{
			IxtaVik.TzCommandError result = IxtaVik.TzCommandError.cmdOK;
			// Maps the bank account to its ledger account through the BankAccount table.
			IxtaVik.TzDBManager tzDBMan = new IxtaVik.TzDBManager(TZ_CI, IxtaVik.TzTable.BankAccount);
			tzDBMan.SelFlt = tzDBMan.SelFlt.Empty | IxtaVik.TzBankAccountFilter.AccountFID;
			tzDBMan.Criteria.Add(IxtaVik.TzBankAccountFilter.BankAccountID, IxtaVik.TzSQLOperator.Equal, intBankAccount, true);

			DataTable dtPayColl = null;
			result = tzDBMan.dbSelect(out dtPayColl);
			if (result != IxtaVik.TzCommandError.cmdOK)
				return result;

			if (dtPayColl.Rows.Count == 0)
			{
				// An unknown bank account stops the recognition before dtPayment is touched.
				return IxtaVik.TzCommandError.paymentBankFIDInvalid;
			}

			dtPayment.Rows[0]["accountFID"] = dtPayColl.Rows[0]["accountFID"];
			tzDBMan.Table = IxtaVik.TzTable.Account;
			tzDBMan.SelFlt = tzDBMan.SelFlt.Empty | IxtaVik.TzAccountFilter.CurrencyFID;
			tzDBMan.FrnFlt = tzDBMan.FrnFlt.Empty | IxtaVik.TzAccountFrnFilter.CurrencyRate;
			// Checks that the ledger account exists; if it does not, an error is returned after
			// accountFID has already been written.
			tzDBMan.Criteria.Add(IxtaVik.TzAccountFilter.AccountID, IxtaVik.TzSQLOperator.Equal, (int)dtPayment.Rows[0]["accountFID"], true);

			DataTable dtAccounts = null;
			result = tzDBMan.dbSelect(out dtAccounts);
			if (result != IxtaVik.TzCommandError.cmdOK)
				return result;

			if (dtAccounts.Rows.Count == 0)
			{
				return IxtaVik.TzCommandError.paymentAccountFIDInvalid;
			}

			// The party is left unset (-1), and the role passed in is stored on the payment row.
			dtPayment.Rows[0]["partyFID"] = -1;
			dtPayment.Rows[0]["personRoleFID"] = personRole;

			return result;
		}
	}

}
