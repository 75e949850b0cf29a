namespace JalraRex
{
	internal class TzPayablesPaymentRunsDVManager : TzPaymentDVManager
	{
		#region TzReceivablesPaymentRunsDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzPayablesPaymentRunsDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		protected override bool HasStatic
		{
			get
			{
				return false;
			}
		}
		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvPayablesPaymentRuns; }
		}

		#endregion

		/// <summary>
		/// Access to the criteriafield
		/// </summary>
		public IxtaVik.TzCriteriaFieldAttribute Confirmed
		{
			get { return m_dataView[IxtaVik.TzPayablesPaymentRunDataView.Confirmed].CriteriaField; }
		}

		/// <summary>
		/// Get if the criteriafield is filled
		/// </summary>
		public override bool IsConfirmed
		{
			get
			{
				return m_dataView[IxtaVik.TzPayablesPaymentRunDataView.Confirmed].CriteriaField.SingleValue != null && (bool)m_dataView[IxtaVik.TzPayablesPaymentRunDataView.Confirmed].CriteriaField.SingleValue;
			}
		}

	}
}
