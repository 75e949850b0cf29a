using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Stammdaten-Liste der Zahlungskonditionen (Code, Beschreibung, Fälligkeit in Tagen); die gewählte Kondition
	/// zeigt ihre Skontostufen im Detailgitter der Stammdaten-Seite (CMD_MD_PAYTERMDETAILS_GET, das Gitter füllt die
	/// Seite über TzClient.OnMDGetPayTermDetails).
	/// </summary>
	public class TzPayTermDVManager : TzDataViewManager
	{
		private TzGrid gridPayTermDetail;

		public TzPayTermDVManager(PelriDor.UI ui, TzDataViewMode mode, TzGrid gridPayTermDetail)
			: base(ui, TzDataViewEnum.PayTerm, mode, TzDVStateEnum.Initialize, false, true, false, null)
		{
			this.gridPayTermDetail = gridPayTermDetail;

			if (gridPayTermDetail != null)
				OnSelectedRowChanged(this.Grid.SelectedRow);
		}

		protected override void InitSchema()
		{
			base.InitSchema();

			TzColumn col = new TzColumn("code", "Code");
			col.Width = 80;
			this.Schema.Add(TzPayTermDataView.code, col);

			col = new TzColumn("description", "Description");
			col.Width = 200;
			this.Schema.Add(TzPayTermDataView.description, col);

			TzGridNumberEdit days = new TzGridNumberEdit();
			days.InputType = TzInputType.Integer;
			col = new TzColumn("dueDays", "Due Days");
			col.Width = 70;
			col.EditControl = days;
			this.Schema.Add(TzPayTermDataView.dueDays, col);
		}

		public override TzQuery GetQuery()
		{
			return new TzQuery(this, TzCommand.CMD_MD_PAYTERMS_GET);
		}

		public override void FillData(DataSet ds)
		{
			base.FillData(ds);

			TzDataTable tablePayTerm = new TzDataTable(ds.Tables["PayTerm"]);

			Grid.BeginUpdate();
			Grid.ClearRows();
			ArrayList rowList = new ArrayList(tablePayTerm.Rows.Count);
			foreach (TzDataRow dr in tablePayTerm.Rows)
			{
				TzRow row = this.Grid.NewRow();
				row.Tag = dr;
				row["code"].Value = dr[TzPayTermFilter.code].StringTrimValue;
				row["description"].Value = dr[TzPayTermFilter.description].StringTrimValue;
				row["dueDays"].Value = dr[TzPayTermFilter.dueDays].IntValue;
				rowList.Add(row);
			}
			this.Grid.Rows.AddRange(rowList);
			this.Grid.EndUpdate();
			this.Grid.SelectFirstRow();
		}

		public override void NewRow(GridEventArgs args, TzRow row)
		{
			TzDataRow payTerm = new TzDataRow(TzTable.PayTerm);
			if (!SavePayTerm(payTerm, row))
				args.Cancel = true;
			base.NewRow(args, row);
		}

		public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
		{
			TzDataRow payTerm = row.Tag as TzDataRow ?? new TzDataRow(TzTable.PayTerm);
			if (!SavePayTerm(payTerm, row))
				args.Cancel = true;
		}

		/// <summary>Speichert die Kondition mit den Werten der Zeile (CMD_MD_PAYTERM_SAVE); die Antwort wird ihr Tag.</summary>
		private bool SavePayTerm(TzDataRow payTerm, TzRow row)
		{
			payTerm[TzPayTermFilter.code].Value = row["code"].StringTrimValue;
			payTerm[TzPayTermFilter.description].Value = row["description"].StringTrimValue;
			payTerm[TzPayTermFilter.dueDays].Value = Convert.ToInt32(row["dueDays"].Value ?? 0);

			using (TzQuery query = new TzQuery(this, TzCommand.CMD_MD_PAYTERM_SAVE))
			{
				query.DS.Tables.Add(payTerm.ExportToDataTable());
				using (TzQuery rQuery = TzClient.Manager.ProcessQuery(query))
				{
					if (rQuery.Result != TzCommandError.None)
						return false;
					DataTable answer = rQuery.DS.Tables["PayTerm"];
					if (answer != null && answer.Rows.Count > 0)
						row.Tag = new TzDataRow(answer.Rows[0]);
					else
						row.Tag = payTerm;
					return true;
				}
			}
		}

		public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
		{
			args.Cancel = RemoveRows(rows, TzCommand.CMD_MD_PAYTERM_DELETE, null);

			base.DeleteRows(args, rows);
		}

		protected override void OnSelectedRowChanged(TzRow row)
		{
			if (this.gridPayTermDetail == null)
				return;

			if (row != null && row.Tag != null)
			{
				TzDataRow payTerm = row.Tag as TzDataRow;
				gridPayTermDetail.Enabled = true;
				GetPayTermDetails(payTerm.PKey.IntValue);
			}
			else
			{
				gridPayTermDetail.Enabled = false;
				gridPayTermDetail.ClearRows();
			}
		}

		/// <summary>Fordert die Skontostufen der Kondition an; die Antwort füllt das Detailgitter (OnMDGetPayTermDetails).</summary>
		private void GetPayTermDetails(int payTermFID)
		{
			TzDataRow detail = new TzDataRow(TzTable.PayTermDetail);
			detail[TzPayTermDetailFilter.PayTermFID].Value = payTermFID;
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_MD_PAYTERMDETAILS_GET))
			{
				query.DS.Tables.Add(detail.ExportToDataTable(TzFilter.EmptyFilter | TzPayTermDetailFilter.PayTermFID));
				TzClient.Manager.Query(query);
			}
		}
	}
}
