/*
 * Lets the user set a with-details flag and a from/until date range as report filter settings, on
 * top of the inherited report properties control. Fill loads both from the first filter row, and
 * Save adds them as new ReportFilter columns. The date picker is limited to the range given by the
 * inherited dtFYFrom and dtFYTo.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{        
    public class TzReportPaymentPropertiesControl : TzBaseReportPropertiesControl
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

        #endregion
        #region Label

        #endregion
        #region CheckBox
        /// <summary>
        /// Supplies dateFrom and dateUntil for Fill and Save.
        /// </summary>
        private TzDatesFromTo dates_FromTO;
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
        public TzReportPaymentPropertiesControl(TzReportSettingsType reportSettings): base(reportSettings)
        {
            InitializeComponent();
            chb_PaymentWithDetails.CheckedChanged += new System.EventHandler(this.control_ValueChanged);                       
            // Set after InitializeComponent so the inherited fiscal year bounds replace the
            // designer's 1753 to 9999 limits.
            dates_FromTO.MinValue = dtFYFrom;
            dates_FromTO.MaxValue = dtFYTo;
            Localization();
            this.Size = new System.Drawing.Size(465, 200);            
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Needs withDetails, dateFrom and dateUntil in the first filter row; the Convert calls
        /// throw if any of them is DBNull.
        /// </summary>
        public override void Fill(DataSet ds)
        {
            base.Fill(ds);
            chb_PaymentWithDetails.Checked = Convert.ToBoolean(dtFilter.Rows[0]["withDetails"]);
            dates_FromTO.DateTo = Convert.ToDateTime(dtFilter.Rows[0]["dateUntil"]);
            dates_FromTO.DateFrom = Convert.ToDateTime(dtFilter.Rows[0]["dateFrom"]);            
            // Cleared last because setting Checked above can raise CheckedChanged, which is wired
            // to control_ValueChanged.
            changed = false;
        }
        /// <summary>
        /// Adds three columns to the base ReportFilter table and copies the control values into the
        /// inherited row.
        /// </summary>
        public override DataSet Save()
        {            
            DataSet ds = base.Save();
            DataTable table = ds.Tables["ReportFilter"];            
            table.Columns.Add("withDetails", typeof(bool));
            table.Columns.Add("dateFrom", typeof(DateTime));
            table.Columns.Add("dateUntil", typeof(DateTime));
            row["withDetails"] = chb_PaymentWithDetails.Checked;
            row["dateFrom"] = dates_FromTO.DateFrom;
            row["dateUntil"] = dates_FromTO.DateTo;
            return ds;
        }
        public override void Localization()
        {
            base.Localization();
            chb_PaymentWithDetails.TextID = 93016;
            dates_FromTO.DateFromLabelID = 93049;
            dates_FromTO.DateToLabelID = 93050;
            dates_FromTO.CheckBoxLabelID = 93051;
        }        
        #endregion

        #region Private Methods
        /// <summary>
        /// Designer layout; its hard-coded dates are replaced by Fill, and its date limits by the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chb_PaymentWithDetails = new TzCheckBox();
            this.dates_FromTO = new TzDatesFromTo();
            this.pnl_Fill.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.dates_FromTO);
            this.pnl_Fill.Controls.Add(this.chb_PaymentWithDetails);
            this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
            this.pnl_Fill.Size = new System.Drawing.Size(468, 105);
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
            // dates_FromTO
            // 
            this.dates_FromTO.BackColor = System.Drawing.SystemColors.Control;
            this.dates_FromTO.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
            this.dates_FromTO.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
            this.dates_FromTO.Label = "Whole Fiscal Year";
            this.dates_FromTO.Location = new System.Drawing.Point(-8, 27);
            this.dates_FromTO.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_FromTO.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dates_FromTO.Name = "dates_FromTO";
            this.dates_FromTO.Size = new System.Drawing.Size(570, 64);
            this.dates_FromTO.TabIndex = 44;
            // 
            // TzReportPaymentPropertiesControl
            // 
            this.Name = "TzReportPaymentPropertiesControl";
            this.Size = new System.Drawing.Size(468, 139);
            this.pnl_Fill.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
