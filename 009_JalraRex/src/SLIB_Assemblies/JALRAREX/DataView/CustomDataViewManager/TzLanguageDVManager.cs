namespace JalraRex
{
	/// <summary>
	/// DataView manager for the language view.
	/// </summary>
	internal class TzLanguageDVManager : TzDBDataViewManager
	{
		#region TzLanguageDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="JalraRex.TzNetClient"/> object</param>
		internal TzLanguageDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvLanguage; }
		}

		#endregion
	}
}
