namespace JalraRex
{
	internal class TzReceivablesESRPaymentsDVManager : TzPaymentDVManager
	{
		#region TzReceivablesESRPaymentsDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="JalraRex.TzNetClient"/> object</param>
		internal TzReceivablesESRPaymentsDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvReceivablesESRPayments; }
		}

		#endregion

		/// <summary>
		/// Get if the criteriafield is filled
		/// </summary>
		public override bool IsConfirmed
		{
			get
			{
				return m_dataView[IxtaVik.TzReceivablesESRPaymentDataView.Confirmed].CriteriaField.SingleValue != null && (bool)m_dataView[IxtaVik.TzReceivablesESRPaymentDataView.Confirmed].CriteriaField.SingleValue;
			}
		}
	}
}
