#region Using directives

using System;
using System.Collections.Generic;
using IxtaVik;
using PelriDor;

#endregion

namespace PelvaTor.Action.GeneralLedger
{
	/// <summary>
	/// Angaben einer Zeile der Fremdwährungsbewertung (TzValuationFCAccountsNavPane, Tag der Gitterzeile): das bewertete
	/// Konto und, für offene Posten, die Rechnung mit ihrer Partei; aus ihnen entstehen die Bewertungsbuchungen.
	/// </summary>
	public class TzValuationAccountInfo
	{
		/// <summary>Das bewertete Konto.</summary>
		public int AccountFID = -1;
		public string AccountCode = String.Empty;
		/// <summary>Konto der Kursdifferenzen der Währung (-1: keines).</summary>
		public int CurrencyAccountFID = -1;
		/// <summary>Bewertungskurs.</summary>
		public decimal CurrencyRate;
		/// <summary>Aktivkonto (Kursgewinn im Soll).</summary>
		public bool isAssets;
		/// <summary>Allgemeines Konto, Debitor oder Kreditor (offener Posten).</summary>
		public TzPersonRole PersonRole = TzPersonRole.General;
		/// <summary>Die Rechnung des offenen Postens (Guid.Empty: das Konto selbst).</summary>
		public Guid InvoiceID = Guid.Empty;
		public int invoiceNum;
		public string freeInvoiceNum = String.Empty;
		public string invoiceText = String.Empty;
		public int partyNum;
		public string partyName = String.Empty;
		public string partyShortName = String.Empty;
		/// <summary>Verteilung auf Kostenstellen (null: keine).</summary>
		public List<CostCenterRate> CostCenterRates;
		/// <summary>Zeile des Kontos, zu dem der offene Posten gehört (null: oberste Ebene).</summary>
		public TzValuationAccountInfo parent;
		/// <summary>Die Zeilen des Kontos: seine Zeile und die Summenzeile.</summary>
		public List<TzRow> subRows;
	}
}
