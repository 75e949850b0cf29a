namespace JalraRex
{
	/// <summary>
	/// Partner data view manager for access on the partner view.
	/// </summary>
	internal class TzPartnerDVManager : TzDBDataViewManager
	{
		#region TzPartnerDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzPartnerDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvPartner; }
		}

		#endregion
	}
}
