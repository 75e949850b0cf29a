using System.Data;

namespace JalraRex 
{
	/// <summary>
	/// DataView manager for the fiscalYear view.
	/// </summary>
	/// <remarks>
	/// This service is special. Because this is the service 
	/// for the activation of the fiscal year, this is the only
	/// service which can have calls without fiscal year.
	/// </remarks>
	internal partial class TzFiscalYearDVManager : TzDBDataViewManager
	{

		#region TzFRTreeViewManagers

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzFiscalYearDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		protected override bool AlwaysWithSchema
		{
			get
			{
				return true;
			}
		}

		#region FillSchema/FillMatchcodeSchema/FillData/SaveData

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvYearRange; }
		}

		#endregion
	}
}
