/*
 * A report-options dialog picks a report-specific property control, embeds it and then collects
 * its settings into a DataSet. GetProperties chooses the control through
 * GetReportPropertiesControl, adds any toolbar it offers and sizes the form to fit it. It then
 * loads either the saved properties for the report and filter or a small dataset built from a file
 * name. The Preview and Save buttons call Preview, which sets toSave and toPrint, stores the
 * control's result in DS and closes with OK only when DS is not null. DoneForm unhooks, removes
 * and disposes the embedded control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	public class TzFormReportSettings : TzForm
	{
		private TzButton btn_Cancel;
		private Panel pnl_Buttons;
		private TzPopupAlwaysButton btn_SavePreview;
		private TzButton btn_Preview;

		private IReportPropertyControl currentControl = null;
		private TzReportTree reportTree = null;

		public bool toPrint = false;
		public bool toSave = false;
		private Guid reportID = Guid.Empty;
		private int reportFilterID = -1;
		private bool isExport = false;
		public DataSet DS = null;
		private ToolStripContainer toolStripContainer;
		private TzReportSettingsButtons buttonsState;
		private Label lbl_border;

		/// <summary>
		/// Only the VAT control settings supply this date; for any other control, or before one is
		/// chosen, it falls back to today.
		/// </summary>
		public DateTime VAT_Control_DateTo => currentControl is TzReportVATControlPropertiesControl ? ((TzReportVATControlPropertiesControl)currentControl).VAT_Control_DateTo : DateTime.Today;
		public override bool IsConfigActive => false;

		/// <summary>
		/// In the two narrow states the save button shrinks from 135 to 75 px and moves right by
		/// 60, keeping its right edge at 773 beside Cancel. In SavePreview, Preview also moves from
		/// 557 to 617 so it stays next to it. In SaveOnly, Preview is hidden.
		/// </summary>
		public TzFormReportSettings(TzReportTree reportTree, TzReportSettingsButtons saveAndPreview, bool isExport)
		{
			buttonsState = saveAndPreview;
			this.isExport = isExport;
			this.reportTree = reportTree;

			if (buttonsState == TzReportSettingsButtons.SavePreview)
			{
				btn_SavePreview.Width -= 60;
				btn_SavePreview.Left += 60;
				btn_Preview.Left += 60;
			}
			else if (buttonsState == TzReportSettingsButtons.SaveOnly)
			{
				btn_SavePreview.Width -= 60;
				btn_SavePreview.Left += 60;
				btn_Preview.Visible = false;
			}
			// Only SaveAndPreview gets the popup item, and that item is the only path that sets
			// toSaveAsNewFilter.
			if (buttonsState == TzReportSettingsButtons.SaveAndPreview)
			{
				btn_SavePreview.Items.Add(TzLocalization.CreateText(93216, "Save as new options"));
				btn_SavePreview.ItemClicked += btn_SavePreview_ItemClicked;
			}
		}

		private bool toSaveAsNewFilter = false;
		public bool ToSaveAsNewFilter => toSaveAsNewFilter;

		public override TzHelpTopic HelpTopic
		{
			get
			{
				// The VAT help topic is chosen only once a VAT control has been created; before
				// GetProperties runs, the general topic is returned.
				if (currentControl != null && currentControl.ReportSettings == TzReportSettingsType.VATControl)
					return TzHelpTopic.RsVATControlSettings;
				else
					return TzHelpTopic.RsGeneralSettings;
			}
		}

		/// <summary>
		/// The report's settings type selects the control class, and several related types share
		/// one class. Document is the only case whose control is built from the report type rather
		/// than the settings type. Unlisted types fall back to TzBaseReportPropertiesControl.
		/// </summary>
		private IReportPropertyControl GetReportPropertiesControl(TzReportType reportType)
		{
			TzReportAttribute reportInfo = TzReportUtils.GetReport(reportType);
			TzReportSettingsType reportSettingsType = reportInfo.ReportSettingsType;
			// Berichtsart (ReportSettingsType des TzReportAttribute) -> Eigenschaften-Steuerelement
			switch (reportSettingsType)
			{
				case TzReportSettingsType.FinancialRatio:
					return new TzReportFinancialRatioPropertiesControl(reportSettingsType);
				case TzReportSettingsType.COA_Periods:
					return new TzReportCOAPeriodsPropertiesControl(reportSettingsType);
				case TzReportSettingsType.PaymentRun:
				case TzReportSettingsType.PaymentRunWithDetails:
				case TzReportSettingsType.PayablesOrder:
					return new TzReportPaymentRunPropertiesControl(reportSettingsType);
				case TzReportSettingsType.CapitalStatement:
					return new TzReportCapitalStatementPropertiesReport(reportSettingsType);
				case TzReportSettingsType.TurnOver:
					return new TzReportTurnoverPropertiesControl(reportSettingsType);
				case TzReportSettingsType.Payment:
					return new TzReportPaymentPropertiesControl(reportSettingsType);
				case TzReportSettingsType.PaymentESR:
					return new TzReportPaymentESRPropertiesControl(reportSettingsType);
				case TzReportSettingsType.coa:
				case TzReportSettingsType.coa_withPrevFY:
				case TzReportSettingsType.coa_withPrevFYandBudget:
				case TzReportSettingsType.COA_Budget:
				case TzReportSettingsType.COA_Technical:
				case TzReportSettingsType.COA_StartingBalance:
				case TzReportSettingsType.CostCenter:
				case TzReportSettingsType.CostCenterSingle:
				case TzReportSettingsType.ProjectSingle:
				case TzReportSettingsType.FinancialStatement:
					return new TzReportCOAPropertiesControl(reportSettingsType);
				case TzReportSettingsType.VATOfficial:
					return new TzReportVATOfficialPropertiesControl(reportSettingsType);
				case TzReportSettingsType.VATControl:
					return new TzReportVATControlPropertiesControl(reportSettingsType);
				case TzReportSettingsType.PayablesInvoices:
				case TzReportSettingsType.PayablesInvoicesWithDueDate:
				case TzReportSettingsType.PayablesJournalList:
				case TzReportSettingsType.ReceivablesInvoices:
				case TzReportSettingsType.ReceivablesInvoicesWithDueDate:
				case TzReportSettingsType.ReceivablesJournalList:
					return new TzReportInvoicePropertiesControl(reportSettingsType);
				case TzReportSettingsType.Party:
				case TzReportSettingsType.PartyAdressLabels:
					return new TzReportPartyPropertiesControl(reportSettingsType);
				case TzReportSettingsType.ClientList:
					return new TzReportClientPropertiesControl(reportSettingsType);
				case TzReportSettingsType.TransactionList:
					return new TzReportTransactionPropertiesControl(reportSettingsType);
				case TzReportSettingsType.DocumentQRcode:
					return new TzReportDocumentBarcodePorpertiesControl(reportSettingsType);
				case TzReportSettingsType.TransactionLog:
					return new TzReportTransactionLogPropertiesControl(reportSettingsType);
				case TzReportSettingsType.AccountStatement:
				case TzReportSettingsType.AccountStatementCostCenter:
				case TzReportSettingsType.AccountStatementBudget:
					return new TzReportAccStatementPropertiesControl(reportSettingsType);
				case TzReportSettingsType.Document:
					return new TzReportDocumentPropertiesControl(reportType);
				case TzReportSettingsType.CostCenterStatement:
				case TzReportSettingsType.ProjectStatement:
					return new TzReportCostCenterStatementPropertiesControl(reportSettingsType);
				case TzReportSettingsType.PartyStatementPayables:
				case TzReportSettingsType.PartyStatementReceivables:
					return new TzReportPartyStatementPropertiesControl(reportSettingsType);
				case TzReportSettingsType.InterestComputation:
					return new TzReportInterestComputationPropertiesControl(reportSettingsType);
				case TzReportSettingsType.DepreciationTable:
					return new TzReportDepreciationPropertiesControl(reportSettingsType);
				case TzReportSettingsType.LiquidityLevels:
					return new TzReportLiquidityLevelsPropertiesControl(reportSettingsType);
				case TzReportSettingsType.LiquidityPlanning:
					return new TzReportLiquidityPlanningPropertiesControl(reportSettingsType);
				case TzReportSettingsType.COA_MultiAmount:
				case TzReportSettingsType.COA_CostCenterAmount:
					return new TzReportCOAMultiAmountPropertiesControl(reportSettingsType);
				case TzReportSettingsType.Valuation:
					return new TzReportValuationPropertiesControl(reportSettingsType);
				case TzReportSettingsType.ReceivablesSingleInvoice:
					return new TzReportSingleReceivablesInvoicePropertiesControl(reportSettingsType);
				case TzReportSettingsType.PayablesCostCenterInvoices:
					return new TzReportPayablesCostCenterPropertiesControl(reportSettingsType);
				default:
					return new TzBaseReportPropertiesControl(reportSettingsType);
			}
		}

		private bool GetReportProperties(Guid reportID, int reportFilterID)
		{
			// This needs currentControl, so it only works after GetProperties has created the
			// control.
			return currentControl.GetProperties(reportID, reportFilterID);
		}

		/// <summary>
		/// BeforeSave must run before Save. A null DS means the control rejected or failed to
		/// produce settings, and the callers then leave the dialog open.
		/// </summary>
		private bool Preview(bool toSave, bool toPrint)
		{
			currentControl.BeforeSave();
			this.toPrint = toPrint;
			this.toSave = toSave;
			DS = currentControl.Save(); ;
			if (DS == null)
				return false;

			return true;
		}

		public bool GetProperties(TzReportType reportType, Guid reportID, int reportFilterID, string fileName)
		{
			// The save button is enabled for a new filter (id -1), or when the report's attribute
			// allows custom filters to be edited.
			btn_SavePreview.Enabled = reportFilterID == -1 ||
				TzAttributProvider.GetAttribute<TzReportAttribute>(reportType).CanEditCustomFilter;
			this.reportID = reportID;
			this.reportFilterID = reportFilterID;
			currentControl = GetReportPropertiesControl(reportType);
			ToolStrip bar = currentControl.GetToolBar();
			if (bar != null)
				AddBar(bar);
			
			// Minimum and maximum size are set to the same value, which fixes the form size. It is
			// the control's size plus the client toolbar height and 4 px, or plus 4 px only when
			// there is no client instance.
			MaximumSize = MinimumSize = new Size(currentControl.Size.Width, currentControl.Size.Height +
				(TzClient.Instance != null ? TzClient.Instance.DataViewToolBar.Height : 0) + 4);
			Control c = (Control)currentControl;
			c.Dock = DockStyle.Fill;
			toolStripContainer.ContentPanel.Controls.Add(c);
			c.BringToFront();
			if (TzClient.Instance != null)
				TzClient.Instance.AllowHandle(c);

			// An empty file name loads stored settings. Otherwise the control is filled from a
			// two-table dataset built in memory, and the method always reports success in that
			// case.
			if (fileName == "")
				return GetReportProperties(reportID, reportFilterID);
			else
			{
				DataSet ds = new DataSet();
				DataTable dtReport = ds.Tables.Add("Report");
				dtReport.Columns.Add("reportID", typeof(Guid));
				dtReport.Columns.Add("reportFilterID", typeof(int));
				dtReport.Rows.Add(reportID, reportFilterID); //jen GUID a ID reportu

				DataTable dtReportFilter = ds.Tables.Add("ReportFilter");
				dtReportFilter.Columns.Add("filePath", typeof(string));
				dtReportFilter.Columns.Add("isLink", typeof(bool));
				dtReportFilter.Columns.Add("printCurrentDate", typeof(bool));
				dtReportFilter.Columns.Add("dataViewFID", typeof(Guid));
				// The file name is trimmed and the row is flagged as a link with the current-date
				// flag set and an empty data view id.
				dtReportFilter.Rows.Add(fileName.Trim(), true, true, Guid.Empty);

				currentControl.Fill(ds);
				return true;
			}
		}

		private void InitializeComponent()
		{
			btn_Cancel = new TzButton();
			pnl_Buttons = new Panel();
			btn_Preview = new TzButton();
			btn_SavePreview = new TzPopupAlwaysButton();
			toolStripContainer = new ToolStripContainer();
			lbl_border = new Label();
			pnl_Buttons.SuspendLayout();
			toolStripContainer.SuspendLayout();
			SuspendLayout();
			// 
			// btn_Cancel
			// 
			btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btn_Cancel.BackColor = SystemColors.Control;
			btn_Cancel.DialogResult = DialogResult.Cancel;
			btn_Cancel.Location = new Point(779, 16);
			btn_Cancel.Name = "btn_Cancel";
			btn_Cancel.Size = new Size(75, 23);
			btn_Cancel.TabIndex = 3;
			btn_Cancel.Text = "Cancel";
			btn_Cancel.TextID = 0;
			btn_Cancel.TooltipText = "";
			btn_Cancel.UseVisualStyleBackColor = false;
			// 
			// pnl_Buttons
			// 
			pnl_Buttons.Controls.Add(lbl_border);
			pnl_Buttons.Controls.Add(btn_Preview);
			pnl_Buttons.Controls.Add(btn_SavePreview);
			pnl_Buttons.Controls.Add(btn_Cancel);
			pnl_Buttons.Dock = DockStyle.Bottom;
			pnl_Buttons.Location = new Point(0, 668);
			pnl_Buttons.Name = "pnl_Buttons";
			pnl_Buttons.Size = new Size(869, 48);
			pnl_Buttons.TabIndex = 2;
			// 
			// btn_Preview
			// 
			btn_Preview.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btn_Preview.BackColor = SystemColors.Control;
			btn_Preview.Location = new Point(557, 16);
			btn_Preview.Name = "btn_Preview";
			btn_Preview.Size = new Size(75, 23);
			btn_Preview.TabIndex = 1;
			btn_Preview.Text = "Preview";
			btn_Preview.TextID = 0;
			btn_Preview.TooltipText = "";
			btn_Preview.UseVisualStyleBackColor = true;
			btn_Preview.Click += btn_Preview_Click;
			// 
			// btn_SavePreview
			// 
			btn_SavePreview.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btn_SavePreview.BackColor = SystemColors.Control;
			btn_SavePreview.Location = new Point(638, 16);
			btn_SavePreview.Name = "btn_SavePreview";
			btn_SavePreview.Size = new Size(135, 23);
			btn_SavePreview.TabIndex = 2;
			btn_SavePreview.Text = "Save and preview";
			btn_SavePreview.TextID = 0;
			btn_SavePreview.TooltipText = "";
			btn_SavePreview.UseVisualStyleBackColor = true;
			btn_SavePreview.Click += btn_SavePreview_Click;
			// 
			// toolStripContainer
			// 
			toolStripContainer.ContentPanel.Size = new Size(869, 643);
			toolStripContainer.Dock = DockStyle.Fill;
			toolStripContainer.Location = new Point(0, 0);
			toolStripContainer.Name = "toolStripContainer";
			toolStripContainer.Size = new Size(869, 668);
			toolStripContainer.TabIndex = 3;
			toolStripContainer.Text = "toolStripContainer1";

			lbl_border.BorderStyle = BorderStyle.FixedSingle;
			lbl_border.Dock = DockStyle.Top;
			lbl_border.Name = "lbl_border";
			lbl_border.Location = new Point(0, 0);
			lbl_border.Size = new Size(869, 1);
			lbl_border.TabIndex = 4;

			// 
			// TzFormReportSettings
			// 
			AcceptButton = btn_Preview;
			AutoScaleBaseSize = new Size(5, 13);
			CancelButton = btn_Cancel;
			ClientSize = new Size(869, 716);
			Controls.Add(toolStripContainer);
			Controls.Add(pnl_Buttons);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "TzFormReportSettings";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Report Options";
			pnl_Buttons.ResumeLayout(false);
			toolStripContainer.ResumeLayout(false);
			toolStripContainer.PerformLayout();
			ResumeLayout(false);
		}

		protected override void InitForm()
		{
			base.InitForm();

			InitializeComponent();
		}

		protected override void DoneForm()
		{
			// The handle is released and the control removed from the content panel before it is
			// disposed, and only then does the base cleanup run.
			Control c = (Control)currentControl;
			if (c != null)
			{
				if (TzClient.Instance != null)
					TzClient.Instance.DeniedHandle(c);
				toolStripContainer.ContentPanel.Controls.Remove(c);
				c.Dispose();
			}
			base.DoneForm();
		}

		protected override void Localization()
		{
			base.Localization();

			TextID = 93000; btn_Cancel.TextID = 93001;
			// The three conditions cover every combination of state and export flag: export or
			// non-export save-and-preview, or any other state. So the -1 initial value is always
			// replaced.
			int txtID = -1;
			if (buttonsState == TzReportSettingsButtons.SaveAndPreview && !isExport)
				txtID = 93168;
			else if (buttonsState == TzReportSettingsButtons.SaveAndPreview && isExport)
				txtID = 93253;
			else if (buttonsState != TzReportSettingsButtons.SaveAndPreview)
				txtID = 93167;
			btn_SavePreview.TextID = txtID;
			btn_Preview.TextID = isExport ? 93254 : 93169;

		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Enter anywhere triggers Preview. When Preview itself has focus, the keystroke is
			// passed to the base handling instead, so one key press does not trigger two clicks.
			if (keyData == Keys.Return && !btn_Preview.Focused)
			{
				btn_Preview.PerformClick();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (currentControl != null)
				currentControl.OnShown();
		}

		/// <summary>
		/// The flag is set before the shared click handler runs, so the caller can read
		/// ToSaveAsNewFilter after the dialog closes with OK.
		/// </summary>
		private void btn_SavePreview_ItemClicked(ToolStripItem item)
		{
			toSaveAsNewFilter = true;
			btn_SavePreview_Click(item, EventArgs.Empty);
		}

		private void btn_SavePreview_Click(object sender, EventArgs e)
		{
			// Saving always sets toSave. Printing or preview follows only in SaveAndPreview; in
			// the save-only states toPrint is false.
			if (Preview(true, buttonsState == TzReportSettingsButtons.SaveAndPreview))
				DialogResult = DialogResult.OK;
		}

		private void btn_Preview_Click(object sender, EventArgs e)
		{
			if (Preview(false, true))
				DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The first bar goes to the panel origin. Each further bar is placed 1 px to the right of
		/// the last bar added, on that bar's row, so the bars line up left to right in the order
		/// they were added.
		/// </summary>
		public void AddBar(ToolStrip bar)
		{
			int count = toolStripContainer.TopToolStripPanel.Controls.Count;
			if (count == 0)
				bar.Location = Point.Empty;
			else
				bar.Location = new Point(toolStripContainer.TopToolStripPanel.Controls[count - 1].Right + 1,
					toolStripContainer.TopToolStripPanel.Controls[count - 1].Top);

			toolStripContainer.TopToolStripPanel.Controls.Add(bar);
		}

		public void RemoveBar(ToolStrip bar)
		{
			toolStripContainer.TopToolStripPanel.Controls.Remove(bar);
		}
	}

}
