/*
 * Builds one payment-order record from a single invoice row and appends it to alPaymentList. The
 * record is an LSV record, a postal direct debit record, a pain.001 credit transfer detail or a
 * direct debit detail, chosen by orderType. CreateOrderRecord first loads the invoice's pay
 * method, its bank and country, and the invoice party, all through one TzDBManager whose table,
 * filters and criteria are set anew for each query. It then checks the pay type against the order
 * type and fills the record, with FillBankAccount and FillPostalAddress writing account and
 * address parts. On success it returns a list holding only ceOK; on an error it returns the errors
 * and adds nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obbenix.Core.ISO20022.ISO20022;
using TordaVo;
using LanviRa;
using LanviRa.ISO11649;
using ZALVILIX;
using DradeRia;
using DradeRia.Helpers;
using DradeRia.PaymentOrder;
using IxtaVik;
using IxtaVik.ESR;
using IxtaVik.IBAN;
using IxtaVik.PaymentOrder;
using IxtaVik.Shared.Constants;
using IxtaVik.Shared.Helpers;

namespace JalraRex
{
	internal partial class OnPayment : SQLTransaction
	{
		/// <summary>
		/// Preconditions: orderSettings must be the settings type the order type reads:
		/// ReceivablesOrderSettings_LSV for potLSV, IPain001Settings for potStandardPain001, and
		/// IPain008Settings for a non-PF LSV direct debit. dtDefault, dtBankAccount, dtClient and,
		/// for potLSV, dtPaymentRun are read at row 0 directly, so each needs at least one row.
		/// intSequenceNumber is advanced by ref once for every LSV, pain.001 or direct debit record
		/// built, so the caller's counter runs on across invoices.
		/// </summary>
		private static List<TzCommandError> CreateOrderRecord(TzNetClient TZ_CI, decimal amount, string currencyCode, IPaymentOrderSettings orderSettings, DataRow drInvoice, MessageLine messageLine, TzPaymentOrderType orderType, ref int intSequenceNumber, TzDataRow drPaymentOrder, TzDataRow drPaymentOrderDetail, TzDataRow drPaymentOrderTransaction, ArrayList alPaymentList, DataTable dtPaymentRun, DataTable dtDefault, TzDataTable dtClient, TzDataTable dtClientBank, TzDataTable dtBankAccount, DataTable dtCHFCurrency, out TzPaymentType paymentType, bool isPF, bool isInstant)
		{
			// init
			ReceivablesOrderSettings_LSV orderSettingLSV = orderSettings as ReceivablesOrderSettings_LSV;
			IPain001Settings orderSettingPainStandard = orderSettings as IPain001Settings;
			IPain008Settings orderSettingDD = orderSettings as IPain008Settings;
			// The out parameter gets a value before any return, so callers can read it on every
			// path; it stays pmUndefined if the pay method lookup fails.
			paymentType = TzPaymentType.pmUndefined;
			List<TzCommandError> ErrorList = new List<TzCommandError>();

			TzCommandError lResult = TzCommandError.ceOK;

			// This one command object serves all the lookups below; each query overwrites Table,
			// SelFlt and, where needed, FrnFlt before adding its criterion.
			TzDBManager oSelectCommand = new TzDBManager(TZ_CI);

			int intPayMethodFID = (int)drInvoice["payMethodFID"];
			DataTable dtPayMethod = null;

			// lookup payment type
			oSelectCommand.Table = TzTable.tblPayMethod;
			oSelectCommand.SelFlt = oSelectCommand.SelFlt.All;
			oSelectCommand.Criteria.Add(TzPayMethodFilter.pmID, TzSQLOperator.soEqual, intPayMethodFID);
			lResult = oSelectCommand.dbSelect(out dtPayMethod);
			// A non-zero select result is passed back as the only error, so a database failure is
			// never mixed with validation errors.
			if (lResult != 0)
			{
				return new List<TzCommandError>() { lResult };
			}

			// check payment method
			if (dtPayMethod.Rows.Count == 0)
			{
				return new List<TzCommandError>() { TzCommandError.ceCannotReadTransaction };
			}
			// payTypeFID of the pay method decides paymentType, which every order-type branch
			// below checks before it builds anything.
			paymentType = (TzPaymentType)(int)dtPayMethod.Rows[0]["payTypeFID"];
			if (!PaymentTypeHelper.IsPaymethodSupported(paymentType))
			{
				return new List<TzCommandError>() { TzCommandError.ceInvalidOrderSettings_UnsupportedPaymentType };
			}

			// The client bank table must hold a row because the LSV branch reads the creditor bank
			// code from its row 0.
			if (dtClientBank == null || dtClientBank.Rows.Count == 0)
			{
				return new List<TzCommandError>() { TzCommandError.ceInvalidOrderSettings_NoClientBankAccount };
			}

			// get local bank and check know client bank
			DataTable dtBank = null;
			// This loads the bank linked to the invoice's pay method, not the client's bank; the
			// country foreign filter adds the countryCode column read below.
			oSelectCommand.Table = TzTable.tblBank;
			oSelectCommand.SelFlt = oSelectCommand.SelFlt.All;
			oSelectCommand.FrnFlt = oSelectCommand.FrnFlt.Empty | TzBankFrnFilter.bfCountryCode;
			oSelectCommand.Criteria.Add(TzBankFilter.bkID, TzSQLOperator.soEqual, (int)dtPayMethod.Rows[0]["bankFID"]);
			lResult = oSelectCommand.dbSelect(out dtBank);
			if (lResult != 0)
			{
				return new List<TzCommandError>() { lResult };
			}
			if (dtBank == null || dtBank.Rows.Count == 0)
			{
				return new List<TzCommandError>() { TzCommandError.ceInvalidOrderSettings_NoClientBankAccount };
			}

			// get client
			DataTable dtClientDb = null;
			oSelectCommand.Reset();
			oSelectCommand.Table = TzTable.tblParty;
			// Adresse und Land der Partei (Rechnungsnummer ohne Präfix und SDD/SDC-Bereitschaft sind Spalten eines anderen Schemas)
			oSelectCommand.SelFlt = oSelectCommand.SelFlt.Empty | TzPartyFilter.ptAddress | TzPartyFilter.ptCity | TzPartyFilter.ptCountryFID | TzPartyFilter.ptName | TzPartyFilter.ptZip;
			oSelectCommand.FrnFlt = oSelectCommand.FrnFlt.Empty | TzPartyFrnFilter.country;
			oSelectCommand.Criteria.Add(TzPartyFilter.ptID, TzSQLOperator.soEqual, (int)drInvoice["partyFID"]);
			lResult = oSelectCommand.dbSelect(out dtClientDb);
			if (lResult != 0)
			{
				return new List<TzCommandError>() { lResult };
			}

			// isCHLi starts true and turns false only when the bank's country code, trimmed and
			// upper-cased, is neither CH nor LI; " li " stays true, "DE" gives false. In pain.001
			// it chooses between BIC routing and clearing-code routing.
			bool isCHLi = true;
			if (dtBank is not null && dtBank.Rows.Count > 0)
			{
				// check country
				DataTable dtCountry = null;
				oSelectCommand.Table = TzTable.tblCountry;
				oSelectCommand.SelFlt = oSelectCommand.SelFlt.Empty | TzCountryFilter.cyCode | TzCountryFilter.cyID;
				oSelectCommand.Criteria.Add(TzCountryFilter.cyID, TzSQLOperator.soEqual, (int)dtClientDb.Rows[0]["countryFID"]);
				dtCountry = null;
				lResult = oSelectCommand.dbSelect(out dtCountry);
				if (lResult != 0)
				{
					return new List<TzCommandError>() { lResult };
				}
				// A bank row with countryFID -1 stops the method with
				// ceCountryNotFoundInBankAdress before the country code is compared.
				if ((int)dtBank.Rows[0]["countryFID"] == -1)
				{
					return new List<TzCommandError>() { TzCommandError.ceCountryNotFoundInBankAdress };
				}

				// check country CODE
				// CH = Schweiz / Liechtenstein
				if (dtBank.Rows[0]["countryCode"].ToString().Trim().ToUpper() != "CH" && dtBank.Rows[0]["countryCode"].ToString().Trim().ToUpper() != "LI")
				{
					isCHLi = false;
				}
			}

			// check settings
			bool useFreeNumber = (bool)dtDefault.Rows[0]["useDebtorFreeInvoiceNum"];

			// The specification comes from the Pain001 specification version in the bank account's
			// public settings. It is resolved for every order type, though only the QRR branch
			// uses it, to type the creditor reference.
			ISpecification Specification = SpecificationHelper
				.GetSpecification(PublicSettingsSerializer.Deserialize(dtBankAccount.Rows[0][TzBankAccountFilter.baPublicSettings].StringTrimValue).Pain001Settings.SpecificationVersion);

			// check specific order type
			switch (orderType)
			{
				// check for type LSV
				case TzPaymentOrderType.potLSV:
					{
						// Im Schema der Installation hat das Bankkonto keine Datenträger-Art (baDataMedia, eines anderen Schemas):
						// die Prüfung, ob es als Datenträger dienen kann, entfällt
//						if (dtBankAccount.Rows[0][TzBankAccountFilter.baDataMedia].IntValue == (int)TzDataMediaType.dmtNone)
//						{
//							return new List<TzCommandError>() { TzCommandError.ceInvalidOrderSettings_CannotUseBankAccountAsDataMedia };
//						}

						// check order type and payment method
						if (paymentType == TzPaymentType.pmLSV)
						{
							// create transaction
							TzLSVPlus875Record LSVTransaction = new TzLSVPlus875Record(orderSettingLSV.SenderID, orderSettingLSV.CreatorID, DateTime.Now, intSequenceNumber++, orderSettingLSV.IsTest);
							// The record was built with the sequence number's value before the
							// post-increment: if the caller passed 5, this record carries 5 and
							// the caller's counter is 6. Debtor data comes from the invoice party
							// and its pay method bank; creditor data comes from the client tables.
							LSVTransaction.DebtorAccount = (string)dtPayMethod.Rows[0]["accountNum"];
							LSVTransaction.DebtorAddress.Name = (string)dtClientDb.Rows[0]["name"];
							LSVTransaction.DebtorAddress.Street = (string)dtClientDb.Rows[0]["address1"];
							LSVTransaction.DebtorAddress.City = (string)dtClientDb.Rows[0]["city"];
							LSVTransaction.DebtorAddress.PostalCode = (string)dtClientDb.Rows[0]["zip"];
							LSVTransaction.DebtorBankCode = (string)dtBank.Rows[0]["code"];

							// A missing IBAN is only recorded, and filling goes on, so the LSV
							// checks gather all their errors and return them together before the
							// record is added.
							if (dtBankAccount.Rows[0][TzBankAccountFilter.baIBAN].StringTrimValue == string.Empty)
							{
								ErrorList.Add(TzCommandError.ceInvalidOrderSettings_NoBankAccountIBAN);
							}
							LSVTransaction.CreditorIBAN = dtBankAccount.Rows[0][TzBankAccountFilter.baIBAN].StringTrimValue;
							LSVTransaction.CreditorAddress.Name = dtClient.Rows[0][TzClientFilter.clName].StringTrimValue;
							LSVTransaction.CreditorAddress.PostalCode = dtClient.Rows[0][TzClientFilter.clZip].StringTrimValue;
							LSVTransaction.CreditorAddress.City = dtClient.Rows[0][TzClientFilter.clCity].StringTrimValue;
							LSVTransaction.CreditorAddress.Street = dtClient.Rows[0][TzClientFilter.clAddress].StringTrimValue;
							LSVTransaction.CreditorBankCode = dtClientBank.Rows[0][TzBankFilter.bkCode].StringTrimValue;
							if (orderSettingLSV.PaymentType == TzLSVPPaymentType.ptESR9)
							{
								// ESR
								if (drInvoice["payslipCode"].ToString().Trim().Length != 27)
								{
									ErrorList.Add(TzCommandError.ceInvalidInvoiceSettingsAndOrderSettings_ESRAndESRAsPaymentDoesNotMatch);
								}
							}
							LSVTransaction.PaymentType = orderSettingLSV.PaymentType;
							LSVTransaction.ReferenceNum = drInvoice["payslipCode"].ToString();
							// The free invoice number wins only when the setting is on and the
							// value is not blank; with the setting on and freeInvoiceNum "  ",
							// invoiceNum is used.
							if (useFreeNumber && drInvoice["freeInvoiceNum"].ToString().Trim() != string.Empty)
							{
								LSVTransaction.InvoiceNum = drInvoice["freeInvoiceNum"].ToString().Trim();
							}
							else
							{
								LSVTransaction.InvoiceNum = drInvoice["invoiceNum"].ToString().Trim();
							}

							string strPartyNum = dtBankAccount.Rows[0][TzBankAccountFilter.baPartyNum].StringTrimValue;
							// A party number is required only for ESR9; for other LSV payment
							// types an empty party number is still assigned.
							if (strPartyNum == String.Empty && orderSettingLSV.PaymentType == TzLSVPPaymentType.ptESR9)
							{
								ErrorList.Add(TzCommandError.ceInvalidOrderSettings_UsingESRMissingTeilnehmernummer);
							}
							else
							{
								LSVTransaction.EsrPartyNum = strPartyNum;
							}

							LSVTransaction.Currency = currencyCode;
							LSVTransaction.Amount = amount;
							// The due date is the payment run's docDate, not a date taken from the
							// invoice.
							LSVTransaction.DueDate = (DateTime)dtPaymentRun.Rows[0]["docDate"];

							LSVTransaction.Message.Message1 = messageLine.Line1;
							LSVTransaction.Message.Message2 = messageLine.Line2;
							LSVTransaction.Message.Message3 = messageLine.Line3;
							LSVTransaction.Message.Message4 = messageLine.Line4;

							// return error(s) if any occurs
							if (ErrorList.Count > 0)
							{
								// Several errors can come back at once, for example a missing IBAN
								// together with a payslip code of the wrong length, and then no
								// record is added.
								return ErrorList;
							}

							// add
							alPaymentList.Add(LSVTransaction);
						}
						else
						{
							// An LSV order accepts only a pay method of type pmLSV; any other type
							// ends with ceWrongPaymentType.
							return new List<TzCommandError>() { TzCommandError.ceWrongPaymentType };
						}
					}
					break;

				// postal
				case TzPaymentOrderType.potDirectDebitPostal:
					{
						// The postal direct debit also requires pmLSV. It collects no validation
						// errors, so once the type matches the record is always added.
						if (paymentType == TzPaymentType.pmLSV)
						{
							// create transaction
							TzDirectDebitPostalRecord DirectDebitPostalTransaction;
							DirectDebitPostalTransaction = new TzDirectDebitPostalRecord();

							DirectDebitPostalTransaction.Amount = amount;
							DirectDebitPostalTransaction.Currency = currencyCode;
							DirectDebitPostalTransaction.DebtorAddress.LastFirstName = (string)dtClientDb.Rows[0]["name"];
							DirectDebitPostalTransaction.DebtorAddress.Street = (string)dtClientDb.Rows[0]["address1"];
							DirectDebitPostalTransaction.DebtorAddress.City = (string)dtClientDb.Rows[0]["city"];
							DirectDebitPostalTransaction.DebtorAddress.PostalCode = (string)dtClientDb.Rows[0]["zip"];
							DirectDebitPostalTransaction.DebtorPostalAccount = PrepareAccountNum((string)dtPayMethod.Rows[0]["accountNum"], 9, "0");

							DirectDebitPostalTransaction.Message.Message1 = messageLine.Line1;
							DirectDebitPostalTransaction.Message.Message2 = messageLine.Line2;
							DirectDebitPostalTransaction.Message.Message3 = messageLine.Line3;
							DirectDebitPostalTransaction.Message.Message4 = messageLine.Line4;
							DirectDebitPostalTransaction.OrdererAddress.LastFirstName = dtClient.Rows[0][TzClientFilter.clName].StringTrimValue;
							DirectDebitPostalTransaction.OrdererAddress.PostalCode = dtClient.Rows[0][TzClientFilter.clZip].StringTrimValue;
							DirectDebitPostalTransaction.OrdererAddress.City = dtClient.Rows[0][TzClientFilter.clCity].StringTrimValue;
							DirectDebitPostalTransaction.OrdererAddress.Street = dtClient.Rows[0][TzClientFilter.clAddress].StringTrimValue;

							// The trimmed payslip code becomes the postal reference number.
							DirectDebitPostalTransaction.ReferenceNumber = drInvoice["payslipCode"].ToString().Trim();

							// add
							alPaymentList.Add(DirectDebitPostalTransaction);
						}
						else
						{
							return new List<TzCommandError>() { TzCommandError.ceWrongPaymentType };
						}
					}
					break;
				case TzPaymentOrderType.potStandardPain001:
					{
						// This advances the caller's counter once per credit transfer, but InstrId
						// and EndToEndId are taken from GetOrderTransactionID, not from the
						// counter.
						intSequenceNumber++;
						ICreditorPaymentDetail cdtPmtInf = new CreditorPaymentDetail();
						cdtPmtInf.InstrId = TzPaymentOrderHelper.GetOrderTransactionID(drPaymentOrder, drPaymentOrderDetail, drPaymentOrderTransaction);
						cdtPmtInf.EndToEndId = TzPaymentOrderHelper.GetOrderTransactionID(drPaymentOrder, drPaymentOrderDetail, drPaymentOrderTransaction);
						// InstrId and EndToEndId are built from the same three order rows, so they
						// match, while the UETR is generated new on each call.
						cdtPmtInf.UETR = UuidHelper.GenerateString();
						cdtPmtInf.Amount = amount;
						cdtPmtInf.CurrencyCode = currencyCode;

						// These flags use the invoice row's currency, not the currencyCode
						// parameter. They drive the instant check, the SEPA service level and
						// whether the bank address is sent.
						bool isInvoiceCurrEUR = drInvoice["currencyCode"].ToString().Trim().ToUpper() == CurrencyHelper.EUR;
						bool isInvoiceCurrCHF = drInvoice["currencyCode"].ToString().Trim().ToUpper() == CurrencyHelper.CHF;

						// instant payment is only for CHF
						if (!isInvoiceCurrCHF && isInstant)
						{
							// Instant payment needs a CHF invoice currency; the pmIPI case below
							// rejects instant payments even with CHF.
							return new List<TzCommandError>() { TzCommandError.ceInstantPaymentWrongPaymentMethod };
						}

						cdtPmtInf.ChrgBr = orderSettingPainStandard.ChargeBearer;
						cdtPmtInf.PurposeType = ItemType.Cd;
						// The purpose code depends only on the sign of the invoice total: 0 or
						// more gives "CINV", and -12.50 gives "CREN".
						cdtPmtInf.Purpose = (decimal)drInvoice["totalAmount"] >= 0 ? "CINV" : "CREN";

						// The local instrument is set only when the payment type carries a
						// TzISOPaymentTypeAttribute; otherwise it stays unset.
						TzISOPaymentTypeAttribute IBANPaymentTypeAttribute = TzAttributProvider.GetAttribute<TzISOPaymentTypeAttribute>(paymentType);
						if (IBANPaymentTypeAttribute is not null)
						{
							cdtPmtInf.LclInstrm = IBANPaymentTypeAttribute.Text;
						}

						cdtPmtInf.Cdtr.Nm = (string)dtClientDb.Rows[0]["name"];

						// fill postal address
						ErrorList.AddRange(FillPostalAddress(cdtPmtInf.Cdtr.PstlAdr,
							(string)dtClientDb.Rows[0]["address1"],
							(string)dtClientDb.Rows[0]["zip"],
							(string)dtClientDb.Rows[0]["city"],
							(string)dtClientDb.Rows[0]["country"]));
						// Errors in the creditor address are returned before any account or bank
						// data is processed.
						if (ErrorList.Count > 0)
						{
							return ErrorList;
						}

						// fill bank account
						string AccountNum = (string)dtPayMethod.Rows[0]["accountNum"];
						// Spaces are stripped only when CheckIBAN accepts the number; any other
						// account number passes on unchanged.
						if (IBANNumber.CheckIBAN(AccountNum) == TzCommandError.OK)
						{
							AccountNum = AccountNum.Replace(" ", string.Empty);
						}

						// Only pmIPI, pmQRR and pmIPO can be sent as pain.001 credit transfers;
						// any other pay type returns ceWrongPaymentType.
						switch (paymentType)
						{
							case TzPaymentType.pmIPI:
								if (isInstant)
								{
									return new List<TzCommandError>() { TzCommandError.ceInstantPaymentWrongPaymentMethod };
								}
								// fill bank account
								bool isSepa = FillBankAccount(cdtPmtInf.CdtrAcct, AccountNum);

								// A bank outside CH/LI that has a SWIFT code is routed by BIC. A
								// CH/LI bank, or a foreign bank without SWIFT, falls to the
								// clearing-code route. SEPA is set only for an EUR invoice whose
								// account FillBankAccount accepted as IBAN.
								if (isCHLi == false && !string.IsNullOrWhiteSpace(dtBank.Rows[0]["swift"].ToString()))
								{
									cdtPmtInf.Bank.BICFI = dtBank.Rows[0]["swift"].ToString();
									if (isInvoiceCurrEUR && isSepa)
									{
										cdtPmtInf.SvcLvl = StringConstants.SEPA;
									}
								}
								else
								{
									cdtPmtInf.Bank.BC = (string)dtBank.Rows[0]["code"];
									cdtPmtInf.Bank.ClrSysId = "CHBCC";
									// The bank's name and postal address are sent only for a CH/LI
									// bank when the invoice currency is neither CHF nor EUR, for
									// example USD. Errors there are returned on their own.
									if (isCHLi == true && isInvoiceCurrCHF == false && isInvoiceCurrEUR == false)
									{
										// postal address of bank is only optional if currency is CHF
										// or if it is in Country CH, Li
										cdtPmtInf.Bank.Nm = (string)dtBank.Rows[0]["name"];

										// fill postal address
										List<TzCommandError> lErrorList2 = FillPostalAddress(cdtPmtInf.Bank.PstlAdr,
											(string)dtBank.Rows[0]["address"],
											(string)dtBank.Rows[0]["zipCode"],
											(string)dtBank.Rows[0]["city"],
											(string)dtBank.Rows[0]["countryCode"]);
										if (lErrorList2.Count > 0)
										{
											return lErrorList2;
										}
									}
								}

								break;

							case TzPaymentType.pmQRR:
								// fill bank account
								if (!FillBankAccount(cdtPmtInf.CdtrAcct, AccountNum))
								{
									// must be IBAN for QR payments
									return new List<TzCommandError>() { TzCommandError.ceInvalidOrderSettings_NoIBANForESR };
								}

								// The reference is upper-cased and trimmed, then checked together
								// with the IBAN and the invoice total by ValidateQrReference; any
								// result other than ceOK is returned alone.
								string strInvoiceReference = drInvoice["payslipCode"].ToString().ToUpper().Trim();
								decimal totalAmount = DataRowHelper.GetSafeValue<decimal>(drInvoice, "totalAmount");

								// for QR-Reference
								TzCommandError err = QrHelper.ValidateQrReference(AccountNum, strInvoiceReference, totalAmount);
								if (err != TzCommandError.ceOK)
								{
									return new List<TzCommandError>() { err };
								}

								// An empty reference that passed validation adds no structured
								// remittance, so the message line is sent unstructured further
								// down.
								if (!string.IsNullOrEmpty(strInvoiceReference))
								{
									DocumentInformation rfrd = new DocumentInformation();
									// open items
									IStandartRemittanceInformation strdRmtInf = new StandartRemittanceInformation();

									strdRmtInf.CdtrRefInf = new CreditorReferenceInformation();
									// set
									Specification.SetCreditorReferenceInformationType(strdRmtInf.CdtrRefInf, strInvoiceReference);

									strdRmtInf.CdtrRefInf.Ref = strInvoiceReference;
									cdtPmtInf.RmtInf.Strd.Add(strdRmtInf);
								}
								// QR payments always use the clearing-code route, whatever the
								// bank's country.
								cdtPmtInf.Bank.ClrSysId = "CHBCC";
								cdtPmtInf.Bank.BC = (string)dtBank.Rows[0]["code"];
								break;

							case TzPaymentType.pmIPO:
								// fill bank account
								if (!FillBankAccount(cdtPmtInf.CdtrAcct, AccountNum))
								{
									// must be IBAN for ESR payments
									return new List<TzCommandError>() { TzCommandError.ceInvalidOrderSettings_NoIBANForESR };
								}

								if (isCHLi == false && !string.IsNullOrWhiteSpace(dtBank.Rows[0]["swift"].ToString()))
								{
									if (isInvoiceCurrEUR)
									{
										cdtPmtInf.SvcLvl = StringConstants.SEPA;
									}
									cdtPmtInf.Bank.BICFI = dtBank.Rows[0]["swift"].ToString();
								}
								else
								{
									cdtPmtInf.Bank.ClrSysId = "CHBCC";
									cdtPmtInf.Bank.BC = (string)dtBank.Rows[0]["code"];

									if (isCHLi == true && isInvoiceCurrCHF == false && isInvoiceCurrEUR == false)
									{
										// postal address of bank is only optional if currency is CHF
										// or if it is in Country CH, Li
										cdtPmtInf.Bank.Nm = (string)dtBank.Rows[0]["name"];

										// fill postal address
										List<TzCommandError> lErrorList2 = FillPostalAddress(cdtPmtInf.Bank.PstlAdr,
											(string)dtBank.Rows[0]["address"],
											(string)dtBank.Rows[0]["zipCode"],
											(string)dtBank.Rows[0]["city"],
											(string)dtBank.Rows[0]["countryCode"]);
										if (lErrorList2.Count > 0)
										{
											return lErrorList2;
										}
									}
								}

								break;
							default:
								return new List<TzCommandError>() { TzCommandError.ceWrongPaymentType };
						}

						//pain.001 mit SEPA verlangt, dass bei einer Zahlung immer als ChrgBr SLEV stehen muss.
						if (cdtPmtInf.SvcLvl == StringConstants.SEPA)
						{
							cdtPmtInf.ChrgBr = ChargeBearerTypeCode.SLEV;
						}

						// open items
						if (cdtPmtInf.RmtInf.Strd.Count == 0)
						{
							cdtPmtInf.RmtInf.Ustrd.Add(messageLine.Line1);
						}
						// add
						alPaymentList.Add(cdtPmtInf);
					}
					break;

				// direct debit
				case TzPaymentOrderType.potStandardDD1:
					{
						// NKM and LSV share one direct debit block; the isPF flag and the pay type
						// then split its reference handling.
						switch (paymentType)
						{
							case TzPaymentType.pmNKM:
							case TzPaymentType.pmLSV:
								{
									// create seq
									intSequenceNumber++;

									// create transaction
									IDebtorPaymentDetail DirectDebitOnlineTransaction = new DebtorPaymentDetail();
									DirectDebitOnlineTransaction.InstrId = TzPaymentOrderHelper.GetOrderTransactionID(drPaymentOrder, drPaymentOrderDetail, drPaymentOrderTransaction);

									// For PF with NKM, the EndToEndId is a creditor reference
									// built from the invoice and party numbers, so both columns
									// must hold ints. Every other case reuses the order
									// transaction ID.
									if (isPF && paymentType == TzPaymentType.pmNKM)
									{
										//OBBENIX creates a Creditor Reference of type [ISO-INCS] Structured Creditor Reference W/Check Digit and Cr Ref Issuer
										DirectDebitOnlineTransaction.EndToEndId = CreditorReference.CreateInvoiceRfReference((int)drInvoice["invoiceNum"], (int)drInvoice["partyNum"], 1);
									}
									else
									{
										DirectDebitOnlineTransaction.EndToEndId = TzPaymentOrderHelper.GetOrderTransactionID(drPaymentOrder, drPaymentOrderDetail, drPaymentOrderTransaction);
									}

									DirectDebitOnlineTransaction.Amount = amount;
									DirectDebitOnlineTransaction.CurrencyCode = currencyCode;
									DirectDebitOnlineTransaction.MndtId = dtPayMethod.Rows[0]["mandanteID"].ToString();
									DirectDebitOnlineTransaction.DtOfSgntr = (DateTime)dtPayMethod.Rows[0]["dateOfSigning"];

									string currencyCode__ = drInvoice["currencyCode"].ToString().Trim().ToUpper();
									string baDdCustomerIdentification = dtBankAccount.Rows[0][TzBankAccountFilter.baPublicSettings].StringTrimValue;

									// NKM maps to pfDdNkm whether or not isPF is set; LSV maps to
									// pfDdLsv with isPF and to DdLsv without it. CheckDDPayment
									// receives the whole public settings string and the invoice
									// currency.
									DDPaymentOrderType type = (paymentType == TzPaymentType.pmNKM) ?
										DDPaymentOrderType.pfDdNkm :
										((isPF) ? DDPaymentOrderType.pfDdLsv : DDPaymentOrderType.DdLsv);
									TzCommandError lErrorLoc = TzPaymentOrderHelper.CheckDDPayment(baDdCustomerIdentification, currencyCode__, type);

									if (lErrorLoc != TzCommandError.ceOK)
									{
										return new List<TzCommandError>() { lErrorLoc };
									}

									DirectDebitOnlineTransaction.Dbtr.Nm = (string)dtClientDb.Rows[0]["name"];

									// fill postal address
									List<TzCommandError> lErrorList1 = FillPostalAddress(DirectDebitOnlineTransaction.Dbtr.PstlAdr,
										(string)dtClientDb.Rows[0]["address1"],
										(string)dtClientDb.Rows[0]["zip"],
										(string)dtClientDb.Rows[0]["city"],
										(string)dtClientDb.Rows[0]["country"]);
									if (lErrorList1.Count > 0)
									{
										return lErrorList1;
									}

									// fill bank to
									DirectDebitOnlineTransaction.DbtrAgt.BC = dtBank.Rows[0]["code"].ToString();
									// ToString turns database nulls into empty strings, so the
									// bank code and BIC are assigned even when the bank row lacks
									// them.
									DirectDebitOnlineTransaction.DbtrAgt.BICFI = dtBank.Rows[0]["swift"].ToString();

									// fill from account
									string AccountNum = (string)dtPayMethod.Rows[0]["accountNum"];
									// lIBAN is built from the account number before any spaces are
									// stripped, and its IsCorrect decides between the IBAN and the
									// Id field.
									IBANNumber lIBAN = new IBANNumber(AccountNum);

									if (IBANNumber.CheckIBAN(AccountNum) == TzCommandError.OK)
									{
										AccountNum = AccountNum.Replace(" ", string.Empty);
									}

									// fill from account
									if (lIBAN.IsCorrect)
									{
										DirectDebitOnlineTransaction.DbtrAcct.IBAN = AccountNum;
									}
									else
									{
										// Only NKM insists on an IBAN; an LSV debit with a plain
										// account number goes into DbtrAcct.Id.
										if (paymentType == TzPaymentType.pmNKM)
										{
											return new List<TzCommandError>() { TzCommandError.ceInvalidIBAN };
										}
										else
										{
											DirectDebitOnlineTransaction.DbtrAcct.Id = AccountNum;
										}
									}

									// open items
									DirectDebitOnlineTransaction.RmtInf.Ustrd.Add(messageLine.Line1);
									string invoiceReference = drInvoice["payslipCode"].ToString().Trim();

									// no invoice string available
									if (!string.IsNullOrWhiteSpace(invoiceReference) || isPF && paymentType != TzPaymentType.pmLSV)
									{
										// OBBENIX defines documents to be open items
										if (invoiceReference != string.Empty || (isPF && paymentType == TzPaymentType.pmNKM || paymentType == TzPaymentType.pmLSV && !isPF && orderSettingDD.DebtorInstrument == DebtorInstrument.QRR))
										{
											// The structured entry is attached before its
											// reference is checked; a failed check returns before
											// the transaction is added, so nothing half-built
											// reaches alPaymentList.
											IDocumentInformation document = new DocumentInformation();
											IStandartRemittanceInformation strdRmtInf = new StandartRemittanceInformation();
											strdRmtInf.RfrdDocInf.Add(document);
											DirectDebitOnlineTransaction.RmtInf.Strd.Add(strdRmtInf);

											if (isPF && paymentType == TzPaymentType.pmNKM)
											{
												// For PF with pmLSV neither branch runs, so the
												// attached document keeps no Ref.
												if (!invoiceReference.StartsWith(CreditorReference.IsoCode, StringComparison.OrdinalIgnoreCase) ||
													!CreditorReference.ValidateRfReference(invoiceReference))
												{
													return new List<TzCommandError>() { TzCommandError.ceInvalidRfReference };
												}
												document.Ref = invoiceReference;
											}
											else if (!isPF)
											{
												// Without PF, an RF-prefixed reference must pass RF
												// validation; any other reference is parsed as an
												// ESR number, and a parse failure returns the
												// exception's command error.
												if (invoiceReference.StartsWith(CreditorReference.IsoCode, StringComparison.OrdinalIgnoreCase))
												{
													if (!CreditorReference.ValidateRfReference(invoiceReference))
													{
														return new List<TzCommandError>() { TzCommandError.ceInvalidRfReference };
													}
													document.Ref = invoiceReference;
												}
												else
												{
													ESRNumber lEsrNumberLoc = null;
													try
													{
														lEsrNumberLoc = new ESRNumber(invoiceReference);
														document.Ref = lEsrNumberLoc.ReferenceNum;
														document.Prtry = "ESR";
													}
													catch (ESRException err)
													{
														return new List<TzCommandError>() { err.CommandError };
													}
												}
											}
										}
									}
									// add
									alPaymentList.Add(DirectDebitOnlineTransaction);
								}
								break;
							default:
								return new List<TzCommandError>() { TzCommandError.ceWrongPaymentType };
						}
					}
					break;
				default:
					return new List<TzCommandError>() { TzCommandError.ceWrongPaymentType };
			}
			// Success is signalled by a list holding only ceOK rather than an empty list.
			return new List<TzCommandError>() { TzCommandError.ceOK };
		}


		/// <summary>
		/// Fills the bank account and determine if the account is iban or not.
		/// </summary>
		/// <param name="account">The target account object for the value</param>
		/// <param name="bankAccount">The bank account number to set</param>
		/// <returns>Returns true if the number is a valid iban</returns>
		private static bool FillBankAccount(IAccount account, string bankAccount)
		{
			// The number is stored exactly as given, so callers strip spaces beforehand when
			// CheckIBAN accepts it. True means it went into IBAN, false means into Id.
			IBANNumber lIBANLoc = new IBANNumber(bankAccount);

			if (lIBANLoc.IsCorrect)
			{
				account.IBAN = bankAccount;
				return true;
			}
			else
			{
				account.Id = bankAccount;
				return false;
			}
		}

		/// <summary>
		/// Fills a postal assdress with the provided country, city, zip and street information.
		/// </summary>
		/// <param name="postalAssdess">The target object which holds the postal info</param>
		/// <param name="street">The street name of the adress</param>
		/// <param name="zip">The zip code of the address</param>
		/// <param name="city">The city name of the address</param>
		/// <param name="country">The two letter country code of the address.</param>
		/// <returns></returns>
		private static List<TzCommandError> FillPostalAddress(IPostalAddress postalAssdess, string street, string zip,
			string city, string country)
		{
			List<TzCommandError> result = new List<TzCommandError>();
			// Country and city are checked separately, so both errors can come back together, and
			// the address fields are still written either way.
			if (string.IsNullOrWhiteSpace(country))
			{
				// check for country
				result.Add(TzCommandError.ceCountryNotFoundInBankAdress);
			}
			if (string.IsNullOrWhiteSpace(city))
			{
				// check for city
				result.Add(TzCommandError.ceInvalidOrderSettings_UnknownCity);
			}
			postalAssdess.Ctry = country;
			postalAssdess.PstCd = zip;
			postalAssdess.TwnNm = city;
			string streetName = null;
			string streetNumer = null;

			// When AddressHelper can split the street, its name and number go to separate fields;
			// otherwise the whole text lands in StrtNm and BldgNb stays unset.
			if (AddressHelper.GetStreetNameAndNumber(street, out streetName, out streetNumer))
			{
				postalAssdess.StrtNm = streetName;
				postalAssdess.BldgNb = streetNumer;
			}
			else
			{
				postalAssdess.StrtNm = street;
			}
			return result;
		}
	}
}
