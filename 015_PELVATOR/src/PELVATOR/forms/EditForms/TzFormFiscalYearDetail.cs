/*
 * Edits one fiscal year record in a dialog. FillData copies the first row of the fiscal-year table
 * in a DataSet into the FiscalYear row and the controls, then loads the accounts into be_Account
 * and selects the one whose ID matches. btn_Save_Click writes the control values back into the
 * same row and sends it as a modify query to the client manager. FiscalYear is created in InitForm
 * and set to null in DoneForm, so both FillData and saving depend on InitForm having run first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor {
	/// <summary>
	/// Fenster für Geschäftsjahr
	/// </summary>
	public class TzFormFiscalYearDetail : PelvaTor.TzFormModify {
		private PelriDor.TzButton btn_Cancel;
		private PelriDor.TzButton btn_Save;
		private PelriDor.TzDateTimePicker dtp_DateUntil;
		private PelriDor.TzLabel lbl_DateFrom;
		private PelriDor.TzLabel lbl_DateUntil;
		private PelriDor.TzDateTimePicker dtp_DateFrom;
		private PelriDor.TzDateTimePicker dtp_PostFrom;
		private PelriDor.TzLabel lbl_PostUntil;
		private PelriDor.TzLabel lbl_PostFrom;
		private PelriDor.TzDateTimePicker dtp_PostUntil;
		private PelriDor.TzTextBox tb_Description;
		private PelriDor.TzLabel lbl_Description;
		private PelriDor.Line line_DocDates;
		private PelriDor.Line line_Dates;
		private PelriDor.Line line;
		private PelriDor.Line line_ResultAccount;
		private PelvaTor.TzAccountButtonEdit be_Account;
		private PelriDor.TzLabel lbl_FiscalYear;
		private PelriDor.TzCheckBox chb_Closed;
		private PelriDor.Line line_Status;

		/// <summary>
		/// True, wenn Fenster schon einmal angezeigt wurde
		/// </summary>
		public bool IsShow;

		/// <summary>
		/// Eine Zeile Geschäftsjahr
		/// </summary>
		private TzFiscalYearDataRow FiscalYear;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public TzFormFiscalYearDetail() : base() {
		}

		/// <summary>
		/// Felder mit Werten einer Zeile aus einer DatenTabelle füllen
		/// </summary>
		/// <param name="ds">Datensatz mit einer Zeile</param>
		public void FillData(DataSet ds) {
			TzDataTable dt = new TzDataTable(TzTable.FiscalYear, ds);
			// Only row 0 is read. Any further rows are ignored, and an empty table fails here.
			FiscalYear.Import(dt.Rows[0]);
			tb_Description.Text = FiscalYear[TzFiscalYearFilter.Description].StringValue;
			dtp_DateFrom.Value = FiscalYear[TzFiscalYearFilter.DateFrom].DateTimeValue;
			dtp_DateUntil.Value = FiscalYear[TzFiscalYearFilter.DateUntil].DateTimeValue;
			dtp_PostFrom.Value = FiscalYear[TzFiscalYearFilter.PostFrom].DateTimeValue;
			dtp_PostUntil.Value = FiscalYear[TzFiscalYearFilter.PostUntil].DateTimeValue;
			chb_Closed.Checked = FiscalYear[TzFiscalYearFilter.Closed].BooleanValue;

			// An AccountID of -1 means no result account, and the selection search below is then
			// skipped.
			int accountInt = FiscalYear[TzFiscalYearFilter.AccountID].IntValue;

			this.FillModifyInfo(FiscalYear[TzFiscalYearFrnFilter.CreateUser].StringValue, FiscalYear[TzFiscalYearFilter.CreateDateTime].DateTimeValue);
			// The account list must be loaded before the loop below, because the loop searches
			// be_Account.Items.
			be_Account.ImportFromTable(new TzDataTable(TzTable.Account, ds));

			if(accountInt != -1) {
				foreach(TzRow tmpRow in be_Account.Items) {
					if((tmpRow.Tag as TzAccountDataRow)[TzAccountFilter.ID].IntValue == accountInt) {
						be_Account.SelectedItem = tmpRow;
						// The loop stops at the first account with a matching ID. If none matches,
						// SelectedItem keeps its previous value, which is null after
						// InitializeComponent.
						return;
					}
				}
			}
		}

		/// <summary>
		/// Fenster initialisieren
		/// </summary>
		protected override void InitForm() {
			base.InitForm ();
			this.InitializeComponent();

			// FillData and btn_Save_Click both index into this row, so neither may run before
			// InitForm.
			FiscalYear = new TzFiscalYearDataRow();

			// The button is registered here and released by the matching DeniedHandle call in
			// DoneForm.
			if (TzClient.Manager != null) {
				((TzBaseClientManager)TzClient.Manager).AllowHandle(this.btn_Cancel);
			}
		}

		/// <summary>
		/// Fenster schließen
		/// </summary>
		protected override void DoneForm() {
			if (TzClient.Manager != null) {
				((TzBaseClientManager)TzClient.Manager).DeniedHandle(this.btn_Cancel);
			}
			
			// After this, any further FillData or save call would dereference null.
			FiscalYear = null;

			base.DoneForm ();
		}

		/// <summary>
		/// GUI-Text setzen, für Mehrsprachigkeit
		/// </summary>
		protected override void Localization() {
			this.TextID = 4020;

			this.lbl_DateFrom.TextID = 4001;
			this.lbl_DateUntil.TextID = 4002;
			this.lbl_PostFrom.TextID = 4003;
			this.lbl_PostUntil.TextID = 4004;
			this.lbl_Description.TextID = 4005;
			this.btn_Save.TextID = 520005;
			this.btn_Cancel.TextID = 520001;
			this.line_Dates.TextID = 4015;
			this.line_DocDates.TextID = 4016;
			this.line_ResultAccount.TextID = 4018;
			this.be_Account.ButtonTextID = 4019;
			this.line_Status.TextID = 4021;
			this.chb_Closed.TextID = 4022;
			this.lbl_FiscalYear.TextID = 4023;

			base.Localization ();
		}

		/// <summary>
		/// beim Anzeigen des Fensters Fokus auf die Beschreibung setzen
		/// </summary>
		protected override void OnActivated(EventArgs e) {
			base.OnActivated (e);
			// Focus moves to the description every time the form is activated, not only the first
			// time.
			tb_Description.Focus();
		}

		/// <summary>
		/// Daten vom Fenster speichern
		/// </summary>
		private void btn_Save_Click(object sender, System.EventArgs e) {
			FiscalYear[TzFiscalYearFilter.Description].Value = tb_Description.Text;
			FiscalYear[TzFiscalYearFilter.DateFrom].Value = dtp_DateFrom.Value;
			FiscalYear[TzFiscalYearFilter.DateUntil].Value = dtp_DateUntil.Value;
			FiscalYear[TzFiscalYearFilter.PostFrom].Value = dtp_PostFrom.Value;
			FiscalYear[TzFiscalYearFilter.PostUntil].Value = dtp_PostUntil.Value;
			FiscalYear[TzFiscalYearFilter.Closed].Value = chb_Closed.Checked;
			// -1 is stored when no account is selected, which matches the -1 check in FillData
			// when the record is loaded again.
			int actNr = -1;
			if(be_Account.SelectedItem != null) {
				actNr = ((TzAccountDataRow)be_Account.SelectedItem.Tag).ID;
			}
			FiscalYear[TzFiscalYearFilter.AccountID].Value = actNr;

			using(TzQuery query = new TzQuery(this, TzCommand.ObbenixModify)) {
				query.DS.Tables.Add(FiscalYear.ExportToDataTable());
				// btn_Save has DialogResult.OK, so a click would close the form. Resetting the
				// result to None on a query error keeps the dialog open with the user's entries
				// intact.
				if(((TzBaseClientManager)TzClient.Manager).ProcessQuery(query).Result != TzCommandError.NoError) {
					this.DialogResult = System.Windows.Forms.DialogResult.None;
				}
			}
		}

		/// <summary>
		/// Adds the controls to the inherited panel_Editor and sets their layout. Tab order runs
		/// from the description (2) through the date pickers and account (15) to Save (18) and
		/// Cancel (19). The description is limited to 24 characters.
		/// </summary>
		private void InitializeComponent() {
			this.btn_Cancel = new PelriDor.TzButton();
			this.btn_Save = new PelriDor.TzButton();
			this.dtp_DateUntil = new PelriDor.TzDateTimePicker();
			this.lbl_DateFrom = new PelriDor.TzLabel();
			this.lbl_DateUntil = new PelriDor.TzLabel();
			this.dtp_DateFrom = new PelriDor.TzDateTimePicker();
			this.dtp_PostFrom = new PelriDor.TzDateTimePicker();
			this.lbl_PostUntil = new PelriDor.TzLabel();
			this.lbl_PostFrom = new PelriDor.TzLabel();
			this.dtp_PostUntil = new PelriDor.TzDateTimePicker();
			this.tb_Description = new PelriDor.TzTextBox();
			this.lbl_Description = new PelriDor.TzLabel();
			this.line_DocDates = new PelriDor.Line();
			this.line_Dates = new PelriDor.Line();
			this.line = new PelriDor.Line();
			this.line_ResultAccount = new PelriDor.Line();
			this.be_Account = new PelvaTor.TzAccountButtonEdit();
			this.lbl_FiscalYear = new PelriDor.TzLabel();
			this.line_Status = new PelriDor.Line();
			this.chb_Closed = new PelriDor.TzCheckBox();
			this.toolStripContainer.ContentPanel.SuspendLayout();
			this.toolStripContainer.SuspendLayout();
			this.panel_Editor.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer
			// 
			// 
			// toolStripContainer.ContentPanel
			// 
			this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(502, 217);
			this.toolStripContainer.BottomToolStripPanelVisible = true;
			this.toolStripContainer.LeftToolStripPanelVisible = true;
			this.toolStripContainer.RightToolStripPanelVisible = true;
			this.toolStripContainer.Size = new System.Drawing.Size(502, 265);
			this.toolStripContainer.TopToolStripPanelVisible = true;
			// 
			// panel_Editor
			// 
			this.panel_Editor.Controls.Add(this.chb_Closed);
			this.panel_Editor.Controls.Add(this.line_Status);
			this.panel_Editor.Controls.Add(this.lbl_FiscalYear);
			this.panel_Editor.Controls.Add(this.be_Account);
			this.panel_Editor.Controls.Add(this.line_ResultAccount);
			this.panel_Editor.Controls.Add(this.line);
			this.panel_Editor.Controls.Add(this.line_Dates);
			this.panel_Editor.Controls.Add(this.line_DocDates);
			this.panel_Editor.Controls.Add(this.lbl_PostUntil);
			this.panel_Editor.Controls.Add(this.dtp_DateUntil);
			this.panel_Editor.Controls.Add(this.lbl_DateFrom);
			this.panel_Editor.Controls.Add(this.lbl_DateUntil);
			this.panel_Editor.Controls.Add(this.dtp_DateFrom);
			this.panel_Editor.Controls.Add(this.dtp_PostUntil);
			this.panel_Editor.Controls.Add(this.lbl_PostFrom);
			this.panel_Editor.Controls.Add(this.dtp_PostFrom);
			this.panel_Editor.Controls.Add(this.lbl_Description);
			this.panel_Editor.Controls.Add(this.tb_Description);
			this.panel_Editor.Controls.Add(this.btn_Save);
			this.panel_Editor.Controls.Add(this.btn_Cancel);
			this.panel_Editor.Size = new System.Drawing.Size(502, 217);
			this.panel_Editor.TabIndex = 0;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(391, 12);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
			this.btn_Cancel.TabIndex = 19;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = false;
			// 
			// btn_Save
			// 
			this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Save.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_Save.Location = new System.Drawing.Point(280, 12);
			this.btn_Save.Name = "btn_Save";
			this.btn_Save.Size = new System.Drawing.Size(100, 23);
			this.btn_Save.TabIndex = 18;
			this.btn_Save.Text = "Save";
			this.btn_Save.TextID = 0;
			this.btn_Save.TooltipText = "";
			this.btn_Save.UseVisualStyleBackColor = false;
			this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
			// 
			// dtp_DateUntil
			// 
			this.dtp_DateUntil.AllowSetValueBeyondMinimumMaximumValues = false;
			this.dtp_DateUntil.Location = new System.Drawing.Point(117, 129);
			this.dtp_DateUntil.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_DateUntil.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtp_DateUntil.Name = "dtp_DateUntil";
			this.dtp_DateUntil.ReadOnly = false;
			this.dtp_DateUntil.Size = new System.Drawing.Size(109, 21);
			this.dtp_DateUntil.TabIndex = 7;
			this.dtp_DateUntil.Value = new System.DateTime(2004, 8, 17, 14, 30, 35, 203);
			// 
			// lbl_DateFrom
			// 
			this.lbl_DateFrom.AutoEllipsis = true;
			this.lbl_DateFrom.Location = new System.Drawing.Point(12, 107);
			this.lbl_DateFrom.Name = "lbl_DateFrom";
			this.lbl_DateFrom.Size = new System.Drawing.Size(88, 18);
			this.lbl_DateFrom.TabIndex = 4;
			this.lbl_DateFrom.Text = "Date From";
			this.lbl_DateFrom.TextID = 0;
			this.lbl_DateFrom.TooltipText = "";
			// 
			// lbl_DateUntil
			// 
			this.lbl_DateUntil.AutoEllipsis = true;
			this.lbl_DateUntil.Location = new System.Drawing.Point(12, 134);
			this.lbl_DateUntil.Name = "lbl_DateUntil";
			this.lbl_DateUntil.Size = new System.Drawing.Size(88, 18);
			this.lbl_DateUntil.TabIndex = 6;
			this.lbl_DateUntil.Text = "Date Until";
			this.lbl_DateUntil.TextID = 0;
			this.lbl_DateUntil.TooltipText = "";
			// 
			// dtp_DateFrom
			// 
			this.dtp_DateFrom.AllowSetValueBeyondMinimumMaximumValues = false;
			this.dtp_DateFrom.Location = new System.Drawing.Point(117, 102);
			this.dtp_DateFrom.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_DateFrom.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtp_DateFrom.Name = "dtp_DateFrom";
			this.dtp_DateFrom.ReadOnly = false;
			this.dtp_DateFrom.Size = new System.Drawing.Size(109, 21);
			this.dtp_DateFrom.TabIndex = 5;
			this.dtp_DateFrom.Value = new System.DateTime(2004, 8, 17, 14, 30, 35, 203);
			// 
			// dtp_PostFrom
			// 
			this.dtp_PostFrom.AllowSetValueBeyondMinimumMaximumValues = false;
			this.dtp_PostFrom.Location = new System.Drawing.Point(367, 102);
			this.dtp_PostFrom.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_PostFrom.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtp_PostFrom.Name = "dtp_PostFrom";
			this.dtp_PostFrom.ReadOnly = false;
			this.dtp_PostFrom.Size = new System.Drawing.Size(109, 21);
			this.dtp_PostFrom.TabIndex = 11;
			this.dtp_PostFrom.Value = new System.DateTime(2004, 8, 17, 14, 30, 35, 203);
			// 
			// lbl_PostUntil
			// 
			this.lbl_PostUntil.AutoEllipsis = true;
			this.lbl_PostUntil.Location = new System.Drawing.Point(262, 133);
			this.lbl_PostUntil.Name = "lbl_PostUntil";
			this.lbl_PostUntil.Size = new System.Drawing.Size(88, 18);
			this.lbl_PostUntil.TabIndex = 12;
			this.lbl_PostUntil.Text = "Post Until";
			this.lbl_PostUntil.TextID = 0;
			this.lbl_PostUntil.TooltipText = "";
			// 
			// lbl_PostFrom
			// 
			this.lbl_PostFrom.AutoEllipsis = true;
			this.lbl_PostFrom.Location = new System.Drawing.Point(262, 107);
			this.lbl_PostFrom.Name = "lbl_PostFrom";
			this.lbl_PostFrom.Size = new System.Drawing.Size(88, 18);
			this.lbl_PostFrom.TabIndex = 10;
			this.lbl_PostFrom.Text = "Post From";
			this.lbl_PostFrom.TextID = 0;
			this.lbl_PostFrom.TooltipText = "";
			// 
			// dtp_PostUntil
			// 
			this.dtp_PostUntil.AllowSetValueBeyondMinimumMaximumValues = false;
			this.dtp_PostUntil.Location = new System.Drawing.Point(367, 129);
			this.dtp_PostUntil.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_PostUntil.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtp_PostUntil.Name = "dtp_PostUntil";
			this.dtp_PostUntil.ReadOnly = false;
			this.dtp_PostUntil.Size = new System.Drawing.Size(109, 21);
			this.dtp_PostUntil.TabIndex = 13;
			this.dtp_PostUntil.Value = new System.DateTime(2004, 8, 17, 14, 30, 35, 203);
			// 
			// tb_Description
			// 
			this.tb_Description.AllowPaste = true;
			this.tb_Description.Location = new System.Drawing.Point(152, 50);
			this.tb_Description.MaxLength = 24;
			this.tb_Description.Name = "tb_Description";
			this.tb_Description.Size = new System.Drawing.Size(338, 20);
			this.tb_Description.TabIndex = 2;
			// 
			// lbl_Description
			// 
			this.lbl_Description.AutoEllipsis = true;
			this.lbl_Description.Location = new System.Drawing.Point(12, 53);
			this.lbl_Description.Name = "lbl_Description";
			this.lbl_Description.Size = new System.Drawing.Size(134, 18);
			this.lbl_Description.TabIndex = 1;
			this.lbl_Description.Text = "Description";
			this.lbl_Description.TextID = 0;
			this.lbl_Description.TooltipText = "";
			// 
			// line_DocDates
			// 
			this.line_DocDates.Caption = "Document Dates";
			this.line_DocDates.ForeColor = System.Drawing.Color.Blue;
			this.line_DocDates.LineColor = System.Drawing.Color.DarkGray;
			this.line_DocDates.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.line_DocDates.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line_DocDates.LineWidth = 1;
			this.line_DocDates.Location = new System.Drawing.Point(260, 79);
			this.line_DocDates.Name = "line_DocDates";
			this.line_DocDates.Size = new System.Drawing.Size(230, 18);
			this.line_DocDates.TabIndex = 9;
			this.line_DocDates.TabStop = false;
			this.line_DocDates.Text = "Document Dates";
			this.line_DocDates.TextID = 0;
			// 
			// line_Dates
			// 
			this.line_Dates.Caption = "Fiscal Year Dates";
			this.line_Dates.ForeColor = System.Drawing.Color.Blue;
			this.line_Dates.LineColor = System.Drawing.Color.DarkGray;
			this.line_Dates.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.line_Dates.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line_Dates.LineWidth = 1;
			this.line_Dates.Location = new System.Drawing.Point(10, 80);
			this.line_Dates.Name = "line_Dates";
			this.line_Dates.Size = new System.Drawing.Size(230, 18);
			this.line_Dates.TabIndex = 3;
			this.line_Dates.TabStop = false;
			this.line_Dates.Text = "Fiscal Year Dates";
			this.line_Dates.TextID = 0;
			// 
			// line
			// 
			this.line.Caption = "";
			this.line.LineColor = System.Drawing.Color.DarkGray;
			this.line.LineOrientation = PelriDor.LineOrientation.Vertical;
			this.line.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line.LineWidth = 1;
			this.line.Location = new System.Drawing.Point(246, 91);
			this.line.Name = "line";
			this.line.Size = new System.Drawing.Size(10, 129);
			this.line.TabIndex = 8;
			this.line.TabStop = false;
			this.line.TextID = 0;
			// 
			// line_ResultAccount
			// 
			this.line_ResultAccount.Caption = "Result Account";
			this.line_ResultAccount.ForeColor = System.Drawing.Color.Blue;
			this.line_ResultAccount.LineColor = System.Drawing.Color.DarkGray;
			this.line_ResultAccount.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.line_ResultAccount.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line_ResultAccount.LineWidth = 1;
			this.line_ResultAccount.Location = new System.Drawing.Point(12, 167);
			this.line_ResultAccount.Name = "line_ResultAccount";
			this.line_ResultAccount.Size = new System.Drawing.Size(230, 18);
			this.line_ResultAccount.TabIndex = 14;
			this.line_ResultAccount.TabStop = false;
			this.line_ResultAccount.Text = "Result Account";
			this.line_ResultAccount.TextID = 0;
			// 
			// be_Account
			// 
			this.be_Account.ButtonText = "Accounts...";
			this.be_Account.ButtonWidth = 89;
			this.be_Account.ButtonWidthPercent = 40;
			this.be_Account.Caption = "Accounts";
			this.be_Account.DefaultColumnIndex = 0;
			this.be_Account.DefaultValue = null;
			this.be_Account.EditStyle = PelriDor.TzButtonEditStyle.LookupStyle;
			this.be_Account.EditText = "";
			this.be_Account.FixedButton = false;
			this.be_Account.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_Account.IsBindingGrid = false;
			this.be_Account.Location = new System.Drawing.Point(17, 189);
			this.be_Account.Name = "be_Account";
			this.be_Account.ReadOnly = false;
			this.be_Account.Selectable = true;
			this.be_Account.SelectedItem = null;
			this.be_Account.Size = new System.Drawing.Size(224, 20);
			this.be_Account.TabIndex = 15;
			this.be_Account.UpdateDataHandler = null;
			this.be_Account.Value = null;
			// 
			// lbl_FiscalYear
			// 
			this.lbl_FiscalYear.AutoEllipsis = true;
			this.lbl_FiscalYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbl_FiscalYear.Location = new System.Drawing.Point(9, 12);
			this.lbl_FiscalYear.Name = "lbl_FiscalYear";
			this.lbl_FiscalYear.Size = new System.Drawing.Size(265, 23);
			this.lbl_FiscalYear.TabIndex = 0;
			this.lbl_FiscalYear.Text = "Fiscal Year";
			this.lbl_FiscalYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_FiscalYear.TextID = 0;
			this.lbl_FiscalYear.TooltipText = "";
			// 
			// line_Status
			// 
			this.line_Status.Caption = "Open / Closed";
			this.line_Status.ForeColor = System.Drawing.Color.Blue;
			this.line_Status.LineColor = System.Drawing.Color.DarkGray;
			this.line_Status.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.line_Status.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line_Status.LineWidth = 1;
			this.line_Status.Location = new System.Drawing.Point(260, 167);
			this.line_Status.Name = "line_Status";
			this.line_Status.Size = new System.Drawing.Size(230, 18);
			this.line_Status.TabIndex = 16;
			this.line_Status.TabStop = false;
			this.line_Status.Text = "Open / Closed";
			this.line_Status.TextID = 0;
			// 
			// chb_Closed
			// 
			this.chb_Closed.Location = new System.Drawing.Point(265, 189);
			this.chb_Closed.Name = "chb_Closed";
			this.chb_Closed.Size = new System.Drawing.Size(211, 20);
			this.chb_Closed.TabIndex = 17;
			this.chb_Closed.TabStop = false;
			this.chb_Closed.Text = "Closed";
			this.chb_Closed.TextID = 0;
			this.chb_Closed.UseVisualStyleBackColor = true;
			// 
			// TzFormFiscalYearDetail
			// 
			this.AcceptButton = this.btn_Save;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(502, 265);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(518, 304);
			this.Name = "TzFormFiscalYearDetail";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fiscal Year Properties";
			this.toolStripContainer.ContentPanel.ResumeLayout(false);
			this.toolStripContainer.ResumeLayout(false);
			this.toolStripContainer.PerformLayout();
			this.panel_Editor.ResumeLayout(false);
			this.panel_Editor.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
