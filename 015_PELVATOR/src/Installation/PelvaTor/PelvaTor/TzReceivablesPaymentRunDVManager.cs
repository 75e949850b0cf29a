/*
 * Sets up the columns of the receivables payment-run grid on top of the shared payment-run
 * manager. InitSchema runs the base setup first. It then builds one read-only column per data-view
 * field, setting the width, alignment, caption resource id and, where needed, an edit control, and
 * registers each in Schema under the data-view constant. Some entries are wrapped in TzSchemaItem
 * to carry a static id. DoneSchema runs the base cleanup and then disposes the one control this
 * class owns itself.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	///<summary>
	///	Implements Receivables payment run manager
	///</summary>
	public class TzReceivablesPaymentRunDVManager : TzPaymentRunDVManager
	{
		/// <summary>
		/// Owned by this class alone: it is created in InitSchema, bound to the userName column,
		/// and disposed and cleared in DoneSchema.
		/// </summary>
		TzGridComboBox		gcb_UserAccount;		//	"column " "users"

		///<summary>
		///	DV manager constructor
		///</summary>
		public TzReceivablesPaymentRunDVManager(UI ui, TzDataViewMode mode) : base(ui, TzDataViewEnum.ReceivablesPaymentRun, mode) { }

		///<summary>
		///	DV manager constructor. Initial state is supplied as an argument.
		///</summary>
		public TzReceivablesPaymentRunDVManager(UI ui, TzDataViewMode mode, TzDVStateEnum initState) :
		base(ui, TzDataViewEnum.ReceivablesPaymentRun, mode, initState)
		{}

		#region Properties

		///<summary>
		///	Type of transaction required by this dataview
		///</summary>
		public override TzTransactionEditorType TransactionEditorType { get { return TzTransactionEditorType.Receivables_Run; } }

		///<summary>
		///	The flag that indicates whether the document is confirmed or not.
		///</summary>
		public override bool IsConfirmed { get {return DataView[TzReceivablesPaymentRunDataView.isConfirmed].CriteriaField.SingleValue != null &&
						(!(bool)DataView[TzReceivablesPaymentRunDataView.isConfirmed].CriteriaField.SingleValue);} }

		#endregion

		///<summary>
		///	Initializes function-specific columns
		///</summary>
		protected override void InitSchema()
		{
			// The base setup runs before any receivables column is added; DoneSchema keeps the
			// same order, calling the base cleanup before releasing this class's own control.
			base.InitSchema();

			// Created fresh on each InitSchema call, so a matching DoneSchema is needed to dispose
			// the previous instance before setup runs again.
			gcb_UserAccount		= new TzGridComboBox();

			TzColumn columnToAdd;

			// Local integer editor used only by the payment-number column, so no field keeps a
			// reference to it.
			TzGridNumberEdit gne = new TzGridNumberEdit();
			gne.InputType = TzInputType.Int;

			columnToAdd = new TzColumn("paymentNum", "PaymentRun#");
			columnToAdd.EditControl = gne;
			columnToAdd.TextAlign = HorizontalAlignment.Right;
			columnToAdd.Width = 80;
			// Every column in this method sets AllowEdit to false, so the grid only displays these
			// values and never edits them.
			columnToAdd.AllowEdit = false;
			columnToAdd.CaptionID = 47300;
			Schema.Add(TzReceivablesPaymentRunDataView.paymentNum, columnToAdd);

			// The date pickers go into fields this class does not declare, so they are inherited
			// members and stay reachable from the base manager after setup.
			gdp_PayDate = new TzGridDatePicker();
			gdp_PayDate.Name = "gdp_PayDate";
			columnToAdd = new TzColumn("docDate", "Execution Date");
			columnToAdd.Width = 80;
			columnToAdd.EditControl = gdp_PayDate;
			columnToAdd.AllowEdit = false;
			columnToAdd.CaptionID = 47301;
			Schema.Add(TzReceivablesPaymentRunDataView.docDate, columnToAdd);

			gdp_ValueDate = new TzGridDatePicker();
			gdp_ValueDate.Name = "gdp_ValueDate";
			columnToAdd = new TzColumn("valueDate", "Value Date");
			columnToAdd.Width = 80;
			columnToAdd.EditControl = gdp_ValueDate;
			columnToAdd.AllowEdit = false;
			columnToAdd.CaptionID = 47308;
			Schema.Add(TzReceivablesPaymentRunDataView.valueDate, columnToAdd);

			columnToAdd = new TzColumn("accountCode", "Acc.");
			columnToAdd.AllowEdit = false;
			columnToAdd.Width = 60;
			columnToAdd.TextAlign = HorizontalAlignment.Center;
			columnToAdd.CaptionID = 47302;
			// The account column reuses the inherited gbe_Account control as its editor instead of
			// creating a new one.
			columnToAdd.EditControl = gbe_Account;
			Schema.Add(TzReceivablesPaymentRunDataView.accountCode, columnToAdd);

			// Money input type, used for the local-currency amount column.
			gne_PayAmount = new TzGridNumberEdit();
			gne_PayAmount.Name = "gne_PayAmount";
			gne_PayAmount.InputType = TzInputType.Money;
			columnToAdd = new TzColumn("amount", "Amount");
			columnToAdd.Width = 80;
			columnToAdd.AllowEdit = false;
			columnToAdd.TextAlign = HorizontalAlignment.Right;
			columnToAdd.EditControl = gne_PayAmount;
			columnToAdd.CaptionID = 47304;
			Schema.Add(TzReceivablesPaymentRunDataView.amount, columnToAdd);

			columnToAdd = new TzColumn("currencyCode", "Curr.");
			columnToAdd.AllowEdit = false;
			columnToAdd.Width = 60;
			columnToAdd.CaptionID = 47303;
			Schema.Add(TzReceivablesPaymentRunDataView.currencyCode, columnToAdd);

			// A new editor instance is assigned to the same field for the foreign-currency amount.
			// The column keeps its own instance through EditControl, so each of the amount,
			// foreign amount and rate columns has a separate editor.
			gne_PayAmount = new TzGridNumberEdit();
			gne_PayAmount.Name = "gne_FAmount";
			gne_PayAmount.InputType = TzInputType.Money;
			columnToAdd = new TzColumn("fcAmount", "F. Amount");
			columnToAdd.Width = 80;
			columnToAdd.AllowEdit = false;
			columnToAdd.TextAlign = HorizontalAlignment.Right;
			columnToAdd.EditControl = gne_PayAmount;
			columnToAdd.CaptionID = 47306;
			Schema.Add(TzReceivablesPaymentRunDataView.fcAmount, columnToAdd);

			gne_PayAmount = new TzGridNumberEdit();
			gne_PayAmount.Name = "gne_RateAmount";
			// Same pattern as above, but with the PaymentRate input type, so the rate is formatted
			// differently from the money columns.
			gne_PayAmount.InputType = TzInputType.PaymentRate;
			columnToAdd = new TzColumn("paymentRate", "Rate");
			columnToAdd.Width = 60;
			columnToAdd.AllowEdit = false;
			columnToAdd.TextAlign = HorizontalAlignment.Right;
			columnToAdd.EditControl = gne_PayAmount;
			columnToAdd.CaptionID = 47307;
			Schema.Add(TzReceivablesPaymentRunDataView.paymentRate, columnToAdd);

			gne_InvoicesCount = new TzGridNumberEdit();
			gne_InvoicesCount.Name = "gne_InvoiceCount";
			gne_InvoicesCount.InputType = TzInputType.Int;
			columnToAdd = new TzColumn("invoiceCount", "Invoices");
			columnToAdd.Width = 70;
			columnToAdd.AllowEdit = false;
			columnToAdd.TextAlign = HorizontalAlignment.Right;
			columnToAdd.EditControl = gne_InvoicesCount;
			columnToAdd.CaptionID = 47305;
			Schema.Add(TzReceivablesPaymentRunDataView.invoiceCount, columnToAdd);

			columnToAdd = new TzColumn("isSent", "Sent");
			columnToAdd.Width = 60;
			columnToAdd.AllowEdit = false;
			columnToAdd.TextAlign = HorizontalAlignment.Center;
			columnToAdd.EditControl = new TzGridCheckBox();
			columnToAdd.CaptionID = 47352;
			// The three-argument TzSchemaItem attaches a static id to the column. The isSent and
			// isConfirmed entries are the only ones in this method that pass one.
			Schema.Add(new TzSchemaItem(TzReceivablesPaymentRunDataView.isSent, columnToAdd, (int)TzStaticObbenixId.TZ_RUN_IS_SENT));


			// Stored in an inherited field so other code in the manager can reach the confirmed
			// checkbox after setup.
			gcb_Confirmed = new TzGridCheckBox();
			columnToAdd = new TzColumn("isConfirmed", "Is Confirmed");
			columnToAdd.Width = 60;
			columnToAdd.AllowEdit = false;
			columnToAdd.TextAlign = HorizontalAlignment.Center;
			columnToAdd.EditControl = gcb_Confirmed;
			columnToAdd.CaptionID = 47350;
			Schema.Add(new TzSchemaItem(TzReceivablesPaymentRunDataView.isConfirmed, columnToAdd, (int)TzStaticObbenixId.TZ_IS_CONFIRMED));

			columnToAdd = new TzColumn("userName", "User");
			columnToAdd.Width = 60;
			columnToAdd.AllowEdit = false;
			// Binds the user column to the combo box owned by this class.
			columnToAdd.EditControl = gcb_UserAccount;
			columnToAdd.CaptionID = 34620; //	"column " "User"
			Schema.Add(new TzSchemaItem(TzReceivablesPaymentRunDataView.userName, columnToAdd));

			columnToAdd = new TzColumn("modifyDate", "Timestamp");
			columnToAdd.Width = 70;
			columnToAdd.AllowEdit = false;
			columnToAdd.EditControl = new TzGridDatePicker();
			columnToAdd.CaptionID = 34621;	//	"column " "timestamp"
			Schema.Add(new TzSchemaItem(TzReceivablesPaymentRunDataView.modifyDate, columnToAdd));

			columnToAdd = new TzColumn("freePartyNum", "FreeParty#");
			columnToAdd.Width = 40;
			columnToAdd.AllowEdit = false;
			columnToAdd.TextAlign = HorizontalAlignment.Right;
			columnToAdd.CaptionID = 34674;
			// Hidden, but still registered, so the field stays part of the schema even though the
			// grid does not show it.
			columnToAdd.Visible = false;
			Schema.Add(TzReceivablesPaymentRunDataView.freePartyNum, columnToAdd);

			TzGridCheckBox gdp_IsDeleted	= new TzGridCheckBox();
			columnToAdd = new TzColumn("isDeleted", "Is Deleted");
			columnToAdd.Width = 25;
			columnToAdd.AllowEdit = false;
			columnToAdd.CaptionID = 46583;	//	Is Removed
			// Also hidden; it is registered with its own checkbox editor, like the visible flag
			// columns.
			columnToAdd.Visible = false;
			columnToAdd.EditControl = gdp_IsDeleted;
			Schema.Add(TzReceivablesPaymentRunDataView.isDeleted, columnToAdd);

			// This picker is a local, unlike the pay and value date pickers, so no field refers to
			// it after setup.
			TzGridDatePicker gdp_SentDate = new TzGridDatePicker();
			gdp_SentDate.Name = "gdp_SentDate";
			columnToAdd = new TzColumn("sentDate", "Sent Date");
			columnToAdd.Width = 80;
			columnToAdd.EditControl = gdp_SentDate;
			columnToAdd.AllowEdit = false;
			columnToAdd.CaptionID = 47359;
			Schema.Add(TzReceivablesPaymentRunDataView.sentDate, columnToAdd);

			columnToAdd = new TzColumn("isInFile", "In File");
			columnToAdd.Width = 60;
			columnToAdd.AllowEdit = false;
			columnToAdd.TextAlign = HorizontalAlignment.Center;
			columnToAdd.EditControl = new TzGridCheckBox();
			columnToAdd.CaptionID = 47360;
			Schema.Add(new TzSchemaItem(TzReceivablesPaymentRunDataView.isInFile, columnToAdd));

			columnToAdd = new TzColumn("text", "Text");
			columnToAdd.Width = 333;
			columnToAdd.AllowEdit = false;
			columnToAdd.CaptionID = 47368;
			Schema.Add(new TzSchemaItem(TzReceivablesPaymentRunDataView.text, columnToAdd));

			columnToAdd = new TzColumn("state", "State");
			columnToAdd.Width = 60;
			columnToAdd.AllowEdit = false;
			// State is the only column here with filtering turned off, so users cannot filter the
			// grid by it.
			columnToAdd.AllowFiltering = false;
			columnToAdd.CaptionID = 47365;
			Schema.Add(new TzSchemaItem(TzReceivablesPaymentRunDataView.state, columnToAdd));

			columnToAdd = new TzColumn("bankMessage", "Bank Message");
			columnToAdd.Width = 333;
			columnToAdd.AllowEdit = false;
			columnToAdd.CaptionID = 47371;
			Schema.Add(new TzSchemaItem(TzReceivablesPaymentRunDataView.bankMessage, columnToAdd));
		}

		///<summary>
		///	Dissposes schema-related objects
		///</summary>
		protected override void DoneSchema()
		{
			base.DoneSchema();

			// The null check lets DoneSchema run even if InitSchema never ran. Clearing the field
			// afterwards stops a second call from disposing the same control twice.
			if (gcb_UserAccount != null)
			{
				gcb_UserAccount.Dispose();
				gcb_UserAccount	= null;
			}
		}
	}
}
