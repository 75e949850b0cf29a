using System;
using System.Collections;
using System.Data;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Stammdaten-Liste der Zahlungsarten (vom System vorgegeben, nur lesen): Name, Rolle (Debitor/Kreditor),
	/// manuelle Zahlungsart und die Vorgaben des Mandanten.
	/// </summary>
	public class TzPayTypeDVManager : TzDataViewManager
	{
		public TzPayTypeDVManager(PelriDor.UI ui, TzDataViewMode mode)
			: base(ui, TzDataViewEnum.PayType, mode, TzDVStateEnum.Initialize, false, true, false, null)
		{
		}

		protected override void InitSchema()
		{
			base.InitSchema();

			TzColumn col = new TzColumn("name", "Name");
			col.Width = 200;
			col.AllowEdit = false;
			this.Schema.Add(TzPayTypeDataView.locName, col);

			col = new TzColumn("isManual", "Manual");
			col.Width = 60;
			col.AllowEdit = false;
			col.EditControl = new TzGridCheckBox();
			this.Schema.Add(TzPayTypeDataView.isManual, col);

			col = new TzColumn("isDefaultDebit", "Default Debtor");
			col.Width = 90;
			col.AllowEdit = false;
			col.EditControl = new TzGridCheckBox();
			this.Schema.Add(TzPayTypeDataView.isDefaultDebit, col);

			col = new TzColumn("isDefaultCredit", "Default Creditor");
			col.Width = 90;
			col.AllowEdit = false;
			col.EditControl = new TzGridCheckBox();
			this.Schema.Add(TzPayTypeDataView.isDefaultCredit, col);
		}

		public override TzQuery GetQuery()
		{
			return new TzQuery(this, TzCommand.CMD_MD_PAYTYPES_GET);
		}

		public override void FillData(DataSet ds)
		{
			base.FillData(ds);

			DataTable tablePayType = ds.Tables["PayType"];
			Grid.BeginUpdate();
			Grid.ClearRows();
			if (tablePayType != null)
			{
				ArrayList rowList = new ArrayList(tablePayType.Rows.Count);
				foreach (DataRow dr in tablePayType.Rows)
				{
					TzRow row = this.Grid.NewRow();
					row.Tag = new TzDataRow(dr);
					row["name"].Value = Text(dr, "locName", "name");
					row["isManual"].Value = Flag(dr, "isManual");
					row["isDefaultDebit"].Value = Flag(dr, "isDefaultDebit");
					row["isDefaultCredit"].Value = Flag(dr, "isDefaultCredit");
					rowList.Add(row);
				}
				this.Grid.Rows.AddRange(rowList);
			}
			this.Grid.EndUpdate();
			this.Grid.SelectFirstRow();
		}

		public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
		{
			// die Zahlungsarten gibt das System vor: sie lassen sich nicht löschen
			args.Cancel = true;
		}

		private static string Text(DataRow dr, string column, string fallback)
		{
			if (dr.Table.Columns.Contains(column) && !dr.IsNull(column) && Convert.ToString(dr[column]).Trim().Length > 0)
				return Convert.ToString(dr[column]).Trim();
			return dr.Table.Columns.Contains(fallback) && !dr.IsNull(fallback) ? Convert.ToString(dr[fallback]).Trim() : string.Empty;
		}

		private static bool Flag(DataRow dr, string column)
		{
			return dr.Table.Columns.Contains(column) && !dr.IsNull(column) && Convert.ToBoolean(dr[column]);
		}
	}
}
