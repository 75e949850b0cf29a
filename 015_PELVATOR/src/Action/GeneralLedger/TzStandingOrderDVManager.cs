using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Obbenix.Core.Common.DTO.StandingOrders;
using IxtaVik;
using PelriDor;

namespace PelvaTor.Action.GeneralLedger
{
	/// <summary>
	/// Liste der Daueraufträge (CMD_STANDING_ORDER_GET_LIST, Tabelle StandingOrder). Zum gewählten Dauerauftrag
	/// liest die Liste ihn mit seinen Rechnungen (StandingOrderService) und meldet ihn mit StandingOrderReceived;
	/// Doppelklick und Eigenschaften öffnen ihn im Fenster der Daueraufträge.
	/// </summary>
	public class TzStandingOrderDVManager : TzDataViewManager
	{
		#region Fields

		private StandingOrderService standingOrderService;
		private int requestedStandingOrderId = -1;

		#endregion
		#region Events

		/// <summary>Der gewählte Dauerauftrag ist gelesen (null: keiner gewählt).</summary>
		public event Action<StandingOrder> StandingOrderReceived;

		#endregion
		#region Construction

		public TzStandingOrderDVManager(UI ui, TzDataViewMode mode)
			: base(ui, TzDataViewEnum.StandingOrder, mode, TzDVStateEnum.All, false, true, false, null)
		{
		}

		#endregion
		#region Grid and schema

		protected override void InitGrid()
		{
			base.InitGrid();
			Grid.CanAddNewRow = false;
			Grid.ReadOnly = true;

			TzMenuItem miNew = new TzMenuItem("New Standing Order", (s, e) => NewStandingOrder());
			miNew.TextID = 118410;
			TzMenuItem miOpen = new TzMenuItem("Open Standing Order", (s, e) => ShowProperties());
			Grid.AddMenuItem(miOpen, TzContextMenuItemEnabled.Row, null);
			Grid.AddMenuItem(miNew, TzContextMenuItemEnabled.Grid, null);
			Grid.MouseDoubleClick += Grid_MouseDoubleClick;
		}

		protected override void DoneGrid()
		{
			if (Grid != null)
				Grid.MouseDoubleClick -= Grid_MouseDoubleClick;
			base.DoneGrid();
		}

		protected override void InitSchema()
		{
			base.InitSchema();

			TzColumn column = new TzColumn("startDate", "Start Date") { Width = 80, AllowEdit = false, EditControl = new TzGridDatePicker() };
			Schema.Add(TzStandingOrderDataView.startDate, column);
			column = new TzColumn("name", "Name") { Width = 240, AllowEdit = false };
			Schema.Add(TzStandingOrderDataView.name, column);
			TzGridNumberEdit money = new TzGridNumberEdit { InputType = TzInputType.Money };
			column = new TzColumn("amount", "Amount") { Width = 100, AllowEdit = false, EditControl = money, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzStandingOrderDataView.amount, column);
			column = new TzColumn("isDebit", "Debit") { Width = 50, AllowEdit = false, EditControl = new TzGridCheckBox(), TextAlign = HorizontalAlignment.Center };
			Schema.Add(TzStandingOrderDataView.isDebit, column);
			column = new TzColumn("recurrence", "Recurrences") { Width = 80, AllowEdit = false, TextAlign = HorizontalAlignment.Right };
			Schema.Add(TzStandingOrderDataView.recurrence, column);
			column = new TzColumn("periodicity", "Periodicity") { Width = 100, AllowEdit = false };
			Schema.Add(TzStandingOrderDataView.periodicity, column);
		}

		#endregion
		#region Data

		public override TzQuery GetQuery()
		{
			return new TzQuery(this, TzCommand.CMD_STANDING_ORDER_GET_LIST);
		}

		public override void FillData(DataSet ds)
		{
			base.FillData(ds);
			if (Grid == null)
				return;
			Grid.BeginUpdate();
			Grid.ClearRows();
			DataTable table = ds.Tables["StandingOrder"];
			ArrayList rows = new ArrayList();
			if (table != null)
			{
				foreach (DataRow dr in table.Rows)
				{
					TzDataRow standingOrder = new TzDataRow(TzTable.StandingOrder);
					standingOrder.Import(dr, false);
					TzRow row = Grid.NewRow();
					row.Tag = standingOrder;
					foreach (DataColumn dc in table.Columns)
					{
						if (Grid.Columns.Contains(dc.ColumnName) && dr[dc] != DBNull.Value)
							row[dc.ColumnName].Value = dr[dc];
					}
					if (table.Columns.Contains("periodicity") && dr["periodicity"] != DBNull.Value)
						row["periodicity"].Value = TzLocalization.GetEnumText((Periodicity)Convert.ToInt32(dr["periodicity"]));
					if (table.Columns.Contains("amount") && dr["amount"] != DBNull.Value)
						row["amount"].ForeColor = Convert.ToBoolean(dr["isDebit"] == DBNull.Value ? (object)true : dr["isDebit"]) ? Color.Blue : Color.Red;
					rows.Add(row);
				}
			}
			Grid.Rows.AddRange(rows);
			Grid.EndUpdate();
			OnSelectedRowChanged(Grid.SelectedRow);
		}

		protected override async void OnSelectedRowChanged(TzRow row)
		{
			base.OnSelectedRowChanged(row);
			int id = SelectedId(row);
			requestedStandingOrderId = id;
			if (id <= 0)
			{
				StandingOrderReceived?.Invoke(null);
				return;
			}
			if (standingOrderService == null)
				standingOrderService = new StandingOrderService(TzClient.Manager);
			StandingOrder standingOrder;
			try
			{
				standingOrder = await standingOrderService.GetStandingOrder(id);
			}
			catch (ObbenixException ex)
			{
				netClient.AddMessage(ex.Message, true, ex.CommandError);
				standingOrder = null;
			}
			// nur die Antwort zum zuletzt gewählten Auftrag zählt
			if (requestedStandingOrderId == id)
				StandingOrderReceived?.Invoke(standingOrder);
		}

		#endregion
		#region Actions

		/// <summary>Öffnet das Fenster für einen neuen Dauerauftrag; nach dem Speichern liest die Liste neu.</summary>
		public void NewStandingOrder()
		{
			TzFormStandingOrder.GetStandingOrder(0, f => GetDataView(false));
		}

		public override void ShowProperties()
		{
			int id = SelectedId(Grid == null ? null : Grid.SelectedRow);
			if (id > 0)
				TzFormStandingOrder.GetStandingOrder(id, f => GetDataView(false));
		}

		private static int SelectedId(TzRow row)
		{
			TzDataRow dataRow = row == null ? null : row.Tag as TzDataRow;
			return dataRow == null ? -1 : dataRow[TzStandingOrderFilter.standingOrderID].IntValue;
		}

		private void Grid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ShowProperties();
		}

		#endregion
	}
}
