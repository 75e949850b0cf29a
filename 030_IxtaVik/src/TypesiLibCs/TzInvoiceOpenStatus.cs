using System;

namespace IxtaVik
{
	/// <summary>
	/// Offen-Status, nach dem der Client (024 TzClientManager.LoadInvoicesBy) Rechnungen lädt.
	/// Der Server liest die Spalte "openStatus" als <see cref="TzInvoiceSelectEnum"/>.
	/// </summary>
	public enum TzInvoiceOpenStatus
	{
		// kein gültiger Auswahlwert: der Server schränkt nicht nach offenem Status ein
		INVALID = -1,
		// nur offene Rechnungen, deren Zahlung noch nicht bestätigt ist
		OPEN = (int)TzInvoiceSelectEnum.NotConfirmedOpen,
		// Namen der Zahlungslauf-Maske (015 TzPaymentRunEditor): nur offene bzw. alle Rechnungen
		ShowOpen = OPEN,
		ShowAll = INVALID,
	}
}
