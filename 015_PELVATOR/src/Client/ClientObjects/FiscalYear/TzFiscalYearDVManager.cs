/*
 * Shows fiscal years in a grid with a reading pane and writes edits back to the server. InitSchema
 * defines the columns and creates the result-account drop-down. FillSchema loads that drop-down
 * from the "Account" table, and FillData matches each fiscal year's resultAccountFID against its
 * items. The account cell can only be set if the drop-down already holds items. SaveRow copies the
 * grid cells into the fiscal-year row kept in each grid row's Tag, sends a save query, and copies
 * the server's answer back into the cells. A QueryProcessed listener reloads the view when another
 * sender creates, saves or deletes a fiscal year.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using TelbeNix;

namespace PelvaTor
{
	public class TzFiscalYearDVManager : TzDataViewManager
	{
		/// <summary>
		/// Shared editor of the result-account column. InitSchema creates it, FillSchema fills its
		/// items, and FillData searches those items to turn an account id into the account row
		/// shown in the cell.
		/// </summary>
		private TzAccountButtonEdit be_Account;
		/// <summary>
		/// Re-entry guard for SaveRow. It is true while a save runs, so a SaveRow call arriving in
		/// that time returns without doing anything.
		/// </summary>
		private bool locker = false;

		public TzFiscalYearDVManager(PelriDor.UI ui, TzDataViewMode mode, TzHelpTopic helpID)
			: base(ui, TzDataViewEnum.FiscalYear, mode, TzDVStateEnum.Initialize, true, true, false, null)
		{


		}

		protected override void InitControl(bool autoGetDataView)
		{
			base.InitControl(autoGetDataView);

			if (netClient != null)
			{
				// Hooked only when a client exists; DoneControl unhooks it under the same guard.
				netClient.QueryProcessed += new IxtaVik.QueryEventHandler(Manager_QueryProcessed);
			}
		}



		protected override void DoneControl()
		{
			if (netClient != null)
			{
				// A new delegate instance still detaches the handler, because delegate removal
				// matches by target and method. Without this, the view would keep reacting to
				// queries after it is done.
				netClient.QueryProcessed -= new IxtaVik.QueryEventHandler(Manager_QueryProcessed);
			}
			base.DoneControl ();
		}
	

		protected override void InitGrid()
		{
			base.InitGrid ();

			// Rows are not added in the grid itself; the New menu item goes through
			// TzClient.Instance.NewFiscalYear instead.
			this.Grid.CanAddNewRow = false;

			Grid.DeleteMessageID = 4126;
			Grid.MenuItemDeleteID = 4107;
			Grid.AllowMultiSelect = false;

			TzMenuItem mi1 = new TzMenuItem("New", new EventHandler(mi_New_OnClick));
			mi1.TextID = 4106;
  		    // The icon is read from a resource embedded in this assembly. If the name does not
  		    // match exactly, GetManifestResourceStream returns null and the Bitmap constructor
  		    // throws.
  		    mi1.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.New.bmp"));

			TzMenuItem mip = new TzMenuItem("Properties", new EventHandler(mi_Properties_OnClick));
			mip.TextID = 3020;
			mip.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Help.ico"));

			// Archive
			TzMenuItem mi2 = new TzMenuItem("Archive", new EventHandler(mi_Archive_OnClick));
			mi2.TextID = 3024;

			// Archive and New are always enabled. Properties needs a selected visible row,
			// although ShowProperties itself can fall back to the client's current fiscal year.
			Grid.AddMenuItem(mi2, TzContextMenuItemEnabled.Always, null);
			Grid.AddMenuItem(mip, TzContextMenuItemEnabled.MinimumOneRowSelectedVisible, null);
			Grid.AddMenuItem(mi1, TzContextMenuItemEnabled.Always, null);

			this.Pane.BeginUpdate();

			// clear items
			this.Pane.Items.Clear();
			this.Pane.ButtonOpenID = 4200;
			this.Pane.IsButtonVisible = false;

			ReadingItem rd1 = new ReadingItem();
			ReadingItem rd2 = new ReadingItem();

			// Selected Data
			rd1.CaptionID = 4201;
			rd1.Height = 128;
			rd1.Location = new System.Drawing.Point(6, 8);
			// These Name strings, and the sub-item names below, are the keys UpdatePane uses to
			// find the pane entries, so renaming one here must be matched there.
			rd1.Name = "Selected Data";
			rd1.SubItems.Add(new ReadingSubItem("Name", 4202));
			rd1.SubItems.Add(new ReadingSubItem("Date From", 4203));
			rd1.SubItems.Add(new ReadingSubItem("Date Until", 4204));
			rd1.SubItems.Add(new ReadingSubItem("Open/Closed", 4205));
			rd1.Width = 200;
			rd1.WidthCaption = 50;

			// Postings allowed
			rd2.CaptionID = 4206;
			rd2.Height = 88;
			rd2.Location = new System.Drawing.Point(226, 8);
			rd2.Name = "Postings Allowed From ... Until";
			rd2.SubItems.Add(new ReadingSubItem("From", 4207));
			rd2.SubItems.Add(new ReadingSubItem("Until", 4208));
			rd2.Width = 200;
			rd2.WidthCaption = 50;

			this.Pane.Items.Add(rd1);
			this.Pane.Items.Add(rd2);

			this.Pane.EndUpdate();

		}


		protected override void InitSchema()
		{
			base.InitSchema();

			// Description
			TzColumn col = new TzColumn("name","Description");
			col.Width = 80;
			col.CaptionID = 4100;
			Schema.Add(TzFiscalYearDataView.Name, col);
		
			// One picker instance serves as the editor for all four editable date columns.
			TzGridDatePicker cellDatePicker = new TzGridDatePicker();

			// From
			col = new TzColumn("dateFrom","Date From");
			col.Width = 70;
			col.AllowEdit = true;
			col.EditControl = cellDatePicker;
			col.CaptionID = 4101;
			Schema.Add(TzFiscalYearDataView.DateFrom, col);
			
			// Until
			col = new TzColumn("dateUntil","Date Until");
			col.Width = 70;
			col.AllowEdit = true;
			col.EditControl = cellDatePicker;
			col.CaptionID = 4102;
			Schema.Add(TzFiscalYearDataView.DateUntil, col);
			
			// Posting From
			col = new TzColumn("docdateFrom","Post From");
			col.Width = 70;
			col.AllowEdit = true;
			col.EditControl = cellDatePicker;
			col.CaptionID = 4103;
			Schema.Add(TzFiscalYearDataView.DocDateFrom, col);
			
			// Posting Until
			col = new TzColumn("docdateUntil","Post Until");
			col.Width = 70;
			col.AllowEdit = true;
			col.EditControl = cellDatePicker;
			col.CaptionID = 4104;
			Schema.Add(TzFiscalYearDataView.DocDateUntil, col);

			// Open/Closed
			TzGridCheckBox cellCheckBox = new TzGridCheckBox();
			col = new TzColumn("closedFlag","Closed");
			col.Width = 60;
			col.TextAlign = HorizontalAlignment.Center;
			col.EditControl = cellCheckBox;
			col.CaptionID = 4105;
			Schema.Add(TzFiscalYearDataView.ClosedFlag, col);
	
			// Result account
			be_Account = new TzAccountButtonEdit();
			be_Account.EditStyle = TzButtonEditStyle.DropDownAndButton;
			be_Account.ButtonWidth = 20;
			be_Account.ButtonText = "...";
			be_Account.FixedButton = true;

			col = new TzColumn("resultAccount","Result Account");
			col.Width = 68;
			col.EditControl = be_Account;
			col.CaptionID = 4127;
			Schema.Add(TzFiscalYearDataView.ResultAccount, col);

			// last change
			TzGridDatePicker gridDatePicker = new TzGridDatePicker();
			col = new TzColumn("modifyDate","ModifyDate");
			col.Width = 80;
			col.EditControl = gridDatePicker;
			col.CaptionID = 3071;
			col.Visible = false;
			col.AllowEdit = false;
			Schema.Add(TzFiscalYearDataView.ModifyDate, col);

			// user name
			col = new TzColumn("userName","UserName");
			col.Width = 80;
			col.CaptionID = 3072; // user name
			col.Visible = false;
			col.AllowEdit = false;
			Schema.Add(TzFiscalYearDataView.UserName, col);
		}


		public override void ShowProperties()
		{
			// Starts from the client's current fiscal year and switches to the selected grid row's
			// fiscal year when there is one.
			TzDataRow row = TzClient.Instance.FiscalYear;
			if (Grid.SelectedRow != null)
			{
				row = Grid.SelectedRow.Tag as TzDataRow;
			}

			using (TzQuery query = new TzQuery(this, TzCommand.FiscalYearGetDialog))
			{
				// The chosen row is sent as a table with the dialog command. The detail form opens
				// only when the server answers without error, and it is filled from the returned
				// data set.
				query.DS.Tables.Add(row.ExportToDataTable());
				using (TzQuery rQuery = TzClient.Manager.ProcessQuery(query))
				{
					if (rQuery.Result == TzCommandError.None)
					{
						TzFormFiscalYearDetail dlg = new TzFormFiscalYearDetail();
						dlg.Name = "FormFiscalYearDetail";
						dlg.FillData(rQuery.DS);
						dlg.ShowDialog(TzClient.MainForm);
						dlg.Dispose();
					}
				}
			}
		}

		protected override void OnSelectedRowChanged(TzRow row)
		{
			this.UpdatePane();
		}

		public override TzQuery GetQuery()
		{
			return new TzQuery(this, TzCommand.FiscalYearGetData);
		}


		public override void FillSchema(DataSet ds)
		{
			base.FillSchema(ds);

			DataTable resultAccountTable = ds.Tables["Account"];

			be_Account.Items.Clear();
			// The items are cleared first, so loading the schema again replaces the accounts
			// instead of adding duplicates.
			be_Account.ImportFromTable(resultAccountTable);
		}

		public override void FillData(DataSet ds)
		{
			base.FillData(ds);

			DataTable tableFiscalYear = ds.Tables["FiscalYear"];

			Grid.BeginUpdate();
			Grid.ClearRows();

			ArrayList rowList = new ArrayList(tableFiscalYear.Rows.Count);

			// create and fill Grid.Rows
			foreach (DataRow dr in tableFiscalYear.Rows) 
			{
				// The wrapper goes into the grid row's Tag. SaveRow, UpdatePane and the Archive
				// handler read it back from there.
				TzFiscalYearDataRow fyr = new TzFiscalYearDataRow(dr);

				TzRow newRow = Grid.NewRow();
				newRow.Tag = fyr;

				// fill row
				newRow["name"].Value = (string)fyr["name"].StringTrimValue;
				newRow["dateFrom"].Value = (DateTime)fyr["dateFrom"].DateTimeValue;
				newRow["dateUntil"].Value = (DateTime)fyr["dateUntil"].DateTimeValue;
				newRow["docdateFrom"].Value = (DateTime)fyr["docdateFrom"].DateTimeValue;
				newRow["docdateUntil"].Value = (DateTime)fyr["docdateUntil"].DateTimeValue;
				newRow["closedFlag"].Value = (bool)fyr["closedFlag"].BooleanValue;
				newRow["modifyDate"].Value = (DateTime)fyr["modifyDate"].DateTimeValue;
				newRow["userName"].Value = (string)fyr["userName"].StringValue;

				// Linear search over the drop-down items. For example, resultAccountFID 12 sets
				// the cell to the item whose PKey is 12. When no item matches, such as the -1
				// SaveRow writes for no account, the cell is left unset.
				int resultAccount = fyr["resultAccountFID"].IntValue;
				foreach (TzRow row in be_Account.Items)
				{
					if (((TzAccountDataRow)row.Tag).PKey.IntValue == resultAccount)
					{
						newRow["resultAccount"].Value = row.Tag;
						break;
					}
				}
					
				rowList.Add(newRow);
			}

			// All rows are added in one call, inside BeginUpdate/EndUpdate.
			Grid.Rows.AddRange(rowList);

			Grid.EndUpdate();
			Grid.SelectFirstRow();
		}

		public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
		{
			if (this.locker)
				return;
			else
				this.locker = true;

			TzFiscalYearDataRow fyr = row.Tag as TzFiscalYearDataRow;

			// Every field is copied on each save, whichever cell changed; columnName is not used.
			// Convert.ToDateTime turns a null cell into DateTime.MinValue.
			fyr["dateFrom"].Value = Convert.ToDateTime(row["dateFrom"].Value);
			fyr["dateUntil"].Value = Convert.ToDateTime(row["dateUntil"].Value);
			fyr["docdateFrom"].Value = Convert.ToDateTime(row["docdateFrom"].Value);
			fyr["docdateUntil"].Value = Convert.ToDateTime(row["docdateUntil"].Value);
			fyr["name"].Value = Convert.ToString(row["name"].Value).Trim();
			fyr["closedFlag"].Value = Convert.ToBoolean(row["closedFlag"].Value);
			// -1 is written when the account cell is empty and is overwritten below when it holds
			// an account.
			fyr["resultAccountFID"].Value = -1;

			if (row["resultAccount"].Value != null)
			{
				TzAccountDataRow account = row["resultAccount"].Value as TzAccountDataRow;
				fyr["resultAccountFID"].Value = account.PKey.IntValue;
			}

			TzQuery query, rQuery;

			query = new TzQuery(this, TzCommand.FiscalYearSave);
			query.DS.Tables.Add(fyr.ExportToDataTable());

			rQuery = TzClient.Manager.ProcessQuery(query);

			if (rQuery.Result != TzCommandError.None)
			{
				// Setting Cancel reports the failed save back to the grid through the event
				// arguments.
				args.Cancel = true;
			}
			else	// is ok
			{
				// get the changes writen back to the row
				DataTable table = rQuery.DS.Tables["FiscalYear"];
				// The first row of the returned table is imported into the same wrapper. Values
				// set by the server, such as the modify date and user name, then reach the grid
				// below. The account cell is not rewritten.
				fyr.Import(table.Rows[0], false);

				Grid.BeginUpdate();

				row["name"].Value = (string)fyr["name"].StringTrimValue;
				row["dateFrom"].Value = (DateTime)fyr["dateFrom"].DateTimeValue;
				row["dateUntil"].Value = (DateTime)fyr["dateUntil"].DateTimeValue;
				row["docdateFrom"].Value = (DateTime)fyr["docdateFrom"].DateTimeValue;
				row["docdateUntil"].Value = (DateTime)fyr["docdateUntil"].DateTimeValue;
				row["closedFlag"].Value = (bool)fyr["closedFlag"].BooleanValue;
				row["modifyDate"].Value = (DateTime)fyr["modifyDate"].DateTimeValue;
				row["userName"].Value = (string)fyr["userName"].StringValue;

				Grid.EndUpdate();
			}

			// Both queries are disposed on either path, and the guard is cleared last.
			query.Dispose();
			rQuery.Dispose();

			this.locker = false;
		}


		public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
		{
			// The return value of RemoveRows becomes the cancel flag before the base handler runs.
			args.Cancel = RemoveRows(rows, TzCommand.FiscalYearDelete, this);

			base.DeleteRows (args, rows);
		}

		private void UpdatePane()
		{
			TzRow row = Grid.SelectedRow;
			// With no selection, or a row without a Tag, a new blank fiscal-year row fills the
			// pane, so it no longer shows the previous row's values.
			TzFiscalYearDataRow fiscalYearRow = null;

			if ((row != null) && (row.Tag != null))
			{
				fiscalYearRow = row.Tag as TzFiscalYearDataRow;
			}
			else
			{
				fiscalYearRow = new TzFiscalYearDataRow();
			}

			this.Pane.BeginUpdate();

			this.Pane.Caption = fiscalYearRow["name"].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["Name"].Value = fiscalYearRow["name"].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["Date From"].Value = fiscalYearRow["dateFrom"].DateTimeValue.ToShortDateString();
			this.Pane.Items["Selected Data"].SubItems["Date Until"].Value = fiscalYearRow["dateUntil"].DateTimeValue.ToShortDateString();
			this.Pane.Items["Selected Data"].SubItems["Open/Closed"].Value = fiscalYearRow["closedFlag"].BooleanValue;
			this.Pane.Items["Postings Allowed From ... Until"].SubItems["From"].Value = fiscalYearRow["docdateFrom"].DateTimeValue.ToShortDateString();
			this.Pane.Items["Postings Allowed From ... Until"].SubItems["Until"].Value = fiscalYearRow["docdateUntil"].DateTimeValue.ToShortDateString();
			this.Pane.EndUpdate();
		}

		#region menu handler

		private void mi_New_OnClick(object sender, System.EventArgs args)
		{
			TzClient.Instance.NewFiscalYear();
		}

        private void mi_Archive_OnClick(object sender, System.EventArgs args)
        {
            // Starts from the client's current fiscal year. If rows are selected, the one with the
            // latest posting-until date is taken instead. For example, with rows ending postings
            // on dates A and B where B is later, B's id is used. Because the comparison is strict,
            // a tie keeps the earlier row in the list.
            int selectedFiscalYearFID = netClient.FiscalYear.ID;

            // find the lastest fiscal year to close
            TzRow[] rows = Grid.SelectedRows;
            if (rows != null)
            {
                DateTime lastDate = DateTime.MinValue;
                foreach (TzRow r in rows)
                {
                    TzFiscalYearDataRow fyr = r.Tag as TzFiscalYearDataRow;
                    if (fyr[TzFiscalYearFilter.DocDateUntil].DateValue > lastDate)
                    {
                        selectedFiscalYearFID = fyr.ID;
                        lastDate = fyr[TzFiscalYearFilter.DocDateUntil].DateValue;
                    }
                }
            }

            // process the request
            if (netClient.ArchiveFiscalYear(selectedFiscalYearFID))
            {
                // The view is reloaded only when archiving succeeds.
                this.GetDataView(false);
            }
        }

        private void mi_Properties_OnClick(object sender, EventArgs args)
		{
			this.ShowProperties();
		}
		#endregion

		private void Manager_QueryProcessed(TzQuery sendQuery)
		{
			// is this dataview still there and are different?
			if (isDisposing || (sendQuery.Sender == this))
				return;

			switch (sendQuery.Cmd)
			{
				case TzCommand.FiscalYearNew:		// 903
				case TzCommand.FiscalYearSave:		// 904
				case TzCommand.FiscalYearDelete:	// 905
					GetDataView(false);
					break;
			}
		}

	}
}
