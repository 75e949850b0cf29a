/*
 * Status bar cell built on UIButtonBase that shows its text and a separate value joined by a
 * splitter (default " : "). The shared draw manager paints it with the chosen alignment and border
 * style. Each of these settings repaints the cell when changed, and a new cell is 100 pixels wide.
 */
using System.Drawing;
using System.Windows.Forms;
using static PelriDor.TzUIDrawManager;

namespace PelriDor
{
	/// <summary>
	/// Summary description for UIStatusBarItem.
	/// </summary>
	public class UIStatusBarItem : UIButtonBase
	{
		private StringAlignment m_alignment;

		private UIStatusBarItemBorderStyle m_borderSyle = UIStatusBarItemBorderStyle.Line;

		private string m_value = string.Empty;

		private string m_stplitter = " : ";

		public UIStatusBarItem()
		{
			Width = 100;
		}

		public UIStatusBarItemBorderStyle BorderStyle
		{
			get { return m_borderSyle; }
			set
			{
				m_borderSyle = value;
				DrawItem();
			}
		}

		public string Value
		{
			get { return m_value; }
			set
			{
				m_value = value;
				this.DrawItem();
			}
		}

		public string Splitter
		{
			get { return m_stplitter; }
			set
			{
				m_stplitter = value;
				DrawItem();
			}
		}

		public StringAlignment Alignment
		{
			get { return m_alignment; }
			set
			{
				m_alignment = value;
				DrawItem();
			}
		}

		public override void OnSetText()
		{
			base.OnSetText();
			DrawItem();
		}

		public override void Draw(Graphics g)
		{
			DrawManager.DrawStatusBarItem(this, g);
		}
	}
}
