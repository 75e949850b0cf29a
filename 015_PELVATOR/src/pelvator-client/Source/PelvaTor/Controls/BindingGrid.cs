using System;
using System.Data;
using PelriDor;

namespace PelvaTor.Controls
{
	/// <summary>Ein Zellwert wird aus der Datenquelle übernommen (der Handler kann cell.Value umsetzen).</summary>
	public delegate void FillCellValueEventHandler(TzColumn column, TzRow row, TzCell cell, object value);

	/// <summary>
	/// Gitter mit einer DataTable als Quelle (Firmensuche FormSearchCompany): das Gitter von AccountingSynchronization,
	/// dazu die Ereignisse OnInitColumns (Spalten angelegt) und OnFillCellValue (Wert übernommen); Tag einer Zeile ist ihre DataRow.
	/// </summary>
	public class BindingGrid : AccountingSynchronization.BindingGrid
	{
		/// <summary>Die Spalten wurden aus der Tabelle angelegt (Beschriftungen, Editoren setzen).</summary>
		public event EventHandler OnInitColumns;

		/// <summary>Ein Wert der Tabelle kommt in eine Zelle.</summary>
		public event FillCellValueEventHandler OnFillCellValue;

		/// <summary>Position der gewählten Zeile in der Datenquelle (-1 ohne Auswahl).</summary>
		public int SelectedRowIndex
		{
			get
			{
				DataRow dr = SelectedRow == null ? null : SelectedRow.Tag as DataRow;
				return dr == null || DataTable == null ? -1 : DataTable.Rows.IndexOf(dr);
			}
		}

		protected override void InitColumns(bool autoWidth = true)
		{
			base.InitColumns(autoWidth);
			OnInitColumns?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnBeforeFillRow(TzRow row, DataRow dr)
		{
			base.OnBeforeFillRow(row, dr);
			if (row.Tag == null)
				row.Tag = dr;
		}

		protected override void FillCellValue(TzColumn column, TzRow row, TzCell cell, object value)
		{
			base.FillCellValue(column, row, cell, value);
			OnFillCellValue?.Invoke(column, row, cell, value);
		}
	}
}
