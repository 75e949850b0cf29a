/*
 * Lists clients from a DataSet in a grid, one row per client-table row, each with two backup
 * options, "always" and "whenChanged", that start unticked. InitForm attaches check-box and
 * date-picker editors to the matching columns, and DoneForm disposes them. The row-edit handler
 * keeps the two options from both being ticked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzFormXMLBackup : TzForm
    {

        public TzFormXMLBackup()
        {

        }
        public void FillData(DataSet ds)
        {
            TzDataTable dt = new TzDataTable(TzTable.Client, ds);

            // BeginUpdate, paired with EndUpdate at the end, holds grid redraws while the rows are
            // built.
            gridClients.BeginUpdate();

            ArrayList ar = new ArrayList(dt.Rows.Count);
            foreach(TzDataRow dr in dt.Rows)
            {
                TzRow row = gridClients.NewRow();

                // The source data row is stored on the grid row's Tag, which links each grid row
                // back to its client record.
                row.Tag = dr;

                row["always"].Value = false;
                row["whenChanged"].Value = false;
                row["code"].Value = dr[TzClientFilter.client_code].StringValue;
                row["name"].Value = dr[TzClientFilter.client_name].StringValue;
                row["backupTS"].Value = dr[TzClientFilter.client_backupTS].DateTimeValue;
                row["lastTimestamp"].Value = dr[TzClientFilter.client_lastTimestamp].DateTimeValue;

                ar.Add(row);
            }

            // All rows go in as one batch, and the list is cleared once it is no longer needed.
            gridClients.Rows.AddRange(ar);
            ar.Clear();


            gridClients.EndUpdate();
        }
        #region Overrides
        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();


            // Editors are attached after InitializeComponent because the columns they bind to must
            // exist first.
            gchb_Always = new TzGridCheckBox();
            gridClients.Columns["always"].EditControl = gchb_Always;

            gchb_WhenChanged = new TzGridCheckBox();
            gridClients.Columns["whenChanged"].EditControl = gchb_WhenChanged;

            gdp_BackupTS = new TzGridDatePicker();
            gridClients.Columns["backupTS"].EditControl = gdp_BackupTS;

            gdp_LastTimestamp = new TzGridDatePicker();
            gridClients.Columns["lastTimestamp"].EditControl = gdp_LastTimestamp;
        }
        protected override void DoneForm()
        {
            base.DoneForm();

            // Each editor is disposed and nulled behind a null check, so a repeated DoneForm call
            // skips it.
            if(gdp_BackupTS != null)
            {
                gdp_BackupTS.Dispose();
                gdp_BackupTS = null;
            }

            if(gdp_LastTimestamp != null)
            {
                gdp_LastTimestamp.Dispose();
                gdp_LastTimestamp = null;
            }

            if(gchb_Always != null)
            {
                gchb_Always.Dispose();
                gchb_Always = null;
            }

            if(gchb_WhenChanged != null)
            {
                gchb_WhenChanged.Dispose();
                gchb_WhenChanged = null;
            }
        }
        #endregion Overrides Methods

        #region Event Handlers
        private void gridClients_AfterRowEdited(PelriDor.TzRow row, string columnName)
        {
            // Ticking one option clears the other: ticking "always" on a row with "whenChanged"
            // ticked sets "whenChanged" to false. Unticking changes nothing, so both may be false.
            if(columnName == "always")
            {
                if(row["always"].BoolValue)
                    row["whenChanged"].Value = false;
            }
            else if(columnName == "whenChanged")
            {
                if(row["whenChanged"].BoolValue)
                    row["always"].Value = false;
            }
        }
        #endregion Event Handlers
    }
}
