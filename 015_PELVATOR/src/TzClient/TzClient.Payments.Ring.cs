#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;
using PelvaTor.Classes.PaymentOrder;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Der Teil des Clients für die Zahlungsmasken, der Klassen des Hauptfenster-Rings braucht: das Fenster der
	/// Zahlungsaufträge und der Zwischenspeicher der Stammdaten der Buchungsmasken.
	/// </summary>
	public partial class TzClient
	{
		#region Fields

		private FormPaymentOrder formPaymentOrder;
		private readonly Dictionary<TzTransactionEditorType, TzTransactionCache> transactionCaches = new Dictionary<TzTransactionEditorType, TzTransactionCache>();
		private int transactionCachesClientID = -1;

		#endregion
		#region Properties

		/// <summary>Das Buchungsfenster des Clients (für Masken, die keinen Client in der Hand haben).</summary>
		public static TzTransactionForm TransactionForm
		{
			get { return Instance.FormTransaction; }
		}


		/// <summary>Das Fenster der Zahlungsaufträge (eines je Client; nach dem Schliessen neu angelegt).</summary>
		public FormPaymentOrder FormPaymentOrder
		{
			get
			{
				if (formPaymentOrder == null || formPaymentOrder.IsDisposed)
					formPaymentOrder = new FormPaymentOrder();
				return formPaymentOrder;
			}
		}

		#endregion
		#region Transaction caches

		/// <summary>
		/// Zwischenspeicher der Stammdaten einer Buchungsmaske: übernimmt die Tabellen, die die Antwort des Servers
		/// (ds) mitbringt, und liefert sie auch dann, wenn eine spätere Antwort sie nicht mehr enthält. Gilt je Art
		/// der Maske und für den gewählten Mandanten.
		/// </summary>
		public TzTransactionCache UpdateCache(TzTransactionEditorType editorType, DataSet ds)
		{
			lock (transactionCaches)
			{
				int clientID = Client == null ? -1 : Client.ID;
				if (clientID != transactionCachesClientID)
				{
					foreach (TzTransactionCache old in transactionCaches.Values)
						old.Dispose();
					transactionCaches.Clear();
					transactionCachesClientID = clientID;
				}

				TzTransactionCache cache;
				if (!transactionCaches.TryGetValue(editorType, out cache))
				{
					cache = CreateCache(editorType);
					cache.Clear();
					transactionCaches[editorType] = cache;
				}
				if (ds != null)
				{
					foreach (DataTable table in ds.Tables)
					{
						if (cache.DS.Tables.Contains(table.TableName))
							cache.DS.Tables.Remove(table.TableName);
						cache.DS.Tables.Add(table.Copy());
					}
					cache.isNeedData = false;
				}
				return cache;
			}
		}

		private static TzTransactionCache CreateCache(TzTransactionEditorType editorType)
		{
			switch (editorType)
			{
				case TzTransactionEditorType.SalesInvoice:
				case TzTransactionEditorType.PurchaseInvoice:
				case TzTransactionEditorType.DebitNote:
				case TzTransactionEditorType.CreditNote:
				case TzTransactionEditorType.DebtorPrepayment:
				case TzTransactionEditorType.CreditorPrepayment:
					return new TzInvoiceCache();
				case TzTransactionEditorType.DebtorPayment:
				case TzTransactionEditorType.CreditorPayment:
					return new TzManualPaymentCache();
				default:
					return new TzTransactionCache();
			}
		}

		#endregion
	}
}
