/*
 * Owner-draws a tool-strip combo box so each item can show in its own font. AddItem wraps a tag in
 * an item carrying a font derived from DefaultItemFont. The DrawItem handler paints a highlight or
 * white background, then the item text in that item's font, or in the default font for plain
 * items. Selecting an item switches the control's own font to match it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
	public class TzToolStripCustomCombobox : TzToolStripComboBox
	{
		private Font m_defItemFont;

		public TzToolStripCustomCombobox()
		{
			this.ComboBox.DrawItem += new DrawItemEventHandler(ComboBox_DrawItem);
			// OwnerDrawFixed makes the inner ComboBox raise DrawItem for each item, all at one
			// height.
			this.ComboBox.DrawMode = DrawMode.OwnerDrawFixed;

			// Taken from the control's font at construction; selection changes later set this.Font
			// but leave this value as it is.
			m_defItemFont = this.Font;
		}

		public Font DefaultItemFont
		{
			set { m_defItemFont = value; }
			get { return m_defItemFont; }
		}

		private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			ComboBox combo = sender as ComboBox;
			if ((e.State & DrawItemState.Selected) != 0)
			{
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
			}
			else
			{
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			}

			TzToolStripCustomComboItem item = null;

			// Index is -1 when no item is being drawn, which leaves empty text in the default
			// font.
			if (e.Index >= 0)
			{
				item = combo.Items[e.Index] as TzToolStripCustomComboItem;
			}

			string itemText = string.Empty;

			if (e.Index >= 0)
			{
				if (item == null)
				{
					itemText = combo.Items[e.Index].ToString();
				}
				else
				{
					itemText = item.Tag.ToString();
				}
			}

			Font itemFont = m_defItemFont;

			if (item != null)
			{
				itemFont = item.Font;
			}

			e.Graphics.DrawString(itemText, itemFont, new SolidBrush(e.ForeColor), e.Bounds);
		}

		public int AddItem(object tag, FontStyle fontStyle)
		{
			// Keeps the default family and size and only swaps the style, e.g. Bold; the index
			// from Items.Add is returned.
			return this.Items.Add(
				new TzToolStripCustomComboItem(tag,
				new Font(DefaultItemFont.FontFamily,
				DefaultItemFont.Size,
				fontStyle)));
		}

		public int AddItem(object tag)
		{
			return this.Items.Add(new TzToolStripCustomComboItem(tag, DefaultItemFont));
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);

			if (this.SelectedItem != null && this.SelectedItem is TzToolStripCustomComboItem)
			{
				this.Font = (this.SelectedItem as TzToolStripCustomComboItem).Font;
			}
			else
			{
				this.Font = m_defItemFont;
			}
		}

		protected override void Dispose(bool disposing)
		{
			this.ComboBox.DrawItem -= new DrawItemEventHandler(ComboBox_DrawItem);

			base.Dispose(disposing);
		}
	}
}
