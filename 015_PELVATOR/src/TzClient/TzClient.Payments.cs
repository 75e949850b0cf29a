#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Der Teil des Clients, den die Zahlungsmasken und -listen rufen: Meldungen über gespeicherte und gelöschte
	/// Zahlungsläufe, manuelle Zahlungen, Rechnungen und Zahlungsaufträge, das Bestätigen von Zahlungsläufen, die
	/// Vorgabe der Datumsgrenzen des Abgleichs und die Kurstabelle der Währungen.
	/// </summary>
	public partial class TzClient
	{
		#region Fields

		private readonly object paymentEventsLock = new object();
		private bool paymentEventsHooked;
		private QueryEventHandler onSavePaymentRun, onDeletePaymentRun, onSaveManualPayment, onDeleteManualPayment,
			onSaveInvoice, onDeleteInvoice, onSavePaymentOrder, onSyncPaymentOrder;

		/// <summary>Kurse je Währung (ID), nach Datum absteigend: (gültig ab, Kurs).</summary>
		private readonly Dictionary<int, List<KeyValuePair<DateTime, decimal>>> currencyRates = new Dictionary<int, List<KeyValuePair<DateTime, decimal>>>();
		private int currencyRatesClientID = -1;

		#endregion
		#region Events

		/// <summary>Zahlungslauf gespeichert (CMD_PAYMENT_RUN_SAVE).</summary>
		public event QueryEventHandler OnSavePaymentRun { add { HookPaymentEvents(); lock (paymentEventsLock) onSavePaymentRun += value; } remove { lock (paymentEventsLock) onSavePaymentRun -= value; } }
		/// <summary>Zahlungslauf gelöscht (CMD_PAYMENT_RUN_DELETE).</summary>
		public event QueryEventHandler OnDeletePaymentRun { add { HookPaymentEvents(); lock (paymentEventsLock) onDeletePaymentRun += value; } remove { lock (paymentEventsLock) onDeletePaymentRun -= value; } }
		/// <summary>Manuelle Zahlung gespeichert (CMD_MANUAL_PAYMENT_SAVE).</summary>
		public event QueryEventHandler OnSaveManualPayment { add { HookPaymentEvents(); lock (paymentEventsLock) onSaveManualPayment += value; } remove { lock (paymentEventsLock) onSaveManualPayment -= value; } }
		/// <summary>Manuelle Zahlung gelöscht (CMD_MANUAL_PAYMENT_DELETE).</summary>
		public event QueryEventHandler OnDeleteManualPayment { add { HookPaymentEvents(); lock (paymentEventsLock) onDeleteManualPayment += value; } remove { lock (paymentEventsLock) onDeleteManualPayment -= value; } }
		/// <summary>Rechnung gespeichert (CMD_INVOICE_SAVE).</summary>
		public event QueryEventHandler OnSaveInvoice { add { HookPaymentEvents(); lock (paymentEventsLock) onSaveInvoice += value; } remove { lock (paymentEventsLock) onSaveInvoice -= value; } }
		/// <summary>Rechnung gelöscht (CMD_INVOICE_DELETE).</summary>
		public event QueryEventHandler OnDeleteInvoice { add { HookPaymentEvents(); lock (paymentEventsLock) onDeleteInvoice += value; } remove { lock (paymentEventsLock) onDeleteInvoice -= value; } }
		/// <summary>Zahlungsauftrag gespeichert und erzeugt (CMD_PAYMENT_ORDER_SAVE).</summary>
		public event QueryEventHandler OnSavePaymentOrder { add { HookPaymentEvents(); lock (paymentEventsLock) onSavePaymentOrder += value; } remove { lock (paymentEventsLock) onSavePaymentOrder -= value; } }
		/// <summary>Zustand der Zahlungsaufträge mit der Meldung der Bank abgeglichen (CMD_PAYMENTORDER_SYNC).</summary>
		public event QueryEventHandler OnSyncPaymentOrder { add { HookPaymentEvents(); lock (paymentEventsLock) onSyncPaymentOrder += value; } remove { lock (paymentEventsLock) onSyncPaymentOrder -= value; } }

		/// <summary>Hört beim ersten Abonnenten auf die verarbeiteten Anfragen des Clients.</summary>
		private void HookPaymentEvents()
		{
			lock (paymentEventsLock)
			{
				if (paymentEventsHooked)
					return;
				paymentEventsHooked = true;
			}
			QueryProcessed += RaisePaymentEvents;
		}

		/// <summary>Gibt gelungene Antworten der Zahlungsbefehle an die Ereignisse weiter.</summary>
		private void RaisePaymentEvents(TzQuery query)
		{
			if (query == null || query.IsDisposed || query.DS == null || query.Result != TzCommandError.NONE)
				return;
			QueryEventHandler handler;
			lock (paymentEventsLock)
			{
				switch (query.Cmd)
				{
					case TzCommand.CMD_PAYMENT_RUN_SAVE:		handler = onSavePaymentRun; break;
					case TzCommand.CMD_PAYMENT_RUN_DELETE:		handler = onDeletePaymentRun; break;
					case TzCommand.CMD_MANUAL_PAYMENT_SAVE:		handler = onSaveManualPayment; break;
					case TzCommand.CMD_MANUAL_PAYMENT_DELETE:	handler = onDeleteManualPayment; break;
					case TzCommand.CMD_INVOICE_SAVE:			handler = onSaveInvoice; break;
					case TzCommand.CMD_INVOICE_DELETE:			handler = onDeleteInvoice; break;
					case TzCommand.CMD_PAYMENT_ORDER_SAVE:		handler = onSavePaymentOrder; break;
					case TzCommand.CMD_PAYMENTORDER_SYNC:		handler = onSyncPaymentOrder; break;
					default: return;
				}
			}
			if (handler != null)
				handler(query);
		}

		#endregion
		#region Payment runs

		/// <summary>
		/// Setzt die Zahlungsläufe bestätigt bzw. unbestätigt (CMD_PAYMENT_SET_MODIFY, Tabelle PaymentRun mit
		/// paymentRunID und isConfirmed). paymentRunIDs liefert die IDs, unter denen der Server die Läufe
		/// zurückgibt (beim Bestätigen entsteht die Buchung neu).
		/// </summary>
		public TzCommandError ConfirmPaymentRuns(bool isConfirmed, Guid[] paymentRuns, out Guid[] paymentRunIDs)
		{
			paymentRunIDs = new Guid[0];
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_PAYMENT_SET_MODIFY))
			{
				DataTable table = query.DS.Tables.Add("PaymentRun");
				table.Columns.Add("paymentRunID", typeof(Guid));
				table.Columns.Add("isConfirmed", typeof(bool));
				foreach (Guid id in paymentRuns)
					table.Rows.Add(id, isConfirmed);
				using (TzQuery result = ProcessQuery(query))
				{
					if (result.Result != TzCommandError.NONE)
						return result.Result;
					DataTable answer = result.DS == null ? null : result.DS.Tables["PaymentRun"];
					List<Guid> ids = new List<Guid>();
					if (answer != null && answer.Columns.Contains("paymentRunID"))
					{
						foreach (DataRow row in answer.Rows)
							ids.Add((Guid)row["paymentRunID"]);
					}
					else
					{
						ids.AddRange(paymentRuns);
					}
					paymentRunIDs = ids.ToArray();
					return TzCommandError.NONE;
				}
			}
		}

		#endregion
		#region Messages

		/// <summary>Meldung eines Moduls (etwa des Abgleichs) im Meldungsfenster, mit dem Namen des Moduls davor.</summary>
		public void AddMessage(string module, string msg, bool show, TzCommandError result)
		{
			AddMessage(String.IsNullOrEmpty(module) ? msg : module + ": " + msg, show, result);
		}

		#endregion
		#region Dates

		/// <summary>Vorgabe des Zeitraums (Abgleich): vom ersten Tag des laufenden Monats bis heute.</summary>
		public void DefaultDates(out DateTime dateFrom, out DateTime dateUntil)
		{
			DateTime today = DateTime.Today;
			dateFrom = new DateTime(today.Year, today.Month, 1);
			dateUntil = today;
		}

		#endregion
		#region Currency rates

		/// <summary>
		/// Übernimmt die Kurse der Währungen aus den Tabellen einer Antwort (Zeilen mit currencyFID, dateFrom, rate;
		/// die zweite Tabelle mit den auf die Einheit der Währung bezogenen Kursen); eine Tabelle darf fehlen.
		/// </summary>
		public void FillCurrencyRates(TzDataTable rates, TzDataTable scaledRates)
		{
			lock (currencyRates)
			{
				CheckCurrencyRatesClient();
				currencyRates.Clear();
				AddCurrencyRates(rates);
				AddCurrencyRates(scaledRates);
				foreach (List<KeyValuePair<DateTime, decimal>> list in currencyRates.Values)
					list.Sort((a, b) => b.Key.CompareTo(a.Key));
			}
		}

		/// <summary>Liest die Kurstabelle des gewählten Mandanten neu (CMD_MD_CURRENCY_RATE_GET für alle Währungen).</summary>
		public void LoadCurrencyRates()
		{
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_MD_CURRENCY_RATE_GET))
			{
				DataTable table = query.DS.Tables.Add("CurrencyRate");
				table.Columns.Add("currencyFID", typeof(int));
				table.Rows.Add(-1);
				using (TzQuery result = ProcessQuery(query))
				{
					if (result.Result != TzCommandError.NONE || result.DS == null || result.DS.Tables["CurrencyRate"] == null)
						return;
					FillCurrencyRates(new TzDataTable(result.DS.Tables["CurrencyRate"]), null);
				}
			}
		}

		/// <summary>Der zuletzt geladene Kurs der Währung am Datum (FillCurrencyRates/LoadCurrencyRates), sonst false.</summary>
		public bool TryGetLoadedCurrencyRate(int currencyID, DateTime date, out decimal rate)
		{
			rate = 0;
			lock (currencyRates)
			{
				CheckCurrencyRatesClient();
				List<KeyValuePair<DateTime, decimal>> list;
				if (!currencyRates.TryGetValue(currencyID, out list))
					return false;
				foreach (KeyValuePair<DateTime, decimal> item in list)
				{
					if (item.Key.Date <= date.Date)
					{
						rate = item.Value;
						return true;
					}
				}
			}
			return false;
		}

		private void AddCurrencyRates(TzDataTable table)
		{
			if (table == null)
				return;
			foreach (TzDataRow row in table.Rows)
			{
				TzDataCell currency = row["currencyFID"], rate = row["rate"], dateFrom = row["dateFrom"];
				if (currency == null || rate == null || currency.IntValue == -1)
					continue;
				List<KeyValuePair<DateTime, decimal>> list;
				if (!currencyRates.TryGetValue(currency.IntValue, out list))
					currencyRates[currency.IntValue] = list = new List<KeyValuePair<DateTime, decimal>>();
				list.Add(new KeyValuePair<DateTime, decimal>(dateFrom == null ? DateTime.MinValue : dateFrom.DateTimeValue, rate.DecimalValue));
			}
		}

		/// <summary>Die geladenen Kurse gelten nur für den Mandanten, für den sie geladen wurden.</summary>
		private void CheckCurrencyRatesClient()
		{
			int clientID = Client == null ? -1 : Client.ID;
			if (clientID != currencyRatesClientID)
			{
				currencyRates.Clear();
				currencyRatesClientID = clientID;
			}
		}

		#endregion
	}
}
