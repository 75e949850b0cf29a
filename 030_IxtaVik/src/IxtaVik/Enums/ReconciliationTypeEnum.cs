namespace IxtaVik
{
	/// <summary>
	/// Art der Bankmeldungen, die der Bankabgleich (TzReconciliationNavPane, ReconciliationManager) lädt; der Wert geht als
	/// Zahl an den Server (ReconciliationListQuery.Type).
	/// </summary>
	public enum ReconciliationTypeEnum
	{
		/// <summary>Noch nicht gewählt.</summary>
		Unknown = 0,
		// Kontoauszüge und Anzeigen mit den Zahlen, unter denen der Server sie speichert (005 ReportSaver: camt.053 1, camt.054 2)
		/// <summary>Kontoauszüge (camt.053).</summary>
		TvDtaOut = 1,
		/// <summary>Gutschrift- und Belastungsanzeigen (camt.054).</summary>
		CreditApplied = 2,
		/// <summary>Alle Meldungen.</summary>
		All = 3,
		/// <summary>Untertägige Meldungen (Intraday, camt.052).</summary>
		DtaOut = 4,
		/// <summary>Nur, was noch abzugleichen ist (Vorgabe der Benutzer-Mandanten-Konfiguration).</summary>
		NeceassaryToReconcilate = 5,
		// Name, unter dem das Abgleichsraster die Kontoauszüge (mit Saldo) prüft
		Camt = TvDtaOut,
	}
}
