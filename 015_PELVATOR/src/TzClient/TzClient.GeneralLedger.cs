#region Using directives

using System;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Antworten des Servers für die Masken des Hauptbuchs, die nicht auf die Antwort warten (Budget-Konten der
	/// Budget-Eigenschaften, gespeicherte Import-Einstellungen).
	/// </summary>
	public partial class TzClient
	{
		#region Events

		/// <summary>Konten eines Budgets je Kostenstelle (Antwort auf CMD_BUDGET_ACCOUNTS_GET, 015 TzFormBudgetProperties).</summary>
		public event DataSetEventHandler OnGetBudgetAccounts;
		/// <summary>Einstellungen des Imports gespeichert (Antwort auf CMD_IMPORT_SAVE_MODES, 015 TzFormImport).</summary>
		public event DataSetEventHandler OnSaveImportModes;

		/// <summary>
		/// Dateien wurden auf das Hauptfenster gezogen (Hauptbuch-, Geld- und Kreditorenseite legen damit eine Buchung mit
		/// Beleg an); ein Handler gibt true zurück, wenn er die Dateien übernommen hat.
		/// </summary>
		public event Func<string[], bool> FileDragged;

		/// <summary>
		/// Meldet auf das Hauptfenster gezogene Dateien an die offene Seite (FileDragged); true, wenn eine sie übernahm.
		/// </summary>
		public bool OnFileDragged(string[] files)
		{
			Func<string[], bool> handler = FileDragged;
			if (handler == null || files == null || files.Length == 0)
				return false;
			foreach (Func<string[], bool> h in handler.GetInvocationList())
			{
				if (h(files))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Gibt die Antworten der Budget-Konten und der Import-Einstellungen an ihre Ereignisse weiter (aus GenerateEvents).
		/// </summary>
		private void GenerateGeneralLedgerEvents(TzQuery query)
		{
			DataSetEventHandler handler = null;
			switch (query.Cmd)
			{
				case TzCommand.CMD_BUDGET_ACCOUNTS_GET:		handler = OnGetBudgetAccounts; break;
				case TzCommand.CMD_IMPORT_SAVE_MODES:		handler = OnSaveImportModes; break;
			}
			if (handler != null)
				handler(query.DS);
		}

		#endregion
	}
}
