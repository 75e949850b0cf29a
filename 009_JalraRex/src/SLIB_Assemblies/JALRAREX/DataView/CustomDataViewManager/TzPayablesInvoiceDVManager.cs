/*
 * Binds the shared invoice manager to creditor (payables) invoices. When the base invoice manager
 * builds a query in FillDBManager, it adds the criterion iftPersonRoleFID == (int)prCreditor
 * before the base fills the rest. HideOpenInvoiceFilter and RestoreOpenInvoiceFilter act on this
 * view's OpenInvoice criteria field.
 */
namespace JalraRex
{
	internal class TzPayablesInvoiceDVManager : TzInvoiceDVManager
	{
		#region TzPayablesInvoiceDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="JalraRex.TzNetClient"/> object</param>
		internal TzPayablesInvoiceDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region specialized abstract properties

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvPayablesInvoice; }
		}

		protected override System.Enum OpenInvoiceField
		{
			get
			{ 
				return IxtaVik.TzPayablesInvoiceDataView.OpenInvoice;
			}
		}

		/// <summary>
		/// Paired with PersonRoleInvoiceField, this gives the criterion personRoleFID ==
		/// (int)prCreditor, so only creditor rows are queried.
		/// </summary>
		protected override IxtaVik.TzPersonRole PersonRole
		{
			get
			{
				return IxtaVik.TzPersonRole.prCreditor;
			}
		}

		protected override System.Enum PersonRoleInvoiceField
		{
			get
			{
				return IxtaVik.TzInvoiceFilter.iftPersonRoleFID;
			}
		}
		protected override bool UseFiscalYearFilerOnExport
		{
			get { return false; }
		}
		#endregion
	}
}
