#region Using directives

using System;
using IxtaVik;

#endregion

namespace PelvaTor
{
	public partial class TzTransactionForm
	{
		/// <summary>Die Belegmaske zur Art editorType (null: die Art hat keine Maske in diesem Fenster).</summary>
		private TzTransactionEditor CreateEditor(TzTransactionEditorType editorType)
		{
			switch (editorType)
			{
				case TzTransactionEditorType.SimpleTransaction:
					return new TzSimpleTransactionEditor(this);
				// Sammelbuchung und Kassenbuch (eine Maske; das Kassenbuch bucht gegen das Geldkonto des Benutzers)
				case TzTransactionEditorType.CompoundTransaction:
				case TzTransactionEditorType.MoneyTransaction:
					return new TzCompoundTransactionEditor(this);
				case TzTransactionEditorType.RecurrentTransaction:
					return new TzRecurrentTransactionEditor(this);
				// Rechnungen: Verkauf (Debitor) und Einkauf (Kreditor); die Rolle kommt mit der Rechnung des Servers
				case TzTransactionEditorType.SalesInvoice:
				case TzTransactionEditorType.PurchaseInvoice:
					return new TzInvoiceTransactionEditor(this);
				default:
					return null;
			}
		}
	}
}
