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
				default:
					return null;
			}
		}
	}
}
