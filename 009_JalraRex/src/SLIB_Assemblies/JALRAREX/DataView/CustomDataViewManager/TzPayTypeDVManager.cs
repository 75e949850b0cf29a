namespace JalraRex
{
	/// <summary>
	/// DataView manager for the payType data view.
	/// </summary>
	internal class TzPayTypeDVManager : TzDBDataViewManager
	{
		#region TzPayTypeDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzPayTypeDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvPaymentType; }
		}

		#endregion
	}
}
