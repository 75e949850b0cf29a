using System;

namespace IxtaVik
{
	/// <summary>
	/// Aktion der Kontenplan-Migration (CMD_COA_MIGRATION): eine Zeile der Tabelle "MigrationAction" der Migrationsdatei
	/// trägt den Namen einer Aktion, eine Zeile des Migrations-Gitters die Summe (Flags) ihrer Aktionen.
	/// Die Datei wird nach dem Wert absteigend abgearbeitet: zuerst neue Positionen (Ziele von Verschiebungen),
	/// dann Verschiebungen (leeren Gruppen), dann Löschungen, zuletzt Änderungen von Code und Name.
	/// </summary>
	[Flags]
	public enum MigrationAction
	{
		None = 0,

		[TzLocalization("Change")]
		Change = 1,

		[TzLocalization("Delete")]
		Delete = 2,

		[TzLocalization("Move")]
		Move = 4,

		[TzLocalization("New")]
		New = 8,

		[TzLocalization("Position")]
		Position = 16,
	}
}
