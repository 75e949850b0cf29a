namespace JalraRex
{
	internal class TzDepreciationDVManager : TzDBDataViewManager
	{
		#region TzDepreciationDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzDepreciationDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvDeprecInitValue; }
		}

		#endregion
	}
}
