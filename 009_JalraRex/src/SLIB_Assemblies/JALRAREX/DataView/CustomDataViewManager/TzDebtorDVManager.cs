namespace JalraRex
{
	internal class TzDebtorDVManager : TzPartyDVManager
	{
		#region TzDebtorDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzDebtorDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvPartyDb; }
		}
	}
}
