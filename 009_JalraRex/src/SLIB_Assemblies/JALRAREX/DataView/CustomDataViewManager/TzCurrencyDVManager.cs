using System.Data;

namespace JalraRex
{
	internal partial class TzCurrencyDVManager : TzDBDataViewManager
	{
		#region TzCurrencyDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzCurrencyDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvCurrency; }
		}

		#endregion

	}
}
