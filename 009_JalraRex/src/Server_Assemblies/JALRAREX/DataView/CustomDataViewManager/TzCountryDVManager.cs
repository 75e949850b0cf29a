namespace JalraRex
{
	/// <summary>
	/// DataView manager for the country data view.
	/// </summary>
	internal class TzCountryDVManager : TzDBDataViewManager
	{

		#region TzCountryDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzCountryDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvCountry; }
		}

		#endregion
	}
}
