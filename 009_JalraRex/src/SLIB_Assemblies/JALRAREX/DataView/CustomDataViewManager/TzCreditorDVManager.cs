namespace JalraRex
{
	internal class TzCreditorDVManager : TzPartyDVManager
	{
		#region TzCreditorDVManagers

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzCreditorDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvPartyCr;}
		}
	}
}
