/*
 * Turns one paid invoice row into posting rows. It reads the invoice's amounts and rates and
 * converts discount and write-off between the invoice currency and the currency passed as
 * intKeyCurrencyFID. It then settles the amount booked as paid and appends up to four rows to the
 * caller's dtPosting: payment, discount, write-off and a currency-difference row. The discount and
 * write-off steps may reload their account and VAT data through one shared TzDBManager. The
 * difference row takes whatever the other amounts leave over. A failed select returns at once, and
 * rows already added stay in dtPosting.
 */
using System;
using System.Data;

using IxtaVik;


namespace JalraRex
{
	/// <summary>
	/// The members here are static and read no instance state of SQLTransaction; each call opens
	/// its own TzDBManager for database access.
	/// </summary>
	internal class OnPayment: SQLTransaction
	{
		#region UpdatePostingsPos

		#region CreatePostingsByInvoice

		/// <summary>
		/// Erstellt Posting DataTable, welches zu etwas wie "UpdatePostingBatchPos2P.xsd" schema kompatibel sein auelt
		/// </summary>
		static private TzCommandError CreatePostingsByInvoice(TzNetClient TZ_CI, ref DataTable dtPosting, out decimal decPayedAmount, out decimal decPayedAmountFC, int intKeyCurrencyFID, DataRow drInvoice, DataTable dtDiscAccount, DataTable dtWriteOffAccount, DataTable dtContraAccount, TzPersonRole personRole, PaymentDefaultTextManager defaultTextManager, bool boolIsVATRequired, bool boolIsVATSimplified)
		{
			// Holds the result of each dbSelect so a failure can be handed back unchanged; the
			// normal path ends by returning Success explicitly.
			TzCommandError intRes = TzCommandError.Success;

			// The exchange rate is kept unrounded, the payment rate is rounded to 6 places, and
			// money amounts are rounded to 2 places away from zero (10.005 becomes 10.01).
			decimal decExchangeRate = (decimal)drInvoice["exchangeRate"];
			decimal decPaymentRate = decimal.Round((decimal)drInvoice["paymentRate"], 6);
			decimal decDiscount = decimal.Round((decimal)drInvoice["discount"], 2, MidpointRounding.AwayFromZero);
			decimal decWriteOff = decimal.Round((decimal)drInvoice["writeOff"], 2, MidpointRounding.AwayFromZero);
			decimal decToPay = decimal.Round((decimal)drInvoice["toPay"], 2, MidpointRounding.AwayFromZero);
			decimal decToPayKC = decimal.Round((decimal)drInvoice["toPayKC"], 2, MidpointRounding.AwayFromZero);

			// FC discount and write-off start equal to the invoice values. The key total adds
			// toPayKC and the FC total adds toPay: with toPay 100, toPayKC 95 and discount 2,
			// decToPayAmount is 97 and decToPayAmountFC is 102.
			decimal decDiscountFC = decDiscount;
			decimal decWriteOffFC = decWriteOff;
			decimal decToPayAmount = decToPayKC + decWriteOff + decDiscount;
			decimal decToPayAmountFC = decToPay + decWriteOff + decDiscount;

			// Passed as the third factor to every CalcAmount and CalcFCAmount call below.
			decimal decItemRate = (decimal)drInvoice["payMethodCurrencyUnit"];

			decimal decTotalAmount = (decimal)drInvoice["totalAmount"];
			decimal decTotalAmountFC = (decimal)drInvoice["totalAmountFC"];

			// These not-confirmed balances act as the reference in two later checks that can
			// override the rate and the payment total.
			decimal decCustomAmountFC = (decimal)drInvoice["customNotConfirmedBalanceFC"];
			decimal decCustomAmount = (decimal)drInvoice["customNotConfirmedBalance"];

			// Test auf Umrechnungsdifferenzen Lieferantenrechnung aus EBill (Rechnung und Gutschrift)
			if (decTotalAmountFC == decCustomAmountFC &&
				decTotalAmount != decCustomAmount)
			{
				// CalcRate derives a rate from the two balances; its ref output is not needed and
				// is discarded.
				decimal xxxNotUsed = 0m;
				decExchangeRate = TzFormat.CalcRate(decCustomAmount, decCustomAmountFC, 1m, ref xxxNotUsed);
			}
			// Ende

			if ((int)drInvoice["currencyFID"] != intKeyCurrencyFID)
			{
				// For a foreign-currency invoice, discount and write-off are converted with the
				// invoice rate. The key total is recomputed from toPay rather than toPayKC, while
				// decToPayAmountFC keeps its earlier value.
				decDiscountFC = decimal.Round(TzFormat.CalcAmount(decDiscountFC, decExchangeRate, decItemRate, TZ_CI.isKCSwissRounded), 2, MidpointRounding.AwayFromZero);
				decWriteOffFC = decimal.Round(TzFormat.CalcAmount(decWriteOffFC, decExchangeRate, decItemRate,TZ_CI.isKCSwissRounded), 2, MidpointRounding.AwayFromZero);
				decToPayAmount = decimal.Round(TzFormat.CalcAmount(decToPay + decWriteOff + decDiscount, decExchangeRate, decItemRate, TZ_CI.isKCSwissRounded), 2, MidpointRounding.AwayFromZero);
			}
			else
			{
				decDiscount = decimal.Round(TzFormat.CalcFCAmount(decDiscount, decPaymentRate, decItemRate), 2, MidpointRounding.AwayFromZero);
				decWriteOff = decimal.Round(TzFormat.CalcFCAmount(decWriteOff, decPaymentRate, decItemRate), 2, MidpointRounding.AwayFromZero);
			}

			// VAT split off the discount and the write-off. Both stay zero unless VAT is required
			// and not simplified, and both feed the difference amount near the end.
			decimal decVATFrn = 0m,
					decKCVAT = 0m;

			// The FC paid amount is always toPay; only the key-currency paid amount depends on the
			// cases below.
			decPayedAmountFC = decToPay;

			// nur bei Abweichung zwischen Bezahlsatz und Wechselkus den bezahlten Betrag in Kontowährung buchen.
			if (decPaymentRate != 1)
			{
				// bei Abweichung ToPay und ToPayKC
				if (decToPayKC != decToPay)
				{
					// A payment rate other than 1 together with a stored KC amount that differs
					// from toPay means the stored KC amount wins.
					decPayedAmount = decToPayKC;
				}
				else
				{
					// Otherwise toPay is converted with the payment rate and rounded to 2 places.
					decPayedAmount = decimal.Round(TzFormat.CalcAmount(decToPay, decPaymentRate, decItemRate, TZ_CI.isKCSwissRounded), 2, MidpointRounding.AwayFromZero);
				}
			}
			else
			{
				// With payment rate 1, the stored KC amount is used when there is no contra
				// account, or when the contra account holds the invoice's own foreign currency; in
				// every other case the FC amount is booked.
				if (dtContraAccount.Rows.Count == 0)
				{
					decPayedAmount = decToPayKC;
				}
				else if ((int)dtContraAccount.Rows[0]["currencyFID"] == (int)drInvoice["currencyFID"] && (int)drInvoice["currencyFID"] != intKeyCurrencyFID)
				{
					decPayedAmount = decToPayKC;
				}
				else
				{
					decPayedAmount = decPayedAmountFC;
				}
			}
			// ToPay zu Klein - z.B. durch Wechselkursdifferenzen
			if (decimal.Round(decCustomAmountFC - decToPayAmountFC, 2, MidpointRounding.AwayFromZero) == decimal.Zero &&
				decimal.Round(decCustomAmount - decToPayAmount, 2, MidpointRounding.AwayFromZero) != decimal.Zero)
			{
				// Reached when the FC balance matches the FC total to the cent but the key balance
				// does not. The key total is then forced to the balance, for example 97.00 becomes
				// 97.03. With payment rate 1 the paid amount follows it, and the rate is
				// recomputed from the new pair of totals.
				decToPayAmount = decCustomAmount;
				if (decPaymentRate == 1)
				{
					decPayedAmount = decCustomAmount;
				}
				decimal xxxNotUsed = 0m;
				decExchangeRate = TzFormat.CalcRate(decToPayAmount, decToPayAmountFC, 1m, ref xxxNotUsed);
			}

			// All four rows are created from dtPosting's schema up front, but each one is added
			// only when its amount is not zero.
			DataRow paymentItem, discountItem, writeOffItem, vatItem;

			paymentItem = dtPosting.NewRow();

			//Skonti bzw. Abzüge
			discountItem = dtPosting.NewRow();

			//Abschreibungen (PostingType.WriteOff)
			writeOffItem = dtPosting.NewRow();

			//MWST-Posting auf den Differenzbetrag (z.B. MWST-Betrag auf Bezahlung +/- Währungsdifferenz)
			vatItem = dtPosting.NewRow();

			//die Zahlungsbuchung auf die Rechnung
			if (Math.Round(decToPayAmount, 2, System.MidpointRounding.AwayFromZero) != decimal.Zero)
			{
				// Amounts are stored as absolute values; the sign is carried by isDebit instead.
				paymentItem["amount"] = Math.Abs(decToPayAmount);
				paymentItem["invoiceFID"] = drInvoice["invoiceID"];
				paymentItem["accountFID"] = drInvoice["accountFID"];
				paymentItem["text"] = drInvoice["text"];
				paymentItem["exchangeRate"] = decExchangeRate;
				// The payment row takes the side IsDebit gives for the sign of the total. Discount
				// and write-off rows take the opposite side.
				paymentItem["isDebit"] = IsDebit(decToPayAmount, personRole);
				paymentItem["fcAmount"] = Math.Abs(decimal.Round(decToPayAmountFC, 2, MidpointRounding.AwayFromZero));
				paymentItem["postingTypeFID"] = (int)TzPostingType.StandardPosting;

				dtPosting.Rows.Add(paymentItem);
			}

			//auf Skontobuchung hin prüfen
			TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Posting); ;
			// The discount row is built only when the converted discount is not zero after
			// rounding.
			if (Math.Round(decDiscountFC, 2, System.MidpointRounding.AwayFromZero) != decimal.Zero)
			{
				// When the invoice names its own discount account and it differs from the first
				// row of the default table, dtDiscAccount is replaced by that account, loaded with
				// its currency and rate.
				if ((int)drInvoice["discountAccountFID"] != (int)TzMajorIndexOption.None &&
					(int)drInvoice["discountAccountFID"] != (int)dtDiscAccount.Rows[0]["accountID"])
				{
					dbm.Table = TzTable.Account;
					dbm.SelFlt.None(TzAccountFilter.KC, TzAccountFilter.AccountNo);
					dbm.FrnFlt.None(TzAccountFrnFilter.CurrencyFID, TzAccountFrnFilter.CurrencyRate);
					dbm.Criteria.Add(TzAccountFilter.KC, TzSQLOperator.Equal, drInvoice["discountAccountFID"], true);
					intRes = dbm.dbSelect(out dtDiscAccount);
					if (intRes != TzCommandError.Success) return intRes;
				}

				// Neither the default table nor the reload produced an account.
				if (dtDiscAccount.Rows.Count == 0) return TzCommandError.InconsistentBalanceDiskontAccount;

				int intItemAccountKC = (int)dtDiscAccount.Rows[0]["accountID"];

				discountItem["amount"] = Math.Abs(decDiscountFC);
				discountItem["invoiceFID"] = drInvoice["invoiceID"];
				discountItem["accountFID"] = intItemAccountKC;
				// An account held in the invoice's foreign currency uses the invoice's rate; any
				// other account uses its own currency rate.
				if ((int)drInvoice["currencyFID"] != intKeyCurrencyFID &&
					(int)drInvoice["currencyFID"] == (int)dtDiscAccount.Rows[0]["currencyFID"])
				{
					discountItem["exchangeRate"] = decExchangeRate;
				}
				else
				{
					discountItem["exchangeRate"] = dtDiscAccount.Rows[0]["currencyRate"];
				}

				//"Skonto"

				discountItem["text"] = defaultTextManager.GetString(TzPaymentPostingTextTypes.Discount, drInvoice);

				discountItem["isDebit"] = !IsDebit(decDiscountFC, personRole);

				// The manager is reset before being reused for the VAT lookup. dt stays null when
				// neither VAT source applies.
				dbm.Reset();
				DataTable dt = null;
				// With a fiscal year set, VAT comes from one posting already linked to this
				// invoice that carries a VAT code. TopValue 1 and the sort order pick the highest
				// account number for creditors and the lowest otherwise. Without a fiscal year,
				// the VAT code from vatFID is read for the current VAT period.
				if ((int)drInvoice["fiscalYearFID"] != TzMajorIndexOption.None)
				{
					dbm.Table = TzTable.Posting;
					dbm.SelFlt.Add(TzPostingFilter.AccountNo, TzPostingFilter.Amount, TzPostingFilter.VATFID, TzPostingFilter.VATAmount, TzPostingFilter.VATQuote);
					dbm.Criteria.Add(TzPostingFilter.LinkInvoiceFID, TzSQLOperator.Equal, (Guid)drInvoice["invoiceID"], true);
					dbm.Criteria.Add(TzPostingFilter.VATFID, TzSQLOperator.NotEqual, TzMajorIndexOption.None, true);
					if (personRole == TzPersonRole.Creditor)
					{
						dbm.Order.Add(TzPostingFilter.AccountNo, SortOrder.Descending);
					}
					else
					{
						dbm.Order.Add(TzPostingFilter.AccountNo, SortOrder.Ascending);
					}
					dbm.TopValue = 1;
					intRes = dbm.dbSelect(out dt);
					if (intRes != TzCommandError.Success) return intRes;
				}
				else if ((int)drInvoice["vatFID"] != TzMajorIndexOption.None)
				{
					dbm.Table = TzTable.VAT;
					dbm.SelFlt.Add(TzVATFilter.KC, TzVATFilter.TypeID);
					dbm.FrnFlt.None(TzVATFrnFilter.AccountNo, TzVATFrnFilter.Quote, TzVATFrnFilter.Rate);
					dbm.Criteria.Add(TzVATFilter.KC, TzSQLOperator.Equal, (int)drInvoice["vatFID"], true);
					dbm.Criteria.Add(TzVATFrnFilter.VATPeriodFID, TzSQLOperator.Equal, TZ_CI.VatPeriodID, true);
					intRes = dbm.dbSelect(out dt);
					if (intRes != TzCommandError.Success) return intRes;

					// Renames the VAT table's columns so both sources expose the names read when
					// the VAT fields are copied.
					dt.Columns["accountFID"].ColumnName = "vatAccountFID";
					dt.Columns["quote"].ColumnName = "vatQuote";
					dt.Columns["vatID"].ColumnName = "vatFID";
					dt.Columns["rate"].ColumnName = "vatPercent";
				}

				// The VAT fields are filled only when a VAT row was found and the caller requires
				// VAT.
				if (dt != null && dt.Rows.Count > 0 && boolIsVATRequired)
				{
					discountItem["vatFID"] = dt.Rows[0]["vatFID"];
					discountItem["isInclusive"] = dt.Rows[0]["isInclusive"];
					discountItem["vatPercent"] = dt.Rows[0]["vatPercent"];
					discountItem["vatQuote"] = dt.Rows[0]["vatQuote"];
					discountItem["vatAccountFID"] = dt.Rows[0]["vatAccountFID"];

					if (!boolIsVATSimplified)
					{
						// decDiscountFC and decVATFrn are passed by ref, so this call can rewrite
						// the discount amount. Both values end up in the row and in the difference
						// computation.
						decVATFrn = TzFormat.CalcVATAmount(decDiscountFC, 
														   (decimal)discountItem["vatPercent"], 
														   (decimal)discountItem["vatQuote"], 
														   true, 
														   TZ_CI.isVATSwissRounded,
														   ref decDiscountFC, 
														   ref decVATFrn);

						discountItem["amount"] = decimal.Round(Math.Abs(decDiscountFC), 2, MidpointRounding.AwayFromZero);
						discountItem["vatAmount"] = decimal.Round(Math.Abs(decVATFrn), 2, MidpointRounding.AwayFromZero);
					}
				}

				discountItem["postingTypeFID"] = (int)TzPostingType.Discount;

				// When the account holds the invoice's foreign currency and there is no VAT,
				// fcAmount is the invoice's discount as read. Otherwise amount is divided by the
				// row's rate: 50.00 at rate 1.25 gives 40.00.
				if ((int)dtDiscAccount.Rows[0]["currencyFID"] == (int)drInvoice["currencyFID"] &&
					(int)drInvoice["currencyFID"] != intKeyCurrencyFID &&
					(decimal)discountItem["vatAmount"] == decimal.Zero)
				{
					discountItem["fcAmount"] = Math.Abs(decDiscount);
					discountItem["vatFcAmount"] = 0;
				}
				else
				{
					discountItem["fcAmount"] = decimal.Round((decimal)discountItem["amount"] / (decimal)discountItem["exchangeRate"], 2, MidpointRounding.AwayFromZero);
					discountItem["vatFcAmount"] = decimal.Round((decimal)discountItem["vatAmount"] / (decimal)discountItem["exchangeRate"], 2, MidpointRounding.AwayFromZero);
				}

				dtPosting.Rows.Add(discountItem);
			}

			//auf Abschreibungsbuchung hin prüfen
			if (Math.Round(decWriteOffFC, 2, System.MidpointRounding.AwayFromZero) != decimal.Zero)
			{
				if ((int)drInvoice["writeOffAccountFID"] != (int)TzMajorIndexOption.None &&
					(int)drInvoice["writeOffAccountFID"] != (int)dtWriteOffAccount.Rows[0]["accountID"])
				{
					dbm.Table = TzTable.Account;
					dbm.SelFlt.None(TzAccountFilter.KC, TzAccountFilter.AccountNo);
					dbm.FrnFlt.None(TzAccountFrnFilter.CurrencyFID, TzAccountFrnFilter.CurrencyRate);
					dbm.Criteria.Add(TzAccountFilter.KC, TzSQLOperator.Equal, drInvoice["writeOffAccountFID"], true);
					intRes = dbm.dbSelect(out dtWriteOffAccount);
					if (intRes != TzCommandError.Success) return intRes;
				}

				if (dtWriteOffAccount.Rows.Count == 0) return TzCommandError.InconsistentBalanceWriteOffAccount;

				int intItemAccountKC = (int)dtWriteOffAccount.Rows[0]["accountID"];

				writeOffItem["invoiceFID"] = drInvoice["invoiceID"];

				writeOffItem["exchangeRate"] = dtWriteOffAccount.Rows[0]["currencyRate"];
				if ((int)drInvoice["currencyFID"] != intKeyCurrencyFID &&
					(int)drInvoice["currencyFID"] == (int)dtWriteOffAccount.Rows[0]["currencyFID"])
				{
					writeOffItem["exchangeRate"] = decExchangeRate;
				}
				else
				{
					writeOffItem["exchangeRate"] = dtWriteOffAccount.Rows[0]["currencyRate"];
				}

				writeOffItem["accountFID"] = intItemAccountKC;
				//"Abschreibung"
				writeOffItem["text"] = defaultTextManager.GetString(
														TzPaymentPostingTextTypes.WriteOff,
														drInvoice);
				writeOffItem["amount"] = Math.Abs(decWriteOffFC);
				// The write-off is booked on the side opposite to the payment for the same sign.
				writeOffItem["isDebit"] = !IsDebit(decWriteOffFC, personRole);

				DataTable dt = null;
				// VAT source selection matches the discount case: a linked posting when a fiscal
				// year is set, otherwise the invoice's VAT code in the current period.
				if ((int)drInvoice["fiscalYearFID"] != TzMajorIndexOption.None)
				{
					dbm.Reset();
					dbm.Table = TzTable.Posting;
					dbm.SelFlt.Add(TzPostingFilter.AccountNo, TzPostingFilter.Amount, TzPostingFilter.VATFID, TzPostingFilter.VATAmount, TzPostingFilter.VATQuote);
					dbm.Criteria.Add(TzPostingFilter.LinkInvoiceFID, TzSQLOperator.Equal, (Guid)drInvoice["invoiceID"], true);
					dbm.Criteria.Add(TzPostingFilter.VATFID, TzSQLOperator.NotEqual, TzMajorIndexOption.None, true);
					if (personRole == TzPersonRole.Creditor)
					{
						dbm.Order.Add(TzPostingFilter.AccountNo, SortOrder.Descending);
					}
					else
					{
						dbm.Order.Add(TzPostingFilter.AccountNo, SortOrder.Ascending);
					}
					dbm.TopValue = 1;
					intRes = dbm.dbSelect(out dt);
					if (intRes != TzCommandError.Success) return intRes;
				}
				else if ((int)drInvoice["vatFID"] != TzMajorIndexOption.None)
				{
					dbm.Table = TzTable.VAT;
					dbm.SelFlt.Add(TzVATFilter.KC, TzVATFilter.TypeID);
					dbm.FrnFlt.None(TzVATFrnFilter.AccountNo, TzVATFrnFilter.Quote, TzVATFrnFilter.Rate);
					dbm.Criteria.Add(TzVATFilter.KC, TzSQLOperator.Equal, (int)drInvoice["vatFID"], true);
					dbm.Criteria.Add(TzVATFrnFilter.VATPeriodFID, TzSQLOperator.Equal, TZ_CI.VatPeriodID, true);
					intRes = dbm.dbSelect(out dt);
					if (intRes != TzCommandError.Success) return intRes;

					dt.Columns["accountFID"].ColumnName = "vatAccountFID";
					dt.Columns["quote"].ColumnName = "vatQuote";
					dt.Columns["vatID"].ColumnName = "vatFID";
					dt.Columns["rate"].ColumnName = "vatPercent";
				}

				if (dt != null && dt.Rows.Count > 0 && boolIsVATRequired)
				{
					writeOffItem["vatFID"] = dt.Rows[0]["vatFID"];
					writeOffItem["isInclusive"] = dt.Rows[0]["isInclusive"];
					writeOffItem["vatPercent"] = dt.Rows[0]["vatPercent"];
					writeOffItem["vatQuote"] = dt.Rows[0]["vatQuote"];
					writeOffItem["vatAccountFID"] = dt.Rows[0]["vatAccountFID"];

					if (!boolIsVATSimplified)
					{
						// The write-off's VAT goes into decKCVAT, which the difference computation
						// reads separately from the discount's VAT.
						decKCVAT = TzFormat.CalcVATAmount(decWriteOffFC,
														  (decimal)writeOffItem["vatPercent"],
														  (decimal)writeOffItem["vatQuote"],
														  true, TZ_CI.isVATSwissRounded,
														  ref decWriteOffFC,
														  ref decKCVAT);

						writeOffItem["amount"] = decimal.Round(Math.Abs(decWriteOffFC), 2, MidpointRounding.AwayFromZero);
						writeOffItem["vatAmount"] = decimal.Round(Math.Abs(decKCVAT), 2, MidpointRounding.AwayFromZero);
					}
				}

				writeOffItem["postingTypeFID"] = (int)TzPostingType.WriteOff;

				// fcAmount uses the same rule as the discount: the invoice's write-off for a
				// same-currency account without VAT, otherwise amount divided by rate.
				if ((int)dtWriteOffAccount.Rows[0]["currencyFID"] == (int)drInvoice["currencyFID"] &&
					(int)drInvoice["currencyFID"] != intKeyCurrencyFID &&
					(decimal)writeOffItem["vatAmount"] == decimal.Zero)
				{
					writeOffItem["fcAmount"] = Math.Abs(decWriteOff);
					writeOffItem["vatFcAmount"] = 0;
				}
				else
				{
					writeOffItem["fcAmount"] = decimal.Round((decimal)writeOffItem["amount"] / (decimal)writeOffItem["exchangeRate"], 2, MidpointRounding.AwayFromZero);
					writeOffItem["vatFcAmount"] = decimal.Round((decimal)writeOffItem["vatAmount"] / (decimal)writeOffItem["exchangeRate"], 2, MidpointRounding.AwayFromZero);
				}

				dtPosting.Rows.Add(writeOffItem);
			}

			//Differenzbetrag aufgund Wechselkursdifferenzen (Bezahlung < -> > Forderung)
			decimal decAmountDifference = decToPayAmount - decimal.Add(decPayedAmount,
				decimal.Add(decDiscountFC,
				decimal.Add(decVATFrn,
				decimal.Add(decWriteOffFC, decKCVAT))));

			if (decimal.Round(decAmountDifference, 2, MidpointRounding.AwayFromZero) != decimal.Zero)
			{
				// For creditors the sign is flipped, so the account choice and isDebit below work
				// from the flipped value.
				if (personRole == TzPersonRole.Creditor)
				{
					decAmountDifference *= decimal.MinusOne;
				}

				dbm.Reset();
				dbm.Table = TzTable.Currency;
				// Loads the invoice currency's rate and its two transit accounts. Both accounts
				// must be set before a difference can be booked.
				dbm.SelFlt.None(TzCurrencyFilter.KCDebitTransitAccountCurrencyFID, TzCurrencyFilter.KCRate, TzCurrencyFilter.KCDebitTransitAccount, TzCurrencyFilter.KCCreditTransitAccount);
				dbm.Criteria.Add(TzCurrencyFilter.KC, TzSQLOperator.Equal, (int)drInvoice["currencyFID"], true);

				TzDataTable dt = null;
				intRes = dbm.dbSelect(out dt);
				if (intRes != TzCommandError.Success) return intRes;

				if (dt.Rows.Count == 0)
					return TzCommandError.CurrencyIDNotFound;
				else if (dt.Rows[0][TzCurrencyFilter.KCDebitTransitAccount].IntValue == (int)TzMajorIndexOption.None ||
						 dt.Rows[0][TzCurrencyFilter.KCCreditTransitAccount].IntValue == (int)TzMajorIndexOption.None)
					return TzCommandError.CurrencyHasNoDifferenceAccount;

				// A negative difference is booked to the account in KCDebitTransitAccount and a
				// positive one to the account in KCCreditTransitAccount.
				int intCreditKCAccount = dt.Rows[0][TzCurrencyFilter.KCDebitTransitAccount].IntValue,
					intDebitKCAccount = dt.Rows[0][TzCurrencyFilter.KCCreditTransitAccount].IntValue;

				vatItem["invoiceFID"] = drInvoice["invoiceID"];
				vatItem["exchangeRate"] = dt.Rows[0][TzCurrencyFilter.KCRate].DecimalValue;
				vatItem["accountFID"] = decAmountDifference < 0 ? intCreditKCAccount : intDebitKCAccount;
				//"Währungsdifferenz"
				vatItem["text"] = defaultTextManager.GetString(
															TzPaymentPostingTextTypes.VATWithCurrencyDifference,
															drInvoice);
				vatItem["amount"] = Math.Abs(decAmountDifference);
				// A positive difference, after the creditor sign flip, is booked as a debit.
				vatItem["isDebit"] = decAmountDifference > 0;
				vatItem["postingTypeFID"] = (int)TzPostingType.VAT;

				// The FC amount is the absolute difference divided by the currency's rate, rounded
				// to 2 places.
				vatItem["fcAmount"] = decimal.Round((decimal)vatItem["amount"] / (decimal)vatItem["exchangeRate"], 2, MidpointRounding.AwayFromZero);

				dtPosting.Rows.Add(vatItem);
			}

			return TzCommandError.Success;
		}

		/// <summary>
		/// Returns false only for a Debitor with a positive amount or a Creditor with a negative
		/// amount. Zero, and any other role, gives true: Debitor 100 is false, Creditor 100 is
		/// true, Debitor 0 is true.
		/// </summary>
		static private bool IsDebit(decimal decAmount, TzPersonRole personRole)
		{
			switch (personRole)
			{
				case TzPersonRole.Debitor:
					if (decAmount > 0) return false;
					break;
				case TzPersonRole.Creditor:
					if (decAmount < 0) return false;
					break;
				default:
					break;
			}

			return true;
		}

		#endregion

		#endregion
	}
}
