#region Using directives

using System;
using System.Collections.Generic;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Was die Rechnungsmaske und die Rechnungslisten vom Client brauchen: den Zwischenspeicher der Zusatzdaten einer
	/// Belegmaske (ob die Anfrage sie noch braucht) und das Löschen von Belegen über ihre IDs.
	/// </summary>
	public partial class TzClient
	{
		/// <summary>
		/// Der Zwischenspeicher der Maske editorType (TzClient.Payments.Ring.cs); isNeedData sagt, ob die Anfrage an den
		/// Server die Zusatzdaten (withAdditionalData) noch braucht.
		/// </summary>
		public TzTransactionCache GetCache(TzTransactionEditorType editorType)
		{
			return UpdateCache(editorType, null);
		}

		/// <summary>Löscht die Belege mit den IDs (mit Rückfrage bei Warnungen des Servers).</summary>
		public TzCommandError DeleteTransactions(List<Guid> transactionIDs)
		{
			return DeleteTransactions(transactionIDs, null);
		}
	}
}
