/*
 * Provides two grid managers, one for number ranges and one for partners, that load records into a
 * grid, show the selected record in a reading pane and send edits to the server. Each one defines
 * its grid columns in InitSchema and its pane layout in InitGrid, then fills the grid from one
 * named DataSet table in FillData. Each grid row keeps its TzDataRow in Tag, and the selection
 * handler reads the pane values from there. New and saved rows go to the server through the client
 * manager's ProcessQuery; on success the server's returned row replaces the Tag, and on failure
 * the grid operation is cancelled. The number-range manager also sends default-flag changes and
 * keeps the new row's start and current numbers consistent.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;


using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    // *********************************************************************
    //			TzNumRangeDVManager Class
    // *********************************************************************
    public class TzNumRangeDVManager : TzDataViewManager
    {
        /// <summary>
        /// Number ranges cannot be exported to another client; the getter returns false.
        /// </summary>
        protected override bool IsExportToOtherClientEnabled
        {
            get { return false; }
        }

        // ******************************************************************
        public TzNumRangeDVManager() : base(null, TzDataViewEnum.dvNumRange, TzDataViewMode.dvEdit, TzDVStateEnum.dvNoSplit, false, true, true) { }

        // ******************************************************************
        public TzNumRangeDVManager(UI ui, TzDataViewMode mode) : base(ui, TzDataViewEnum.dvNumRange, mode, TzDVStateEnum.dvNoSplit, false, true, false) { }

        // ******************************************************************
        protected override void DoneControl()
        {
            // In edit mode, detaches the after-edit handler that InitGrid attaches, before the
            // base class tears the control down.
            if (Mode == TzDataViewMode.dvEdit)
                Grid.AfterRowEdited -= new RowAfterEditedEventHandler(Grid_AfterRowEdited);
            base.DoneControl();
        }


        // ******************************************************************
        protected override void InitGrid()
        {
            // The base setup runs first so that Pane and Grid are ready before the reading items
            // and the event handler are added.
            base.InitGrid();

            Pane.Name = "MD_NumberRange_ReadingPane";
            Pane.Caption = "";

            // The two items sit side by side: both are 200 wide, at x=6 and x=226, which leaves a
            // 20-pixel gap.
            ReadingItem itemSelData = new ReadingItem();
            ReadingItem itemNumbers = new ReadingItem();

            itemSelData.Caption = "Selected Data";
            itemSelData.Height = 108;
            itemSelData.Location = new System.Drawing.Point(6, 8);
            itemSelData.Name = "Selected Data";
            // Sub-item names act as lookup keys in OnSelectedRowChanged, so renaming one here
            // breaks the pane updates.
            itemSelData.SubItems.Add(new ReadingSubItem("Code", "Code"));
            itemSelData.SubItems.Add(new ReadingSubItem("Name", "Name"));
            itemSelData.SubItems.Add(new ReadingSubItem("Default in Postings", "Default in Postings"));
            itemSelData.Width = 200;
            itemSelData.WidthCaption = 50;

            itemNumbers.Caption = "Numbers";
            itemNumbers.Height = 108;
            itemNumbers.Location = new System.Drawing.Point(226, 8);
            itemNumbers.Name = "Numbers";
            itemNumbers.SubItems.Add(new ReadingSubItem("Start Number", "Start Number"));
            itemNumbers.SubItems.Add(new ReadingSubItem("Stop Number", "Stop Number"));
            itemNumbers.SubItems.Add(new ReadingSubItem("Current Number", "Current Number"));
            itemNumbers.Width = 200;
            itemNumbers.WidthCaption = 50;

            Pane.Items.Add(itemSelData);
            Pane.Items.Add(itemNumbers);

            // Keeps the new row's start and current numbers consistent while the user types them.
            Grid.AfterRowEdited += new RowAfterEditedEventHandler(Grid_AfterRowEdited);
        }


        // ******************************************************************
        protected override void InitSchema()
        {
            base.InitSchema();
            TzColumn column;

            // The first argument is the cell key that FillData, NewRow, SaveRow and
            // Grid_AfterRowEdited use to index row cells.
            column = new TzColumn("code", "Code");
            column.Width = 70;
            column.CaptionID = 8600;
            Schema.Add(TzNumRangeDataView.Code, column);

            column = new TzColumn("name", "Name");
            column.Width = 140;
            column.CaptionID = 8601;
            Schema.Add(TzNumRangeDataView.Name, column);

            // Both number editors default to 1, so a fresh new row starts with start and current
            // both at 1.
            TzGridNumberEdit num = new TzGridNumberEdit();
            num.DefaultValue = 1;
            num.InputType = TzInputType.tinValidate;
            column = new TzColumn("startNum", "Start Number");
            column.Width = 100;
            column.EditControl = num;
            column.CaptionID = 8602;
            Schema.Add(TzNumRangeDataView.StartNum, column);

            TzGridNumberEdit num2 = new TzGridNumberEdit();
            num2.DefaultValue = 1;
            num2.InputType = TzInputType.tinValidate;
            column = new TzColumn("currNum", "Current Number");
            column.Width = 100;
            column.EditControl = num2;
            column.CaptionID = 8603;
            Schema.Add(TzNumRangeDataView.CurrNum, column);

            // The default flag uses a radio-button editor; DefaultRow clears the flag on the other
            // rows so that at most one row is marked.
            grbDefault = new TzGridRadioButton();
            column = new TzColumn("isDefault", "Default");
            column.Width = 70;
            column.EditControl = grbDefault;
            column.CaptionID = 8604;
            Schema.Add(TzNumRangeDataView.IsDefault, column);
        }


        // ******************************************************************
        private TzGridRadioButton grbDefault;


        // ******************************************************************
        // QUERY
        // ******************************************************************
        public override TzQuery GetQuery()
        {
            TzQuery query = new TzQuery(this, TzCommand.cmdGetNumRange);

            return query;
        }

        // ******************************************************************
        public override void FillData(DataSet ds)
        {
            // Reads the "NumRange" table by name; if the DataSet lacks it, table is null and the
            // Rows access below throws.
            base.FillData(ds);
            DataTable table = ds.Tables["NumRange"];

            TzRow row = null;
            // Updates are suspended while rows are built and added in one AddRange, and the list
            // is pre-sized to the row count.
            Grid.BeginUpdate();
            Grid.ClearRows();
            ArrayList rows = new ArrayList(table.Rows.Count);

            foreach (DataRow tableRow in table.Rows)
            {
                // The wrapped record is kept in Tag so that edits, defaults and the reading pane
                // all work on the server's data rather than on cell text.
                TzDataRow dataRow = new TzDataRow(tableRow);

                row = Grid.NewRow();

                row.Tag = dataRow;
                // Text values are trimmed, the numbers are read as ints and the default flag as a
                // boolean.
                row["code"].Value = dataRow["code"].StringTrimValue;
                row["name"].Value = dataRow["name"].StringTrimValue;
                row["startNum"].Value = dataRow["startNum"].IntValue;
                row["currNum"].Value = dataRow["currNum"].IntValue;
                row["isDefault"].Value = dataRow["isDefault"].BooleanValue;

                rows.Add(row);
            }

            Grid.Rows.AddRange(rows);
            Grid.EndUpdate();
            Grid.SelectFirstRow();
        }


        // ******************************************************************
        public override void NewRow(GridEventArgs args, TzRow row)
        {
            // Copies only the four edited columns into a fresh NumRange record; isDefault is not
            // sent and is changed only through DefaultRow.
            TzDataRow dataRow = new TzDataRow(TzTable.NumRange);
            dataRow["code"].Value = row["code"].Value;
            dataRow["name"].Value = row["name"].Value;
            dataRow["startNum"].Value = row["startNum"].Value;
            dataRow["currNum"].Value = row["currNum"].Value;
            // Tag is set before the server call, so on failure the row still holds the locally
            // built record.
            row.Tag = dataRow;

            TzQuery newQry = new TzQuery(this, TzCommand.cmdNewNumRange);
            newQry.DS.Tables.Add(dataRow.ExportToDataTable());

            // The server call runs synchronously; the result query carries both the status and the
            // returned data.
            TzQuery resQry = ((TzBaseClientManager)(TzClient.Manager)).ProcessQuery(newQry);

            if (resQry.Result != TzCommandError.ceOK)
            {
                // A failed command cancels the grid's row insert.
                args.Cancel = true;
            }
            else
            {
                // The first returned row replaces the local one, so later steps can read fields
                // the client never set, such as numRangeID in DefaultRow.
                dataRow = new TzDataRow(resQry.DS.Tables["NumRange"].Rows[0]);
                row.Tag = dataRow;
            }

            // Both queries are disposed whatever the result.
            newQry.Dispose();
            resQry.Dispose();

            // The base handler runs in both cases and sees args.Cancel as set above.
            base.NewRow(args, row);
        }


        // ******************************************************************
        public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
        {
            // Assumes Tag holds a TzDataRow; any other value gives null here, and the next line
            // throws.
            TzDataRow dataRow = row.Tag as TzDataRow;

            dataRow["code"].Value = row["code"].Value;
            dataRow["name"].Value = row["name"].Value;
            dataRow["startNum"].Value = row["startNum"].Value;
            dataRow["currNum"].Value = row["currNum"].Value;

            TzQuery saveQry = new TzQuery(this, TzCommand.cmdNewNumRange);

            saveQry.DS.Tables.Add(dataRow.ExportToDataTable());

            TzQuery resQry = ((TzBaseClientManager)(TzClient.Manager)).ProcessQuery(saveQry);

            if (resQry.Result != TzCommandError.ceOK)
            {
                args.Cancel = true;
            }
            else
            {
                // On success the row's record is swapped for the server's copy, as in NewRow.
                dataRow = new TzDataRow(resQry.DS.Tables["NumRange"].Rows[0]);
                row.Tag = dataRow;
            }

            saveQry.Dispose();
            resQry.Dispose();
        }

        // ******************************************************************
        public override void DefaultRow(GridEventArgs args, TzRow row, string columnName)
        {
            TzDataRow dataRow = row.Tag as TzDataRow;

            // Nothing happens, not even a cancel, when the row is already the default.
            if (!dataRow["isDefault"].BooleanValue)
            {
                TzQuery defQry = new TzQuery(this, TzCommand.cmdSetTableDefault);
                // Builds a one-row "IsDefault" table with three integer columns: the kind of
                // default, the table it applies to and the chosen record's ID.
                DataTable defaultTable = defQry.DS.Tables.Add("IsDefault");
                defaultTable.Columns.Add("defEnum", typeof(int));
                defaultTable.Columns.Add("defTable", typeof(int));
                defaultTable.Columns.Add("defValue", typeof(int));
                DataRow defaultRow = defaultTable.NewRow();
                defaultRow["defEnum"] = (int)TzNumRangeDefaultEnum.Posting;
                defaultRow["defTable"] = TzTable.NumRangeType;
                // Uses the numRangeID that the server returned when the row was loaded or created.
                defaultRow["defValue"] = dataRow["numRangeID"].IntValue;
                defaultTable.Rows.Add(defaultRow);

                TzQuery resQry = ((TzBaseClientManager)(TzClient.Manager)).ProcessQuery(defQry);

                if (resQry.Result != TzCommandError.ceOK)
                {
                    args.Cancel = true;
                }
                else
                {
                    // After the server accepts, every other row that was marked default is cleared
                    // in both its cell and its record; for example, with A marked default,
                    // choosing B clears A and then marks B.
                    foreach (TzRow gridRow in Grid.Rows)
                    {
                        if (gridRow != row)
                        {
                            TzDataRow gridDataRow = gridRow.Tag as TzDataRow;
                            if (gridDataRow["isDefault"].BooleanValue)
                            {
                                gridDataRow["isDefault"].Value = false;
                                // Clears the same column that was clicked, which is taken to be
                                // the default column.
                                gridRow[columnName].Value = false;
                            }
                        }
                    }

                    row[columnName].Value = true;
                    dataRow["isDefault"].Value = true;
                }

                // The queries are disposed only on this path, because only this path creates them.
                defQry.Dispose();
                resQry.Dispose();
            }
        }


        // ******************************************************************
        public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
        {
            // RemoveRows' return value becomes the cancel flag, and the base handler runs
            // afterwards in either case.
            args.Cancel = TzDataViewManager.RemoveRows(rows, TzCommand.cmdRemoveNumRange);

            base.DeleteRows(args, rows);
        }

        // ******************************************************************
        protected override void OnSelectedRowChanged(TzRow row)
        {
            // A null row, the new-row line and the search line all count as no selection and clear
            // the pane.
            if ((row != null) && (row != Grid.RowNew) && (row != Grid.RowSearch))
            {
                TzDataRow dataRow = row.Tag as TzDataRow;
                // The pane caption shows the selected range's code.
                Pane.Caption = dataRow["code"].StringTrimValue;

                Pane.Items["Selected Data"].SubItems["Code"].Value = dataRow["code"].StringTrimValue;
                Pane.Items["Selected Data"].SubItems["Name"].Value = dataRow["name"].StringTrimValue;
                // The default flag is shown as its trimmed text form, not as a boolean.
                Pane.Items["Selected Data"].SubItems["Default in Postings"].Value = dataRow["isDefault"].StringTrimValue;
                Pane.Items["Numbers"].SubItems["Start Number"].Value = dataRow["startNum"].StringTrimValue;
                Pane.Items["Numbers"].SubItems["Current Number"].Value = dataRow["currNum"].StringTrimValue;
            }
            else
            {
                Pane.Caption = "";

                Pane.Items["Selected Data"].SubItems["Code"].Value = "";
                Pane.Items["Selected Data"].SubItems["Name"].Value = "";
                Pane.Items["Selected Data"].SubItems["Default in Postings"].Value = "";
                Pane.Items["Numbers"].SubItems["Start Number"].Value = "";
                Pane.Items["Numbers"].SubItems["Stop Number"].Value = "";
                Pane.Items["Numbers"].SubItems["Current Number"].Value = "";
            }
        }


        // ****************************************************************
        // EVENTS
        // ****************************************************************
        private void Grid_AfterRowEdited(TzRow row, string columnName)
        {
            // The adjustments apply only to the new-row line; edits to existing rows are left
            // unchanged.
            if (row == Grid.RowNew)
            {
                // Editing the start number copies it to the current number, so entering start 100
                // sets current to 100.
                if (columnName == "startNum")
                    row["currNum"].Value = row["startNum"].Value;
                else if (columnName == "currNum")
                {
                    int currNum, startNum;

                    // Convert.ToInt32 throws on text that is not numeric and turns null into 0.
                    currNum = System.Convert.ToInt32(row["currNum"].Value);
                    startNum = System.Convert.ToInt32(row["startNum"].Value);
                    // The start number is lowered to match a smaller current number; for example,
                    // start 100 with current typed as 50 sets start to 50.
                    if (currNum < startNum)
                        row["startNum"].Value = row["currNum"].Value;
                }
            }
        }
    }


    // *********************************************************************
    //			TzPartnerDVManager Class
    // *********************************************************************
    public class TzPartnerDVManager : TzDataViewManager
    {
        // ******************************************************************
        public TzPartnerDVManager(UI ui, TzDataViewMode mode) : base(ui, TzDataViewEnum.dvPartner, mode, TzDVStateEnum.dvNoSplit, false, true, false) { }


        // ******************************************************************
        protected override void InitGrid()
        {
            base.InitGrid();

            Pane.Name = "MD_Partner_ReadingPane";
            Pane.Caption = "";

            // The partner pane holds a single 48-high item placed at the origin.
            ReadingItem itemSelData = new ReadingItem();
            itemSelData.Caption = "Selected Data";
            itemSelData.Height = 48;
            itemSelData.Location = new System.Drawing.Point(0, 0);
            itemSelData.Name = "Selected Data";
            itemSelData.Parent = null;
            itemSelData.SubItems.Add(new ReadingSubItem("Name", "Name"));
            itemSelData.SubItems.Add(new ReadingSubItem("Description", "Description"));
            itemSelData.SubItems.Add(new ReadingSubItem("Participation", "Participation"));
            itemSelData.Width = 200;
            itemSelData.WidthCaption = 50;

            Pane.Items.Add(itemSelData);
        }


        // ******************************************************************
        protected override void InitSchema()
        {
            base.InitSchema();
            TzColumn column;

            // These cell keys are the ones used by FillData, NewRow and SaveRow, while the record
            // fields use TzPartnerFilter names.
            column = new TzColumn("name", "Name");
            column.Width = 180;
            column.CaptionID = 8900;
            Schema.Add(TzPartnerDataView.PartnerName, column);

            column = new TzColumn("description", "Description");
            column.Width = 180;
            column.CaptionID = 8901;
            Schema.Add(TzPartnerDataView.PartnerDescription, column);

            // Participation is entered as a percentage.
            TzGridNumberEdit num = new TzGridNumberEdit();
            num.InputType = TzInputType.tinPercent;
            column = new TzColumn("participation", "Participation");
            column.Width = 90;
            column.CaptionID = 8902;
            column.EditControl = num;
            Schema.Add(TzPartnerDataView.Participation, column);
        }


        // ******************************************************************
        // QUERY
        // ******************************************************************
        public override TzQuery GetQuery()
        {
            TzQuery query = new TzQuery(this, TzCommand.cmdGetPartner);

            return query;
        }

        // ******************************************************************
        public override void FillData(DataSet ds)
        {
            base.FillData(ds);
            // Wrapping the table in a TzDataTable lets the loop enumerate TzDataRow items
            // directly; the "Partner" table must be present.
            TzDataTable table = new TzDataTable(ds.Tables["Partner"]);

            TzRow row = null;
            Grid.BeginUpdate();
            Grid.ClearRows();
            ArrayList rows = new ArrayList(table.Rows.Count);

            foreach (TzDataRow dataRow in table.Rows)
            {
                row = Grid.NewRow();

                row.Tag = dataRow;
                row["name"].Value = dataRow[TzPartnerFilter.PartnerName].StringTrimValue;
                row["description"].Value = dataRow[TzPartnerFilter.PartnerDescription].StringTrimValue;
                // Participation is read as a decimal, matching the percent editor.
                row["participation"].Value = dataRow[TzPartnerFilter.Participation].DecimalValue;

                rows.Add(row);
            }

            Grid.Rows.AddRange(rows);
            Grid.EndUpdate();
            Grid.SelectFirstRow();
        }


        // ******************************************************************
        public override void NewRow(GridEventArgs args, TzRow row)
        {
            // Builds a Partner record from the three edited cells; unlike the number-range flow,
            // Tag is set only when the server accepts the row.
            TzDataRow dataRow = new TzDataRow(TzTable.Partner);
            dataRow[TzPartnerFilter.PartnerName].Value = row["name"].Value;
            dataRow[TzPartnerFilter.PartnerDescription].Value = row["description"].Value;
            dataRow[TzPartnerFilter.Participation].Value = row["participation"].Value;

            TzQuery newQry = new TzQuery(this, TzCommand.cmdNewPartner);
            newQry.DS.Tables.Add(dataRow.ExportToDataTable());

            TzQuery resQry = ((TzBaseClientManager)(TzClient.Manager)).ProcessQuery(newQry);

            if (resQry.Result != TzCommandError.ceOK)
            {
                args.Cancel = true;
            }
            else
            {
                // On success the server's first returned row becomes the row's record.
                dataRow = new TzDataRow(resQry.DS.Tables["Partner"].Rows[0]);
                row.Tag = dataRow;
            }

            newQry.Dispose();
            resQry.Dispose();

            base.NewRow(args, row);
        }


        // ******************************************************************
        public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
        {
            // Assumes Tag already holds the TzDataRow that FillData or NewRow stored.
            TzDataRow dataRow = row.Tag as TzDataRow;

            dataRow[TzPartnerFilter.PartnerName].Value = row["name"].Value;
            dataRow[TzPartnerFilter.PartnerDescription].Value = row["description"].Value;
            dataRow[TzPartnerFilter.Participation].Value = row["participation"].Value;

            TzQuery saveQry = new TzQuery(this, TzCommand.cmdNewPartner);

            saveQry.DS.Tables.Add(dataRow.ExportToDataTable());

            TzQuery resQry = ((TzBaseClientManager)(TzClient.Manager)).ProcessQuery(saveQry);

            if (resQry.Result != TzCommandError.ceOK)
            {
                args.Cancel = true;
            }
            else
            {
                // The server's copy replaces the record, so the grid row tracks what was saved.
                dataRow = new TzDataRow(resQry.DS.Tables["Partner"].Rows[0]);
                row.Tag = dataRow;
            }

            saveQry.Dispose();
            resQry.Dispose();
        }


        // ******************************************************************
        public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
        {
            // The removal result decides whether the grid delete is cancelled.
            args.Cancel = TzDataViewManager.RemoveRows(rows, TzCommand.cmdRemovePartner);

            base.DeleteRows(args, rows);
        }

        // ******************************************************************
        protected override void OnSelectedRowChanged(TzRow row)
        {
            // The new-row line, the search line and a null row all clear the pane instead of
            // reading a Tag.
            if ((row != null) && (row != Grid.RowNew) && (row != Grid.RowSearch))
            {
                TzDataRow dataRow = row.Tag as TzDataRow;
                Pane.Caption = dataRow[TzPartnerFilter.PartnerName].StringTrimValue;

                Pane.Items["Selected Data"].SubItems["Name"].Value = dataRow[TzPartnerFilter.PartnerName].StringTrimValue;
                Pane.Items["Selected Data"].SubItems["Description"].Value = dataRow[TzPartnerFilter.PartnerDescription].StringTrimValue;
                // Participation is assigned as a decimal, while the other pane values are strings.
                Pane.Items["Selected Data"].SubItems["Participation"].Value = dataRow[TzPartnerFilter.Participation].DecimalValue;
            }
            else
            {
                Pane.Caption = "";

                Pane.Items["Selected Data"].SubItems["Name"].Value = "";
                Pane.Items["Selected Data"].SubItems["Description"].Value = "";
                Pane.Items["Selected Data"].SubItems["Participation"].Value = "";
            }
        }
    }
}
