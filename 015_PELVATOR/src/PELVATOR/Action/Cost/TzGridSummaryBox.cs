#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Summen einer Liste unter der Navigation (Rechnungsseiten: Total, Saldo, nicht bestätigter Saldo): je Spalte eine
	/// Zeile mit dem Titel der Spalte und der Summe über alle Zeilen des Rasters; Recalculate rechnet nach einer Änderung
	/// der Liste neu.
	/// </summary>
	public class TzGridSummaryBox : UserControl
	{
		#region Fields

		private TzGrid grid;
		private readonly List<string> columns = new List<string>();
		private readonly Dictionary<string, decimal> sums = new Dictionary<string, decimal>();
		private Color itemColor = SystemColors.Control;

		#endregion
		#region Constructor

		public TzGridSummaryBox()
		{
			this.DoubleBuffered = true;
			this.ResizeRedraw = true;
		}

		#endregion
		#region Properties

		/// <summary>Das Raster, dessen Spalten summiert werden; null: keine Summen.</summary>
		public TzGrid Grid
		{
			get { return grid; }
			set
			{
				grid = value;
				Recalculate();
			}
		}
		/// <summary>Die Summen sind nur zur Anzeige (keine Eingabe).</summary>
		public bool Editable { get; set; }
		/// <summary>Hintergrund der Summenzeilen.</summary>
		public Color ItemColor
		{
			get { return itemColor; }
			set
			{
				itemColor = value;
				Invalidate();
			}
		}

		#endregion
		#region Methods

		/// <summary>Summiert zusätzlich die Spalte columnName des Rasters.</summary>
		public void AddColumn(string columnName)
		{
			if (!columns.Contains(columnName))
				columns.Add(columnName);
			Recalculate();
		}
		/// <summary>Entfernt alle Spalten.</summary>
		public void ClearColumns()
		{
			columns.Clear();
			sums.Clear();
			Invalidate();
		}
		/// <summary>Rechnet die Summen über alle Zeilen des Rasters neu.</summary>
		public void Recalculate()
		{
			sums.Clear();
			if (grid != null)
			{
				foreach (string column in columns)
				{
					if (!grid.Columns.Contains(column))
						continue;
					decimal sum = 0m;
					foreach (TzRow row in grid.Rows)
						sum += row[column].DecimalValue;
					sums[column] = sum;
				}
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int lineHeight = this.Font.Height + 4;
			int y = 2;
			using (Brush back = new SolidBrush(itemColor))
			using (Brush fore = new SolidBrush(this.ForeColor))
			{
				foreach (string column in columns)
				{
					decimal sum;
					if (!sums.TryGetValue(column, out sum))
						continue;
					string caption = grid.Columns[column].Caption;
					Rectangle line = new Rectangle(2, y, this.ClientSize.Width - 4, lineHeight);
					e.Graphics.FillRectangle(back, line);
					e.Graphics.DrawString(caption, this.Font, fore, line.Left + 2, line.Top + 2);
					string text = sum.ToString("N2");
					SizeF size = e.Graphics.MeasureString(text, this.Font);
					e.Graphics.DrawString(text, this.Font, fore, line.Right - size.Width - 2, line.Top + 2);
					y += lineHeight;
				}
			}
		}

		#endregion
	}
}
