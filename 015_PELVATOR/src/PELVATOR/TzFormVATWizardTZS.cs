/*
 * Edits the VAT codes, VAT groups and bill-number report of one VAT period, either as a new period
 * built from a template period or as the existing period with its start date locked. FillData
 * loads a DataSet into three grids: active VAT codes plus inactive ones from the last period,
 * groups with the VAT codes assigned to each, and the report list. Group-to-code assignments live
 * in ht_vatRowVatCodes, keyed by the group grid row; the "..." button edits them and
 * FillAssignedVATs renders them. btn_Save_Click turns the active rows back into the VATPeriod,
 * VAT, VATPeriodGroup and VATGroupDetail tables of a VATPeriod_Save query. InitForm must run
 * before FillData, because InitGrid creates be_Account and the grid columns that FillData fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using PelriDor;
using IxtaVik;
using System.Linq;

namespace PelvaTor
{
	public class tzFormVATWizard : TzForm
	{
		#region controls

		private TzButton btn_Cancel;
		private TzButton btn_Save;

		private TzLabel lbl_ListPeriods;
		private TzLabel lbl_NewPeriod;
		private TzDateTimePicker dtp_Template;
		private TzGrid grid_VAT;
		private TzDateTimePicker dtp_NewPeriod;
		private TzTabControl tabControl;
		private TzTabPage tab_VAT;
		private TzTabPage tab_VATGroups;
		private TzTabPage tab_Reports;
		private TzGrid dg_VATGroups;
		/// <summary>
		/// Created in InitGrid rather than in InitializeComponent; FillData loads its item list,
		/// and the VAT grid's "account" column uses it as its editor.
		/// </summary>
		private TzAccountButtonEdit be_Account;
		private TableLayoutPanel tl_Properties;
		private Panel panelTop;
		private Panel panelMain;
		private TzGrid grid_Reports;


		#endregion

		/// <summary>
		/// Selects the help topic opened for this form.
		/// </summary>
		public override TzHelpTopic HelpTopic
		{
			get { return TzHelpTopic.VAT_Wizard; }
		}

		/// <summary>
		/// Assigned VAT codes per group grid row. FillData fills it from VATGroupDetail,
		/// button_Click replaces one row's list, FillAssignedVATs shows a list in the "assign"
		/// cell, and btn_Save_Click writes it out. Rows with no entry show nothing and save no
		/// detail rows.
		/// </summary>
		Dictionary<TzRow, List<string>> ht_vatRowVatCodes = new Dictionary<TzRow, List<string>>();


		public tzFormVATWizard() : base()
		{

		}

		/// <summary>
		/// Call after InitForm with a DataSet holding the VATPeriod, Account, VAT, VATLast,
		/// VATPeriodGroup, VATGroup, VATGroupDetail and Report tables. isNew shows the template row
		/// and lets the start date change; toSelectBillingNumbers opens the groups tab.
		/// </summary>
		public void FillData(bool isNew, DataSet ds, bool toSelectBillingNumbers)
		{
			// The layout is rebuilt on each call: a new period needs two rows (template and new
			// date, 72 px high), an existing one only the date row (36 px).
			tl_Properties.Controls.Clear();
			if (isNew)
			{
				tl_Properties.Controls.Add(lbl_ListPeriods, 0, 0);
				tl_Properties.Controls.Add(dtp_Template, 1, 0);
				tl_Properties.Controls.Add(lbl_NewPeriod, 0,1);
				tl_Properties.Controls.Add(dtp_NewPeriod, 1, 1);
				panelTop.Height = 72;

			}
			else
			{
				tl_Properties.Controls.Add(lbl_NewPeriod, 0, 0);
				tl_Properties.Controls.Add(dtp_NewPeriod, 1, 0);
				panelTop.Height = 36;
			}

			// The first VATPeriod row is both the template and the row that is saved; an empty
			// table throws here.
			TzDataRow vatPeriodSource = new TzDataRow(ds.Tables["VATPeriod"].Rows[0]);
			DateTime newVATPeriodFrom = vatPeriodSource["dateFrom"].DateValue;
			Guid currentReportGuid = vatPeriodSource[TzVATPeriodFilter.billNumbersReportFID].GuidValue;

			if (isNew)
			{
				// New period: the earliest allowed start is the day after the template's start,
				// and the default is January 1 of the following year, so a template starting in
				// March of year Y proposes January 1 of Y+1.
				dtp_Template.Value = newVATPeriodFrom;
				dtp_NewPeriod.MinValue = newVATPeriodFrom.AddDays(1);
				dtp_NewPeriod.Value = new DateTime(newVATPeriodFrom.Year + 1, 1, 1);
				// The row keeps this ID when btn_Save_Click sends it back through
				// dtp_Template.Tag.
				vatPeriodSource[TzVATPeriodFilter.vatPeriodID].Value = -1;
			}
			else
			{
				dtp_NewPeriod.Value = newVATPeriodFrom;
				dtp_NewPeriod.Enabled = false;
			}
			// btn_Save_Click reads this row back from the Tag, so the period row has to be kept
			// here.
			dtp_Template.Tag = vatPeriodSource;

			// Fill Account field in grid_VAT
			DataTable dt_Account = ds.Tables["Account"];

			be_Account.ImportFromTable(dt_Account);

			// Rows the user types into the new-row line start with the account editor's default.
			grid_VAT.RowNew["account"].Value = be_Account.DefaultValue;

			DataTable dt = ds.Tables["VAT"];
			// A copy, so renaming it to "VAT" below leaves the DataSet's own table untouched.
			DataTable dt_VATLast = ds.Tables["VATLast"].Copy();

            grid_VAT.BeginUpdate();
            grid_VAT.ClearRows();

            ArrayList rows = new ArrayList();
			// Maps each loaded VAT ID to its trimmed code. It prevents the last period's rows from
			// being added twice and later turns VATGroupDetail's vatFID into a code. Adding the
			// same ID twice throws ArgumentException.
			Dictionary<int, string> ht_vat_existed = new Dictionary<int, string>();
			StringBuilder errsDesc = new StringBuilder();
			
			// One shared placeholder, named with the localized ERROR text, stands in for every
			// account link that can't be resolved.
			TzAccountDataRow accountNotFound = new TzAccountDataRow();
			accountNotFound[TzAccountFrnFilter.name].Value = TzLocalization.CreateText(10208, /*ERROR*/ "ERROR");

			// Codes of the current period are added as active rows, each tagged with its source
			// row so that saving writes the edits back into it.
			foreach (DataRow orow in dt.Rows)
			{
				TzDataRow row = new TzDataRow(orow);

                TzRow gridRow = grid_VAT.NewRow();
                gridRow.Tag = row;

                gridRow["active"].Value = true;
                gridRow["code"].Value = row["code"].StringTrimValue;
                gridRow["description"].Value = row["description"].StringTrimValue;
                gridRow["incl_excl"].Value = row["isInclusive"].Value;
                gridRow["isInputTax"].Value = row["isInputTax"].Value;
                gridRow["rate"].Value = row["rate"].Value;
                gridRow["quote"].Value = row["quote"].Value;
              

                int accountID = (int)orow["accountFID"];
                TzAccountDataRow account = null; 

                // An accountFID of -1 means no account and falls back to the editor default. Any
                // other ID is looked up by a linear scan of the loaded accounts. If nothing
                // matches, the row shows the ERROR placeholder in red and a line is added to the
                // error text.
                if (accountID != -1)
                {
                    foreach (TzRow r in be_Account.Items)
                    {
                        TzAccountDataRow acc = (r.Tag as TzAccountDataRow);
                        if (acc["accountID"].IntValue == accountID)
                        {
                            account = acc;
                            break;
                        }
                    }
                    if (account == null)
                    {
                        account = accountNotFound;
                        errsDesc.AppendLine(TzLocalization.CreateText(10209, /*There is wrong link to account accountFID='{0}' of VAT code='{1}'*/"There is wrong link to account accountFID='{0}' of VAT code='{1}'", row["accountFID"].StringValue, row["code"].StringTrimValue));
                        gridRow["account"].ForeColor = System.Drawing.Color.Red;
                    }
                }
                else
                {
                    account = be_Account.DefaultValue as TzAccountDataRow;
                }

                gridRow["account"].Value = account;


                rows.Add(gridRow);
                ht_vat_existed.Add(row.ID, row["code"].StringTrimValue);
				
			}

			dt_VATLast.TableName = "VAT";
			
			// Codes from the last period whose ID is not among the current ones are offered as
			// inactive rows, filled from the last* columns. They are saved only if the user ticks
			// "active".
			foreach (DataRow orow in dt_VATLast.Rows)
			{
				TzDataRow row = new TzDataRow(orow);

				if (!ht_vat_existed.ContainsKey(row.ID))
				{
                    TzRow gridRow = grid_VAT.NewRow();
                    gridRow.Tag = row;

                    gridRow["active"].Value = false;
                    gridRow["code"].Value = row["code"].StringTrimValue;
                    gridRow["description"].Value = row["description"].StringTrimValue;
                    gridRow["incl_excl"].Value = row["isInclusive"].Value;
                    gridRow["isInputTax"].Value = row[TzVATFrnFilter.lastIsInputTax].BooleanValue;
                    gridRow["rate"].Value = row[TzVATFrnFilter.lastRate].DecimalValue;
                    gridRow["quote"].Value = row[TzVATFrnFilter.lastQuote].DecimalValue;

                    int accountID = row[TzVATFrnFilter.lastAccountFID].IntValue;
                    TzAccountDataRow account = null; 

                    if (accountID != -1)
                    {
                        foreach (TzRow r in be_Account.Items)
                        {
                            TzAccountDataRow acc = (r.Tag as TzAccountDataRow);
                            if (acc["accountID"].IntValue == accountID)
                            {
                                account = acc;
                                break;
                            }
                        }
                        if (account == null)
                        {
                            account = accountNotFound;
                            errsDesc.AppendLine(TzLocalization.CreateText(10209, "There is wrong link to account accountFID='{0}' of VAT code='{1}'", row["accountFID"].StringValue, row["code"].StringTrimValue));
                            gridRow["account"].ForeColor = System.Drawing.Color.Red;
                        }
                    }
                    else
                    {
                        account = be_Account.DefaultValue as TzAccountDataRow;
                    }

                    gridRow["account"].Value = account;


                    rows.Add(gridRow);
                    ht_vat_existed.Add(row.ID, row["code"].StringTrimValue);
				}
			}
            grid_VAT.Rows.AddRange(rows);
            grid_VAT.EndUpdate();
            grid_VAT.SelectFirstRow();
            // The collected link errors are shown from a pool thread that waits 100 ms and then
            // marshals ShowErrors onto grid_VAT's UI thread with Invoke, so the message box opens
            // after FillData has returned instead of inside it.
            if (errsDesc.Length > 0)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback((obj) => {
					Thread.Sleep(100);
                    grid_VAT.Invoke(new ShowErrorsHandler(ShowErrors), obj);
				}), errsDesc.ToString());
			}

			DataTable dtGroupDetail = ds.Tables["VATPeriodGroup"];
			DataTable dtGroup = ds.Tables["VATGroup"];

            dg_VATGroups.BeginUpdate();
            dg_VATGroups.ClearRows();
            List<TzRow> listRows = new List<TzRow>();

            Dictionary<Guid, TzRow> existingGroups = new Dictionary<Guid, TzRow>();
            // Groups already in the period come first as active rows, tagged with the group GUID
            // and keeping their stored "use in transaction" flag. A repeated GUID throws on Add.
            foreach (DataRow srcDataRow in dtGroupDetail.Rows)
            {
                TzDataRow groupDetail = new TzDataRow(srcDataRow);
                TzRow gridRow = dg_VATGroups.NewRow();
                Guid groupguid = groupDetail[TzVATPeriodGroupFilter.vatGroupFID].GuidValue;
                gridRow["useInReportTransaction"].Value = groupDetail[TzVATPeriodGroupFilter.useInReportTransaction].BooleanValue;
                gridRow["active"].Value = true;
                gridRow.Tag = groupguid;
                listRows.Add(gridRow);
                existingGroups.Add(groupguid, gridRow);
            }

            // The master group list fills in code and description. Groups the period already holds
            // reuse their row; the others become inactive rows whose VAT button is disabled. A
            // period group missing from this table keeps an empty code.
            foreach (DataRow srcDataRow in dtGroup.Rows)
            {
                TzDataRow group = new TzDataRow(srcDataRow);
                Guid guid = group[TzVATGroupFilter.guid].GuidValue;
                string groupCode = group[TzVATGroupFilter.code].StringTrimValue;
                string groupDescription = group[TzVATGroupFilter.name].StringTrimValue;
                bool grExist = existingGroups.ContainsKey(guid);
                TzRow gridRow = grExist ? existingGroups[guid] : dg_VATGroups.NewRow();
                gridRow["code"].Value = groupCode;
                gridRow["description"].Value = groupDescription;
                if (!grExist)
                {
                    gridRow["useInReportTransaction"].Value = false;
                    gridRow["active"].Value = false;
                    gridRow["vats"].Editable = false;
                    gridRow.Tag = guid;
                    listRows.Add(gridRow);
                    existingGroups.Add(guid, gridRow);
                }
            }
            dg_VATGroups.Rows.AddRange(listRows);
            dg_VATGroups.EndUpdate();

            DataTable dtVATGroup = ds.Tables["VATGroupDetail"];
            ht_vatRowVatCodes.Clear();
            // Each detail row links a VAT ID to a group GUID and is turned into (group row →
            // code). A vatFID not loaded above, or an unknown group GUID, throws
            // KeyNotFoundException.
            foreach (DataRow drow in dtVATGroup.Rows)
            {
                int vatid = Convert.ToInt32(drow["vatFID"]);
                Guid vatGuid = (Guid)drow["vatGroupFID"];

                string vatCode = ht_vat_existed[vatid];
                TzRow groupGridRow = existingGroups[vatGuid];
                if (!ht_vatRowVatCodes.ContainsKey(groupGridRow))
                {
                    ht_vatRowVatCodes.Add(groupGridRow, new List<string>());
                }
                ht_vatRowVatCodes[groupGridRow].Add(vatCode);
            }

            dg_VATGroups.BeginUpdate();
            foreach (TzRow gitem in dg_VATGroups.Rows)
            {
                FillAssignedVATs(gitem);
            }
            dg_VATGroups.EndUpdate();


            DataTable tReports = ds.Tables["Report"];
            grid_Reports.BeginUpdate();
            listRows = new List<TzRow>();
            // Exactly one report can have "period" ticked: the one whose GUID matches the period's
            // billNumbersReportFID. If none matches, none is ticked.
            foreach (DataRow srcDataRow in tReports.Rows)
            {
                TzReportDataRow report = new TzReportDataRow();
                report.Import(srcDataRow, false);
                TzRow gridRow = grid_Reports.NewRow();
                gridRow["report"].Value = report[TzReportFrnFilter.code].StringTrimValue;
                gridRow["period"].Value = currentReportGuid == report.Guid;
                gridRow.Tag = report;
                listRows.Add(gridRow);
            }

            grid_Reports.Rows.AddRange(listRows);
            grid_Reports.EndUpdate();

            if (toSelectBillingNumbers)
            {
                tabControl.SelectedTab = tab_VATGroups;
            }

		}

        /// <summary>
        /// Joins the row's assigned codes with " + ", so ["A1","B2"] gives "A1 + B2". An empty list
        /// clears the cell; a row with no entry is left unchanged.
        /// </summary>
        private void FillAssignedVATs(TzRow gridRow)
        {
            if (ht_vatRowVatCodes.ContainsKey(gridRow))
            {
                var vats = ht_vatRowVatCodes[gridRow];
                StringBuilder sb = new StringBuilder();
                foreach (var vat in vats)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" + ");
                    }
                    sb.Append(vat);
                }
                gridRow["assign"].Value = sb;
            }
        }
		/// <summary>
		/// Lets the pool thread in FillData marshal ShowErrors through Control.Invoke.
		/// </summary>
		private delegate void ShowErrorsHandler(String description);

		void ShowErrors(String description)
		{
			// Shows the collected account-link errors as one message, under a localized title.
			TzFormException.ShowMessage(TzLocalization.GetEnumText(TzCommand.SAP_Import_VATGrouper, false), description.ToString(), TzLocalization.CreateText(10210, "There is wrong link to account of VAT"));
		}

        #region Initialization

		/// <summary>
		/// Builds the columns of all three grids. The early return makes repeated calls harmless,
		/// because grid_VAT already having columns means everything was built. Must run after
		/// InitializeComponent, which creates the grids.
		/// </summary>
		private void InitGrid()
		{
            if (grid_VAT.Columns.Count > 0) return;

            TzColumn column;

            TzGridCheckBox cb_active = new TzGridCheckBox();
            cb_active.DefaultValue = true;

			//VAT code list
			column = new TzColumn("active", "Active");
            column.Width = 60;
            column.EditControl = cb_active;
            column.CaptionID = 10507;
            grid_VAT.Columns.Add(column);

			column = new TzColumn("code", "Code");
            column.Width = 50;
            column.CaptionID = 10200;
            grid_VAT.Columns.Add(column);

			column = new TzColumn("description", "Description");
            column.Width = 200;
            column.CaptionID = 10206;
            grid_VAT.Columns.Add(column);

			// Replaces any earlier instance; this instance is the one FillData later fills.
			be_Account = new TzAccountButtonEdit();
			be_Account.Caption = "Accounts";
			be_Account.EditStyle = TzButtonEditStyle.WithFixedButton;
			be_Account.ButtonWidth = 20;
			be_Account.ButtonText = "...";
			be_Account.FixedButton = true;

            column = new TzColumn("account", "Account");
            column.Width = 50;
            column.EditControl = be_Account;
            column.CaptionID = 10201;
            grid_VAT.Columns.Add(column);
			

			TzGridCheckBox cb_incl_excl = new TzGridCheckBox();
            cb_incl_excl.DefaultValue = true;

            column = new TzColumn("incl_excl", "Incl.");
            column.Width = 47;
            column.EditControl = cb_incl_excl;
            column.CaptionID = 10202;
            grid_VAT.Columns.Add(column);

            TzGridCheckBox cb_input = new TzGridCheckBox();
            cb_input.DefaultValue = true;

			column = new TzColumn("isInputTax", "Input Tax");
			column.Width = 62;
            column.EditControl = cb_input;
            column.CaptionID = 10205;
            grid_VAT.Columns.Add(column);

			// Rate accepts negative decimals and defaults to 0; quota accepts only unsigned
			// decimals and defaults to 100.
			TzGridNumberEdit rate = new TzGridNumberEdit();
            rate.DefaultValue = 0;
            rate.InputType = TzInputType.DecimalKeyNegative;
            rate.TextAlign = HorizontalAlignment.Right;
            column = new TzColumn("rate", "Rate");
            column.Width = 53;
            column.EditControl = rate;
			column.TextAlign = HorizontalAlignment.Right;			
            column.CaptionID = 10203;
            grid_VAT.Columns.Add(column);

            TzGridNumberEdit quote = new TzGridNumberEdit();
            quote.DefaultValue = 100;
            quote.InputType = TzInputType.DecimalOnly;
            quote.TextAlign = HorizontalAlignment.Right;
            column = new TzColumn("quote", "Quota");
            column.Width = 55;
            column.EditControl = quote;
            column.TextAlign = HorizontalAlignment.Right;			
            column.CaptionID = 10204;
            grid_VAT.Columns.Add(column);

            cb_active = new TzGridCheckBox();
            cb_active.DefaultValue = true;
            column = new TzColumn("active", "Active");
            column.Width = 64;
            column.EditControl = cb_active;
            column.CaptionID = 10507;
            dg_VATGroups.Columns.Add(column);

            column = new TzColumn("code", "Code");
            column.Width = 55;
            column.CaptionID = 10508;
            dg_VATGroups.Columns.Add(column);

			column = new TzColumn("description", "Description");
            column.Width = 200;
            column.CaptionID = 10509;
            column.Visible = false;
            dg_VATGroups.Columns.Add(column);

            // Read-only text produced by FillAssignedVATs. Assignments change only through the
            // "vats" button.
            column = new TzColumn("assign", "Assigned VAT codes");
            column.Width = 320;
            column.AllowEdit = false;
            column.CaptionID = 10519;

            dg_VATGroups.Columns.Add(column);

            TzGridButton button = new TzGridButton();
            button.Alignment = System.Drawing.StringAlignment.Center;
            button.Click += new EventHandler(button_Click);
            button.Text = "...";
            button.LocalizationID = 10518;

			// The "..." button in this column opens button_Click. AfterRowCreated and the "active"
			// edit handler keep it enabled only on active groups.
			column = new TzColumn("vats", "VATs");
            column.Width = 50;
            column.CaptionID = 10516;
            column.EditControl = button;
            dg_VATGroups.Columns.Add(column);

            TzGridCheckBox cb_grid_vatgroup_nvtinvoice = new TzGridCheckBox();
            column = new TzColumn("useInReportTransaction", "Use in transaction");
            column.TextAlign = HorizontalAlignment.Right;
            column.Width = 80;
            column.EditControl = cb_grid_vatgroup_nvtinvoice;
            column.CaptionID = 10515;
            dg_VATGroups.Columns.Add(column);

            dg_VATGroups.AfterRowCreated += dg_VATGroups_AfterRowCreated;

            dg_VATGroups.CopyCellVisibleWhenCreateNewRow = true;

            column = new TzColumn("report", "Report");
            column.Width = 150;
            column.CaptionID = 10521;
            column.AllowEdit = false;
            grid_Reports.Columns.Add(column);

            // A radio button column. grid_Reports_BeforeRowEdited clears the other rows so that
            // only one report stays chosen.
            column = new TzColumn("period", "");
            column.Width = 30;
            column.EditControl = new TzGridRadioButton();
            column.CaptionID = 0; 
            grid_Reports.Columns.Add(column);

            grid_Reports.BeforeRowEdited += grid_Reports_BeforeRowEdited;
        }

        /// <summary>
        /// Before a "period" cell changes, every other row's tick is cleared, which keeps at most
        /// one bill-number report selected for btn_Save_Click.
        /// </summary>
        private void grid_Reports_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
        {
            if (columnName == "period")
            {
                foreach (TzRow r in grid_Reports.Rows)
                {
                    if (r != row && r["period"].BoolValue)
                    {
                        r["period"].Value = false;
                    }
                }
            }
        }

        /// <summary>
        /// Rejects an empty trimmed code, or one that equals the trimmed code of any other row in
        /// grid_VAT, inactive rows included. The comparison is case-sensitive. A warning is shown
        /// and false returned on rejection.
        /// </summary>
        private bool CheckVATByCode(TzRow row)
        {
            //skip empty code
            string code = row["code"].StringTrimValue;
            if (code == String.Empty)
            {
                MessageBox.Show(TzLocalization.CreateText(10511, "VAT code should not be empty!"), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

			// The row being checked is skipped, whether or not the grid already holds it, so a row
			// is never a duplicate of itself.
			List<string> codes = new List<string>();
            foreach (TzRow item in grid_VAT.Rows)
            {
                if (item != row)
                {
                    string code_i = item["code"].StringTrimValue;
                    codes.Add(code_i);
                }
            }

			if (codes.Contains(code))
            {
                MessageBox.Show(TzLocalization.CreateText(10512, "VAT code already exist!"), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rules as CheckVATByCode, applied to the group codes in dg_VATGroups.
        /// </summary>
        private bool CheckGroupByCode(TzRow row)
        {
            //skip empty code
            string code = row["code"].StringTrimValue;
            if (code == String.Empty)
            {
                MessageBox.Show(TzLocalization.CreateText(10513, "VATGroupe code should not be empty!"), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

			List<string> codes = new List<string>();
            foreach (TzRow item in dg_VATGroups.Rows)
            {
                if (item != row)
                {
                    string code_i = item["code"].StringTrimValue;
                    codes.Add(code_i);
                }
            }

			if (codes.Contains(code))
            {
                MessageBox.Show(TzLocalization.CreateText(10514, "VATGroupe already exist!"), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Order matters: the designer controls must exist before InitGrid adds columns and wires
        /// the grid events.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
			InitGrid();
			if (TzClient.Manager != null)
				TzClient.Manager.AllowHandle(this.btn_Cancel);
        }

		/// <summary>
		/// Reverses the AllowHandle call that InitForm made for btn_Cancel; both are skipped when
		/// there is no Manager.
		/// </summary>
		protected override void DoneForm()
		{
			base.DoneForm();
			if (TzClient.Manager != null)
				TzClient.Manager.DeniedHandle(this.btn_Cancel);
		}

		protected override void Localization()
		{
			base.Localization();

			this.TextID = 10500;

			this.btn_Cancel.TextID = 520001;
			this.btn_Save.TextID = 10501;
			this.lbl_ListPeriods.TextID = 10502;
			this.lbl_NewPeriod.TextID = 10503;

			this.tab_VAT.TextID = 10505;
			this.tab_VATGroups.TextID = 10506;
 	 	}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
            dtp_NewPeriod.Focus();
		}

		/// <summary>
		/// Enter always triggers Save and Escape triggers Cancel, even while a grid cell has focus.
		/// Returning true consumes the key so nothing else handles it.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
		{
			if (keyData == Keys.Return)
			{
				this.btn_Save.Focus();
				this.btn_Save.PerformClick();
				return true;
			}

			if (keyData == Keys.Escape)
			{
				this.btn_Cancel.Focus();
				this.btn_Cancel.PerformClick();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

        #region buttons events pm accounts btn

        /// <summary>
        /// Sends the period, the active VAT codes and the active groups with their assignments in
        /// one VATPeriod_Save query. The form closes with OK only when the server answers Ok;
        /// otherwise it stays open with its edits.
        /// </summary>
        private void btn_Save_Click(object sender, System.EventArgs e)
        {
            using (TzQuery request = new TzQuery(this, TzCommand.VATPeriod_Save))
            {
                // Writes into the same row FillData stored, so a new period keeps the ID set there
                // and takes the chosen start date.
                TzDataRow periodRow = dtp_Template.Tag as TzDataRow;
                periodRow["dateFrom"].Value = dtp_NewPeriod.Value;

                // The first ticked report becomes billNumbersReportFID; with none ticked
                // Guid.Empty is sent.
                Guid reportBillNumber = Guid.Empty;
                foreach (TzRow item in grid_Reports.Rows)
                {
                    if (item["period"].BoolValue)
                    {
                        reportBillNumber = ((TzReportDataRow)item.Tag).Guid;
                        break;
                    }
                }

                periodRow[TzVATPeriodFilter.billNumbersReportFID].Value = reportBillNumber;

				request.DS.Tables.Add(periodRow.ExportToDataTable());

                // An empty VAT row is exported only to get a "VAT" table with the right columns.
                // Its row is then dropped so the table holds just the rows added below.
                TzDataRow vatRow = new TzDataRow(TzTable.VAT);
                request.DS.Tables.Add(vatRow.ExportToDataTable());

                DataTable dt = request.DS.Tables["VAT"];
                dt.Rows.RemoveAt(0); //remove logic row for VAT

				// Codes of the active VAT rows. Group assignments to other codes are left out of
				// VATGroupDetail.
				List<string> codes = new List<string>();
                foreach (TzRow item in grid_VAT.Rows)
                {
                    if (item["active"].BoolValue)
                    {
                        // The row's Tag is reused and overwritten with the cells, so FillData and
                        // grid_VAT_BeforeRowCreated must tag every row with a TzDataRow.
                        vatRow = (TzDataRow)item.Tag;

                        vatRow[TzVATFilter.code].Value = item["code"].StringTrimValue;
                        vatRow[TzVATFilter.name].Value = item["description"].StringTrimValue;
                        vatRow[TzVATFilter.incl].Value = item["incl_excl"].BoolValue;
                        vatRow[TzVATFrnFilter.isInputTax].Value = item["isInputTax"].BoolValue;
                        vatRow[TzVATFrnFilter.rate].Value = item["rate"].DecimalValue;
                        vatRow[TzVATFrnFilter.quote].Value = item["quote"].DecimalValue;

                        // A row with no account object sends -1, the same "no account" value that
                        // FillData reads.
                        int accID = -1; 
                        TzAccountDataRow acc = item["account"].Value as TzAccountDataRow;
                        if (acc != null) accID = acc.ID;
                        vatRow[TzVATFrnFilter.accountFID].Value = accID; 


                        vatRow.ExportToDataRow(dt);
						codes.Add(item["code"].StringTrimValue);
                        
                    }					
                }

                // Active groups are sent with their GUID, which is Guid.Empty for groups created
                // in the grid, together with code, description and flag.
                dt = request.DS.Tables.Add("VATPeriodGroup");
                dt.Columns.Add("vatGroupFID", typeof(Guid));
                dt.Columns.Add("groupDescription", typeof(String));
                dt.Columns.Add("groupCode", typeof(String));
                dt.Columns.Add("useInReportTransaction", typeof(bool));

                foreach (TzRow viItem in dg_VATGroups.Rows)
                {
                    if (viItem["active"].BoolValue)
                    {
                        Guid guid = (Guid)viItem.Tag;
                        string _groupCode = viItem["code"].StringTrimValue;
                        String _groupDescription = viItem["description"].StringTrimValue;
                        bool _useInTransaction = viItem["useInReportTransaction"].BoolValue;
                        DataRow rowTable = dt.NewRow();
                        rowTable["vatGroupFID"] = guid;
                        rowTable["groupCode"] = _groupCode;
                        rowTable["groupDescription"] = _groupDescription;
                        rowTable["useInReportTransaction"] = _useInTransaction;
                        dt.Rows.Add(rowTable);
                    }
                }

                // Detail rows pair group code and VAT code, not IDs. Only active groups with a
                // non-empty list produce rows.
                dt = request.DS.Tables.Add("VATGroupDetail");
                dt.Columns.Add("groupCode", typeof(String));
                dt.Columns.Add("vatCode", typeof(String));

                foreach (TzRow viItem in dg_VATGroups.Rows)
                {
                    if (viItem["active"].BoolValue && ht_vatRowVatCodes.ContainsKey(viItem))
                    {
                        if (ht_vatRowVatCodes[viItem].Count > 0)
                        {
                            string code = viItem["code"].StringTrimValue;
                            foreach (string codeVatStr in ht_vatRowVatCodes[viItem])
                            {
                                if (codes.Contains(codeVatStr))
                                {
                                    dt.Rows.Add(new object[] { code, codeVatStr });
                                }
                            }
                        }
                    }
                }
				using (TzQuery result = TzClient.Manager.ProcessQuery(request))
				{
					if (result.Result == TzCommandError.Ok)
					{
						DialogResult = DialogResult.OK;
						Close();
					}
				}
			}
		}		

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		#endregion

		#region VAT

		/// <summary>
		/// Deletion is all-or-nothing: if any selected row carries a TzDataRow whose ID is not -1,
		/// the whole delete is cancelled after one warning.
		/// </summary>
		private void grid_VAT_BeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
		{
			foreach (var item in rows)
			{
				if (((TzDataRow)item.Tag).ID != -1)
				{
					MessageBox.Show(TzLocalization.CreateText(10520, "You can remove from grid only new VATs!"), TzLocalization.CreateText(520040, "Warning"), 
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					args.Cancel = true;
					break;
				}
			}
		}

        /// <summary>
        /// Validates the code, then builds the VAT row used at save time from the new-row cells.
        /// The row is bound to TzClient.Instance.VatPeriod's ID, and its account becomes -1 when
        /// none is chosen. The new row is always marked active.
        /// </summary>
        private void grid_VAT_BeforeRowCreated(GridEventArgs args, TzRow row)
        {
			args.Cancel = !CheckVATByCode(row);
			if (args.Cancel)
				return;

            TzDataRow _row = new TzVATDataRow();

            _row[TzVATFilter.code].Value = row["code"].StringTrimValue;
            _row[TzVATFilter.name].Value = row["description"].Value;
            _row[TzVATFilter.incl].Value = row["incl_excl"].Value;
            _row[TzVATFrnFilter.isInputTax].Value = row["isInputTax"].Value;
            _row[TzVATFrnFilter.rate].Value = row["rate"].Value;
            _row[TzVATFrnFilter.quote].Value = row["quote"].Value;
            _row[TzVATFrnFilter.vatPeriodFID].Value = TzClient.Instance.VatPeriod.ID;

            TzAccountDataRow acc = row["account"].Value as TzAccountDataRow;
            _row["accountFID"].Value = acc != null ? acc["accountID"].IntValue : -1;

            row["active"].Value = true;
            row.Tag = _row;
        }

		/// <summary>
		/// Any accepted edit turns the account cell back to black, so the red mark from FillData
		/// disappears once the row is edited.
		/// </summary>
		private void grid_VAT_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
		{
			if (columnName == "code")
			{
				args.Cancel = !CheckVATByCode(row);
			}
			if (!args.Cancel)
			{
				row["account"].ForeColor = System.Drawing.Color.Black;
			}

		}
		#endregion

		#region VATGroup

        /// <summary>
        /// A group created here has no GUID yet. Guid.Empty is stored so the (Guid) cast in
        /// btn_Save_Click works.
        /// </summary>
        private void dg_VATGroups_BeforeRowCreated(GridEventArgs args, TzRow row)
        {
			args.Cancel = !CheckGroupByCode(row);
			if (args.Cancel)
				return;

            row.Tag = Guid.Empty;

        }
		/// <summary>
		/// New group rows get their VAT button enabled to match their "active" value.
		/// </summary>
		void dg_VATGroups_AfterRowCreated(TzRow row)
		{
			this.dg_VATGroups.BeginUpdate();
			row["vats"].Editable = row["active"].BoolValue;
			this.dg_VATGroups.EndUpdate();

		}

		/// <summary>
		/// Code edits are checked for uniqueness; toggling "active" turns the group's VAT button on
		/// or off to match.
		/// </summary>
		private void dg_VATGroups_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
        {
			if (columnName == "code")
			{
				args.Cancel = !CheckGroupByCode(row);
			}
			else if (columnName == "active")
			{
				this.dg_VATGroups.BeginUpdate();				
				row["vats"].Editable = row["active"].BoolValue;
				this.dg_VATGroups.EndUpdate();
			}
        }


        /// <summary>
        /// Opens TzFormVATCodes for the selected group with the codes of the active VAT rows and
        /// the current assignment. The new-row line and an empty selection are ignored. On OK the
        /// group's list is replaced and its cell redrawn; on cancel an empty list created here
        /// stays in the map.
        /// </summary>
        void button_Click(object sender, EventArgs e)
        {
            TzRow row = dg_VATGroups.SelectedRow;
            if (row == null || row == dg_VATGroups.RowNew)
                return;

            
            List<string> inputs = new List<string>();
            foreach (TzRow item in grid_VAT.Rows)
            {
                if (item["active"].BoolValue)
                {
                    inputs.Add(item["code"].StringTrimValue);
                }
            }


            if (!ht_vatRowVatCodes.ContainsKey(row))
            {
                ht_vatRowVatCodes.Add(row, new List<string>());
            }
            List<string> selecteds = ht_vatRowVatCodes[row];
            using (TzFormVATCodes _configure = new TzFormVATCodes(inputs, selecteds))
            {
                if (_configure.ShowDialog() == DialogResult.OK)
                {
                    ht_vatRowVatCodes[row] = _configure.list_selectedCodes;
                    FillAssignedVATs(row);
                }
            }

        }

		#endregion

		#region Designer Generated Code

		/// <summary>
		/// Creates and lays out the controls and wires the Save and Cancel clicks and the VAT and
		/// group grid events. tl_Properties starts with all four period controls, and FillData
		/// rearranges them.
		/// </summary>
		private void InitializeComponent()
		{
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_Save = new PelriDor.TzButton();
            this.dtp_NewPeriod = new PelriDor.TzDateTimePicker();
            this.lbl_ListPeriods = new PelriDor.TzLabel();
            this.lbl_NewPeriod = new PelriDor.TzLabel();
            this.dtp_Template = new PelriDor.TzDateTimePicker();
            this.grid_VAT = new PelriDor.TzGrid();
            this.tabControl = new PelriDor.TzTabControl();
            this.tab_VAT = new PelriDor.TzTabPage();
            this.tab_VATGroups = new PelriDor.TzTabPage();
            this.dg_VATGroups = new PelriDor.TzGrid();
            this.tab_Reports = new PelriDor.TzTabPage();
            this.grid_Reports = new PelriDor.TzGrid();
            this.tl_Properties = new System.Windows.Forms.TableLayoutPanel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.tabControl.SuspendLayout();
            this.tab_VAT.SuspendLayout();
            this.tab_VATGroups.SuspendLayout();
            this.tab_Reports.SuspendLayout();
            this.tl_Properties.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(517, 339);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(104, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Save.Location = new System.Drawing.Point(407, 339);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(104, 23);
            this.btn_Save.TabIndex = 4;
            this.btn_Save.Text = "Save";
            this.btn_Save.TextID = 0;
            this.btn_Save.TooltipText = "";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // dtp_NewPeriod
            // 
            this.dtp_NewPeriod.Location = new System.Drawing.Point(136, 32);
            this.dtp_NewPeriod.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_NewPeriod.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_NewPeriod.Name = "dtp_NewPeriod";
            this.dtp_NewPeriod.ReadOnly = false;
            this.dtp_NewPeriod.Size = new System.Drawing.Size(128, 21);
            this.dtp_NewPeriod.TabIndex = 3;
            this.dtp_NewPeriod.Value = new System.DateTime(2004, 8, 17, 14, 30, 35, 203);
            // 
            // lbl_ListPeriods
            // 
            this.lbl_ListPeriods.AutoEllipsis = false;
            this.lbl_ListPeriods.Location = new System.Drawing.Point(3, 0);
            this.lbl_ListPeriods.Name = "lbl_ListPeriods";
            this.lbl_ListPeriods.Size = new System.Drawing.Size(127, 21);
            this.lbl_ListPeriods.TabIndex = 0;
            this.lbl_ListPeriods.Text = "Template VAT Period";
            this.lbl_ListPeriods.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ListPeriods.TextID = 0;
            this.lbl_ListPeriods.TooltipText = "";
            // 
            // lbl_NewPeriod
            // 
            this.lbl_NewPeriod.AutoEllipsis = false;
            this.lbl_NewPeriod.Location = new System.Drawing.Point(3, 29);
            this.lbl_NewPeriod.Name = "lbl_NewPeriod";
            this.lbl_NewPeriod.Size = new System.Drawing.Size(127, 21);
            this.lbl_NewPeriod.TabIndex = 2;
            this.lbl_NewPeriod.Text = "Date From";
            this.lbl_NewPeriod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_NewPeriod.TextID = 0;
            this.lbl_NewPeriod.TooltipText = "";
            // 
            // dtp_Template
            // 
            this.dtp_Template.Location = new System.Drawing.Point(136, 3);
            this.dtp_Template.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_Template.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_Template.Name = "dtp_Template";
            this.dtp_Template.ReadOnly = true;
            this.dtp_Template.Size = new System.Drawing.Size(128, 21);
            this.dtp_Template.TabIndex = 6;
            this.dtp_Template.Value = new System.DateTime(2004, 8, 17, 14, 30, 35, 203);
            // 
            // grid_VAT
            // 
            this.grid_VAT.ActivateFirstCellOnEnter = true;
            this.grid_VAT.AllowDelete = true;
            this.grid_VAT.AllowDrop = true;
            this.grid_VAT.AllowFiltering = false;
            this.grid_VAT.AllowMultiSelect = false;
            this.grid_VAT.BackColor = System.Drawing.Color.White;
            this.grid_VAT.CanAddNewRow = true;
            this.grid_VAT.CanSearch = false;
            this.grid_VAT.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_VAT.ConfigActive = true;
            this.grid_VAT.ConfirmDelete = true;
            this.grid_VAT.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_VAT.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_VAT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_VAT.DoNotShowCaptionCreateNewRow = false;
            this.grid_VAT.FirstVisibleRowNumber = 0;
            this.grid_VAT.LineColor = System.Drawing.Color.LightGray;
            this.grid_VAT.Location = new System.Drawing.Point(3, 3);
            this.grid_VAT.Name = "grid_VAT";
            this.grid_VAT.ReadOnly = false;
            this.grid_VAT.RowsCount = 0;
            this.grid_VAT.RowsCountToSendRequest = 5;
            this.grid_VAT.ShowExportExcel = true;
            this.grid_VAT.Size = new System.Drawing.Size(602, 293);
            this.grid_VAT.Sortable = true;
            this.grid_VAT.TabIndex = 7;
            this.grid_VAT.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_VAT.VirtualSorting = false;
            this.grid_VAT.BeforeRowCreated += new PelriDor.RowBeforeEventHandler(this.grid_VAT_BeforeRowCreated);
            this.grid_VAT.BeforeRowsDeleted += new PelriDor.RowsBeforeEventHandler(this.grid_VAT_BeforeRowsDeleted);
            this.grid_VAT.BeforeRowEdited += new PelriDor.RowBeforeEditedEventHandler(this.grid_VAT_BeforeRowEdited);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tab_VAT);
            this.tabControl.Controls.Add(this.tab_VATGroups);
            this.tabControl.Controls.Add(this.tab_Reports);
            this.tabControl.ItemSize = new System.Drawing.Size(20, 20);
            this.tabControl.Location = new System.Drawing.Point(9, 6);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(616, 327);
            this.tabControl.TabIndex = 8;
            // 
            // tab_VAT
            // 
            this.tab_VAT.AccessArea = IxtaVik.TzAccessArea.Logistics;
            this.tab_VAT.BackColor = System.Drawing.Color.Transparent;
            this.tab_VAT.Controls.Add(this.grid_VAT);
            this.tab_VAT.Location = new System.Drawing.Point(4, 24);
            this.tab_VAT.Name = "tab_VAT";
            this.tab_VAT.Padding = new System.Windows.Forms.Padding(3);
            this.tab_VAT.Size = new System.Drawing.Size(608, 299);
            this.tab_VAT.TabIndex = 0;
            this.tab_VAT.Text = "VAT";
            this.tab_VAT.TooltipText = "";
            this.tab_VAT.UseVisualStyleBackColor = true;
            // 
            // tab_VATGroups
            // 
            this.tab_VATGroups.AccessArea = IxtaVik.TzAccessArea.Logistics;
            this.tab_VATGroups.BackColor = System.Drawing.Color.Transparent;
            this.tab_VATGroups.Controls.Add(this.dg_VATGroups);
            this.tab_VATGroups.Location = new System.Drawing.Point(4, 24);
            this.tab_VATGroups.Name = "tab_VATGroups";
            this.tab_VATGroups.Padding = new System.Windows.Forms.Padding(3);
            this.tab_VATGroups.Size = new System.Drawing.Size(608, 299);
            this.tab_VATGroups.TabIndex = 1;
            this.tab_VATGroups.Text = "VAT Groups";
            this.tab_VATGroups.TooltipText = "";
            this.tab_VATGroups.UseVisualStyleBackColor = true;
            // 
            // dg_VATGroups
            // 
            this.dg_VATGroups.ActivateFirstCellOnEnter = true;
            this.dg_VATGroups.AllowDelete = true;
            this.dg_VATGroups.AllowDrop = true;
            this.dg_VATGroups.AllowFiltering = true;
            this.dg_VATGroups.AllowMultiSelect = true;
            this.dg_VATGroups.BackColor = System.Drawing.Color.White;
            this.dg_VATGroups.CanAddNewRow = true;
            this.dg_VATGroups.CanSearch = false;
            this.dg_VATGroups.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_VATGroups.ConfigActive = true;
            this.dg_VATGroups.ConfirmDelete = true;
            this.dg_VATGroups.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_VATGroups.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_VATGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_VATGroups.DoNotShowCaptionCreateNewRow = false;
            this.dg_VATGroups.FirstVisibleRowNumber = 0;
            this.dg_VATGroups.LineColor = System.Drawing.Color.LightGray;
            this.dg_VATGroups.Location = new System.Drawing.Point(3, 3);
            this.dg_VATGroups.Name = "dg_VATGroups";
            this.dg_VATGroups.ReadOnly = false;
            this.dg_VATGroups.RowsCount = 0;
            this.dg_VATGroups.RowsCountToSendRequest = 5;
            this.dg_VATGroups.ShowExportExcel = true;
            this.dg_VATGroups.Size = new System.Drawing.Size(602, 293);
            this.dg_VATGroups.Sortable = true;
            this.dg_VATGroups.TabIndex = 0;
            this.dg_VATGroups.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_VATGroups.VirtualSorting = false;
            this.dg_VATGroups.BeforeRowCreated += new PelriDor.RowBeforeEventHandler(this.dg_VATGroups_BeforeRowCreated);
            this.dg_VATGroups.BeforeRowEdited += new PelriDor.RowBeforeEditedEventHandler(this.dg_VATGroups_BeforeRowEdited);
            // 
            // tab_Reports
            // 
            this.tab_Reports.AccessArea = IxtaVik.TzAccessArea.Logistics;
            this.tab_Reports.BackColor = System.Drawing.Color.Transparent;
            this.tab_Reports.Controls.Add(this.grid_Reports);
            this.tab_Reports.Location = new System.Drawing.Point(4, 24);
            this.tab_Reports.Name = "tab_Reports";
            this.tab_Reports.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Reports.Size = new System.Drawing.Size(608, 299);
            this.tab_Reports.TabIndex = 2;
            this.tab_Reports.Text = "Reports";
            this.tab_Reports.TooltipText = "";
            this.tab_Reports.UseVisualStyleBackColor = true;
            // 
            // grid_Reports
            // 
            this.grid_Reports.ActivateFirstCellOnEnter = true;
            this.grid_Reports.AllowDelete = false;
            this.grid_Reports.AllowDrop = true;
            this.grid_Reports.AllowFiltering = false;
            this.grid_Reports.AllowMultiSelect = false;
            this.grid_Reports.BackColor = System.Drawing.Color.White;
            this.grid_Reports.CanAddNewRow = false;
            this.grid_Reports.CanSearch = false;
            this.grid_Reports.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_Reports.ConfigActive = true;
            this.grid_Reports.ConfirmDelete = false;
            this.grid_Reports.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_Reports.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_Reports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_Reports.DoNotShowCaptionCreateNewRow = false;
            this.grid_Reports.FirstVisibleRowNumber = 0;
            this.grid_Reports.LineColor = System.Drawing.Color.LightGray;
            this.grid_Reports.Location = new System.Drawing.Point(3, 3);
            this.grid_Reports.Name = "grid_Reports";
            this.grid_Reports.ReadOnly = false;
            this.grid_Reports.RowsCount = 0;
            this.grid_Reports.RowsCountToSendRequest = 5;
            this.grid_Reports.ShowExportExcel = true;
            this.grid_Reports.Size = new System.Drawing.Size(602, 293);
            this.grid_Reports.Sortable = true;
            this.grid_Reports.TabIndex = 0;
            this.grid_Reports.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_Reports.VirtualSorting = false;
            // 
            // tl_Properties
            // 
            this.tl_Properties.ColumnCount = 2;
            this.tl_Properties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tl_Properties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tl_Properties.Controls.Add(this.dtp_Template, 1, 0);
            this.tl_Properties.Controls.Add(this.dtp_NewPeriod, 1, 1);
            this.tl_Properties.Controls.Add(this.lbl_NewPeriod, 0, 1);
            this.tl_Properties.Controls.Add(this.lbl_ListPeriods, 0, 0);
            this.tl_Properties.Location = new System.Drawing.Point(9, 8);
            this.tl_Properties.Name = "tl_Properties";
            this.tl_Properties.RowCount = 2;
            this.tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tl_Properties.Size = new System.Drawing.Size(267, 58);
            this.tl_Properties.TabIndex = 9;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.tl_Properties);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(632, 72);
            this.panelTop.TabIndex = 10;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.tabControl);
            this.panelMain.Controls.Add(this.btn_Cancel);
            this.panelMain.Controls.Add(this.btn_Save);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 72);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(632, 374);
            this.panelMain.TabIndex = 11;
            // 
            // tzFormVATWizard
            // 
            this.AcceptButton = this.btn_Save;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(632, 446);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelTop);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 400);
            this.Name = "tzFormVATWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VAT period Wizard";
            this.tabControl.ResumeLayout(false);
            this.tab_VAT.ResumeLayout(false);
            this.tab_VATGroups.ResumeLayout(false);
            this.tab_Reports.ResumeLayout(false);
            this.tl_Properties.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
	}
}
