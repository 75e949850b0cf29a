/*
 * Combo items that hold a tag and show its text, or an empty string for a null tag, plus a
 * subclass whose Font the owner-drawn combo box uses to draw and select it.
 */
using System.Drawing;

namespace PelriDor
{
	public class TzToolStripComboItem
	{
		private object m_tag;

		public TzToolStripComboItem(object tag)
		{
			m_tag = tag;
		}

		public object Tag
		{
			set { m_tag = value; }
			get { return m_tag; }
		}

		public override string ToString()
		{
			return (m_tag != null) ? m_tag.ToString() : string.Empty;
		}
	}

	public class TzToolStripCustomComboItem : TzToolStripComboItem
	{
		private Font m_font;

		public TzToolStripCustomComboItem(object tag, Font font)
			: base(tag)
		{
			m_font = font;
		}

		public Font Font
		{
			set { m_font = value; }
			get { return m_font; }
		}
	}
}
