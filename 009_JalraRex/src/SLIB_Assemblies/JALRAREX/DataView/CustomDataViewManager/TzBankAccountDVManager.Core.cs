using System.Data;

namespace JalraRex
{
	/// <summary>
	/// Datenansicht der Bankkonten, aus TzBankAccountDVManager.cs hierher geteilt: Konstruktor und Art der Ansicht.
	/// Das Schema (FillSchema: Banken, Bankverbindungen, Konten, Kontoarten) bleibt dort: es ist gegen ein anderes
	/// Schema geschrieben (Bank mit Kontoart ffBakAccountTypeFID, Bankkonten nach Feldern der Kontoart sortiert).
	/// </summary>
	internal partial class TzBankAccountDVManager : TzDBDataViewManager
	{
		#region TzBankAccountDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzBankAccountDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvBakAccount; }
		}

		#endregion
	}
}
