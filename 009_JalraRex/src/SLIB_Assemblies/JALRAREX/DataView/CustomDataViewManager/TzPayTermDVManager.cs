namespace JalraRex
{
	internal class TzPayTermDVManager : TzDBDataViewManager
	{
		#region TzPayTermDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="JalraRex.TzNetClient"/> object</param>
		internal TzPayTermDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvPaymentTerms; }
		}

		#endregion
	}
}
