/*
 * Lets the user pick one payment run and a with-details flag as report filter settings, on top of
 * the inherited report properties control. The constructor builds the read-only columns of the
 * payment run dropdown. Fill loads one dropdown item per row of the "Payment" table and reselects
 * the run whose ID matches the stored filter. Save writes the flag and the chosen run's ID back as
 * extra ReportFilter columns. Each item keeps its TzPaymentRunInfo in Tag, which is how Save gets
 * from the selected item back to the run ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{        
    /// <summary>
    /// The dtFilter, row and changed members used below are not declared here and come from
    /// TzBaseReportPropertiesControl; Fill and Save only add the two fields specific to this
    /// report.
    /// </summary>
    public class TzReportPaymentESRPropertiesControl : TzBaseReportPropertiesControl
    {
        #region Comtrols

        #region Buttons

        #endregion

        #region Text Edit

        #endregion

        #region Number Edit

        #endregion
        #region Date Edit

        #endregion

        #region ButtonEdit
        /// <summary>
        /// Its columns are defined in the constructor and its items in Fill, and its selected item
        /// decides the paymentFID that Save writes.
        /// </summary>
        private TzButtonEdit be_paymentRun;
        #endregion
        #region Label

        #endregion
        #region CheckBox
        /// <summary>
        /// Mapped to the withDetails filter column in both Fill and Save.
        /// </summary>
        private TzCheckBox chb_PaymentWithDetails;
        #endregion

        #region ComboBox

        #endregion
        #region TzUserRightCheckBox

        #endregion
        #region TzGroupBox

        #endregion
        #region DateControl

        #endregion
        #region TzReportFilter
        #endregion
        #region TzDatesFromTo

        #endregion
        #region TzTextInt32

        #endregion
        #endregion

        #region Constructors and Destructors
        public TzReportPaymentESRPropertiesControl(TzReportSettingsType reportSettings): base(reportSettings)
        {
            // InitializeComponent must run first because it creates the controls that the handler
            // hookup and column setup use. Localization runs after it so its IDs replace the
            // designer's placeholders (TextID 0, CaptionID -1).
            InitializeComponent();
            // Any check change goes through the inherited control_ValueChanged handler.
            chb_PaymentWithDetails.CheckedChanged += new System.EventHandler(this.control_ValueChanged);                       
            Localization();
            // Replaces the 472 x 137 size set in InitializeComponent.
            this.Size = new Size(320, 170);
            TzGridNumberEdit sm_paymentNum = new TzGridNumberEdit();
            sm_paymentNum.InputType = TzInputType.PositiveInteger;
            // Every column built below has AllowEdit false, so the grid only displays; the first
            // constructor argument (here "paymentNum") is the key Fill uses to set each cell.
            TzColumn col = new TzColumn("paymentNum", "PaymentRun#");
            col.EditControl = sm_paymentNum;
            col.TextAlign = HorizontalAlignment.Right;
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 47300;
            be_paymentRun.Columns.Add(col);
            // Only the run number column is registered for searching.
            be_paymentRun.AddSearchColumn(col);

            TzGridDatePicker gdp_PayDate = new TzGridDatePicker();
            gdp_PayDate.Name = "gdp_PayDate";
            col = new TzColumn("docDate", "Execution Date");
            col.Width = 80;
            col.EditControl = gdp_PayDate;
            col.AllowEdit = false;
            col.CaptionID = 47301;
            be_paymentRun.Columns.Add(col);

            TzGridDatePicker gdp_ValueDate = new TzGridDatePicker();
            gdp_ValueDate.Name = "gdp_ValueDate";
            col = new TzColumn("valueDate", "Value Date");
            col.Width = 80;
            col.EditControl = gdp_ValueDate;
            col.AllowEdit = false;
            col.CaptionID = 47308;
            be_paymentRun.Columns.Add(col);

            col = new TzColumn("accountCode", "Acc.");
            col.AllowEdit = false;
            col.Width = 60;
            col.TextAlign = HorizontalAlignment.Center;
            col.CaptionID = 47302;
            be_paymentRun.Columns.Add(col);

            TzGridNumberEdit gne_PayAmount = new TzGridNumberEdit();
            gne_PayAmount.Name = "gne_PayAmount";
            gne_PayAmount.InputType = TzInputType.Decimal;
            col = new TzColumn("amount", "Amount");
            col.Width = 80;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = gne_PayAmount;
            col.CaptionID = 47304;
            be_paymentRun.Columns.Add(col);

            col = new TzColumn("currencyCode", "Curr.");
            col.AllowEdit = false;
            col.Width = 60;
            col.CaptionID = 47303;
            be_paymentRun.Columns.Add(col);

            TzGridNumberEdit gne_FAmount = new TzGridNumberEdit();
            gne_FAmount.Name = "gne_FAmount";
            gne_FAmount.InputType = TzInputType.Decimal;
            col = new TzColumn("fcAmount", "F. Amount");
            col.Width = 80;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = gne_FAmount;
            col.CaptionID = 47306;
            be_paymentRun.Columns.Add(col);

            TzGridNumberEdit gne_RateAmount = new TzGridNumberEdit();
            gne_RateAmount.Name = "gne_RateAmount";
            gne_RateAmount.InputType = TzInputType.Decimal;
            col = new TzColumn("paymentRate", "Rate");
            col.Width = 60;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = gne_RateAmount;
            col.CaptionID = 47307;
            be_paymentRun.Columns.Add(col);

            TzGridNumberEdit gne_InvoiceCount = new TzGridNumberEdit();
            gne_InvoiceCount.Name = "gne_InvoiceCount";
            gne_InvoiceCount.InputType = TzInputType.PositiveInteger;
            col = new TzColumn("invoiceCount", "Invoices");
            col.Width = 70;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = gne_InvoiceCount;
            col.CaptionID = 47305;
            be_paymentRun.Columns.Add(col);

            col = new TzColumn("isPrinted", "Printed");
            col.Width = 60;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Center;
            col.EditControl = new TzGridCheckBox();
            col.CaptionID = 47351;
            be_paymentRun.Columns.Add(col);
            col = new TzColumn("isSent", "Sent");
            col.Width = 60;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Center;
            col.EditControl = new TzGridCheckBox();
            col.CaptionID = 47352;
            be_paymentRun.Columns.Add(col);

            TzGridCheckBox gcb_IsConfirmed = new TzGridCheckBox();
            col = new TzColumn("isConfirmed", "Is Confirmed");
            col.Width = 60;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Center;
            col.EditControl = gcb_IsConfirmed;
            col.CaptionID = 47350;
            be_paymentRun.Columns.Add(col);
          
            // Index 0 is the run number column, the first one added here; InitializeComponent left
            // this at -1.
            be_paymentRun.DefaultColumnIndex = 0;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Reads the filter after the base call, so dtFilter needs a first row whose withDetails
        /// converts to bool and whose paymentFID holds a Guid; DBNull there makes Convert.ToBoolean
        /// or the unboxing cast throw.
        /// </summary>
        public override void Fill(DataSet ds)
        {
            base.Fill(ds);
            chb_PaymentWithDetails.Checked = Convert.ToBoolean(dtFilter.Rows[0]["withDetails"]);
            Guid paymentFID = (Guid)dtFilter.Rows[0]["paymentFID"];

            // Items go into a local list and are added with one AddRange inside
            // BeginUpdate/EndUpdate. For three runs where the second has paymentID equal to
            // paymentFID, three items are added and the second becomes SelectedItem; with no match
            // or an empty table nothing is selected.
            DataTable table = ds.Tables["Payment"];
            System.Collections.ArrayList itemList = new System.Collections.ArrayList();
            be_paymentRun.BeginUpdate();
            TzRow targetItem = null;
            foreach (DataRow row in table.Rows)
            {
                TzPaymentRunInfo info = new TzPaymentRunInfo();
                info.Import(table, row);
                TzRow item = be_paymentRun.NewItem();
                item["paymentNum"].Value = info["paymentNum"].IntValue;
                item["docDate"].Value = info["docDate"].DateTimeValue;
                item["valueDate"].Value = info["valueDate"].DateTimeValue;
                item["accountCode"].Value = info["accountCode"].StringTrimValue;
                item["currencyCode"].Value = info["currencyCode"].StringTrimValue;
                item["amount"].Value = info["amount"].DecimalValue;
                item["fcAmount"].Value = info["fcAmount"].DecimalValue;
                item["paymentRate"].Value = info["paymentRate"].DecimalValue;
                item["invoiceCount"].Value = info["invoiceCount"].IntValue;
                item["isConfirmed"].Value = info["isConfirmed"].BooleanValue;
                item["isPrinted"].Value = info["isPrinted"].BooleanValue;
                item["isSent"].Value = info["isSent"].BooleanValue;
                // If several rows carry the stored ID, the last one seen wins because targetItem
                // is overwritten.
                if (info["paymentID"].GuidValue == paymentFID)
                {
                    targetItem = item;
                }
                // Save casts this Tag back to TzPaymentRunInfo, so each item must carry one.
                item.Tag = info;
                itemList.Add(item);
            }
            be_paymentRun.Items.AddRange(itemList);
            if (targetItem != null)
            {
                be_paymentRun.SelectedItem = targetItem;
            }
            be_paymentRun.EndUpdate();
            // Cleared after loading because setting Checked above can raise CheckedChanged, which
            // is wired to control_ValueChanged.
            changed = false;
        }
        /// <summary>
        /// Adds two columns to the base ReportFilter table and writes them into the inherited row;
        /// paymentFID is assigned only when a run is selected, and its column DefaultValue is
        /// Guid.Empty.
        /// </summary>
        public override DataSet Save()
        {
            DataSet ds = base.Save();
            DataTable table = ds.Tables["ReportFilter"];
            table.Columns.Add("withDetails", typeof(bool));
            table.Columns.Add("paymentFID", typeof(Guid)).DefaultValue = Guid.Empty;
            row["withDetails"] = chb_PaymentWithDetails.Checked;
            if (be_paymentRun.SelectedItem != null)
            {
                // The saved ID comes from info.ID, while Fill matches on the paymentID field of
                // the same kind of object.
                TzPaymentRunInfo info = (TzPaymentRunInfo)be_paymentRun.SelectedItem.Tag;
                row["paymentFID"] = info.ID.GuidValue;
            }
            return ds;
        }
        /// <summary>
        /// Runs after base localization; be_paymentRun gets both a literal button text and a
        /// ButtonTextID.
        /// </summary>
        public override void Localization()
        {
            base.Localization();
            chb_PaymentWithDetails.TextID = 93016;
            be_paymentRun.ButtonText = "ESR payment";
            be_paymentRun.CaptionID = 93095;
            be_paymentRun.ButtonTextID = 93209;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Designer layout: puts both controls on the inherited pnl_Fill and moves the inherited
        /// start page controls; the control's own size set here is replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chb_PaymentWithDetails = new TzCheckBox();
            this.be_paymentRun = new TzButtonEdit();
            this.pnl_Fill.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.be_paymentRun);
            this.pnl_Fill.Controls.Add(this.chb_PaymentWithDetails);
            this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
            this.pnl_Fill.Size = new System.Drawing.Size(472, 105);
            // 
            // de_StartPageNumber
            // 
            this.de_StartPageNumber.Location = new System.Drawing.Point(409, 8);
            // 
            // lbl_StartPageNumber
            // 
            this.lbl_StartPageNumber.Location = new System.Drawing.Point(292, 10);
            // 
            // chb_PaymentWithDetails
            // 
            this.chb_PaymentWithDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_PaymentWithDetails.Location = new System.Drawing.Point(3, 3);
            this.chb_PaymentWithDetails.Name = "chb_PaymentWithDetails";
            this.chb_PaymentWithDetails.Size = new System.Drawing.Size(280, 24);
            this.chb_PaymentWithDetails.TabIndex = 6;
            this.chb_PaymentWithDetails.TabStop = false;
            this.chb_PaymentWithDetails.Text = "With Details";
            this.chb_PaymentWithDetails.TextID = 0;
            // 
            // be_paymentRun
            // 
            this.be_paymentRun.ButtonText = "Payment Run";
            this.be_paymentRun.ButtonTextID = 0;
            this.be_paymentRun.ButtonWidth = 142;
            this.be_paymentRun.ButtonWidthPercent = 60;
            this.be_paymentRun.Caption = "TzForm";
            this.be_paymentRun.CaptionID = -1;
            this.be_paymentRun.DefaultColumnIndex = -1;
            this.be_paymentRun.DefaultValue = null;
            this.be_paymentRun.EditStyle = PelriDor.TzButtonEditStyle.DropDownReadOnly;
            this.be_paymentRun.EditText = "";
            this.be_paymentRun.FixedButton = false;
            this.be_paymentRun.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_paymentRun.IsBindingGrid = false;
            this.be_paymentRun.Location = new System.Drawing.Point(3, 33);
            this.be_paymentRun.Name = "be_paymentRun";
            this.be_paymentRun.ReadOnly = false;
            this.be_paymentRun.SelectedItem = null;
            this.be_paymentRun.Size = new System.Drawing.Size(238, 20);
            this.be_paymentRun.TabIndex = 12;
            this.be_paymentRun.UpdateDataHandler = null;
            this.be_paymentRun.Value = null;
            // 
            // TzReportPaymentESRPropertiesControl
            // 
            this.Name = "TzReportPaymentESRPropertiesControl";
            this.Size = new System.Drawing.Size(472, 137);
            this.pnl_Fill.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
