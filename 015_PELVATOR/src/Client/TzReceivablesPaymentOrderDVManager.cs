/*
 * Sets up a grid view of receivables payment orders on top of the shared payment-order view
 * manager. The view identity is fixed to the receivables kind, and the grid gets a context-menu
 * command that passes a PAIN008 request to the inherited GeneratePaymentOrder. InitGrid and
 * InitSchema call their base versions first, so the inherited menu items and columns are in place
 * before this class adds its own. Columns are keyed by data-view enum members, and number and date
 * edit controls set how their values are shown.
 */
using System;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public class TzReceivablesPaymentOrderDVManager : TzPaymentOrderDVManager
	{
		/// <summary>
		/// Both constructors pass RECEIVABLES_PAYMENT_ORDER to the base, so callers choose only the
		/// mode and, with the second overload, an initial state.
		/// </summary>
		public TzReceivablesPaymentOrderDVManager(
			UI ui,
			TzDataViewMode mode)
			: base(ui, TzDataViewEnum.RECEIVABLES_PAYMENT_ORDER, mode)
		{ }

		public TzReceivablesPaymentOrderDVManager(
			UI ui,
			TzDataViewMode mode,
			TzDVStateEnum initState)
			: base(ui, TzDataViewEnum.RECEIVABLES_PAYMENT_ORDER, mode, initState)
		{ }
		#region Virtual functions from TzDataViewManager
		/// <summary>
		/// Fixed localization id returned for this view's static text.
		/// </summary>
		protected override int StaticViewLocalizationFID
		{
			get { return 520132; }
		}

		protected override void InitGrid()
		{
			base.InitGrid();

			var mgi = new TzMenuItem("Generate PAIN008", OnGeneratePAIN008_Click);
			mgi.TextID = 47376;
			// Registered with TzContextMenuItemEnabled.Selected and no extra argument; a click
			// runs OnGeneratePAIN008_Click.
			Grid.AddMenuItem(mgi, TzContextMenuItemEnabled.Selected, null);
		}

		protected override void InitSchema()
		{
			base.InitSchema();

			TzColumn col;

			// An Int64 number editor shows order numbers as whole numbers. Every column added here
			// sets AllowEdit to false, so these fields are display-only in the grid.
			var oic = new TzGridNumberEdit();
			oic.InputType = TzInputType.Int64;
			col = new TzColumn(TzReceivablesPaymentOrderDataView.orderNum.ToString(), "Order#");
			col.EditControl = oic;
			col.TextAlign = HorizontalAlignment.Right;
			col.Width = 80;
			col.AllowEdit = false;
			col.CaptionID = 47363;
			Schema.Add(TzReceivablesPaymentOrderDataView.orderNum, col);

			var sdoc = new TzGridDatePicker();
			col = new TzColumn(TzReceivablesPaymentOrderDataView.sendDate.ToString(), "Send date");
			col.EditControl = sdoc;
			col.TextAlign = HorizontalAlignment.Right;
			col.Width = 80;
			col.AllowEdit = false;
			col.CaptionID = 47372;
			Schema.Add(TzReceivablesPaymentOrderDataView.sendDate, col);

			col = new TzColumn(TzReceivablesPaymentOrderDataView.state.ToString(), "State");
			col.Width = 80;
			col.AllowEdit = false;
			// State is the only column added here that turns off filtering.
			col.AllowFiltering = false;
			col.CaptionID = 47365;
			Schema.Add(TzReceivablesPaymentOrderDataView.state, col);

			col = new TzColumn(TzReceivablesPaymentOrderDataView.orderType.ToString(), "Order Type");
			col.Width = 80;
			col.AllowEdit = false;
			col.CaptionID = 47366;
			Schema.Add(TzReceivablesPaymentOrderDataView.orderType, col);

			col = new TzColumn(TzReceivablesPaymentOrderDataView.userName.ToString(), "User Name");
			col.Width = 80;
			col.AllowEdit = false;
			col.CaptionID = 47367;
			Schema.Add(TzReceivablesPaymentOrderDataView.userName, col);

			col = new TzColumn(TzReceivablesPaymentOrderDataView.text.ToString(), "Text");
			col.Width = 100;
			col.AllowEdit = false;
			col.CaptionID = 47368;
			Schema.Add(TzReceivablesPaymentOrderDataView.text, col);

			var ic = new TzGridNumberEdit();
			ic.InputType = TzInputType.Int64;
			col = new TzColumn(TzReceivablesPaymentOrderDataView.invoiceCount.ToString(), "Invoices");
			col.EditControl = ic;
			col.TextAlign = HorizontalAlignment.Right;
			col.Width = 80;
			col.AllowEdit = false;
			col.CaptionID = 47369;
			Schema.Add(TzReceivablesPaymentOrderDataView.invoiceCount, col);

			var ta = new TzGridNumberEdit();
			// The Money input type formats the total amount, unlike the Int64 editors used for the
			// order number and invoice count.
			ta.InputType = TzInputType.Money;
			col = new TzColumn(TzReceivablesPaymentOrderDataView.totalAmount.ToString(), "Total Amount");
			col.EditControl = ta;
			col.TextAlign = HorizontalAlignment.Right;
			col.Width = 80;
			col.AllowEdit = false;
			col.CaptionID = 47370;
			Schema.Add(TzReceivablesPaymentOrderDataView.totalAmount, col);

			col = new TzColumn(TzReceivablesPaymentOrderDataView.bankMessage.ToString(), "Bank Message");
			col.Width = 100;
			col.AllowEdit = false;
			col.CaptionID = 47371;
			Schema.Add(TzReceivablesPaymentOrderDataView.bankMessage, col);

			var sdoc2 = new TzGridDatePicker();
			col = new TzColumn(TzPayablesPaymentOrderDataView.creationDate.ToString(), "Creation date");
			col.EditControl = sdoc2;
			col.TextAlign = HorizontalAlignment.Right;
			col.Width = 80;
			col.AllowEdit = false;
			col.CaptionID = 47373;
			Schema.Add(TzPayablesPaymentOrderDataView.creationDate, col);
		}
		#endregion

		#region Event handling
		/// <summary>
		/// The sender and event arguments are ignored; every click requests the PAIN008 order type
		/// from the inherited generator.
		/// </summary>
		private void OnGeneratePAIN008_Click(
			object sender,
			EventArgs e)
		{
			GeneratePaymentOrder(TzPaymentOrderType.PAIN008);
		}
		#endregion
	}
}
