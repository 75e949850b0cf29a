using IxtaVik;

namespace ObbenixTools
{
	/// <summary>
	/// Befehle des Clients unter den Namen, die seine Formulare verwenden (TzFormDataView speichert damit die
	/// Eigenschaften eines Berichts zur Datenansicht).
	/// </summary>
	public static class TzClientCommand
	{
		/// <summary>Speichert die Einstellungen (Eigenschaften) eines Berichts.</summary>
		public const TzCommand SetReportProperty = TzCommand.CMD_REPORT_SETTINGS_SET;
	}
}
