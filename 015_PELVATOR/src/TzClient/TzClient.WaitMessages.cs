#region Using directives

using System;
using System.Windows.Forms;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Wartefenster des Clients (ein Fenster für alle Vorgänge, TzWaitMessageUtils): Masken und Importe zeigen es
	/// während langer Abfragen und verstecken es mit der ID ihres Vorgangs.
	/// </summary>
	public partial class TzClient
	{
		/// <summary>
		/// Zeigt das Wartefenster über owner (null: über dem zuletzt geöffneten Fenster); isModal: wartet, bis der
		/// Vorgang id es mit HideWaitMessage schliesst.
		/// </summary>
		public void ShowWaitMessage(Form owner, string caption, string message, TzWaitOptionsEnum options, bool isModal, TzWaitEnum id)
		{
			TzWaitMessageUtils.ShowWaitMessage(owner, caption, message, options, isModal, id);
		}
		/// <summary>Versteckt das Wartefenster, wenn es für den Vorgang id steht.</summary>
		public void HideWaitMessage(TzWaitEnum id)
		{
			TzWaitMessageUtils.HideWaitMessage(id);
		}
	}
}
