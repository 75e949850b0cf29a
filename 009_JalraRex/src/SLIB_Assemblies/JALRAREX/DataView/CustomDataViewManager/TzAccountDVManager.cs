using System.Data;
namespace JalraRex
{
	/// <summary>
	/// DataView manager for the account data view.
	/// </summary>
	internal partial class TzAccountDVManager : TzDBDataViewManager
	{

		#region TzAccountDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzAccountDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvAccount; }
		}

		#endregion

	}
}
