/*
 * Provides a party selector for report properties. Fill loads parties from a dataset into a combo
 * box headed by an "all parties" entry and preselects the party stored in the filter row. Save
 * writes the chosen party's ID back into the filter as partyFID, using -1 for all parties. Fill
 * runs the base fill first and clears the changed flag at the end.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzReportPartyPropertiesControl : TzBaseReportPropertiesControl
    {
        private PelriDor.TzComboBox cmb_PartyName;
        private PelriDor.TzLabel lbl_Party_Name;
        private TzLocalizationString locAllParties;

        public TzReportPartyPropertiesControl(TzReportSettingsType reportSettings)
            : base(reportSettings)
        {
            InitializeComponent();

            Localization();

            locAllParties = new TzLocalizationString(93056, "All Parties");

            Size = new System.Drawing.Size(330, 150);
        }

        protected override void Dispose(bool disposing)
        {
            // The field is set to null after disposal, so a repeated Dispose call skips it.
            if (locAllParties != null)
            {
                locAllParties.Dispose();
                locAllParties = null;
            }

            base.Dispose(disposing);
        }

        public override void Fill(DataSet ds)
        {
            base.Fill(ds);

            DataTable partyTable = ds.Tables["Party"];
            // The filter's first row holds the stored party ID, where -1 means no single party.
            int partyID = (int)dtFilter.Rows[0]["partyFID"];

            cmb_PartyName.Items.Clear();
            // The localized entry always sits at index 0, which Save and the -1 case below rely
            // on.
            cmb_PartyName.Items.Add(locAllParties);
            foreach (DataRow row in partyTable.Rows)
            {
                TzPartyDataRow party = new TzPartyDataRow();
                party.Import(row);
                cmb_PartyName.Items.Add(party);
                // A stored ID of 7, for example, selects the row whose partyID is 7.
                if (partyID == party["partyID"].IntValue)
                {
                    cmb_PartyName.SelectedItem = party;
                }
            }

            if (partyID == -1)
            {
                cmb_PartyName.SelectedIndex = 0;
            }

            // This reset comes after the code sets the selection, so loading does not count as a
            // user edit.
            changed = false;
        }

        public override DataSet Save()
        {
            DataSet res = base.Save();
            res.Tables["ReportFilter"].Columns.Add("partyFID", typeof(System.Int32));

            // Index 0 is the all-parties entry and -1 means nothing is selected, so both store -1.
            if (cmb_PartyName.SelectedIndex <= 0)
            {
                row["partyFID"] = -1;
                return res;
            }

            TzPartyDataRow selectedRow = cmb_PartyName.SelectedItem as TzPartyDataRow;
            row["partyFID"] = selectedRow["partyID"].IntValue;

            return res;
        }

        public override void Localization()
        {
            base.Localization();

            // The label's text then comes from a localized text ID instead of the designer's
            // "Party".
            lbl_Party_Name.TextID = 93032;
        }

        #region Designer

        private void InitializeComponent()
        {
            this.cmb_PartyName = new PelriDor.TzComboBox();
            this.lbl_Party_Name = new PelriDor.TzLabel();
            this.pnl_Fill.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.cmb_PartyName);
            this.pnl_Fill.Controls.Add(this.lbl_Party_Name);
            this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
            this.pnl_Fill.Size = new System.Drawing.Size(310, 43);
            // 
            // de_StartPageNumber
            // 
            this.de_StartPageNumber.Location = new System.Drawing.Point(242, 8);
            // 
            // lbl_StartPageNumber
            // 
            this.lbl_StartPageNumber.Location = new System.Drawing.Point(125, 10);
            // 
            // cmb_PartyName
            // 
            this.cmb_PartyName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_PartyName.IsLocalizableItems = true;
            this.cmb_PartyName.Location = new System.Drawing.Point(128, 8);
            this.cmb_PartyName.Name = "cmb_PartyName";
            this.cmb_PartyName.Size = new System.Drawing.Size(158, 21);
            this.cmb_PartyName.TabIndex = 8;
            // 
            // lbl_Party_Name
            // 
            this.lbl_Party_Name.AutoEllipsis = false;
            this.lbl_Party_Name.Location = new System.Drawing.Point(3, 11);
            this.lbl_Party_Name.Name = "lbl_Party_Name";
            this.lbl_Party_Name.Size = new System.Drawing.Size(114, 23);
            this.lbl_Party_Name.TabIndex = 7;
            this.lbl_Party_Name.Text = "Party";
            this.lbl_Party_Name.TextID = 0;
            this.lbl_Party_Name.TooltipText = "";
            // 
            // TzReportPartyPropertiesControl
            // 
            this.Name = "TzReportPartyPropertiesControl";
            this.Size = new System.Drawing.Size(310, 77);
            this.pnl_Fill.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }        
        #endregion
    }
}
