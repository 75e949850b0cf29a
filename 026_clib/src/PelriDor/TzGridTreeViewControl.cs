/*
 * Paints a tree-node cell for a grid: an indented expand box, an optional image and trimmed text,
 * all read from a TzTreeNodeInfo value. OnPaint draws the node stored through Value, and each
 * mouse press forces an immediate repaint. The other members answer the grid's editor interface
 * with fixed values or simple type checks.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
	public class TzGridTreeViewControl : Control, IControlsInfo
	{
		public TzGridTreeViewControl()
		{
			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.Alignment = StringAlignment.Near;
			stringFormat.Trimming = StringTrimming.EllipsisCharacter;
			stringFormat.FormatFlags = StringFormatFlags.NoWrap;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Refresh();
		}

		/// <summary>
		/// Draw sets both alignments to Near before each DrawString, so only the trimming and
		/// no-wrap settings from the constructor carry into drawing.
		/// </summary>
		StringFormat stringFormat = StringFormat.GenericTypographic;

		/// <summary>
		/// Caches one SolidBrush per foreground colour so repeated paints reuse it.
		/// </summary>
		Dictionary<Color, Brush> ht_Brushes = new Dictionary<Color, Brush>();
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Color.Blue is passed as the background, so text painted here takes the white brush
			// in Draw.
			Draw(e.Graphics, ClientRectangle, info, Font, ForeColor, Color.Blue, true);
		}

		public void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
		{
			g.FillRectangle(new SolidBrush(backColor), DisplayRectangle);
			string text = "";
			int level = 0;
			Image image = null;
			bool expanded = true;
			bool hasSubNodes = false;

			// Any other value keeps the defaults: empty text, level 0, no box and no image.
			if (value != null && value is TzTreeNodeInfo)
			{
				TzTreeNodeInfo info = (TzTreeNodeInfo)value;
				text = info.Text;
				image = info.Image;
				level = info.Level;
				expanded = info.Expanded;
				hasSubNodes = info.Nodes.Count > 0;
			}

			// Each level indents 6 pixels; with Left 10 and level 2 the box starts at x 24 and is
			// drawn only if 33 is left of Right.
			var pos_x = DisplayRectangle.Left + 2 + level * 6;
			if (hasSubNodes && (pos_x + 6 + 3) < DisplayRectangle.Right)
			{
				g.DrawRectangle(Pens.Gray, pos_x, DisplayRectangle.Top + DisplayRectangle.Height / 2 - 3, 6, 6);
				g.DrawLine(Pens.Gray, pos_x, DisplayRectangle.Top + DisplayRectangle.Height / 2, pos_x + 6, DisplayRectangle.Top + DisplayRectangle.Height / 2);
				// A collapsed node gets a vertical stroke, turning the minus into a plus.
				if (!expanded)
					g.DrawLine(Pens.Gray, pos_x + 3, DisplayRectangle.Top + DisplayRectangle.Height / 2 - 3, pos_x + 3, DisplayRectangle.Top + DisplayRectangle.Height / 2 + 3);
			}
			// The 9-pixel step is taken even without a box, so leaf text lines up with parent
			// text.
			pos_x = pos_x + 9;
			// The image is scaled to a square the height of the row, and text starts 2 pixels past
			// it.
			if (image != null && (pos_x + DisplayRectangle.Height + 2) < DisplayRectangle.Right)
			{
				g.DrawImage(image, pos_x, DisplayRectangle.Top, DisplayRectangle.Height, DisplayRectangle.Height);
				pos_x = pos_x + DisplayRectangle.Height + 2;
			}

			// next_x is the offset from the cell's left edge; with width 100 and next_x 33, text
			// gets a 65-pixel-wide rectangle.
			int next_x = pos_x - DisplayRectangle.X;
			if (DisplayRectangle.Width - next_x > 8)
			{
				if (!ht_Brushes.ContainsKey(foreColor))
				{
					ht_Brushes.Add(foreColor, new SolidBrush(foreColor));
				}

				RectangleF rectf = new RectangleF(pos_x, DisplayRectangle.Top + 2, DisplayRectangle.Width - next_x - 2, DisplayRectangle.Height);

				stringFormat.Alignment = StringAlignment.Near;
				stringFormat.LineAlignment = StringAlignment.Near;
				g.DrawString(text, font, (backColor == Color.Blue ? Brushes.White : ht_Brushes[foreColor]), rectf, stringFormat);
			}
		}

		public string ToolTipText
		{
			get { return string.Empty; }
		}

		public TzFilterControl FilterControl
		{
			get { return null; }
		}
		public event System.EventHandler ValueChanged;

		TzTreeNodeInfo info = null;
		public object Value
		{
			get { return info; }
			set
			{
				// A value of any other type is ignored and the previous node stays.
				if (value == null || value is TzTreeNodeInfo)
				{
					info = (TzTreeNodeInfo)value;
				}
			}
		}

		public bool GenerateValueChangedOnLeaving
		{
			get { return false; }
		}

		public bool IsDefaultDrawing
		{
			get
			{
				return false;
			}
		}

		public bool EmulateMouseClick
		{
			get
			{
				return true;
			}
		}

		public object DefaultValue
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Returns a boxed bool: true for null or a TzTreeNodeInfo, false otherwise.
		/// </summary>
		public object IsCorrectValue(object value)
		{
			if (value == null)
			{
				return true;
			}
			if (value is TzTreeNodeInfo)
			{
				return true;
			}
			return false;
		}

		public string TextValue(object value)
		{
			if (value == null)
			{
				return "";
			}
			if (value is TzTreeNodeInfo)
			{
				return ((TzTreeNodeInfo)value).Text;
			}
			return "";
		}

		public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty)
		{
			return false;
		}

		public bool IsBindingGrid
		{
			get { return false; }
			set { }
		}
	}
}
