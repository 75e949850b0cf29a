/*
 * Builds the property panel for payment-run reports. The constructor lays out the payment-run
 * picker grid and shows only the options that suit the report type. Fill loads saved filter values
 * and the payment table, and Save writes the current choices back into the ReportFilter table.
 * chb_PaymentRunAllPaymentRuns_CheckedChanged rebuilds the picker list from the copied payment
 * table, filtered by fiscal year or by confirmation state, and keeps the chosen run selected by
 * its ID across rebuilds. The fields filled, firstTime and paymentRunFID tie this together: the
 * list stays empty until Fill has run, and the first rebuild selects the run stored in the filter
 * rather than the grid's current selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzReportPaymentRunPropertiesControl : TzBaseReportPropertiesControl
    {
        public TzReportPaymentRunPropertiesControl(TzReportSettingsType reportSettings)
            : base(reportSettings)
        {
            InitializeComponent();

            // Every option control reports its changes through control_ValueChanged, so any edit
            // in this panel goes through the same handler.
            chb_combineFremdwahrung.CheckedChanged += control_ValueChanged;
            chb_CombineRoterES.CheckedChanged += control_ValueChanged;
            chb_paymentRun_withDetails.CheckedChanged += control_ValueChanged;
            chb_PaymentRunNotConfirmed.CheckedChanged += control_ValueChanged;
            chb_PaymentWithDetails.CheckedChanged += control_ValueChanged;

            be_paymentRun.SelectedItemChanged += control_ValueChanged;

            // The not-confirmed checkbox has a second handler that rebuilds the picker list,
            // because this option changes which runs can be chosen and is not only a report
            // option.
            chb_PaymentRunNotConfirmed.CheckedChanged += chb_PaymentRunAllPaymentRuns_CheckedChanged;
            be_paymentRun.EditKeyDown += be_paymentRun_EditKeyDown;

            Localization();

            // The column names here match the TzRow keys that the list rebuild fills, so renaming
            // a column means changing both places.
            be_paymentRun.Columns.Add(
                new TzColumn("paymentNum", "PaymentRun#")
                {
                    EditControl = new TzGridNumberEdit() { InputType = TzInputType.Integer },
                    TextAlign = HorizontalAlignment.Right,
                    Width = 80,
                    AllowEdit = false,
                    CaptionID = 47300
                },
            -1);
            // Column 0 (the run number) is the search column and also the default column set
            // below, so typing in the picker looks runs up by number.
            be_paymentRun.AddSearchColumn(be_paymentRun.Columns[0]);


            be_paymentRun.Columns.Add(
                new TzColumn("docDate", "Execution Date")
                {
                    Width = 80,
                    EditControl = new TzGridDatePicker() { Name = "gdp_PayDate" },                    
                    AllowEdit = false,
                    CaptionID = 47301
                }
            , -1);

            be_paymentRun.Columns.Add(
              new TzColumn("valueDate", "Value Date")
              {
                  Width = 80,
                  EditControl = new TzGridDatePicker() { Name = "gdp_ValueDate" },                  
                  AllowEdit = false,
                  CaptionID = 47308
              }
            , -1);


            be_paymentRun.Columns.Add(
                new TzColumn("accountCode", "Acc.")
                {
                    AllowEdit = false,
                    Width = 60,
                    TextAlign = HorizontalAlignment.Center,
                    CaptionID = 47302
                },
            -1);

            be_paymentRun.Columns.Add(
                new TzColumn("amount", "Amount")
                {
                    Width = 80,
                    AllowEdit = false,
                    TextAlign = HorizontalAlignment.Right,
                    EditControl = new TzGridNumberEdit() { Name = "gne_PayAmount", InputType = TzInputType.Decimal2 },
                    CaptionID = 47304
                }
            , -1);


            be_paymentRun.Columns.Add(
                new TzColumn("currencyCode", "Curr.")
                {
                    AllowEdit = false,
                    Width = 60,
                    CaptionID = 47303
                }
            , -1);

            be_paymentRun.Columns.Add(
               new TzColumn("fcAmount", "F. Amount")
               {
                   Width = 80,
                   AllowEdit = false,
                   TextAlign = HorizontalAlignment.Right,
                   EditControl = new TzGridNumberEdit() { Name = "gne_FAmount", InputType = TzInputType.Decimal2 },
                   CaptionID = 47306
               }
             , -1);

            be_paymentRun.Columns.Add(
                new TzColumn("paymentRate", "Rate")
                {
                    Width = 60,
                    AllowEdit = false,
                    TextAlign = HorizontalAlignment.Right,
                    EditControl = new TzGridNumberEdit() { Name = "gne_RateAmount", InputType = TzInputType.Decimal2 },
                    CaptionID = 47307
                }
             , -1);

            be_paymentRun.Columns.Add(
                new TzColumn("invoiceCount", "Invoices")
                {
                    Width = 70,
                    AllowEdit = false,
                    TextAlign = HorizontalAlignment.Right,
                    EditControl = new TzGridNumberEdit() { Name = "gne_InvoiceCount", InputType = TzInputType.Integer },
                    CaptionID = 47305
                }
            , -1);

            be_paymentRun.Columns.Add(
                new TzColumn("isPrinted", "Printed")
                {
                    Width = 60,
                    AllowEdit = false,
                    TextAlign = HorizontalAlignment.Center,
                    EditControl = new TzGridCheckBox(),
                    CaptionID = 47351
                }
            , -1);


            be_paymentRun.Columns.Add(
                new TzColumn("isSent", "Sent")
                {
                    Width = 60,
                    AllowEdit = false,
                    TextAlign = HorizontalAlignment.Center,
                    EditControl = new TzGridCheckBox(),
                    CaptionID = 47352
                }
            , -1);

            be_paymentRun.Columns.Add(
                new TzColumn("isConfirmed", "Is Confirmed")
                {
                    Width = 60,
                    AllowEdit = false,
                    TextAlign = HorizontalAlignment.Center,
                    EditControl = new TzGridCheckBox(),
                    CaptionID = 47350
                }
            , -1);

            be_paymentRun.DefaultColumnIndex = 0;
            // Each report type shows only its own options and gets its own panel height. Report
            // types not listed here keep the layout that InitializeComponent produced.
            switch (ReportSettings)
            {
                case TzReportSettingsType.AvisoOutgoingPayments:
                    this.Size = new Size(330, 230);                    
                    gb_AddressPlace.Visible = true;
                    chb_paymentRun_withDetails.Visible = false;
                    chb_combineFremdwahrung.Visible = false;
                    chb_CombineRoterES.Visible = false;
                    break;
                case TzReportSettingsType.AvisoOutgoingPaymentsList:                   
                    this.Size = new Size(330, 215);
                    gb_AddressPlace.Visible = false;
                    chb_paymentRun_withDetails.Visible = true;
                    chb_combineFremdwahrung.Visible = false;
                    chb_CombineRoterES.Visible = false;
                    break;
                case TzReportSettingsType.BookPaymentRunOdgo:
                    gb_AddressPlace.Visible = false;
                    chb_paymentRun_withDetails.Visible = false;
                    chb_combineFremdwahrung.Visible = true;
                    chb_CombineRoterES.Visible = true;                   
                    this.Size = new Size(330, 240);                   
                    break;
            }
        }

        /// <summary>
        /// This is subscribed in Fill, so the picker gets focus once the host form is first shown.
        /// </summary>
        private void ParentForm_Shown(object sender, EventArgs e)
        {
            be_paymentRun.Focus();

        }

        /// <summary>
        /// Stays false until Fill has loaded dtPaymentRun. The list rebuild returns early until
        /// then, so CheckedChanged events raised while controls are being set up do nothing.
        /// </summary>
        bool filled;

        /// <summary>
        /// Holds the ID of the run to reselect after a rebuild. Fill seeds it from the saved
        /// filter, and later rebuilds replace it with the grid's current selection.
        /// </summary>
        Guid paymentRunFID = Guid.Empty;

        public override void Fill(DataSet ds)
        {
            // dtFilter comes from the base Fill. Its first row must hold the columns read below; a
            // DBNull there makes Convert.ToBoolean or the Guid cast throw.
            base.Fill(ds);

            // Each report type reads only the options it shows, matching the visibility set in the
            // constructor.
            switch (ReportSettings)
            {                
                case TzReportSettingsType.AvisoOutgoingPaymentsList:                    
                    chb_PaymentWithDetails.Checked = Convert.ToBoolean(dtFilter.Rows[0]["withDetails"]);
                    break;
                case TzReportSettingsType.BookPaymentRunOdgo:
                    bool combineRoterES = Convert.ToBoolean(dtFilter.Rows[0]["combineRoterES"]);
                    bool combineFremdwahrung = Convert.ToBoolean(dtFilter.Rows[0]["combineFremdwahrung"]);

                    chb_CombineRoterES.Checked = combineRoterES;
                    chb_combineFremdwahrung.Checked = combineFremdwahrung;
                    break;
                case TzReportSettingsType.AvisoOutgoingPayments:
                    if (Convert.ToBoolean(dtFilter.Rows[0]["isLeftPosition"]))
                    {
                        rb_Left.Checked = true;
                    }
                    else
                    {
                        rb_Right.Checked = true;
                    }
                    break;
            }

            paymentRunFID = (Guid)dtFilter.Rows[0]["paymentFID"];

            // The payment table is copied, so later rebuilds work from this snapshot and not from
            // the caller's DataSet.
            dtPaymentRun = ds.Tables["Payment"].Copy();
            // Setting this checkbox can raise CheckedChanged, but filled is still false at this
            // point, so no rebuild happens here.
            chb_PaymentRunNotConfirmed.Checked = Convert.ToBoolean(dtFilter.Rows[0]["onlyNotConfirmed"]);
            // The checkbox assignments above raise CheckedChanged, which is wired to
            // control_ValueChanged. changed is cleared after them, and only then is filled set.
            changed = false;
            filled = true;
            // The list is built once here by an explicit call. Because firstTime is still true,
            // the rebuild keeps the paymentRunFID read from the filter and preselects the saved
            // run.
            chb_PaymentRunAllPaymentRuns_CheckedChanged(null, EventArgs.Empty);
            firstTime = false;
            this.ParentForm.Shown += ParentForm_Shown;


        }

        /// <summary>
        /// Сохраняет заполненую инфу в DataTable
        /// </summary>
        /// <returns></returns>
        public override DataSet Save()
        {
 
            // The base Save supplies the ReportFilter table. This panel adds its own columns and
            // then writes the values for every report type, including options that are hidden.
            DataSet dsReportFilter = base.Save();

            DataTable dtFilter = dsReportFilter.Tables["ReportFilter"];
            // The Guid.Empty default covers new rows when no run is selected in the picker.
            dtFilter.Columns.Add("paymentFID", typeof(Guid)).DefaultValue = Guid.Empty;
            dtFilter.Columns.Add("onlyNotConfirmed", typeof(bool));
            dtFilter.Columns.Add("withDetails", typeof(bool));
            dtFilter.Columns.Add("combineRoterES", typeof(bool));
            dtFilter.Columns.Add("combineFremdwahrung", typeof(bool));
            dtFilter.Columns.Add("isLeftPosition", typeof(bool));


            row["onlyNotConfirmed"] = chb_PaymentRunNotConfirmed.Checked;
            row["withDetails"] = chb_PaymentWithDetails.Checked;
           

            // Without a selection, paymentFID is left as it is.
            if ((TzRow)be_paymentRun.SelectedItem != null)
            {
                TzPaymentRunInfo paymentRun = (TzPaymentRunInfo)be_paymentRun.SelectedItem.Tag;
                row["paymentFID"] = paymentRun.ID.GuidValue;
            }

            row["combineFremdwahrung"] = chb_combineFremdwahrung.Checked;
            row["combineRoterES"] = chb_CombineRoterES.Checked;
            row["isLeftPosition"] = rb_Left.Checked;

            return dsReportFilter;
        }

        public override void Localization()
        {
            base.Localization();
            // The two details checkboxes share text ID 93016, so they show the same label in their
            // different report types.
            chb_PaymentWithDetails.TextID = 93016;
            chb_CombineRoterES.TextID = 93092;
            chb_combineFremdwahrung.TextID = 93093;
            chb_PaymentRunNotConfirmed.TextID = 93094;
            chb_paymentRun_withDetails.TextID = 93016;
            be_paymentRun.CaptionID = 93095;
            be_paymentRun.ButtonTextID = 93096;
            gb_AddressPlace.TextID = 93217;
            rb_Left.TextID = 93218;
            rb_Right.TextID = 93219;

        }

        bool firstTime = true;

        /// <summary>
        /// Rebuilds the picker list from dtPaymentRun and keeps the previous selection if that run
        /// still passes the filter. BeginUpdate and EndUpdate wrap the rebuild so the grid is not
        /// redrawn for each added row.
        /// </summary>
        void chb_PaymentRunAllPaymentRuns_CheckedChanged(object sender, EventArgs e)
        {
            if (!filled)
            {
                return;
            }


            bool onlyNotConfirmed = chb_PaymentRunNotConfirmed.Checked;
            ArrayList list = new ArrayList();

            be_paymentRun.BeginUpdate();

            // After the first build, the run to keep is the one the user has selected now. If
            // nothing is selected, Guid.Empty is used, and the loop below then reselects a run
            // only if its paymentID equals Guid.Empty.
            if (!firstTime)
            {
                if (be_paymentRun.SelectedItem != null)
                {
                    paymentRunFID = ((TzPaymentRunInfo)be_paymentRun.SelectedItem.Tag)["paymentID"].GuidValue;
                }
                else
                {
                    paymentRunFID = Guid.Empty;
                }
            }

            be_paymentRun.Items.Clear();

            TzRow matchRow = null;

            foreach (DataRow row in dtPaymentRun.Rows)
            {
                TzPaymentRunInfo payment = new TzPaymentRunInfo();
                payment.Import(dtPaymentRun, row);
                DateTime startDate = TzClient.Instance.FiscalYear.DateFrom;
                DateTime endDate = TzClient.Instance.FiscalYear.DateUntil;
                DateTime docDate = payment["docDate"].DateTimeValue;
                // With the box unchecked, every run whose docDate falls within the current fiscal
                // year is shown, confirmed or not. With the box checked, every unconfirmed run is
                // shown whatever its date. For example, a confirmed run inside the year is shown
                // when the box is unchecked and hidden when it is checked. An unconfirmed run from
                // an earlier year is hidden when the box is unchecked and shown when it is
                // checked.
                if ((docDate >= startDate
                    && docDate <= endDate
                    || onlyNotConfirmed)
                    && (!onlyNotConfirmed || (onlyNotConfirmed == (!payment["isConfirmed"].BooleanValue))))
                {


                    TzRow itemRow = be_paymentRun.NewItem();
                    itemRow["paymentNum"].Value = payment["paymentNum"].IntValue;
                    itemRow["docDate"].Value = payment["docDate"].DateTimeValue;
                    itemRow["valueDate"].Value = payment["valueDate"].DateTimeValue;
                    itemRow["accountCode"].Value = payment["accountCode"].StringTrimValue;
                    itemRow["currencyCode"].Value = payment["currencyCode"].StringTrimValue;
                    itemRow["amount"].Value = payment["amount"].DecimalValue;
                    itemRow["fcAmount"].Value = payment["fcAmount"].DecimalValue;
                    itemRow["paymentRate"].Value = payment["paymentRate"].DecimalValue;
                    itemRow["invoiceCount"].Value = payment["invoiceCount"].IntValue;
                    itemRow["isConfirmed"].Value = payment["isConfirmed"].BooleanValue;
                    itemRow["isPrinted"].Value = payment["isPrinted"].BooleanValue;
                    itemRow["isSent"].Value = payment["isSent"].BooleanValue;

                    // If no row matches, for example because the selected run is filtered out, the
                    // rebuilt list has no selection.
                    if (payment["paymentID"].GuidValue == paymentRunFID)
                    {
                        matchRow = itemRow;
                    }
                    // The full TzPaymentRunInfo goes into Tag, and Save and the next rebuild read
                    // the run ID from it.
                    itemRow.Tag = payment;
                    list.Add(itemRow);
                }
            }

            // The rows are added in one AddRange call, and the selection is set only after the
            // items exist in the grid.
            be_paymentRun.Items.AddRange(list);

            if (matchRow != null)
            {
                be_paymentRun.SelectedItem = matchRow;
            }

            be_paymentRun.EndUpdate();


        }

        /// <summary>
        /// Typing in the picker unchecks the not-confirmed filter, which triggers a rebuild and
        /// switches the list back to the fiscal-year view.
        /// </summary>
        private void be_paymentRun_EditKeyDown(object sender, EventArgs e)
        {
            if (chb_PaymentRunNotConfirmed.Checked)
            {
                chb_PaymentRunNotConfirmed.Checked = false;
            }
        }
    }
}
