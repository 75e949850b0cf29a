namespace JalraRex
{
	/// <summary>
	/// DataView manager for the accountNum range view.
	/// </summary>
	internal class TzNumRangeDVManager : TzDBDataViewManager
	{
		#region TzNumRangeDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzNumRangeDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvAccountNum; }
		}

		#endregion
	}
}
