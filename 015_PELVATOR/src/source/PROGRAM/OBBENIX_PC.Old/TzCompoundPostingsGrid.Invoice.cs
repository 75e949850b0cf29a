#region Using directives

using IxtaVik;
using PelvaTor.Features.Transactions;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Liste der Buchungszeilen in den Rechnungsmasken (TzInvoiceTransactionEditor): Art der Liste, Belegart und das
	/// Buchungsmodell, über das die Maske MWST und Kostenstelle einer Buchung setzt.
	/// </summary>
	public partial class TzCompoundPostingsGrid
	{
		#region Properties

		/// <summary>Art der Liste: Sammelbuchung oder Rechnung (die Rechnungsmasken setzen Invoice).</summary>
		public TzGridType GridType { get; set; } = TzGridType.Compound;

		/// <summary>Belegart der Buchungen in der Liste.</summary>
		public TzTransactionType TransactionType { get; set; } = TzTransactionType.Compound;

		/// <summary>Änderungen an den Buchungen des Buchungsmodells (MWST, Kostenstelle über ihren Code).</summary>
		public TransactionModel TransactionModel { get; } = new TransactionModel();

		#endregion
	}
}
