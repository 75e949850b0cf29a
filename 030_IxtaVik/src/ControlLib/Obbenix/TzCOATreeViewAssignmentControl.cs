/*
 * An assignment panel with five drop-down lists: liquidity group, interest rate, depreciation,
 * capital partner and private partner. Read-only fields beside them show details of the chosen
 * depreciation and partners. FillData fills each list from a named DataSet table, puts a blank
 * entry first, and preselects entries by the IDs in a single "Assignment" row. Save turns the
 * current selections into a new one-row "Assignment" table. cmb_SelectedIndexChanged keeps the
 * read-only fields in step with the selections, including the selections FillData makes while it
 * loads.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// Zusammenfassung für TzCOATreeViewAssignmentControl.
	/// </summary>
	public class TzCOATreeViewAssignmentControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Read-only amount fields that show the participation of the selected partners; they are
        /// written only by cmb_SelectedIndexChanged.
        /// </summary>
        private TzTextBox de_PrivateAccountParticipation;
        private TzTextBox de_CapitalAccountParticipation;
        private TzTextBox de_DepreciationRate;
        private TzTextBox tb_CapitalAccountDescription;
        private TzTextBox tb_PrivateAccountDescription;
        private TzComboBox cmb_interestRate;
        private TzComboBox cmb_privateAccount;
        private TzComboBox cmb_CapitalAccount;
        private TzComboBox cmb_Depreciation;
        private TzComboBox cmb_LiquidityGroup;
        private TzLabel lbl_interestRate;
        private TzLabel lbl_PrivateAccount;
        private TzLabel lbl_CapitalAccount;
        private TzLabel lbl_Depreciation;
        private TzLabel lbl_LiquidityGroup;
		/// <summary>
		/// A list item that pairs a liquidity group value with its display name; ToString supplies
		/// the text the combo box shows.
		/// </summary>
		private class TzLiquidityGroupInfo
		{
			public TzLiquidityGroup LiquidityGroup;
			public string name;
			public TzLiquidityGroupInfo()
			{
				// Casting -1 into the enum is legal even without a matching member; it marks the
				// blank first entry, and Save gives -1 when that entry is selected.
				LiquidityGroup = (TzLiquidityGroup)(-1);
				name = string.Empty;
			}
			public TzLiquidityGroupInfo(int liquidityGroup, string name)
			{
				this.LiquidityGroup = (TzLiquidityGroup)liquidityGroup;
				this.name = name;
			}
			public override string ToString()
			{
				return name;
			}
		}
		public TzCOATreeViewAssignmentControl()
		{
			InitializeComponent();
			Localization();

            de_PrivateAccountParticipation.InputType = TzInputType.Amount;
            de_CapitalAccountParticipation.InputType = TzInputType.Amount;
		}

		public void FillData(DataSet ds)
		{
			// Each ID stays -1 unless the Assignment table exists with exactly one row. In that
			// case no loaded row matches (barring an ID of -1), so every list is left with no
			// selection at index -1, not with the blank entry.
			int interestID = -1, partnerID = -1, privatePartnerID = -1; // -> ID's from Database
			int liquidityGroup = -1, depreciationID = -1;

			DataTable assignmentTable = ds.Tables["Assignment"];
			DataTable partnerTable = ds.Tables["Partner"];
			DataTable interestTable = ds.Tables["Interest"];
			DataTable depreciationTable = ds.Tables["Depreciation"];
			DataTable liquidityGroupTypeTable = ds.Tables["LiquidityGroupType"];

			//  Fill fields if dataset and tables are not empty
			if (assignmentTable != null && assignmentTable.Rows.Count == 1)
			{
				// Convert.ToInt32 throws InvalidCastException on DBNull, so every foreign-key
				// column of the row must hold a value.
				interestID = Convert.ToInt32(assignmentTable.Rows[0]["interestFID"]);
				partnerID = Convert.ToInt32(assignmentTable.Rows[0]["capitalPartnerFID"]);
				privatePartnerID = Convert.ToInt32(assignmentTable.Rows[0]["privatePartnerFID"]);
				liquidityGroup = Convert.ToInt32(assignmentTable.Rows[0]["liquidityGroupFID"]);
				depreciationID = Convert.ToInt32(assignmentTable.Rows[0]["depreciationFID"]);
			}

			//	Depreciation (German "Abschreibung")
            cmb_Depreciation.Items.Clear();
            cmb_Depreciation.Items.Add(new TzDepreciationInfo());
            // The four lookup tables are used without null checks, so each must be present in the
            // DataSet. If IDs repeat, the last matching row stays selected.
            foreach (DataRow row in depreciationTable.Rows)
            {
                TzDepreciationInfo info = new TzDepreciationInfo();
                info.Import(depreciationTable, row);

                cmb_Depreciation.Items.Add(info);
                if (info.ID.IntValue == depreciationID)
                {
                    cmb_Depreciation.SelectedItem = info;
                }
            }

            //	Interest
            cmb_interestRate.Items.Clear();
            cmb_interestRate.Items.Add(new TzInterestInfo());
            foreach (DataRow row in interestTable.Rows)
            {
                TzInterestInfo info = new TzInterestInfo();
                info.interestID = Convert.ToInt32(row["interestID"]);
                // The name is trimmed before it is shown, so padded database text does not widen
                // the list.
                info.name = Convert.ToString(row["name"]).Trim();

                cmb_interestRate.Items.Add(info);
                if (info.interestID == interestID)
                {
                    cmb_interestRate.SelectedItem = info;
                }
            }

			//	Partner
			cmb_CapitalAccount.Items.Clear();
			cmb_CapitalAccount.Items.Add(new TzPartnerDataRow());
			cmb_privateAccount.Items.Clear();
			cmb_privateAccount.Items.Add(new TzPartnerDataRow());
			// The same TzPartnerDataRow object goes into both partner lists, so one partner can be
			// chosen as both the capital and the private account.
			foreach (DataRow row in partnerTable.Rows)
			{
				TzPartnerDataRow info = new TzPartnerDataRow(row);
				cmb_CapitalAccount.Items.Add(info);
				cmb_privateAccount.Items.Add(info);
				if (info.ID == partnerID)
				{
					cmb_CapitalAccount.SelectedItem = info;
				}
				if (info.ID == privatePartnerID)
				{
					cmb_privateAccount.SelectedItem = info;
				}
			}

            //  LiquidityGroup
            cmb_LiquidityGroup.Items.Clear();
            cmb_LiquidityGroup.Items.Add(new TzLiquidityGroupInfo());
            foreach (DataRow row in liquidityGroupTypeTable.Rows)
            {
				// The direct casts require an int in liquidityGroupTypeID and a non-null string in
				// locName; DBNull in either throws InvalidCastException.
				var info = new TzLiquidityGroupInfo((int)row["liquidityGroupTypeID"], (string)row["locName"]);
                cmb_LiquidityGroup.Items.Add(info);
				if ((int)info.LiquidityGroup == liquidityGroup)
				{
					cmb_LiquidityGroup.SelectedItem = info;
				}
			}
		}

		/// <summary>
		/// Returns a new table the caller owns, with the same five foreign-key columns that
		/// FillData reads.
		/// </summary>
		public DataTable Save() 
		{
			// -1 is written for any list with no selection, e.g. after FillData found no
			// Assignment row and the user picked nothing.
			int interestID = -1;
			int partnerID = -1, privatePartnerID = -1;
			int liquidityGroup = -1;
			int depreciationID = -1;

			if (cmb_privateAccount.SelectedItem != null)
			{
				privatePartnerID = (cmb_privateAccount.SelectedItem as TzPartnerDataRow).ID;
			}
			if (cmb_CapitalAccount.SelectedItem != null)
			{
				partnerID = (cmb_CapitalAccount.SelectedItem as TzPartnerDataRow).ID;
			}
			if (cmb_interestRate.SelectedItem != null)
			{
				interestID = (cmb_interestRate.SelectedItem as TzInterestInfo).interestID;
			}
			if (cmb_Depreciation.SelectedItem != null)
			{
				// If the blank first entry is selected, its own ID is saved rather than -1; only
				// the blank liquidity group entry is known here to carry -1.
				depreciationID = (cmb_Depreciation.SelectedItem as TzDepreciationInfo).ID.IntValue;
			}
			if (cmb_LiquidityGroup.SelectedItem != null)
			{
				liquidityGroup = (int)(cmb_LiquidityGroup.SelectedItem as TzLiquidityGroupInfo).LiquidityGroup;
			}

			DataTable assignmentTable = new DataTable("Assignment")
			{ 
				Columns = { 
					{ "capitalPartnerFID", typeof(int) }, 
					{ "privatePartnerFID", typeof(int) },
					{ "liquidityGroupFID", typeof(int) }, 
					{ "depreciationFID", typeof(int) }, 
					{ "interestFID", typeof(int) }} 
			};
			// The row is built from the schema of the new table and added last, so the table
			// always returns with exactly one row.
			DataRow assignRow = assignmentTable.NewRow();
			assignRow["capitalPartnerFID"] = partnerID;
			assignRow["privatePartnerFID"] = privatePartnerID;
			assignRow["liquidityGroupFID"] = liquidityGroup;
			assignRow["depreciationFID"] = depreciationID;
			assignRow["interestFID"] = interestID;
			assignmentTable.Rows.Add(assignRow);

			return assignmentTable;
		}

		private void Localization()
		{
			// Runs after InitializeComponent, because the labels must already exist.
			lbl_CapitalAccount.TextID = 23100;
			lbl_Depreciation.TextID = 23101;
			lbl_interestRate.TextID = 23102;
			lbl_LiquidityGroup.TextID = 23103;
			lbl_PrivateAccount.TextID = 23104;
		}

		/// <summary>
		/// The description and amount fields are read-only and have TabStop false, so the Tab key
		/// moves only among the five combo boxes.
		/// </summary>
		private void InitializeComponent()
        {
            this.de_PrivateAccountParticipation = new PelriDor.TzTextBox();
            this.de_CapitalAccountParticipation = new PelriDor.TzTextBox();
            this.de_DepreciationRate = new PelriDor.TzTextBox();
            this.tb_CapitalAccountDescription = new PelriDor.TzTextBox();
            this.tb_PrivateAccountDescription = new PelriDor.TzTextBox();
            this.cmb_interestRate = new PelriDor.TzComboBox();
            this.cmb_privateAccount = new PelriDor.TzComboBox();
            this.cmb_CapitalAccount = new PelriDor.TzComboBox();
            this.cmb_Depreciation = new PelriDor.TzComboBox();
            this.cmb_LiquidityGroup = new PelriDor.TzComboBox();
            this.lbl_interestRate = new PelriDor.TzLabel();
            this.lbl_PrivateAccount = new PelriDor.TzLabel();
            this.lbl_CapitalAccount = new PelriDor.TzLabel();
            this.lbl_Depreciation = new PelriDor.TzLabel();
            this.lbl_LiquidityGroup = new PelriDor.TzLabel();
            this.SuspendLayout();
            // 
            // de_PrivateAccountParticipation
            // 
            this.de_PrivateAccountParticipation.AllowPaste = true;
            this.de_PrivateAccountParticipation.InputType = PelriDor.TzInputType.Amount;
            this.de_PrivateAccountParticipation.Location = new System.Drawing.Point(409, 68);
            this.de_PrivateAccountParticipation.Name = "de_PrivateAccountParticipation";
            this.de_PrivateAccountParticipation.ReadOnly = true;
            this.de_PrivateAccountParticipation.Size = new System.Drawing.Size(45, 20);
            this.de_PrivateAccountParticipation.TabIndex = 10;
            this.de_PrivateAccountParticipation.TabStop = false;
            this.de_PrivateAccountParticipation.Text = "0";
            this.de_PrivateAccountParticipation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // de_CapitalAccountParticipation
            // 
            this.de_CapitalAccountParticipation.AllowPaste = true;
            this.de_CapitalAccountParticipation.InputType = PelriDor.TzInputType.Amount;
            this.de_CapitalAccountParticipation.Location = new System.Drawing.Point(409, 14);
            this.de_CapitalAccountParticipation.Name = "de_CapitalAccountParticipation";
            this.de_CapitalAccountParticipation.ReadOnly = true;
            this.de_CapitalAccountParticipation.Size = new System.Drawing.Size(45, 20);
            this.de_CapitalAccountParticipation.TabIndex = 7;
            this.de_CapitalAccountParticipation.TabStop = false;
            this.de_CapitalAccountParticipation.Text = "0";
            this.de_CapitalAccountParticipation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // de_DepreciationRate
            // 
            this.de_DepreciationRate.AllowPaste = true;
            this.de_DepreciationRate.InputType = PelriDor.TzInputType.Amount;
            this.de_DepreciationRate.Location = new System.Drawing.Point(132, 95);
            this.de_DepreciationRate.Name = "de_DepreciationRate";
            this.de_DepreciationRate.ReadOnly = true;
            this.de_DepreciationRate.Size = new System.Drawing.Size(135, 20);
            this.de_DepreciationRate.TabIndex = 4;
            this.de_DepreciationRate.TabStop = false;
            this.de_DepreciationRate.Text = "0";
            this.de_DepreciationRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tb_CapitalAccountDescription
            // 
            this.tb_CapitalAccountDescription.Location = new System.Drawing.Point(410, 40);
            this.tb_CapitalAccountDescription.Name = "tb_CapitalAccountDescription";
            this.tb_CapitalAccountDescription.ReadOnly = true;
            this.tb_CapitalAccountDescription.Size = new System.Drawing.Size(135, 20);
            this.tb_CapitalAccountDescription.TabIndex = 6;
            this.tb_CapitalAccountDescription.TabStop = false;
            // 
            // tb_PrivateAccountDescription
            // 
            this.tb_PrivateAccountDescription.Location = new System.Drawing.Point(410, 95);
            this.tb_PrivateAccountDescription.Name = "tb_PrivateAccountDescription";
            this.tb_PrivateAccountDescription.ReadOnly = true;
            this.tb_PrivateAccountDescription.Size = new System.Drawing.Size(135, 20);
            this.tb_PrivateAccountDescription.TabIndex = 9;
            this.tb_PrivateAccountDescription.TabStop = false;
            // 
            // cmb_interestRate
            // 
            this.cmb_interestRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_interestRate.FormattingEnabled = true;
            this.cmb_interestRate.Location = new System.Drawing.Point(132, 40);
            this.cmb_interestRate.Name = "cmb_interestRate";
            this.cmb_interestRate.Size = new System.Drawing.Size(135, 21);
            this.cmb_interestRate.TabIndex = 2;
            this.cmb_interestRate.SelectedIndexChanged += new System.EventHandler(this.cmb_SelectedIndexChanged);
            // 
            // cmb_privateAccount
            // 
            this.cmb_privateAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_privateAccount.FormattingEnabled = true;
            this.cmb_privateAccount.Location = new System.Drawing.Point(460, 68);
            this.cmb_privateAccount.Name = "cmb_privateAccount";
            this.cmb_privateAccount.Size = new System.Drawing.Size(85, 21);
            this.cmb_privateAccount.TabIndex = 8;
            this.cmb_privateAccount.SelectedIndexChanged += new System.EventHandler(this.cmb_SelectedIndexChanged);
            // 
            // cmb_CapitalAccount
            // 
            this.cmb_CapitalAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_CapitalAccount.FormattingEnabled = true;
            this.cmb_CapitalAccount.Location = new System.Drawing.Point(460, 13);
            this.cmb_CapitalAccount.Name = "cmb_CapitalAccount";
            this.cmb_CapitalAccount.Size = new System.Drawing.Size(85, 21);
            this.cmb_CapitalAccount.TabIndex = 5;
            this.cmb_CapitalAccount.SelectedIndexChanged += new System.EventHandler(this.cmb_SelectedIndexChanged);
            // 
            // cmb_Depreciation
            // 
            this.cmb_Depreciation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Depreciation.FormattingEnabled = true;
            this.cmb_Depreciation.Location = new System.Drawing.Point(132, 68);
            this.cmb_Depreciation.Name = "cmb_Depreciation";
            this.cmb_Depreciation.Size = new System.Drawing.Size(135, 21);
            this.cmb_Depreciation.TabIndex = 3;
            this.cmb_Depreciation.SelectedIndexChanged += new System.EventHandler(this.cmb_SelectedIndexChanged);
            // 
            // cmb_LiquidityGroup
            // 
            this.cmb_LiquidityGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_LiquidityGroup.FormattingEnabled = true;
            this.cmb_LiquidityGroup.Location = new System.Drawing.Point(132, 13);
            this.cmb_LiquidityGroup.Name = "cmb_LiquidityGroup";
            this.cmb_LiquidityGroup.Size = new System.Drawing.Size(135, 21);
            this.cmb_LiquidityGroup.TabIndex = 1;
            this.cmb_LiquidityGroup.SelectedIndexChanged += new System.EventHandler(this.cmb_SelectedIndexChanged);
            // 
            // lbl_interestRate
            // 
            this.lbl_interestRate.Location = new System.Drawing.Point(4, 43);
            this.lbl_interestRate.Name = "lbl_interestRate";
            this.lbl_interestRate.Size = new System.Drawing.Size(122, 23);
            this.lbl_interestRate.TabIndex = 4;
            this.lbl_interestRate.Text = "Interest Rate";
            this.lbl_interestRate.TooltipText = "";
            // 
            // lbl_PrivateAccount
            // 
            this.lbl_PrivateAccount.Location = new System.Drawing.Point(282, 71);
            this.lbl_PrivateAccount.Name = "lbl_PrivateAccount";
            this.lbl_PrivateAccount.Size = new System.Drawing.Size(122, 23);
            this.lbl_PrivateAccount.TabIndex = 3;
            this.lbl_PrivateAccount.Text = "Private Account";
            this.lbl_PrivateAccount.TooltipText = "";
            // 
            // lbl_CapitalAccount
            // 
            this.lbl_CapitalAccount.Location = new System.Drawing.Point(282, 16);
            this.lbl_CapitalAccount.Name = "lbl_CapitalAccount";
            this.lbl_CapitalAccount.Size = new System.Drawing.Size(122, 23);
            this.lbl_CapitalAccount.TabIndex = 2;
            this.lbl_CapitalAccount.Text = "Capital Account";
            this.lbl_CapitalAccount.TooltipText = "";
            // 
            // lbl_Depreciation
            // 
            this.lbl_Depreciation.Location = new System.Drawing.Point(4, 71);
            this.lbl_Depreciation.Name = "lbl_Depreciation";
            this.lbl_Depreciation.Size = new System.Drawing.Size(122, 23);
            this.lbl_Depreciation.TabIndex = 1;
            this.lbl_Depreciation.Text = "Depreciation";
            this.lbl_Depreciation.TooltipText = "";
            // 
            // lbl_LiquidityGroup
            // 
            this.lbl_LiquidityGroup.Location = new System.Drawing.Point(4, 16);
            this.lbl_LiquidityGroup.Name = "lbl_LiquidityGroup";
            this.lbl_LiquidityGroup.Size = new System.Drawing.Size(122, 23);
            this.lbl_LiquidityGroup.TabIndex = 0;
            this.lbl_LiquidityGroup.Text = "Liquidity Group";
            this.lbl_LiquidityGroup.TooltipText = "";
            // 
            // TzCOATreeViewAssignmentControl
            // 
            this.Controls.Add(this.de_PrivateAccountParticipation);
            this.Controls.Add(this.de_CapitalAccountParticipation);
            this.Controls.Add(this.de_DepreciationRate);
            this.Controls.Add(this.tb_CapitalAccountDescription);
            this.Controls.Add(this.tb_PrivateAccountDescription);
            this.Controls.Add(this.cmb_interestRate);
            this.Controls.Add(this.cmb_privateAccount);
            this.Controls.Add(this.cmb_CapitalAccount);
            this.Controls.Add(this.cmb_Depreciation);
            this.Controls.Add(this.cmb_LiquidityGroup);
            this.Controls.Add(this.lbl_interestRate);
            this.Controls.Add(this.lbl_PrivateAccount);
            this.Controls.Add(this.lbl_CapitalAccount);
            this.Controls.Add(this.lbl_Depreciation);
            this.Controls.Add(this.lbl_LiquidityGroup);
            this.Name = "TzCOATreeViewAssignmentControl";
            this.Size = new System.Drawing.Size(557, 126);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		private void cmb_SelectedIndexChanged(object sender, EventArgs e)
		{
			// One handler serves all five combo boxes; the interest rate and liquidity group lists
			// match no branch and change nothing.
			var cmb = sender as TzComboBox;
			// Show data of the selected item in the read-only fields when selection changes
			if (cmb == cmb_Depreciation)
			{
				// Index -1 means no selection and resets the field. The blank entry at index 0 is
				// a real item, so its values are read like any other.
				if (cmb_Depreciation.SelectedIndex != -1)
				{
					var info = (cmb_Depreciation.SelectedItem as TzDepreciationInfo);
					de_DepreciationRate.DecimalValue = info["rate"].DecimalValue;
				}
				else
				{
					de_DepreciationRate.DecimalValue = 0;
				}
			}
			else if (cmb == cmb_CapitalAccount)
			{
				if (cmb_CapitalAccount.SelectedIndex != -1)
				{
					var row = (TzPartnerDataRow)cmb_CapitalAccount.SelectedItem;
					tb_CapitalAccountDescription.Text = row[TzPartnerFilter.description].StringTrimValue;
					de_CapitalAccountParticipation.DecimalValue = row[TzPartnerFilter.participation].DecimalValue;
				}
				else
				{
					tb_CapitalAccountDescription.Text = string.Empty;
					de_CapitalAccountParticipation.DecimalValue = 0m;
				}
			}
			else if (cmb == cmb_privateAccount)
			{
				if (cmb_privateAccount.SelectedIndex != -1)
				{
					var row = (TzPartnerDataRow)cmb_privateAccount.SelectedItem;
					tb_PrivateAccountDescription.Text = row[TzPartnerFilter.description].StringTrimValue;
					de_PrivateAccountParticipation.DecimalValue = row[TzPartnerFilter.participation].DecimalValue;
				}
				else
				{
					tb_PrivateAccountDescription.Text = string.Empty;
					de_PrivateAccountParticipation.DecimalValue = 0m;
				}
			}
		}
	}
}
