using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Zahlungsläufe und manuelle Zahlungen löschen (CMD_PAYMENT_RUN_DELETE, 015 TzPaymentRunDVManager;
	/// CMD_MANUAL_PAYMENT_DELETE, 015 TzManualPaymentDVManager). Delete/UpdateInvoicesInfo aus
	/// Obbenix_Business_Class/OnPayment.cs und DeletePaymentByID aus JalraRex/OnPayment.ConfirmPaymentRuns.cs, in dieses Schema gebracht:
	/// die Zahlung hat die ID ihres Belegs (paymentID = transactionID = paymentRunID) und ist gelöscht, wenn ihr Beleg es
	/// ist. Eine Zahlung wird wie ihr Beleg als gelöscht markiert (OnAT.DeleteTransactionByID nimmt die Buchungen aus den
	/// Salden); eine schon gelöschte wird mit Beleg, Zahlung und Lauf physisch gelöscht (statt über TzRemover). Gesperrt
	/// (ReadOnly) ist hier ein gesendeter Zahlungslauf (TzPaymentFrnFilter.isSent, der Zustand seines letzten Auftrags).
	/// </summary>
	internal partial class OnPayment
	{
		/// <summary>
		/// Eingabe: Tabelle Payment [1..N] mit paymentID. Ausgabe: die Tabelle Payment der Eingabe.
		/// </summary>
		internal static TzCommandError Delete(TzNetClient TZ_CI)
		{
			TzCommandError result = CheckOnInputValues(TZ_CI.ds_in, "Payment", -1, new object[] { "paymentID", "System.Guid" });
			if (result != TzCommandError.OK)
			{
				return result;
			}

			TzDataTable tb_DBResult = null;

			TzDBManager DBMngr_Local = new TzDBManager((IDBInfo)TZ_CI, TzTable.Payment);
			DBMngr_Local.SelFlt = DBMngr_Local.SelFlt.Empty
								| TzPaymentFilter.PaymentID
								| TzPaymentFilter.PersonRoleFID
								| TzPaymentFilter.PaymentTransactionTypeFID;
			DBMngr_Local.FrnFlt = DBMngr_Local.FrnFlt.Empty
								| TzPaymentFrnFilter.isSent
								| TzPaymentFrnFilter.isDeleted;

			DBMngr_Local.Criteria.Add(TzPaymentFilter.PaymentID, TzSQLOperator.IN, TableColumnToArray(TZ_CI.ds_in.Tables["Payment"], "paymentID"));
			DBMngr_Local.Criteria.Add(TzPaymentFrnFilter.ClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
			result = DBMngr_Local.dbSelect(out tb_DBResult);
			if (result != TzCommandError.OK)
			{
				return result;
			}

			if (tb_DBResult.Rows.Count == 0)
			{
				return TzCommandError.RecordAccessError;
			}

			foreach (TzDataRow drwPayment in tb_DBResult.Rows)
			{
				Guid paymentId = drwPayment.PKey.GuidValue;
				bool paymentReadOnly = drwPayment[TzPaymentFrnFilter.isSent].BooleanValue;
				bool isDeleted = drwPayment[TzPaymentFrnFilter.isDeleted].BooleanValue;
				TzPaymentTransactionType transactionType = (TzPaymentTransactionType)drwPayment[TzPaymentFilter.PaymentTransactionTypeFID].IntValue;
				TzPersonRole personRoleFID = (TzPersonRole)drwPayment[TzPaymentFilter.PersonRoleFID].IntValue;
				TzAccessArea accessArea = TzAccessArea.aIllegal;
				switch (transactionType)
				{
					case TzPaymentTransactionType.PaymentRun_PayableLeave:
						accessArea = personRoleFID == TzPersonRole.PPRole_Debtor
							? TzAccessArea.aTransactionRecBill
							: TzAccessArea.aTransactionPayableLeave;
						break;

					case TzPaymentTransactionType.Payment:
						accessArea = personRoleFID == TzPersonRole.PPRole_Debtor
							? TzAccessArea.aPaymentRecBill
							: TzAccessArea.aPaymentPayableLeave;
						break;

					case TzPaymentTransactionType.ESR:
						accessArea = TzAccessArea.aPaymentESR;
						if (personRoleFID == TzPersonRole.PPRole_Creditor)
						{
							return TzCommandError.Error;
						}

						break;

					default:
						return TzCommandError.Error;
				}

				if (!TZ_CI.Access(accessArea, TzAccessMethod.aRemove))
				{
					return TzCommandError.AccessDenied;
				}

				if (paymentReadOnly)
				{
					return TzCommandError.PaymentleavePaymentIsLockedForDeletion;
				}

				// Get posting for deletion of invoice
				DBMngr_Local.Table = TzTable.Posting;
				DBMngr_Local.SelFlt = DBMngr_Local.SelFlt.Empty
									| TzPostingFilter.InvoiceFID;
				DBMngr_Local.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.EqualTo, paymentId);
				TzDataTable tb_Posting;
				result = DBMngr_Local.dbSelect(out tb_Posting);
				if (result != TzCommandError.OK)
				{
					return result;
				}

				result = OnAT.DeleteTransactionByID(TZ_CI, TZ_CI.ClientID, paymentId, isDeleted);
				if (result != TzCommandError.OK)
				{
					return result;
				}

				result = DeletePaymentByID(TZ_CI, paymentId, isDeleted);
				if (result != TzCommandError.OK)
				{
					return result;
				}

				var invoiceIds = tb_Posting.Rows.Cast<TzDataRow>()
						.Select(drPosting => drPosting[TzPostingFilter.InvoiceFID].GuidValue)
						.Where(id => id != Guid.Empty)
						.Distinct()
						.ToList();
				result = UpdateInvoicesInfo(TZ_CI, invoiceIds);
				if (result != TzCommandError.OK)
				{
					return result;
				}
			}

			// Fill ds_out
			TZ_CI.ds_out.Tables.Add(TZ_CI.ds_in.Tables["Payment"].Copy());
			return TzCommandError.OK;
		}

		/// <summary>Löscht Zahlung und Zahlungslauf physisch (deletePhisicaly), sonst nichts: der Beleg trägt das Löschen.</summary>
		internal static TzCommandError DeletePaymentByID(TzNetClient TZ_CI, Guid guidPaymentID, bool deletePhisicaly)
		{
			TzCommandError ce = TzCommandError.Ok;
			if (deletePhisicaly)
			{
				TzDBManager dbManager = new TzDBManager(TZ_CI, TzTable.Payment);
				dbManager.Criteria.Add(TzPaymentFilter.paymentID,
										TzSQLOperator.Equal,
										guidPaymentID);
				ce = dbManager.dbDelete();
				if (ce != 0)
					return ce;

				dbManager.Table = TzTable.PaymentRun;
				dbManager.Criteria.Add(TzPaymentRunFilter.paymentRunID,
										TzSQLOperator.Equal,
										guidPaymentID);

				ce = dbManager.dbDelete();
				return ce;
			}
			else
				return ce;
		}

		/// <summary>
		/// Die Belegkopie im DMS der bezahlten Rechnungen nachführen (das Bestätigen, ConfirmInvoices, gehört zum Speichern).
		/// </summary>
		private static TzCommandError UpdateInvoicesInfo(TzNetClient TZ_CI, IEnumerable<Guid> invoiceIds)
		{
			if (!invoiceIds.Any())
			{
				return TzCommandError.OK;
			}

			TzDBManager DBMngr_AT = new TzDBManager((IDBInfo)TZ_CI, false)
			{
				Table = TzTable.Invoice,
			};
			DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty
						| TzInvoiceFilter.InvoiceFID
						| TzInvoiceFilter.hasDMSdoc
						| TzInvoiceFilter.invoiceNum;

			DBMngr_AT.Criteria.Add(TzInvoiceFilter.InvoiceFID, TzSQLOperator.IN, invoiceIds.ToList());
			TzCommandError result = DBMngr_AT.dbSelect(out TzDataTable tb_Invoice);
			if (result != TzCommandError.OK)
			{
				return result;
			}

			return OnTransactionFileManager.UpdateInvoiceDocumentIfNeeded(TZ_CI, tb_Invoice);
		}
	}
}
