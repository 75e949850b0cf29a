/*
 * Builds a per-invoice breakdown of one stored payment from its postings, and sets one flag on a
 * set of payment runs after checking write access. GetPaymentDetail loads the payment row and its
 * postings unless the caller passes them in. It groups the invoice postings into rows built by
 * CreateSpecialPaymentDetailSchema and copies each posting, tagged with its row's detailRel, into
 * the detail-posting table. It takes the fee from a currency posting. With includeInvoice it then
 * queries the due invoices and restates their balances and discounts around this payment. One
 * TzDBManager serves every query of GetPaymentDetail, so its settings carry over between setups
 * unless Reset is called.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections;
using System.Data;

using EasyNetQ;
using BizBusMessagingAPI.ERP.Messages;
using IxtaVik;


namespace JalraRex
{
	internal partial class OnPayment : SQLTransaction
	{
		
		/// <summary>
		/// An empty payment ID returns OK without touching any table. A payment ID not found in
		/// dtPayment returns UNKNOWNOBJECT. Any failing query returns its error at once, so the ref
		/// tables may be left partly filled. dtDetail is always replaced. The other ref tables are
		/// queried only when they arrive null, so a caller can pass tables it already holds.
		/// </summary>
		internal static TzCommandError GetPaymentDetail(TzNetClient TZ_CI, Guid guidPaymentID, bool includeInvoice, ref DataTable dtPayment, ref DataTable dtDetail, ref DataTable dtInvoices, ref DataTable dtPaymentPosting, ref DataTable dtPaymentDetailPosting)
		{
			TzCommandError error = TzCommandError.OK;
			TzDBManager dbmPayment = new TzDBManager(TZ_CI, false);
			if (guidPaymentID != Guid.Empty)
			{
				// A table passed in is used as it is and must contain this payment's row;
				// otherwise the payment is reported as unknown.
				if (dtPayment == null)
				{
					dbmPayment.Reset();
					dbmPayment.Table = TzTable.Payment;
					dbmPayment.SelFlt = dbmPayment.SelFlt.All;
					dbmPayment.FrnFlt = dbmPayment.FrnFlt.All;
					dbmPayment.Criteria.Add(TzPaymentFilter.PaymentID, TzSQLOperator.EQ, guidPaymentID, true);
					error = dbmPayment.dbSelect(out dtPayment);
					if (error != TzCommandError.OK) return error;
				}
				// The filter finds the payment's row even if the table holds other payments.
				// rows[0] is read below, and its currencyCode may be filled in from a posting.
				DataRow[] rows = dtPayment.Select("paymentID = '" + guidPaymentID + "'");
				if (rows.Length == 0) return TzCommandError.UNKNOWNOBJECT;
				// Backward compatibility (not required by new structure)
				if (!dtPayment.Columns.Contains("fee")) 
				{
					// Without this column, the fee written later from a currency posting would
					// have no column to go to.
					dtPayment.Columns.Add("fee", typeof(Decimal));
					dtPayment.Rows[0]["fee"] = 0;					
				}		
				// These direct casts throw if a column holds DBNull.
				int partyFID = (int) rows[0]["partyFID"];
				bool isConfirmed = (bool) rows[0]["isConfirmed"];
				TzPaymentTransactionType paymentTransactionTypeFID = (TzPaymentTransactionType) (int) rows[0]["paymentTransactionTypeFID"];
				TzPersonRole personRoleFID = (TzPersonRole) (int) rows[0]["personRoleFID"];
				DateTime docDate = (DateTime) rows[0]["docDate"];

				#region Aufbau der Hauptinformationen

				#region Payment Posting
				// Postings are selected by transactionFID equal to the payment ID, the same key
				// used to pick them from a supplied table.
				if (dtPaymentPosting == null)
				{
					dbmPayment.Reset();
					dbmPayment.Table = TzTable.PaymentPosting;
					dbmPayment.SelFlt = dbmPayment.SelFlt.All;
					// The loop below reads invoiceFID, postingIndex, amount, vatAmount, fcAmount,
					// exchangeRate and the party and invoice fields, so they must stay in this
					// column list.
					dbmPayment.FrnFlt = dbmPayment.FrnFlt.Empty | TzPostingFrnFilter.PostingID | TzPostingFrnFilter.AccountingGroupFID | 
						TzPostingFrnFilter.AccountFID | TzPostingFrnFilter.AccountNum | TzPostingFrnFilter.Text | TzPostingFrnFilter.PostingTypeFID | 
						TzPostingFrnFilter.Amount | TzPostingFrnFilter.FCAmount | TzPostingFrnFilter.ExchangeRate | TzPostingFrnFilter.CurrencyFID | TzPostingFrnFilter.CurrencyCode | 
						TzPostingFrnFilter.CurrencyUnit | TzPostingFrnFilter.Vat | TzPostingFrnFilter.VatAmount | TzPostingFrnFilter.VatFCAmount | TzPostingFrnFilter.Quantity | 
						TzPostingFrnFilter.QuantityUnit | TzPostingFrnFilter.Debit | TzPostingFrnFilter.Year | TzPostingFrnFilter.FreePostingNum | TzPostingFrnFilter.GroupFID | 
						TzPostingFrnFilter.DetailRel | TzPostingFrnFilter.DocumentNum | TzPostingFrnFilter.Root | TzPostingFrnFilter.InvoiceFID | TzPostingFrnFilter.Cashier | 
						TzPostingFrnFilter.PartyFID | TzPostingFrnFilter.AccountingGroupNum | TzPostingFrnFilter.AccountingGroupShortName | TzPostingFrnFilter.PostingIndex |
						TzPostingFrnFilter.PartyNum | TzPostingFrnFilter.FreePartyNum | TzPostingFrnFilter.PartyShortName | TzPostingFrnFilter.PartyName | 
						TzPostingFrnFilter.InvoiceNum | TzPostingFrnFilter.FreeInvoiceNum | TzPostingFrnFilter.InvoiceDate | TzPostingFrnFilter.InvoiceDueDate | 
						TzPostingFrnFilter.InvoiceText | TzPostingFrnFilter.InvoiceAmount | TzPostingFrnFilter.PayslipCode | TzPostingFrnFilter.AccountName | 
						TzPostingFrnFilter.AccountShortName | TzPostingFrnFilter.DocDate | TzPostingFrnFilter.ValueDate | TzPostingFrnFilter.TransactionNum | 
						TzPostingFrnFilter.TransactionTypeFID | TzPostingFrnFilter.TenantFID | TzPostingFrnFilter.IsConfirmed | TzPostingFrnFilter.CurrencyName | 
						TzPostingFrnFilter.VatCode | TzPostingFrnFilter.VatFID | TzPostingFrnFilter.VatPercent | TzPostingFrnFilter.CostCenterFID | 
						TzPostingFrnFilter.CostCenterNum | TzPostingFrnFilter.CostCenterShortName | TzPostingFrnFilter.UserFID | TzPostingFrnFilter.EntryDate | 
						TzPostingFrnFilter.ModifiedDate | TzPostingFrnFilter.PaymentFID | TzPostingFrnFilter.PersonRoleFID | TzPostingFrnFilter.FiscalYearFID | 
						TzPostingFrnFilter.PeriodFID | TzPostingFrnFilter.IsVatIncluded;
					dbmPayment.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.EQ, guidPaymentID, true);
					error = dbmPayment.dbSelect(out dtPaymentPosting);
					if (error != TzCommandError.OK) return error;
				}			
                
				// Maps each invoice ID to its detail row, so invoice query rows can be matched
				// back to the payment's figures.
				Hashtable invoices = new Hashtable();

				// Each posting is stamped with its detail row's key before being copied, so the
				// column must exist even in a table that lacks it.
				if (!dtPaymentPosting.Columns.Contains("detailRel"))
				{
					dtPaymentPosting.Columns.Add("detailRel", typeof(Guid));
				}

				// Sorting by invoiceFID, then postingIndex, keeps each invoice's postings
				// consecutive. The grouping below starts a new detail row only when invoiceFID
				// changes, and an invoice split across two runs would make invoices.Add throw on
				// the duplicate key.
				DataRow[] postings = dtPaymentPosting.Select("transactionFID = '" + guidPaymentID + "'", "invoiceFID, postingIndex");


				if (dtPaymentDetailPosting == null)
				{
					// Clone copies only the schema, so the detail-posting table starts empty with
					// the same columns.
					dtPaymentDetailPosting = dtPaymentPosting.Clone();
				}
                
				#endregion

				#region PaymentDetail
				// The schema's zero defaults let amounts be added onto a fresh row without null
				// checks.
				dtDetail = CreateSpecialPaymentDetailSchema();

				// invoiceID and detailRow hold the invoice group being filled; both persist across
				// loop passes.
				Guid invoiceID = Guid.Empty;
				DataRow detailRow = null;
				ArrayList invoiceIDs = new ArrayList();
				int sign = 1;

				// Holds the first exchange rate seen on a payment-type posting per invoice.
				// Invoices without an entry are skipped when balances are restated.
				Hashtable rates = new Hashtable();
				#endregion

				#endregion

				#region Postings einzeln füllen

				foreach (DataRow posting in postings)
				{
					// Postings without an invoice are ignored unless they are currency postings,
					// which supply the fee.
					if ((Guid)posting["invoiceFID"] != Guid.Empty)
					{						
						// For postings ordered A, A, B, rows are created for A and B, and A's
						// second posting adds onto the row made for the first.
						if (invoiceID != (Guid) posting["invoiceFID"])
						{
							detailRow = dtDetail.NewRow();
							                    
							// A new Guid links this detail row with its postings in
							// dtPaymentDetailPosting.
							detailRow["detailRel"] = System.Guid.NewGuid();
							dtDetail.Rows.Add(detailRow);

							invoiceID = (Guid) posting["invoiceFID"];
						    detailRow["paymentFID"] = guidPaymentID;
							detailRow["invoiceFID"] = invoiceID;
                            
							invoices.Add(invoiceID, detailRow);
							invoiceIDs.Add(invoiceID);

							detailRow["partyNum"] = posting["partyNum"];
							detailRow["freePartyNum"] = posting["freePartyNum"];
							detailRow["payslipCode"] = posting["payslipCode"];
							detailRow["invoiceNum"] = posting["invoiceNum"];
							detailRow["freeInvoiceNum"] = posting["freeInvoiceNum"];
							detailRow["partyShortName"] = posting["partyShortName"];
							detailRow["partyName"] = posting["partyName"];
							detailRow["currencyCode"] = posting["currencyCode"];
							detailRow["invoiceDate"] = posting["invoiceDate"];
							detailRow["invoiceDueDate"] = posting["invoiceDueDate"];
							detailRow["partyFID"] = posting["partyFID"];
							detailRow["invoiceText"] = posting["invoiceText"];
							// A negative invoice amount marks a credit note; a null amount counts
							// as not a credit note.
							detailRow["isCreditNote"] = !posting.IsNull("invoiceAmount") && (Decimal) posting["invoiceAmount"] < 0;

							// A payment with no currency code takes the code of its first invoice
							// posting.
							if (Convert.IsDBNull(rows[0]["currencyCode"]) || rows[0]["currencyCode"].ToString().Trim() == string.Empty)
							{
								rows[0]["currencyCode"] = posting["currencyCode"];								
							}
						}

						// For a Debitor, debit postings give +1 and credit postings −1, and the
						// reverse for other roles. A Debitor's credit posting of 100 gives sign
						// −1, so a payment posting turns into +100 after amount * (-sign).
						if (personRoleFID == TzPersonRole.Debitor)
						{
							sign = ((bool)posting["isDebit"]) ? 1 : -1;
						}
						else
						{
							sign = ((bool)posting["isDebit"]) ? -1 : 1;
						}

						// Amounts include VAT, so detail figures are gross.
						decimal amount = ((Decimal) posting["amount"]) + ((Decimal) posting["vatAmount"]);
						decimal fcAmount = ((Decimal) posting["fcAmount"]) + ((Decimal) posting["vatFcAmount"]);

						posting["detailRel"] = detailRow["detailRel"];
						// ImportRow copies the row with the detailRel just set, which lets callers
						// join postings to detail rows.
						dtPaymentDetailPosting.ImportRow(posting);


						switch ((TzPostingType) posting["postingTypeFID"])
						{
							case TzPostingType.Payment:
							case TzPostingType.PaymentTransitional:
							case TzPostingType.PaymentNonfunctional:
								if (!rates.ContainsKey(invoiceID))
								{
									rates.Add(invoiceID, posting["exchangeRate"]);
								}

								// text, toPay, toPayKC and currencyUnit are overwritten, so the
								// last payment posting in a group wins for them. payAmount and
								// payAmountFC add up across all of them.
								amount = amount * (-sign);
								fcAmount = fcAmount * (-sign);
								detailRow["text"] = posting["text"];
								detailRow["toPay"] = fcAmount;
								detailRow["toPayKC"] = amount;
								detailRow["currencyUnit"] = posting["currencyUnit"];
								detailRow["payAmount"] = (Decimal) detailRow["payAmount"] + amount;
								detailRow["payAmountFC"] = (Decimal) detailRow["payAmountFC"] + fcAmount;
								break;

							case TzPostingType.WriteOff:
								// Write-off and discount use sign rather than −sign, and each
								// overwrites the previous value for the group together with its
								// account.
								amount = amount * sign;
								detailRow["writeOff"] = amount;
								detailRow["writeOffAccountFID"] = posting["accountFID"];
								break;

							case TzPostingType.Discount:
								amount = amount * sign;
								detailRow["discount"] = amount;
								detailRow["discountAccountFID"] = posting["accountFID"];
								break;

							case TzPostingType.ExchangeRatePosting:
								// Exchange-rate postings adjust the amounts after the payment
								// postings. payAmountFC changes only when the posting's rate is
								// not exactly 1.
								amount = amount * (-sign);
								fcAmount = fcAmount * (-sign);
								detailRow["toPayKC"] = (Decimal) detailRow["toPayKC"] + amount;
								detailRow["payAmount"] = (Decimal) detailRow["payAmount"] + amount;

								if ((decimal) posting["exchangeRate"] != 1)
									detailRow["payAmountFC"] = (Decimal) detailRow["payAmountFC"] + fcAmount;
								break;
							
							default: break;
						}
					}
					else if ((TzPostingType) posting["postingTypeFID"] == TzPostingType.Currency)
					{
						// A currency posting not tied to an invoice sets the payment's fee to its
						// fcAmount. If several exist, the last one wins.
						decimal amount = (Decimal) posting["amount"];
						decimal fcAmount = (Decimal) posting["fcAmount"];
						decimal exchangeRate = (Decimal) posting["exchangeRate"];
						decimal paymentRate = (Decimal) dtPayment.Rows[0]["paymentRate"];
						decimal currencyUnit = 1;

						// Equal amount and fcAmount at rate 1, under a payment rate other than 1,
						// mean fcAmount was never converted. It is then recomputed from the
						// looked-up rate and unit.
						if (amount == fcAmount && exchangeRate == 1 && paymentRate != 1)
						{
							// The payment rate stays in use when no currency column exists or no
							// rate row is found.
							exchangeRate = paymentRate;
							int currencyFID = -1;

							#region GetCurrency
							
							if (dtPayment.Columns.Contains("currencyFID"))
							{
								currencyFID = (int) dtPayment.Rows[0]["currencyFID"];

								#region CurrencyRate
								// Matching FromDate on or before docDate, sorted descending, picks
								// the newest rate in force on the document date.
								dbmPayment.Table = TzTable.CurrencyRate;
								dbmPayment.SelFlt = dbmPayment.SelFlt.Empty | TzCurrencyRateFilter.NumericRate;
								dbmPayment.Criteria.Add(TzCurrencyRateFilter.CurrencyFID, TzSQLOperator.EQ, currencyFID, true);
								dbmPayment.Criteria.Add(TzCurrencyRateFilter.FromDate, TzSQLOperator.LE, docDate, true);
								dbmPayment.Order.Add(TzCurrencyRateFilter.FromDate, SortOrder.Descending);
                    
								TzDataTable currencyRateTable = null;
								error = dbmPayment.dbSelect(out currencyRateTable);
								if (error != TzCommandError.OK) return error;

								if (currencyRateTable.Rows.Count > 0)
								{
									exchangeRate = currencyRateTable.Rows[0][TzCurrencyRateFilter.NumericRate].DecimalValue;
								}
								else
								{
									#region Currency
									// If no dated rate exists, the currency's middle rate is used
									// instead.
									dbmPayment.Table = TzTable.Currency;
									dbmPayment.SelFlt = dbmPayment.SelFlt.Empty | TzCurrencyFilter.MiddleRate;
									dbmPayment.Criteria.Add(TzCurrencyFilter.CurrencyFID, TzSQLOperator.EQ, currencyFID, true);

									error = dbmPayment.dbSelect(out currencyRateTable);
									if (error != TzCommandError.OK) return error;

									if (currencyRateTable.Rows.Count > 0)
									{
										exchangeRate = currencyRateTable.Rows[0][TzCurrencyFilter.MiddleRate].DecimalValue;
									}
									#endregion
								}
								#endregion
							}
							#endregion

							
							// currencyFID stays −1 when the payment table lacks the column, and
							// then the unit keeps its default of 1 unless a row matches.
							TzDataTable currencyTable = null;
							dbmPayment.Table = TzTable.Currency;
							dbmPayment.SelFlt = dbmPayment.SelFlt.Empty | TzCurrencyFilter.Unit;
							dbmPayment.Criteria.Add(TzCurrencyFilter.CurrencyFID, TzSQLOperator.EQ, currencyFID, true);

							error = dbmPayment.dbSelect(out currencyTable);
							if (error != TzCommandError.OK) return error;

							if (currencyTable.Rows.Count > 0)
							{
								currencyUnit = currencyTable.Rows[0][TzCurrencyFilter.Unit].DecimalValue;
							}
							fcAmount = TzFormat.CalcFCAmount(amount, exchangeRate, currencyUnit);

                        }
						
						if (TZ_CI.ds_out.Tables.Contains("PaymentRun") && TZ_CI.ds_out.Tables["PaymentRun"].Rows.Count > 0)
						{
							// Backward compatibility (not required by new structure)
							TZ_CI.ds_out.Tables["PaymentRun"].Rows[0]["fee"] = fcAmount;														
						}
						// The fee is also written to the payment row, using the column added above
						// when it was missing.
						dtPayment.Rows[0]["fee"] = fcAmount;
					}					
				}

				foreach (DataRow row in dtDetail.Rows)
				{
					// Two decimals, rounding away from zero, so 12.345 becomes 12.35. toPayKC is
					// rounded later, in the invoice step.
					row["toPay"] = Decimal.Round((Decimal)row["toPay"], 2, MidpointRounding.AwayFromZero);
					row["payAmount"] = Decimal.Round((Decimal)row["payAmount"], 2, MidpointRounding.AwayFromZero);
					row["payAmountFC"] = Decimal.Round((Decimal)row["payAmountFC"], 2, MidpointRounding.AwayFromZero);
					row["writeOff"] = Decimal.Round((Decimal)row["writeOff"], 2, MidpointRounding.AwayFromZero);
					row["discount"] = Decimal.Round((Decimal)row["discount"], 2, MidpointRounding.AwayFromZero);
				}

				#endregion

				#region Invoices

				if (includeInvoice)
				{
					#region Zeitintervall
					DateTime startDate = DateTime.Now;
					DateTime endDate = DateTime.Now;
					// GetDates overwrites both dates set just above.
					error = GetDates(TZ_CI, ref startDate, ref endDate);
					if (error != TzCommandError.OK) return error;
					#endregion

					dbmPayment.Reset();
					dbmPayment.Table = TzTable.DueInvoice;
					dbmPayment.SelFlt = dbmPayment.SelFlt.All;
					dbmPayment.FrnFlt = dbmPayment.FrnFlt.Empty 
						| TzInvoiceFrnFilter.PersonFID 
						| TzInvoiceFrnFilter.EnteredFCAmount 
						| TzInvoiceFrnFilter.CurrencyUnit 
						| TzInvoiceFrnFilter.VatFlags
						| TzInvoiceFrnFilter.PaymentTransactionTypeFID
						| TzInvoiceFrnFilter.CentralBankFID
						| TzInvoiceFrnFilter.ClearingHouseCode
						| TzInvoiceFrnFilter.DocumentFID
						| TzInvoiceFrnFilter.InvoiceTypeGroup
						| TzInvoiceFrnFilter.IsBlockCode2
						| TzInvoiceFrnFilter.Conto
						| TzInvoiceFrnFilter.MatchCode
						| TzInvoiceFrnFilter.Sign
						| TzInvoiceFrnFilter.IBAN
						| TzInvoiceFrnFilter.FreeText
						| TzInvoiceFrnFilter.BVRCode
						| TzInvoiceFrnFilter.PostalAccount
						| TzInvoiceFrnFilter.BankAccount
						| TzInvoiceFrnFilter.ContoNetto
						| TzInvoiceFrnFilter.BVRCodeFormatted
						| TzInvoiceFrnFilter.BVRReferenceFormatted
						| TzInvoiceFrnFilter.PostalAccountID
						| TzInvoiceFrnFilter.BankAccountID
						| TzInvoiceFrnFilter.PartyFID
						|TzInvoiceFrnFilter.Valutadatum
						|TzInvoiceFrnFilter.Airline
						|TzInvoiceFrnFilter.AirlineCode
						|TzInvoiceFrnFilter.PaymentDescriptionFID
						|TzInvoiceFrnFilter.CashDiscountFlags
						|TzInvoiceFrnFilter.PaymentConditions;
					
					// The collected invoice IDs limit the query to invoices this payment touches.
					dbmPayment.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.IN, invoiceIDs, true);
					
					// Payments that are not manual add a group joined by AND. It holds the tenant
					// criterion, then, after an OR operator, the party, person-role and nonzero
					// CentralBankFID criteria.
					if (paymentTransactionTypeFID != TzPaymentTransactionType.Manual)
					{
						dbmPayment.Criteria.GroupOperator(TzSQLGroupOperator.AND);
						dbmPayment.Criteria.BeginGroup();
						dbmPayment.Criteria.Add(TzInvoiceFilter.TenantFID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
						dbmPayment.Criteria.GroupOperator(TzSQLGroupOperator.OR);
						// A partyFID of −1 leaves the party criterion out.
						if (partyFID != -1)
						{
							dbmPayment.Criteria.Add(TzInvoiceFilter.PartyFID, TzSQLOperator.EQ, partyFID, true);
						}
                        
                        dbmPayment.Criteria.Add(TzInvoiceFilter.PersonRoleFID, TzSQLOperator.EQ, (int)personRoleFID, true);
                        dbmPayment.Criteria.Add(TzInvoiceFrnFilter.CentralBankFID, TzSQLOperator.NE, 0, true);
						dbmPayment.Criteria.EndGroup();
					}

					dbmPayment.Criteria.Add(TzInvoiceFilter.Deleted, TzSQLOperator.EQ, false, true);
					                                           
					// The accounting date and fiscal year are passed as query parameters, with
					// docDate as the accounting date.
					dbmPayment.SetParam(TzFieldParam.AccountingDate, docDate);
					dbmPayment.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);
					

					#region Query

					error = dbmPayment.dbSelect(out dtInvoices);
					if (error != TzCommandError.OK) return error;



					#endregion
				}

				#endregion

				#region Aufbereitung für die Invoices

				// Runs whenever dtInvoices is non-null, including a table the caller passed in
				// with includeInvoice false.
				if (dtInvoices != null)
				{
					foreach (DataRow invoice in dtInvoices.Rows)
					{
						Guid invoicSubID = (Guid) invoice["invoiceID"];

						// Only invoices that are in this payment and have a rate from a payment
						// posting are restated.
						if (invoices.ContainsKey(invoicSubID) && rates.ContainsKey(invoicSubID))
						{
							DataRow row = invoices[invoicSubID] as DataRow;
							decimal currencyUnit = 1;
							decimal rate = Decimal.Round((Decimal) rates[invoicSubID], 6);
							decimal fixedRate;

							// The payment rate is kept if converting toPay gives payAmount, or
							// converting payAmount gives toPay. Otherwise a rate is derived from
							// the two amounts.
							if (Decimal.Round(TzFormat.CalcAmount((Decimal) row["toPay"], rate, (Decimal) row["currencyUnit"], TZ_CI.isKCSwissRounded), 2, MidpointRounding.AwayFromZero) 
								==	(Decimal) row["payAmount"]
								||	Decimal.Round(TzFormat.CalcFCAmount((Decimal) row["payAmount"], rate, (Decimal) row["currencyUnit"]), 2, MidpointRounding.AwayFromZero)
								==  (Decimal) row["toPay"])
								fixedRate = rate;
							else
								fixedRate = TzFormat.CalcRate((Decimal) row["payAmount"], (Decimal) row["toPay"], (Decimal) row["currencyUnit"], ref currencyUnit);

							// The KC copies must be taken before discount and writeOff are
							// converted in place with the rate below.
							row["discountKC"] = Decimal.Round((Decimal) row["discount"], 2, MidpointRounding.AwayFromZero);
							row["writeOffKC"] = Decimal.Round((Decimal) row["writeOff"], 2, MidpointRounding.AwayFromZero);
							row["discount"] = Decimal.Round(TzFormat.CalcFCAmount((Decimal) row["discount"], rate, (Decimal) row["currencyUnit"], ref currencyUnit), 2, MidpointRounding.AwayFromZero);
							row["writeOff"] = Decimal.Round(TzFormat.CalcFCAmount((Decimal) row["writeOff"], rate, (Decimal) row["currencyUnit"], ref currencyUnit), 2, MidpointRounding.AwayFromZero);

							// toPay becomes net of discount and write-off, so toPay 100, discount
							// 2 and writeOff 1 give 97.
							row["toPay"] = Decimal.Round((Decimal) row["toPay"] - (Decimal) row["discount"] - (Decimal) row["writeOff"], 2, MidpointRounding.AwayFromZero);
							row["toPayKC"] = Decimal.Round((Decimal) row["toPayKC"] - (Decimal) row["discountKC"] - (Decimal) row["writeOffKC"], 2, MidpointRounding.AwayFromZero);

							row["paymentRate"] = fixedRate; // Dialog darf nicht auf die eingestellte Rate zurückfallen
							
							decimal orgBalanceFC = 0;
							decimal orgNotConfirmedBalanceFC = 0;
							
							// A confirmed payment starts from the confirmed balance and an
							// unconfirmed one from the unconfirmed balance. The unconfirmed
							// balance is read in both cases.
							if (isConfirmed)
							{
								orgBalanceFC = Decimal.Round((Decimal) invoice["balanceFC"], 2, MidpointRounding.AwayFromZero);
							}
							else
							{
								orgBalanceFC = Decimal.Round((Decimal) invoice["notConfirmedBalanceFC"], 2, MidpointRounding.AwayFromZero);
							}

							orgNotConfirmedBalanceFC = Decimal.Round((Decimal) invoice["notConfirmedBalanceFC"], 2, MidpointRounding.AwayFromZero);
							

							// Adding back the net toPay, write-off and discount restores the
							// amount this payment covered. Balance 0, toPay 97, writeOff 1 and
							// discount 2 give 100.
							invoice["balanceFC"] = Decimal.Round(orgBalanceFC 
								+ (Decimal) row["toPay"]
								+ (Decimal) row["writeOff"]
								+ (Decimal) row["discount"], 2, MidpointRounding.AwayFromZero);

							// The balance is converted with the posting rate, not fixedRate.
							invoice["balance"] = Decimal.Round(TzFormat.CalcAmount((Decimal) invoice["balanceFC"], rate, (Decimal) invoice["currencyUnit"], TZ_CI.isKCSwissRounded), 
								2, MidpointRounding.AwayFromZero);

							invoice["notConfirmedBalanceFC"] = Decimal.Round(orgNotConfirmedBalanceFC 
								+ (Decimal) row["toPay"]
								+ (Decimal) row["writeOff"]
								+ (Decimal) row["discount"], 2, MidpointRounding.AwayFromZero);

							invoice["notConfirmedBalance"] = Decimal.Round(TzFormat.CalcAmount((Decimal) invoice["notConfirmedBalanceFC"], rate, (Decimal) invoice["currencyUnit"], TZ_CI.isKCSwissRounded), 
								2, MidpointRounding.AwayFromZero);
							
							// The discount comes from the balance times discountPercent / 100, so
							// a balance of 100 at 2 gives 2.
							row["calcDiscount"] = Decimal.Round(TzFormat.CalcConvertion((Decimal) invoice["balance"] * (Decimal) invoice["discountPercent"] / 100, TZ_CI.isDiscountSwissRounded), 
								2, MidpointRounding.AwayFromZero);

							row["calcDiscountFC"] = Decimal.Round((Decimal) invoice["balanceFC"] * (Decimal) invoice["discountPercent"] / 100, 
								2, MidpointRounding.AwayFromZero);

							// The restated balances are copied to the detail row so it carries
							// them alongside the payment figures.
							row["balance"] = invoice["balance"];
							row["balanceFC"] = invoice["balanceFC"];
						}
					}
				}
				#endregion
			}
			return error;			
		}

		/// <summary>
		/// Builds an empty PaymentDetail table. Its defaults mean zero amounts, a currency unit of
		/// 1, Guid.Empty keys and −1 for discount and write-off accounts.
		/// </summary>
		internal static DataTable CreateSpecialPaymentDetailSchema()
		{
			DataTable ret = new DataTable("PaymentDetail")
			{
				Columns =
				{
					{ "detailRel", typeof(Guid) },
					{ "paymentFID", typeof(Guid) },
					{ "invoiceFID", typeof(Guid) },
					{ "invoiceGroup", typeof(Guid) },
					{ "text", typeof(string) },
					{ "invoiceText", typeof(string) },
					{ "payAmount", typeof(decimal) },
					{ "payAmountFC", typeof(decimal) },
					{ "paymentRate", typeof(decimal) },
					{ "currencyUnit", typeof(decimal) },
					{ "toPay", typeof(decimal) },
					{ "toPayKC", typeof(decimal) },
					{ "writeOff", typeof(decimal) },
					{ "discount", typeof(decimal) },
					{ "writeOffKC", typeof(decimal) },
					{ "discountKC", typeof(decimal) },
					{ "difference", typeof(decimal) },
					{ "partyShortName", typeof(string) },
					{ "partyName", typeof(string) },
					{ "partyNum", typeof(int) },
					{ "invoiceNum", typeof(int) },
					{ "freeInvoiceNum", typeof(string) },
					{ "freePartyNum", typeof(string) },
					{ "payslipCode", typeof(string) },
					{ "invoiceDate", typeof(DateTime) },
					{ "invoiceDueDate", typeof(DateTime) },
					{ "currencyCode", typeof(string) },
					{ "calcDiscount", typeof(decimal) },
					{ "calcDiscountFC", typeof(decimal) },
					{ "balance", typeof(decimal) },
					{ "balanceFC", typeof(decimal) },
					{ "partyFID", typeof(int) },
					{ "isCreditNote", typeof(bool) },
					{ "discountAccountFID", typeof(int) },
					{ "writeOffAccountFID", typeof(int) }
				}
			};
			ret.Columns["paymentFID"].DefaultValue = Guid.Empty;
			ret.Columns["invoiceFID"].DefaultValue = Guid.Empty;
			ret.Columns["invoiceGroup"].DefaultValue = Guid.Empty;
			ret.Columns["detailRel"].DefaultValue = Guid.Empty;
			ret.Columns["text"].DefaultValue = string.Empty;
			ret.Columns["invoiceText"].DefaultValue = string.Empty;
			ret.Columns["payAmount"].DefaultValue = 0;
			ret.Columns["payAmountFC"].DefaultValue = 0;
			ret.Columns["paymentRate"].DefaultValue = 0;
			ret.Columns["currencyUnit"].DefaultValue = 1;
			ret.Columns["toPay"].DefaultValue = 0;
			ret.Columns["toPayKC"].DefaultValue = 0;
			ret.Columns["writeOff"].DefaultValue = 0;
			ret.Columns["discount"].DefaultValue = 0;
			ret.Columns["writeOffKC"].DefaultValue = 0;
			ret.Columns["discountKC"].DefaultValue = 0;
			ret.Columns["difference"].DefaultValue = 0;
			ret.Columns["partyShortName"].DefaultValue = string.Empty;
			ret.Columns["partyName"].DefaultValue = string.Empty;
			ret.Columns["partyNum"].DefaultValue = 0;
			ret.Columns["invoiceNum"].DefaultValue = 0;
			ret.Columns["freeInvoiceNum"].DefaultValue = string.Empty;
			ret.Columns["freePartyNum"].DefaultValue = Guid.Empty;
			ret.Columns["payslipCode"].DefaultValue = Guid.Empty;
			// DateTime.Now is taken once when the schema is built, so every row of this table
			// shares that default.
			ret.Columns["invoiceDate"].DefaultValue = DateTime.Now;
			ret.Columns["invoiceDueDate"].DefaultValue = DateTime.Now;
			ret.Columns["currencyCode"].DefaultValue = string.Empty;
			ret.Columns["calcDiscount"].DefaultValue = 0;
			ret.Columns["calcDiscountFC"].DefaultValue = 0;
			ret.Columns["balance"].DefaultValue = 0;
			ret.Columns["balanceFC"].DefaultValue = 0;
			ret.Columns["partyFID"].DefaultValue = 0;
			// −1 marks a row with no discount or write-off account set.
			ret.Columns["discountAccountFID"].DefaultValue = -1;
			ret.Columns["writeOffAccountFID"].DefaultValue = -1;
			ret.Columns["isCreditNote"].DefaultValue = false;
			return ret;      
		}
		
		#region Update function for SetConfirm, SetRerun, SetApproved...
		/// <summary>
		/// An empty list returns OK without a query. Every Debitor or Creditor payment needs write
		/// access to its area, and the first failure returns NOSUFFICIENTRIGHT before anything is
		/// updated. Payments with other roles are not checked. The passed-in dbm is not reset here.
		/// </summary>
		private static TzCommandError SetFlag(TzNetClient TZ_CI, TzDBManager dbm, IList paymentList, Enum flag, bool value)
		{
			if (paymentList.Count == 0) return TzCommandError.OK;
            

			TzDataTable dbTable = null;

			#region Payment read
			dbm.Table = TzTable.Payment;
			dbm.SelFlt = dbm.SelFlt.Empty | TzPaymentFilter.PersonRoleFID;
			dbm.Criteria.Add(TzPaymentFilter.PaymentID, TzSQLOperator.IN, paymentList, true);
			TzCommandError error = dbm.dbSelect(out dbTable);
			if (error != TzCommandError.OK) return error;
			#endregion

			#region Access
			foreach (TzDataRow dr in dbTable.Rows)
			{
				int personRoleFID = dr[TzPaymentFilter.PersonRoleFID].IntValue;
				TzAccessArea area = 0;
				switch (personRoleFID)
				{
					case (int) TzPersonRole.Debitor: area = TzAccessArea.PaymentDebitor; break;
					case (int) TzPersonRole.Creditor: area = TzAccessArea.PaymentCreditor; break;
					// Roles other than Debitor and Creditor skip the access check.
					default: continue;
				}

				if (!TZ_CI.Access(area, TzAccessMethod.Write))
				{
					return TzCommandError.NOSUFFICIENTRIGHT;
				}
			}
			#endregion

			#region Set

			// One update writes the value to the flag column of every payment run whose payment ID
			// is in the list.
			dbm.Table = TzTable.PaymentRun;
			dbm.UpdFlt = dbm.UpdFlt.Empty | flag;
			dbm.DataRow[flag].Value = value;
			dbm.Criteria.Add(TzPaymentRunFilter.PaymentID, TzSQLOperator.IN, paymentList, true);

			return dbm.dbUpdate();
			#endregion
		}
		#endregion
	}
}
