/*
 * Owns the two floating helpers used while a column is dragged, along with the pens, brushes and
 * text format used to draw. One helper is a TzFormColumn showing an image of the column header;
 * the other is a TzFormArrowsReadOnly drop marker. DrawColumn renders a 17-pixel-high header image
 * into the column form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Summary description for TzGridDrawReadOnly
	/// </summary>
	internal class TzGridDrawReadOnly
	{
		public bool StartDD;
		internal TzFormColumn _formColumn;
		internal TzFormArrowsReadOnly _formArrows;
		private Font font;
		/// <summary>
		/// Offset subtracted from the mouse position to place the header image; the list box sets
		/// it to 19 pixels down and half its own width across.
		/// </summary>
		public Size _dxdy = Size.Empty;
		public Size _szHeader = Size.Empty;
		private SolidBrush brush = new SolidBrush(Color.FromArgb(236, 233, 216));
		private SolidBrush brushBlack = new SolidBrush(Color.Black);
		private StringFormat strFormat = (StringFormat)StringFormat.GenericTypographic.Clone();

		public TzGridDrawReadOnly(Form form, TzGridReadOnly grid)
		{
			font = grid.Font;
			_formColumn = new TzFormColumn();
			_formArrows = new TzFormArrowsReadOnly(grid);
									
			strFormat.Alignment = StringAlignment.Near;
			strFormat.LineAlignment = StringAlignment.Center;
			strFormat.FormatFlags = StringFormatFlags.NoWrap;
			strFormat.Trimming = StringTrimming.EllipsisCharacter;
		}

		/// <summary>
		/// Disposes any earlier image first. The flat fill over the drawn button leaves only a
		/// black outline and ellipsis-trimmed text, inset 2 pixels on each side.
		/// </summary>
		public void DrawColumn(string text, int width)
		{
			if (_formColumn.btm_column != null)
				_formColumn.btm_column.Dispose();
			_formColumn.btm_column = new Bitmap(width, 17);

			Graphics gr = Graphics.FromImage(_formColumn.btm_column);
			ControlPaint.DrawButton(gr, 0, 0, width, 17, ButtonState.Checked);

			gr.FillRectangle(brush, 0, 0, width, 17);
			gr.DrawRectangle(Pens.Black, 0, 0, width-1, 16);
			gr.DrawString(text, font, brushBlack, new Rectangle(2, 0, width-4, 17), strFormat);
		}

		public void Dispose()
		{
			if (_formArrows != null)
				_formArrows.Dispose();

			if (_formColumn != null)
				_formColumn.Dispose();
				
			strFormat.Dispose();
		}
	}
}
