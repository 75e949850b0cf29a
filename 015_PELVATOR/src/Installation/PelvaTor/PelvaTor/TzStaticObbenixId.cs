namespace PelvaTor
{
	/// <summary>
	/// Feste Text-IDs der Filterbeschriftungen von Spalten der Datenansichten (TzSchemaItem mit textID): dieselben
	/// IDs wie die Spaltentitel.
	/// </summary>
	public enum TzStaticObbenixId
	{
		// Zahlungslauf gesendet
		TZ_RUN_IS_SENT = 47352,
		// Beleg bestätigt
		TZ_IS_CONFIRMED = 47350,
	}
}
