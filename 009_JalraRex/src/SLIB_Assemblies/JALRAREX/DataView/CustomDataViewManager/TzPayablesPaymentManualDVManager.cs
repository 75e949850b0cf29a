namespace JalraRex
{
	internal class TzPayablesManualPaymentsDVManager : TzPaymentDVManager
	{
		#region TzPayablesPaymentManualDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzPayablesManualPaymentsDVManager(TzNetClient TZ_CI)
			: base(TZ_CI)
		{
		}

		#endregion
		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvPayablesManualPayments; }
		}

		#endregion

		#region ResetPaymentType/ResetDates

		/// <summary>
		/// We want to protect the order from switching the payment type.
		/// In the manual payments window this filter is not available
		/// </summary>
		internal void ResetPaymentType()
		{
			m_dataView[IxtaVik.TzPayablesManualPaymentDataView.PaymentType].CriteriaField.SingleValue = null;
			m_dataView[IxtaVik.TzPayablesManualPaymentDataView.PaymentType].CriteriaField.FirstValue = null;
			m_dataView[IxtaVik.TzPayablesManualPaymentDataView.PaymentType].CriteriaField.LastValue = null;
		}

		/// <summary>
		/// We need for the searchs always the full set
		/// </summary>
		internal void ResetDates()
		{
			m_dataView[IxtaVik.TzPayablesManualPaymentDataView.PayDate].CriteriaField.SingleValue = null;
			m_dataView[IxtaVik.TzPayablesManualPaymentDataView.PayDate].CriteriaField.FirstValue = null;
			m_dataView[IxtaVik.TzPayablesManualPaymentDataView.PayDate].CriteriaField.LastValue = null;
		}
		#endregion

		/// <summary>
		/// Access to the Confirmed field
		/// </summary>
		public IxtaVik.TzCriteriaFieldAttribute Confirmed
		{
			get { return m_dataView[IxtaVik.TzPayablesManualPaymentDataView.Confirmed].CriteriaField; }
		}
	}
}
