/*
 * Renders a column header into a bitmap 17 pixels high that is held by a TzFormColumn. It also
 * owns that form, a TzFormArrows built for the grid, and the text format used for the caption.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PelriDor
{
	 class TzGridDraw
	{
		internal TzFormColumn _formColumn;
		internal TzFormArrows _formArrows;
		Font font;
		SolidBrush brush = new SolidBrush(Color.FromArgb(236, 233, 216));
		SolidBrush brushBlack = new SolidBrush(Color.Black);
		public Size _dxdy = Size.Empty;
		public Size _szHeader = Size.Empty;
		public bool StartDD = false;
		StringFormat strFormat = StringFormat.GenericTypographic;

		public TzGridDraw(Form parent, TzGrid grid)
		{
			this.font = grid.Font;
			_formColumn = new TzFormColumn();
			_formArrows = new TzFormArrows(grid);

			strFormat.Alignment = StringAlignment.Near;
			strFormat.LineAlignment = StringAlignment.Center;
			strFormat.FormatFlags = StringFormatFlags.NoWrap;
			strFormat.Trimming = StringTrimming.EllipsisCharacter;
		}

		public void DrawColumn(string text, int width)
		{
			// The previous header image is disposed before a new one replaces it, so repeated
			// calls don't pile up bitmaps.
			if (_formColumn.btm_column != null)
				_formColumn.btm_column.Dispose();
			_formColumn.btm_column = new Bitmap(width, 17);
			Graphics g = Graphics.FromImage(_formColumn.btm_column);
			ControlPaint.DrawButton(g, 0,0, width, 17, ButtonState.Checked);
			g.FillRectangle(brush, 0, 0, width, 17);
			// For a width of 100, the border runs from x 0 to 99 and from y 0 to 16, inside the
			// 100 by 17 bitmap. The caption is clipped to x 2 to 97 and trimmed with an ellipsis.
			g.DrawRectangle(Pens.Black, 0, 0, width - 1, 16);
			g.DrawString(text, font, brushBlack, new Rectangle(2, 0, width - 4, 17), strFormat);
		}

		public void Dispose()
		{
			if (this._formArrows != null)
				_formArrows.Dispose();
			if (this._formColumn != null)
				_formColumn.Dispose();
			strFormat.Dispose();
		}
	}
}
