/*
 * Lists interest entries by name and keeps a second grid of interest rates in step with the
 * selection. Selecting a row with data enables the rate grid and sends an InterestRateGetData
 * query filtered by that row's key. An empty selection disables the rate grid and clears it. New
 * and renamed entries are saved with InterestSave, and the row the server returns replaces the one
 * in the grid row's Tag.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using TelbeNix;

namespace PelvaTor
{
	public class TzInterestDVManager : TzDataViewManager
	{
		private TzGrid gridInterestRate;

		public TzInterestDVManager(PelriDor.UI ui, TzDataViewMode mode, TzGrid gridInterestRate) 
			: base(ui, TzDataViewEnum.Interest, mode, TzDVStateEnum.Initialize, false, true, false, null)
		{
			// Assigned before the call below, because OnSelectedRowChanged returns at once while
			// this field is null.
			this.gridInterestRate = gridInterestRate;

			// Brings the rate grid in line with the grid's current selection.
			if (gridInterestRate != null)
				OnSelectedRowChanged(this.Grid.SelectedRow);
		}


		protected override void InitGrid()
		{
			base.InitGrid ();
		}


		protected override void InitSchema()
		{	
			base.InitSchema();

			// Name
			TzColumn col = new TzColumn("name", "Name");
			col.Width = 120;
			col.CaptionID = 8200;
			this.Schema.Add(TzInterestDataView.Name, col);
		}


		public override TzQuery GetQuery()
		{
			return new TzQuery(this, TzCommand.InterestGetData);
		}

		public override void FillData(DataSet ds)
		{			
			base.FillData(ds);

            TzDataTable tableInterest = new TzDataTable(ds.Tables["Interest"]);
			TzRow row = null;

            Grid.BeginUpdate();
            Grid.ClearRows();

            // Only a capacity hint; the list grows as rows are added.
            ArrayList rowList = new ArrayList(this.Grid.Rows.Count);

            // create and fill grid.Rows
            foreach (TzDataRow dr in tableInterest.Rows) 
            {
                row = this.Grid.NewRow();
                row.Tag = dr;

                // fill row
                row["name"].Value = (string)dr[TzInterestFilter.Name].StringTrimValue;
                
                rowList.Add(row);
            }

            this.Grid.Rows.AddRange(rowList);

			this.Grid.EndUpdate();
			this.Grid.SelectFirstRow();
		}


		public override void NewRow(GridEventArgs args, TzRow row)
		{
			// Builds a fresh interest row from the typed name. base.NewRow runs whether or not the
			// save succeeded.
			TzDataRow attrValue = new TzDataRow(TzTable.Interest);
			attrValue[TzInterestFilter.Name].Value = row["name"].Value;

			TzQuery query = new TzQuery(this, TzCommand.InterestSave);
			query.DS.Tables.Add( attrValue.ExportToDataTable());
            TzQuery rQuery = TzClient.Manager.ProcessQuery(query);

			if (rQuery.Result != TzCommandError.None)
			{
				args.Cancel = true;
			}
			else
			{
				// The server's row replaces the local one, giving the grid row the key that
				// OnSelectedRowChanged reads.
				attrValue = new TzDataRow(rQuery.DS.Tables["Interest"].Rows[0]);
                row.Tag = attrValue;
			}

			query.Dispose();
			rQuery.Dispose();	

			base.NewRow (args, row);
		}

		public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
		{	
			// Reuses the data row from Tag and copies only the name; columnName is not used.
			TzDataRow attrValue = row.Tag as TzDataRow;
			attrValue[TzInterestFilter.Name].Value = row["name"].Value;
			TzQuery query = new TzQuery(this, TzCommand.InterestSave);
			query.DS.Tables.Add( attrValue.ExportToDataTable());
            TzQuery rQuery = TzClient.Manager.ProcessQuery(query);

			if (rQuery.Result != TzCommandError.None)
			{
				args.Cancel = true;
			}
			else
			{
				attrValue = new TzDataRow(rQuery.DS.Tables["Interest"].Rows[0]);
                row.Tag = attrValue;
			}

			query.Dispose();
			rQuery.Dispose();	
		}


		public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
		{
			// Unlike the fiscal-year view, null is passed here instead of this view.
			args.Cancel = RemoveRows(rows, TzCommand.InterestDelete, null);

			base.DeleteRows (args, rows);
		}


		protected override void OnSelectedRowChanged(TzRow row) 
		{
			if (this.gridInterestRate == null)
				return;

			if ((row != null) && (row.Tag != null))
			{
				TzDataRow be = row.Tag as TzDataRow;

				gridInterestRate.Enabled = true;
				// The rate query is filtered by the selected entry's primary key.
				this.GetInterestRates(be.PKey.IntValue);
			}
			else
			{
				gridInterestRate.Enabled = false;
				this.gridInterestRate.ClearRows();
			}
		}

		private void GetInterestRates(int intInterestFID)
		{
			// Builds a one-row "InterestRate" table whose interestFID column serves as the filter.
			TzQuery query = new TzQuery(this, TzCommand.InterestRateGetData);

            // Filter for InterestFID
            DataTable table = query.DS.Tables.Add("InterestRate");
            table.Columns.Add("interestFID", typeof(int));
            DataRow row = table.NewRow();
            row["interestFID"] = intInterestFID;
            table.Rows.Add(row);

			// Sent with Query rather than ProcessQuery, and no result is read here.
			TzClient.Manager.Query( query );

			query.Dispose();
		}
		
	}
}
