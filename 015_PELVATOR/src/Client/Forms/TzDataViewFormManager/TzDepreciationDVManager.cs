namespace PelvaTor
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using IxtaVik;
	using PelriDor;

    /// <summary>
	/// Manage access to data for depreciation and amortization
	/// </summary>
	public class TzDepreciationDVManager : TzDataViewManager
	{
        /// <summary>
        /// gridNumberEdit rate
        /// </summary>
        private TzGridNumberEdit gne_Rate;
        
        /// <param name="ui">ui</param>
        /// <param name="mode">mode</param>
        public TzDepreciationDVManager(
            UI ui,
            TzDataViewMode mode)
            : base(
            ui,
            TzDataViewEnum.Depreciation,
            mode)
        {
        }
		
		/// <summary>
		/// shows and adds details in a pane
		/// </summary>
		protected override void InitGrid()
		{
            base.InitGrid();

            this.Pane.Name = "MD_Depreciation_ReadingPane";

			this.Pane.Caption = "";

			ReadingItem item = new ReadingItem();
			item.Caption = "";
			item.Height = 20;
			item.Location = new Point(0, 0);
			item.Name = "Selected Data";
			item.Parent = null;
			item.SubItems.Add(new ReadingSubItem("name", "Name"));
			item.SubItems.Add(new ReadingSubItem("rate", "Rate"));
			item.SubItems.Add(new ReadingSubItem("description", "Description"));
            item.Width = 200;
            item.WidthCaption = 50;

			this.Pane.Items.Add(item);
		}
		
		/// <summary>
		/// adds the codes
		/// </summary>
		protected override void InitSchema()
		{
            base.InitSchema();

			TzColumn column = new TzColumn("name", "Name");
			column.Width = 180;
			column.CaptionID = TzTextID.T7900_DepreciationName;
			this.Schema.Add(TzDepreciationDataView.Name, column);

			this.gne_Rate = new TzGridNumberEdit();			
			this.gne_Rate.InputType = TzInputType.NumberRate;

			column = new TzColumn("rate", "Rate");
			column.Width = 70;
			column.EditControl = this.gne_Rate;
			column.CaptionID = TzTextID.T7901_DepreciationRate;

			this.Schema.Add(TzDepreciationDataView.Rate, column);
		}
		
		/// <summary>
		/// gets the query to request information
		/// </summary>
		/// <returns>the query</returns>
		public override TzQuery GetQuery()
		{
			return new TzQuery(this, TzCommand.AccountingGetDepreciation);
		}
		
		/// <summary>
		/// shows the information obtained from the query in the grid
		/// </summary>
		/// <param name="ds">the data set containing the information</param>
		public override void FillData(DataSet ds)
		{
			base.FillData(ds);

			DataTable dataTable = ds.Tables["Depreciation"];
			
			this.Grid.BeginUpdate();
			
			this.Grid.ClearRows();
			
			ArrayList list = new ArrayList(dataTable.Rows.Count);

			foreach (DataRow dataRow in dataTable.Rows)
			{
				TzDepreciationInfo info = new TzDepreciationInfo();
				info.Import(dataTable, dataRow);

				TzRow row = Grid.NewRow();
				row.Tag = info;
				row["name"].Value = info["name"].StringTrimValue;
				row["rate"].Value = info["rate"].DecimalValue;

				list.Add(row);
			}

			this.Grid.Rows.AddRange(list);

			this.Grid.EndUpdate();

			this.Grid.SelectFirstRow();
		}
		
		/// <summary>
		/// adds the information to the server, if a new code is added
		/// </summary>
		/// <param name="args">grid event args</param>
        /// <param name="row">row</param>
		public override void NewRow(GridEventArgs args, TzRow row)
		{
            TzDepreciationInfo rowInfo = new TzDepreciationInfo();
			
            rowInfo["name"].Value = Convert.ToString(row["name"].Value).Trim();
			rowInfo["rate"].Value = Convert.ToDecimal(row["rate"].Value);

			TzQuery query = new TzQuery(this, TzCommand.AccountingUpdateDepreciation);

			DataTable dataTable = rowInfo.CreateDataTable("Depreciation");
			DataRow dataRow = rowInfo.Export(dataTable);
			dataTable.Rows.Add(dataRow);

			query.DS.Tables.Add(dataTable);

			TzQuery answer = TzClient.Manager.ProcessQuery(query);
			
			if (answer.Result != TzCommandError.Ok)
			{
				args.Cancel = true;
			}
			else
			{
				dataTable = answer.DS.Tables["Depreciation"];
				
                rowInfo = new TzDepreciationInfo();
				rowInfo.Import(dataTable, dataTable.Rows[0]);

				row.Tag = rowInfo;
			}
			query.Dispose();
			answer.Dispose();

            base.NewRow(args, row);
		}
		
		/// <summary>
		/// saves the information to the server, if a code is changed
		/// </summary>
		/// <param name="args">grid event args</param>
		public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
		{
			TzInfo info = row.Tag as TzDepreciationInfo;
			info["name"].Value = Convert.ToString(row["name"].Value).Trim();
			info["rate"].Value = Convert.ToDecimal(row["rate"].Value);

			TzQuery query = new TzQuery(this, TzCommand.AccountingUpdateDepreciation);

			DataTable dataTable = info.CreateDataTable("Depreciation");
			DataRow dataRow = info.Export(dataTable);
			dataTable.Rows.Add(dataRow);

			query.DS.Tables.Add(dataTable);

			TzQuery answer = TzClient.Manager.ProcessQuery(query);

			if (answer.Result != TzCommandError.Ok)
			{
				args.Cancel = true;
			}
			query.Dispose();
			answer.Dispose();
		}
		
		/// <summary>
		/// removes the information from the server, if the user wants to delete a code
		/// </summary>
		/// <param name="rows">rows</param>
		/// <param name="args">args</param>
		public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
		{
			args.Cancel = RemoveRowsFromInfo(
				rows,
				TzCommand.AccountingRemoveDepreciation,
				TzTable.AccountingDepreciation,
				GridPane);

            base.DeleteRows(args, rows);
		}
		
		/// <summary>
		/// shows information for a selected row
		/// </summary>
		/// <param name="row">the selected row</param>
		protected override void OnSelectedRowChanged(TzRow row)
		{
            TzDepreciationInfo info;
			
			if (row != null && (!ReferenceEquals(row, this.Grid.RowNew)) && (! ReferenceEquals(row, this.Grid.RowSearch)))
			{
				info = row.Tag as TzDepreciationInfo;
			}
			else
			{
                info = new TzDepreciationInfo();
			}
			this.Pane.Caption = info["name"].StringTrimValue;

			this.Pane.Items["Selected Data"].SubItems["name"].Value = info["name"].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["rate"].Value = TzFormat.ConvertRateToString(info["rate"].DecimalValue);
			this.Pane.Items["Selected Data"].SubItems["description"].Value = info["rate"].StringTrimValue + " % degressive";
		}
	}
}
