using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalraRex
{
	/// <summary>
	/// Datenansicht der Buchungen, aus TzPostingDVManager.cs hierher geteilt: Konstruktor, Art der Ansicht und die
	/// Kostenstellen-Filterung. Schema (FillSchema: braucht TzNetClient.GetCostCenterTable) und das Verbergen der Buchungen
	/// privater Konten (FillDBTable, HidePrivateAccountsPostings, OnPrepareExportedDS: Recht STbPrivateAccounts und
	/// Kontospalte ffPrivate fehlen im Schema) bleiben dort.
	/// </summary>
	internal partial class TzPostingDVManager : TzTransactionDVManager
	{
		#region TzPostingDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="JalraRex.TzNetClient"/> object</param>
		internal TzPostingDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvPosting; }
		}

		#endregion

		/// <summary>
		/// When we have the inheritance for postings
		/// </summary>
		internal override bool IsVirtualView
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Registers if to use the view "TC_PostingIsEqualCost"
		/// </summary>
		internal bool UseCCFilter
		{
			get
			{
				return m_dataView[IxtaVik.TzPostingDataView.CompanyContact].CriteriaField.SingleValue != null
				|| m_dataView[IxtaVik.TzPostingDataView.CompanyContact].CriteriaField.FirstValue != null
				|| m_dataView[IxtaVik.TzPostingDataView.CompanyContact].CriteriaField.LastValue != null;
			}
		}
	}
}
