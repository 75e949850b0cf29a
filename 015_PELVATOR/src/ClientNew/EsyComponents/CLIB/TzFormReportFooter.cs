/*
 * Lets the user edit the localized strings a report uses (main title, footer, section titles and
 * column captions) and sends them to the server. LoadData must run before the form is used. It
 * reads the saved-for-client flag, gets a string builder for the report type, creates extra text
 * boxes according to the builder's concrete type, and fills the alias grid. Each text box holds
 * its string key in Tag, and the builder stores the strings: Text mode writes edits back on Leave,
 * while Preview mode shows parsed, read-only output. OK sends the builder's string table and the
 * report ID as one SetReportFooter query.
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
    public class TzFormReportFooter : TzForm
	{
		private System.Windows.Forms.Panel pnl_Bottom;
		private PelriDor.TzButton btn_OK;
		private PelriDor.TzLabel lbl_ReportFooter;
		
		private PelriDor.TzLabel lbl_MainTitle;
		private PelriDor.TzTextBox tb_Footer;

		private System.Windows.Forms.Panel pnl_Main;
		private PelriDor.TzButton btn_Cancel;
		private PelriDor.TzTextBox tb_MainTitle;
		private System.Windows.Forms.Panel pnl_Top;
		private TzPanel pnl_Top_Mode;
		private TzRadioButton rb_ModePreview;
		private TzRadioButton rb_ModeText;
		private TzLabel lbl_Mode;
        private Line line1;
        private TzGroupBox gb_Alias;
        private TzGroupBox gb_Tables;
        private TzGrid grid_Alias;

		private Guid reportID = Guid.Empty;

		public override bool IsConfigActive
		{
            get { return false; }
		}
		
		/// <summary>
		/// Last box left in Text mode and its caret position, used by the alias double-click; -1
		/// means no caret has been recorded, so insertion goes at the end.
		/// </summary>
		TzTextBox currentTextBox = null;
		int currentTextBoxSelectionStart = -1;

		#region additional properties of the control
        TzDSStringBuilder builder;
		TzReportType reportType;
        TzCheckBox chb_SaveForClient;

        /// <summary>
        /// False only for Cashflow reports; LoadData then hides pnl_Top and SetMode skips its
        /// boxes.
        /// </summary>
        bool IsTopTextboxesVisible
        {
            get
            {
                return reportType != TzReportType.Cashflow;
            }
        }
        #endregion

        #region methods of the control
        public void LoadData(DataSet ds, TzReportType reportType, Guid reportID)
		{
			this.reportID = reportID;
			
			this.reportType = reportType;

			string fixedReportName = TzTableProvider.Instance.GetTableName(TzTable.FixedReports);

			// Uses the "_Report_"-prefixed table when it exists, otherwise the plain one. Only the
			// first row's clientFID counts: -1 leaves the box unchecked and any other value checks
			// it. With no table or no rows the checkbox keeps its designer state.
			if (ds.Tables.Contains("_Report_" + fixedReportName))
			{
				if (ds.Tables["_Report_" + fixedReportName].Rows.Count > 0)
					this.chb_SaveForClient.Checked = ((int)ds.Tables["_Report_" + fixedReportName].Rows[0]["clientFID"] == -1) ?
						false : true;
			}
			else if (ds.Tables.Contains(fixedReportName))
			{
				if (ds.Tables[fixedReportName].Rows.Count > 0)
					this.chb_SaveForClient.Checked = ((int)ds.Tables[fixedReportName].Rows[0]["clientFID"] == -1) ?
						false : true;
			}

			// SetMode, tb_TextLeave and btn_OK_Click all use builder, so this assignment must
			// happen before the user can interact with the form.
			builder = TzReportUtils.GetReportStringBuilder(reportType);
			builder.DS = ds;
			builder.SetStringDataTable(ds);

			List<string> textBoxesTags = new List<string>();
			List<int> textBoxesIDs = new List<int>();
			List<int> textBoxesColumnIDs = new List<int>();

			Dictionary<string, List<string>> titlesAndColumnsTags = new Dictionary<string, List<string>>();

			int rowsCount = 0;

            // The report kind is picked by exact runtime type comparison, so a subclass of these
            // builders matches none of the branches.
            bool reportBalance = (builder.GetType() == typeof(TzCOAPeriodsDSStringBuilder));
			bool reportBalanceTurnover = (builder.GetType() == typeof(TzCOAAmountDSStringBuilder));
			bool reportBalanceCC = (builder.GetType() == typeof(TzCostCenterAmountDSStringBuilder));
			bool reportDocList = (builder.GetType() == typeof(TzDocumentDSStringBuilder));
			bool reportAccount = false;

			if (!reportBalance)
				reportAccount = (builder.GetType() == typeof(TzCOADSStringBuilder));

			// Both title keys get seven column tags. The dictionary's key order later decides
			// which tag goes in grid column j.
			if (reportAccount || reportBalance)
			{
				textBoxesTags.AddRange(new string[] { "balanceTitle", "PLTitle" });

                titlesAndColumnsTags.Add("balanceTitle", new List<string>(new string[] { "balanceColumn1", "balanceColumn2", "balanceColumn3", "balanceColumn4", "balanceColumn5", "balanceColumn6", "balanceColumn7" }));
                titlesAndColumnsTags.Add("PLTitle", new List<string>(new string[] { "PLColumn1", "PLColumn2", "PLColumn3", "PLColumn4", "PLColumn5", "PLColumn6", "PLColumn7" }));
                rowsCount = 7;

				// Localization IDs for the title labels and column headers, indexed in the same
				// order as textBoxesTags; both lists need at least as many entries as there are
				// tags.
				textBoxesIDs.AddRange(new int[] { 95518, 95519 });
                textBoxesColumnIDs.AddRange(new int[] { 95520, 95521 });
			}
			else if (reportBalanceTurnover || reportBalanceCC)
			{
				textBoxesTags.AddRange(new string[] { "balanceTitle", "PLTitle" });

				// Turnover reports get two columns per title. Cost-center reports get titles only
				// and hide the tables group.
				if (reportBalanceTurnover)
				{
					titlesAndColumnsTags.Add("balanceTitle", new List<string>(new string[] { "balanceColumn1", "balanceColumn2" }));
					titlesAndColumnsTags.Add("PLTitle", new List<string>(new string[] { "PLColumn1", "PLColumn2" }));
					rowsCount = 2;
				}
				else
					gb_Tables.Visible = false;

				textBoxesIDs.AddRange(new int[] { 95518, 95519 });
				textBoxesColumnIDs.AddRange(new int[] { 95520, 95521 });
			}
			else if (reportDocList)
			{
				// Document lists reuse the same IDs for labels and column headers. Any builder
				// type not matched above adds no title boxes.
				textBoxesTags.AddRange(new string[] { "Title1", "Title2" });
				gb_Tables.Visible = false;

				textBoxesIDs.AddRange(new int[] { 95522, 95523 });
				textBoxesColumnIDs.AddRange(new int[] { 95522, 95523 });
			}
			else
				gb_Tables.Visible = false;

			#region common report fields
			if (IsTopTextboxesVisible)
			{
				tb_MainTitle.Tag = "mainTitle";
				tb_MainTitle.Text = builder.GetLocalizedString("mainTitle");
			}
			else
				pnl_Top.Visible = false;
	
			tb_Footer.Tag = "mainFooter";
			tb_Footer.Text = builder.GetLocalizedString("mainFooter");
			#endregion

			// Each title adds a 30-pixel row to pnl_Top below tb_MainTitle (y=8): boxes go at
			// y=38, 68 and labels at y=41, 71, so two titles grow the panel from 36 to 96. A
			// matching header goes into gb_Tables at x=112+index*130, which gives 112 and 242.
			int titleIndex = 0;
			foreach (string tag in textBoxesTags)
			{
				pnl_Top.Height += 30;
				TzTextBox tb = new TzTextBox();
				tb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				tb.Size = new Size(tb_MainTitle.Width, 20);
				tb.Location = new Point(126, 38 + titleIndex * 30);
				tb.Tag = tag;
				tb.Text = builder.GetLocalizedString(tag);
				tb.Leave += new System.EventHandler(this.tb_TextLeave);

				TzLabel lbl = new TzLabel();
				lbl.Size = new Size(114, 23);
				lbl.Location = new Point(6, 41 + titleIndex * 30);
				lbl.Text = TzLocalization.CreateText(textBoxesIDs[titleIndex]);

				pnl_Top.Controls.Add(lbl);
				pnl_Top.Controls.Add(tb);

				lbl = new TzLabel();
				lbl.Size = new Size(120, 23);
				lbl.Location = new Point(112 + titleIndex * 130, 11);
				lbl.Text = TzLocalization.CreateText(textBoxesColumnIDs[titleIndex]);
				gb_Tables.Controls.Add(lbl);

				titleIndex++;
			}

			// Row i holds a "Column" label and one box per title key at x=112+j*130. Every key's
			// tag list must have at least rowsCount entries. With 7 rows the last row sits at
			// y=41+6*30=221.
			for(int i = 0; i < rowsCount; i++)
			{
				TzLabel lbl = new TzLabel();
				lbl.Size = new Size(80, 23);
				lbl.Location = new Point(6, 41 + (i) * 30);
				lbl.Text = TzLocalization.CreateText(95512, "Column") + (i + 1).ToString();

				int j = 0;
				foreach (string tag in titlesAndColumnsTags.Keys)
				{
					TzTextBox tb = new TzTextBox();
					tb.Size = new Size(120, 20);
					tb.Location = new Point(112 + j * 130, 38 + (i) * 30);

					string colTag = titlesAndColumnsTags[tag][i];
					
					tb.Tag = colTag;
					tb.Text = builder.GetLocalizedString(colTag);
					tb.Leave += new System.EventHandler(this.tb_TextLeave);
					gb_Tables.Controls.Add(tb);
					j++;
				}
				gb_Tables.Controls.Add(lbl);
			}
			
			// Two keys give 112+2*130=372 pixels.
			gb_Tables.Width = 112 + titlesAndColumnsTags.Keys.Count * 130;

			// Limits shrinking so all column rows stay visible. With pnl_Main at 277 and 7 rows,
			// removeHeight = 277-260 = 17, so the minimum height is the current height minus 17.
			// With 2 rows it is 277-110 = 167.
			if(rowsCount > 0) 
			{
				int removeHeight = pnl_Main.Height - (50 + rowsCount*30);
				MinimumSize = new Size(0, (this.Height - removeHeight));
			}

			#region fill aliases grid
			// The Aliases cell shows LocName if it is non-empty, otherwise all aliases joined with
			// ", ". For {"a","b","c"} the loop builds "a," then " b," then " c", giving "a, b, c".
			// row.Tag keeps the attribute for the double-click handler.
			grid_Alias.BeginRefresh();

			List<TzDSStringAliasAttribute> publicAliases = builder.GetPublicAliases();
			foreach (TzDSStringAliasAttribute alias in publicAliases)
			{
				TzRow row = grid_Alias.NewRow();

				string aliasText = "";
				int j = 0;
				if (alias.LocName != string.Empty)
				{
					aliasText = alias.LocName;
				}
				else
				{
					foreach (string localizedAlias in alias.Aliases)
					{
						if (j != 0)
							aliasText += " ";

						aliasText += localizedAlias;

						if (alias.Aliases.Length != j + 1)
							aliasText += ",";

						j++;
					}
				}

				row["Aliases"].Value = aliasText;
				row["Description"].Value = alias.Description;

				grid_Alias.Rows.Add(row);
				row.Tag = alias;
			}

			grid_Alias.EndRefresh();
			#endregion
		}

		/// <summary>
		/// Text mode shows the raw editable string. Preview shows ParseLocalizedString output as
		/// read-only, and BackColor is reset so read-only boxes keep the normal window colour.
		/// </summary>
		private void SetTextBox(TzTextBox textBox, bool isText)
		{
			string tag = textBox.Tag as string;
			textBox.Text = isText ? builder.GetLocalizedString(tag) : builder.ParseLocalizedString(tag);
			textBox.ReadOnly = !isText;
			textBox.BackColor = SystemColors.Window;
		}

		/// <summary>
		/// Covers the footer, every box in pnl_Top (including tb_MainTitle) when it is visible, and
		/// every box in gb_Tables.
		/// </summary>
		private void SetMode(bool isText)
		{
			SetTextBox(tb_Footer, isText);
			if (IsTopTextboxesVisible)
			{
				foreach (Control ctrl in pnl_Top.Controls)
				{
					if (ctrl is TzTextBox)
					{
						TzTextBox textBox = ctrl as TzTextBox;
						SetTextBox(textBox, isText);
					}
				}
			}

			foreach (Control ctrl in gb_Tables.Controls)
			{
				if (ctrl is TzTextBox)
				{
					TzTextBox textBox = ctrl as TzTextBox;
					SetTextBox(textBox, isText);
				}
			}
		}
		#endregion

		#region Interface events realizer
        /// <summary>
        /// When the checkbox is set, every string row is stamped with the current client's ID;
        /// otherwise clientFID stays as loaded. A one-row "Report" table carries the report ID. On
        /// any non-OK result DialogResult is not set, so the form stays open.
        /// </summary>
        private void btn_OK_Click(object sender, System.EventArgs e)
		{
			DataTable stringTable = builder.GetStringDataTable();
			if (chb_SaveForClient.Checked)
				foreach (DataRow row in stringTable.Rows)
					row["clientFID"] = ((TzDataRow)TzClient.Instance.Client).ID;

			using (TzQuery tzOut = new TzQuery(this, TzCommand.SetReportFooter))
			{
				tzOut.DS.Tables.Add(stringTable);
				DataTable tab = tzOut.DS.Tables.Add("Report");
				tab.Columns.Add("ReportID", typeof(Guid));
				tab.Rows.Add(new object[] { reportID });

				using (TzQuery tzIn = TzClient.Manager.ProcessQuery(tzOut))
				{
					if (tzIn.Result == TzCommandError.OK)
					{
						DialogResult = DialogResult.OK;
					}
				}
			}
		}

		/// <summary>
		/// Only Text mode writes back, because in Preview the boxes hold parsed output that would
		/// replace the raw strings. The box and its caret are saved for alias insertion.
		/// </summary>
		private void tb_TextLeave(object sender, System.EventArgs e)
		{
			if (rb_ModeText.Checked)
			{
				TzTextBox field = (TzTextBox)sender;
				string tag = (string)field.Tag;
				
				builder.SetLocalizedString(tag, field.Text.Trim());

				this.currentTextBox = field;
				this.currentTextBoxSelectionStart = field.SelectionStart;
			}
		}

		/// <summary>
		/// Switching to Text first restores raw text if Preview was active, so the alias is
		/// inserted into the editable string. The inserted text reaches the builder only when the
		/// box is left again. A stored caret of -1, or one past the end after later edits, is moved
		/// to the end. With the caret at 5 and "[Date]" inserted, the caret lands at 11. An alias
		/// with no LocName and no aliases inserts nothing.
		/// </summary>
		private void grid_Alias_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			rb_ModeText.Checked = true;
			
			if ((currentTextBox != null) && (grid_Alias.SelectedRow != null) && (rb_ModeText.Checked))
			{
				int txtLength = currentTextBox.Text.Length;
				if ((currentTextBoxSelectionStart == -1) || (currentTextBoxSelectionStart >= txtLength))
					currentTextBoxSelectionStart = txtLength;
			
				TzDSStringAliasAttribute alias = grid_Alias.SelectedRow.Tag as TzDSStringAliasAttribute;
				string insertedAlias = "";
				if (alias.LocName != string.Empty)
				{
					insertedAlias = "[" + alias.LocName + "]";
				}
				else if (alias.Aliases.Length > 0)
				{
					insertedAlias = "[" + alias.Aliases.GetValue(0) + "]";
				}

				currentTextBox.Text = currentTextBox.Text.Insert(
				currentTextBoxSelectionStart, insertedAlias);

				currentTextBox.Focus();
				currentTextBox.SelectionStart = currentTextBoxSelectionStart + insertedAlias.Length;
				currentTextBox.SelectionLength = 0;
			}
		}

		/// <summary>
		/// Both radio buttons share this handler, and CheckedChanged fires for the one being
		/// unchecked too; the early return makes SetMode run once per switch.
		/// </summary>
		private void rb_Mode_CheckedChanged(object sender, EventArgs e)
		{
			if (!((TzRadioButton)sender).Checked)
				return;

			bool isText = rb_ModeText.Checked;

			SetMode(isText);
		}
		#endregion

		#region overridden form methods
		protected override void Localization()
		{
			base.Localization();
			
			this.TextID = 95505;

			lbl_MainTitle.TextID = 95506;
			lbl_ReportFooter.TextID = 95502;

			btn_OK.TextID = 95503;
			btn_Cancel.TextID = 520001;
			chb_SaveForClient.TextID = 95524;

			lbl_Mode.TextID = 95507;

			rb_ModeText.TextID = 95508;
			rb_ModePreview.TextID = 95509;

			gb_Tables.TextID = 95510;
			gb_Alias.TextID = 95511;
		}

		/// <summary>
		/// The column names must match the row["Aliases"] and row["Description"] keys used in
		/// LoadData.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();

            InitializeComponent();

			#region init tzgrid
			grid_Alias.BeginRefresh();

			TzColumn col;

			col = new TzColumn();
			col.Name = "Aliases";
			col.CaptionID = 95514;
			col.Width = 100;
			col.AllowEdit = false;
			grid_Alias.Columns.Add(col);

			col = new TzColumn();
			col.Name = "Description";
			col.CaptionID = 95517;
			col.Width = 200;
			col.AllowEdit = false;
			grid_Alias.Columns.Add(col);

			grid_Alias.EndRefresh();
			#endregion
		}
        #endregion

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            tb_MainTitle.Focus();
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Docking follows reverse add order: pnl_Top_Mode, added last, docks at the very top, then
		/// pnl_Bottom at the bottom, pnl_Top under the mode bar, and pnl_Main fills the rest.
		/// Inside pnl_Main, gb_Tables docks left and gb_Alias fills the remaining space.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnl_Main = new System.Windows.Forms.Panel();
			this.gb_Alias = new PelriDor.TzGroupBox();
			this.grid_Alias = new PelriDor.TzGrid();
			this.gb_Tables = new PelriDor.TzGroupBox();
			this.lbl_ReportFooter = new PelriDor.TzLabel();
			this.lbl_MainTitle = new PelriDor.TzLabel();
			this.tb_Footer = new PelriDor.TzTextBox();
			this.pnl_Bottom = new System.Windows.Forms.Panel();
			this.chb_SaveForClient = new PelriDor.TzCheckBox();
			this.btn_Cancel = new PelriDor.TzButton();
			this.btn_OK = new PelriDor.TzButton();
			this.tb_MainTitle = new PelriDor.TzTextBox();
			this.pnl_Top = new System.Windows.Forms.Panel();
			this.pnl_Top_Mode = new PelriDor.TzPanel();
			this.line1 = new PelriDor.Line();
			this.rb_ModePreview = new PelriDor.TzRadioButton();
			this.rb_ModeText = new PelriDor.TzRadioButton();
			this.lbl_Mode = new PelriDor.TzLabel();
			this.pnl_Main.SuspendLayout();
			this.gb_Alias.SuspendLayout();
			this.pnl_Bottom.SuspendLayout();
			this.pnl_Top.SuspendLayout();
			this.pnl_Top_Mode.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_Main
			// 
			this.pnl_Main.Controls.Add(this.gb_Alias);
			this.pnl_Main.Controls.Add(this.gb_Tables);
			this.pnl_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_Main.Location = new System.Drawing.Point(0, 72);
			this.pnl_Main.Name = "pnl_Main";
			this.pnl_Main.Size = new System.Drawing.Size(724, 277);
			this.pnl_Main.TabIndex = 0;
			// 
			// gb_Alias
			// 
			this.gb_Alias.Controls.Add(this.grid_Alias);
			this.gb_Alias.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gb_Alias.Location = new System.Drawing.Point(215, 0);
			this.gb_Alias.Name = "gb_Alias";
			this.gb_Alias.Size = new System.Drawing.Size(509, 277);
			this.gb_Alias.TabIndex = 1;
			this.gb_Alias.TabStop = false;
			this.gb_Alias.Text = "Alias";
			// 
			// grid_Alias
			// 
			this.grid_Alias.ActivateFirstCellOnEnter = true;
			this.grid_Alias.AllowDelete = false;
			this.grid_Alias.AllowDrop = true;
			this.grid_Alias.AllowFiltering = true;
			this.grid_Alias.AllowMultiSelect = false;
			this.grid_Alias.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grid_Alias.BackColor = System.Drawing.Color.White;
			this.grid_Alias.CanAddNewRow = false;
			this.grid_Alias.CanSearch = false;
			this.grid_Alias.ColumnBackColor = System.Drawing.Color.LightGray;
			this.grid_Alias.ConfigActive = true;
			this.grid_Alias.ConfirmDelete = true;
			this.grid_Alias.CopyCellVisibleWhenCreateNewRow = false;
			this.grid_Alias.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.grid_Alias.DoNotShowCaptionCreateNewRow = false;
			this.grid_Alias.FirstVisibleRowNumber = 0;
			this.grid_Alias.LineColor = System.Drawing.Color.LightGray;
			this.grid_Alias.Location = new System.Drawing.Point(6, 19);
			this.grid_Alias.Name = "grid_Alias";
			this.grid_Alias.ReadOnly = false;
			this.grid_Alias.RowsCount = 0;
			this.grid_Alias.RowsCountToSendRequest = 5;
			this.grid_Alias.ShowExportExcel = true;
			this.grid_Alias.Size = new System.Drawing.Size(487, 239);
			this.grid_Alias.Sortable = true;
			this.grid_Alias.TabIndex = 0;
			this.grid_Alias.UnFocusedSelectedColor = System.Drawing.Color.Gray;
			this.grid_Alias.VirtualSorting = false;
			this.grid_Alias.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grid_Alias_MouseDoubleClick);
			// 
			// gb_Tables
			// 
			this.gb_Tables.Dock = System.Windows.Forms.DockStyle.Left;
			this.gb_Tables.Location = new System.Drawing.Point(0, 0);
			this.gb_Tables.Name = "gb_Tables";
			this.gb_Tables.Size = new System.Drawing.Size(215, 277);
			this.gb_Tables.TabIndex = 0;
			this.gb_Tables.TabStop = false;
			this.gb_Tables.Text = "Tables";
			// 
			// lbl_ReportFooter
			// 
			this.lbl_ReportFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_ReportFooter.AutoEllipsis = false;
			this.lbl_ReportFooter.Location = new System.Drawing.Point(21, 3);
			this.lbl_ReportFooter.Name = "lbl_ReportFooter";
			this.lbl_ReportFooter.Size = new System.Drawing.Size(691, 23);
			this.lbl_ReportFooter.TabIndex = 3;
			this.lbl_ReportFooter.Text = "Report Footer";
			this.lbl_ReportFooter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_ReportFooter.TextID = 0;
			this.lbl_ReportFooter.TooltipText = "";
			// 
			// lbl_MainTitle
			// 
			this.lbl_MainTitle.AutoEllipsis = false;
			this.lbl_MainTitle.Location = new System.Drawing.Point(6, 11);
			this.lbl_MainTitle.Name = "lbl_MainTitle";
			this.lbl_MainTitle.Size = new System.Drawing.Size(114, 23);
			this.lbl_MainTitle.TabIndex = 2;
			this.lbl_MainTitle.Text = "Main Title";
			this.lbl_MainTitle.TextID = 0;
			this.lbl_MainTitle.TooltipText = "";
			// 
			// tb_Footer
			// 
			this.tb_Footer.AllowPaste = true;
			this.tb_Footer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tb_Footer.Location = new System.Drawing.Point(24, 29);
			this.tb_Footer.Multiline = true;
			this.tb_Footer.Name = "tb_Footer";
			this.tb_Footer.Size = new System.Drawing.Size(684, 40);
			this.tb_Footer.TabIndex = 0;
			this.tb_Footer.Leave += new System.EventHandler(this.tb_TextLeave);
			// 
			// pnl_Bottom
			// 
			this.pnl_Bottom.Controls.Add(this.chb_SaveForClient);
			this.pnl_Bottom.Controls.Add(this.btn_Cancel);
			this.pnl_Bottom.Controls.Add(this.btn_OK);
			this.pnl_Bottom.Controls.Add(this.tb_Footer);
			this.pnl_Bottom.Controls.Add(this.lbl_ReportFooter);
			this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnl_Bottom.Location = new System.Drawing.Point(0, 349);
			this.pnl_Bottom.Name = "pnl_Bottom";
			this.pnl_Bottom.Size = new System.Drawing.Size(724, 110);
			this.pnl_Bottom.TabIndex = 1;
			// 
			// chb_SaveForClient
			// 
			this.chb_SaveForClient.AutoSize = true;
			this.chb_SaveForClient.Location = new System.Drawing.Point(24, 79);
			this.chb_SaveForClient.Name = "chb_SaveForClient";
			this.chb_SaveForClient.Size = new System.Drawing.Size(98, 17);
			this.chb_SaveForClient.TabIndex = 4;
			this.chb_SaveForClient.TabStop = false;
			this.chb_SaveForClient.Text = "Save For Client";
			this.chb_SaveForClient.TextID = 0;
			this.chb_SaveForClient.UseVisualStyleBackColor = true;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(633, 75);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 1;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			this.btn_OK.Location = new System.Drawing.Point(552, 75);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 0;
			this.btn_OK.Text = "OK";
			this.btn_OK.TextID = 0;
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// tb_MainTitle
			// 
			this.tb_MainTitle.AllowPaste = true;
			this.tb_MainTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tb_MainTitle.Location = new System.Drawing.Point(126, 8);
			this.tb_MainTitle.Name = "tb_MainTitle";
			this.tb_MainTitle.Size = new System.Drawing.Size(582, 20);
			this.tb_MainTitle.TabIndex = 4;
			this.tb_MainTitle.Leave += new System.EventHandler(this.tb_TextLeave);
			// 
			// pnl_Top
			// 
			this.pnl_Top.Controls.Add(this.tb_MainTitle);
			this.pnl_Top.Controls.Add(this.lbl_MainTitle);
			this.pnl_Top.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_Top.Location = new System.Drawing.Point(0, 36);
			this.pnl_Top.Name = "pnl_Top";
			this.pnl_Top.Size = new System.Drawing.Size(724, 36);
			this.pnl_Top.TabIndex = 9;
			// 
			// pnl_Top_Mode
			// 
			this.pnl_Top_Mode.Controls.Add(this.line1);
			this.pnl_Top_Mode.Controls.Add(this.rb_ModePreview);
			this.pnl_Top_Mode.Controls.Add(this.rb_ModeText);
			this.pnl_Top_Mode.Controls.Add(this.lbl_Mode);
			this.pnl_Top_Mode.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_Top_Mode.Location = new System.Drawing.Point(0, 0);
			this.pnl_Top_Mode.Name = "pnl_Top_Mode";
			this.pnl_Top_Mode.Size = new System.Drawing.Size(724, 36);
			this.pnl_Top_Mode.TabIndex = 10;
			// 
			// line1
			// 
			this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.line1.Caption = "";
			this.line1.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.line1.LineColor = System.Drawing.SystemColors.ControlDark;
			this.line1.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line1.LineWidth = 1;
			this.line1.Location = new System.Drawing.Point(9, 30);
			this.line1.Name = "line1";
			this.line1.Size = new System.Drawing.Size(699, 10);
			this.line1.TabIndex = 3;
			this.line1.TextID = 0;
			// 
			// rb_ModePreview
			// 
			this.rb_ModePreview.AutoSize = true;
			this.rb_ModePreview.Location = new System.Drawing.Point(317, 7);
			this.rb_ModePreview.Name = "rb_ModePreview";
			this.rb_ModePreview.Size = new System.Drawing.Size(63, 17);
			this.rb_ModePreview.TabIndex = 2;
			this.rb_ModePreview.Text = "Preview";
			this.rb_ModePreview.TextID = 0;
			this.rb_ModePreview.UseVisualStyleBackColor = true;
			this.rb_ModePreview.CheckedChanged += new System.EventHandler(this.rb_Mode_CheckedChanged);
			// 
			// rb_ModeText
			// 
			this.rb_ModeText.AutoSize = true;
			this.rb_ModeText.Checked = true;
			this.rb_ModeText.Location = new System.Drawing.Point(140, 7);
			this.rb_ModeText.Name = "rb_ModeText";
			this.rb_ModeText.Size = new System.Drawing.Size(46, 17);
			this.rb_ModeText.TabIndex = 1;
			this.rb_ModeText.Text = "Text";
			this.rb_ModeText.TextID = 0;
			this.rb_ModeText.UseVisualStyleBackColor = true;
			this.rb_ModeText.CheckedChanged += new System.EventHandler(this.rb_Mode_CheckedChanged);
			// 
			// lbl_Mode
			// 
			this.lbl_Mode.AutoEllipsis = false;
			this.lbl_Mode.AutoSize = true;
			this.lbl_Mode.Location = new System.Drawing.Point(6, 9);
			this.lbl_Mode.Name = "lbl_Mode";
			this.lbl_Mode.Size = new System.Drawing.Size(37, 13);
			this.lbl_Mode.TabIndex = 0;
			this.lbl_Mode.Text = "Mode:";
			this.lbl_Mode.TextID = 0;
			this.lbl_Mode.TooltipText = "";
			// 
			// TzFormReportFooter
			// 
			this.AcceptButton = this.btn_OK;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(724, 459);
			this.Controls.Add(this.pnl_Main);
			this.Controls.Add(this.pnl_Top);
			this.Controls.Add(this.pnl_Bottom);
			this.Controls.Add(this.pnl_Top_Mode);
			this.MinimumSize = new System.Drawing.Size(200, 280);
			this.Name = "TzFormReportFooter";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set Report Footer";
			this.pnl_Main.ResumeLayout(false);
			this.gb_Alias.ResumeLayout(false);
			this.pnl_Bottom.ResumeLayout(false);
			this.pnl_Bottom.PerformLayout();
			this.pnl_Top.ResumeLayout(false);
			this.pnl_Top.PerformLayout();
			this.pnl_Top_Mode.ResumeLayout(false);
			this.pnl_Top_Mode.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
    }
}
