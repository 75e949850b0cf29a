using System.Data;

namespace JalraRex
{
	/// <summary>
	/// We need to handle the InFlt/OpenInvoice specially for the customer usage.
	/// </summary>
	internal abstract partial class TzInvoiceDVManager : TzDBDataViewManager
	{
		#region TzHeaderInvocieDVManager
		/// <summary>
		/// we need to handle the Openinvoicefield specially for the customer usage
		/// </summary>
		private object openInvocieValue = null;

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzInvoiceDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}
		#endregion

		#region Abstract fields/properties
		/// <summary>
		/// Access to the open invoice criteria field
		/// </summary>
		protected abstract System.Enum OpenInvoiceField { get; }

		/// <summary>
		/// Access to the important filter for the matchcode connection
		/// </summary>
		protected abstract System.Enum PersonRoleInvoiceField { get; }

		/// <summary>
		/// Each derived type has a special personrole which fit for the view.
		/// </summary>
		protected abstract IxtaVik.TzPersonRole PersonRole { get; }
		#endregion

		#region HasStatic
		protected override bool HasStatic
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region HideOpenInvoiceFilter/RestoreOpenInvoiceFilter

		/// <summary>
		/// We need for the searchs always the full set
		/// </summary>
		internal void HideOpenInvoiceFilter()
		{
			this.openInvocieValue = m_dataView[this.OpenInvoiceField].CriteriaField.SingleValue;
			m_dataView[this.OpenInvoiceField].CriteriaField.SingleValue = null;
		}

		/// <summary>
		/// Restore the openinvoicefield filter value.
		/// </summary>
		internal void RestoreOpenInvoiceFilter()
		{
			m_dataView[this.OpenInvoiceField].CriteriaField.SingleValue = this.openInvocieValue;
		}

		#endregion

		#region FillDBManager
		internal override IxtaVik.TzCommandError FillDBManager(IxtaVik.TzDBManager dbm, bool onlyVisible)
		{
			dbm.Criteria.Add(this.PersonRoleInvoiceField, IxtaVik.TzSQLOperator.soEqual, (int)this.PersonRole);
			IxtaVik.TzCommandError error = base.FillDBManager(dbm, onlyVisible);
			return error;
		}
		#endregion
	}
}
