namespace JalraRex
{
	/// <summary>
	/// Base-manager for TreeView views
	/// </summary>
	internal class TzFRTreeViewDVManager : TzDBDataViewManager
	{
		#region TzFRTreeViewManagers

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="JalraRex.TzNetClient"/>  object</param>
		internal TzFRTreeViewDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region FillSchema/FillMatchcodeSchema/FillData/SaveData

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get
			{
				return IxtaVik.TzDataViewEnum.dvFRTreeView;
			}
		}

		internal override IxtaVik.TzCommandError FillSchema()
		{
			IxtaVik.TzCommandError error = base.FillSchema();
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			return IxtaVik.TzCommandError.ceNone;
		}
		#endregion

		/// <summary>
		/// Gets whether the schema is always delivered
		/// </summary>
		protected override bool AlwaysWithSchema
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets or sets the FRTreeFID value of the TzFRTreeViewDataView.FRTreeViewFID field
		/// </summary>
		public int FRTreeFID
		{
			get
			{
				return m_dataView[IxtaVik.TzFRTreeViewDataView.FRTreeViewFID].CriteriaField.SingleValue != null ? (int)m_dataView[IxtaVik.TzFRTreeViewDataView.FRTreeViewFID].CriteriaField.SingleValue : -1;
			}
			set
			{
				m_dataView[IxtaVik.TzFRTreeViewDataView.FRTreeViewFID].CriteriaField.SingleValue = value;
			}
		}
	}
}
