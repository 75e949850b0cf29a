using System;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Entscheidung über eine Zeile, die beim Import schon in der Datenbank steht (ImportRow), aus dem Aufruf geschrieben
	/// </summary>
	abstract partial class TzTableManager
	{
		/// <summary>
		/// Aktion bei einer gefundenen Übereinstimmung: eine lokal gespeicherte Zeile (Datensicht, ImportLocalRow) ändert
		/// die bestehende Zeile, wenn die Tabelle änderbare Spalten hat; ein Import aus einer Datei verknüpft mit ihr
		/// </summary>
		internal virtual TzCommandError GetAction(TzDataRow row, out TzCoincidenceAction action)
		{
			if(parent.IsLocal && updFilter != null && updFilter.Count > 0)
				action = TzCoincidenceAction.Update;
			else
				action = TzCoincidenceAction.Use;
			return TzCommandError.OK;
		}
	}
}
