using System;

namespace PelvaTor
{
	/// <summary>
	/// Eine Warnung der Statusleiste des Hauptfensters (TzClientUI.AddWarningHandler): der Text als Tooltip und die
	/// Aktion, die ein Klick auf die Warnung ausführt.
	/// </summary>
	public class ActionMessage
	{
		/// <summary>Text der Warnung (Tooltip der Warnungsschaltfläche).</summary>
		public string Message { get; set; }
		/// <summary>Aktion beim Klick auf die Warnung (danach ist die Warnung erledigt).</summary>
		public System.Action Handler { get; set; }
		/// <summary>
		/// Wenn gesetzt, legt diese Aktion die Einträge der Warnungsschaltfläche selbst an (statt die Warnung in die
		/// Warteschlange zu stellen).
		/// </summary>
		public System.Action InitHandler { get; set; }
	}
}
