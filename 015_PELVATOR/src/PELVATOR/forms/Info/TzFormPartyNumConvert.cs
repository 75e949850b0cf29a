using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Ergebnis der Umstellung auf freie Parteinummern (Menü Extras, ConvertFreePartyNum): die Parteien, deren
	/// Nummer der Server geändert hat (Tabelle Party der Antwort), mit allen Spalten der Antwort.
	/// </summary>
	public class TzFormPartyNumConvert : TzForm
	{
		#region Fields

		private TzGrid grid_Parties;
		private TzButton btn_OK;

		#endregion

		#region Overridables

		protected override void InitForm()
		{
			base.InitForm();

			grid_Parties = new TzGrid();
			btn_OK = new TzButton();

			grid_Parties.Name = "grid_Parties";
			grid_Parties.Dock = DockStyle.Fill;
			grid_Parties.ReadOnly = true;
			grid_Parties.AllowDelete = false;
			btn_OK.Name = "btn_OK";
			btn_OK.Text = "OK";
			btn_OK.DialogResult = DialogResult.OK;
			btn_OK.Dock = DockStyle.Bottom;

			this.Controls.Add(grid_Parties);
			this.Controls.Add(btn_OK);
			this.AcceptButton = btn_OK;
			this.CancelButton = btn_OK;
			this.ClientSize = new System.Drawing.Size(560, 320);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Party numbers";
		}

		protected override void Localization()
		{
			base.Localization();
			btn_OK.TextID = 520000;
		}

		#endregion

		#region Public

		/// <summary>Zeigt die umgestellten Parteien (eine Spalte je Spalte der Tabelle).</summary>
		public void Fill(DataTable dt)
		{
			grid_Parties.BeginUpdate();
			try
			{
				grid_Parties.ClearRows();
				if (grid_Parties.Columns.Count == 0)
				{
					foreach (DataColumn column in dt.Columns)
						grid_Parties.Columns.Add(column.ColumnName, column.ColumnName, 100);
				}
				List<TzRow> rows = new List<TzRow>();
				foreach (DataRow dr in dt.Rows)
				{
					TzRow row = grid_Parties.NewRow();
					foreach (DataColumn column in dt.Columns)
						row[column.ColumnName].Value = dr[column] == DBNull.Value ? null : dr[column];
					rows.Add(row);
				}
				grid_Parties.Rows.AddRange(rows);
			}
			finally
			{
				grid_Parties.EndUpdate();
			}
		}

		#endregion
	}
}
