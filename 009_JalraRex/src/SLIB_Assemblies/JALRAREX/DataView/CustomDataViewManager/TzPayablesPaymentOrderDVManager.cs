namespace JalraRex
{
	/// <summary>
	/// This are lists of manual collected invoices
	/// </summary>
	internal class TzPayablesPaymentOrderDVManager : TzPaymentDVManager
	{
		#region TzPayablesPaymentOrderDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzPayablesPaymentOrderDVManager(TzNetClient TZ_CI)
			: base(TZ_CI)
		{
		}

		#endregion

		#region HasStatic

		protected override bool HasStatic
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvPayablesOrder; }
		}

		#endregion
	}
}
