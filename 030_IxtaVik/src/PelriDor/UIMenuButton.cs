/*
 * A bar button that owns a drop-down context menu. A mouse press opens the menu beside the button,
 * on the side away from the bar's docked edge. A later mouse release closes it, unless that
 * release ends the same press that opened it; the m_justOpen flag, shared by the mouse-down,
 * mouse-up, mouse-leave and close paths, tells these apart. Setting text recomputes the hotkey,
 * asks the parent to resize its items and redraws. When the menu hides, hover state is cleared
 * through the base mouse-leave handler.
 */
using System;
using PelriDor;
using System.Drawing;
using System.Windows.Forms;
using static PelriDor.TzUIDrawManager;

namespace PelriDor
{
	/// <summary>
	/// Summary description for UIMenuButton.
	/// </summary>
	public class UIMenuButton: UIButtonBase
	{
		private System.ComponentModel.Container components = null;

		private UIContextMenu m_contextMenu;

		private bool m_justOpen;

		private string m_hotKey = string.Empty;

		public UIMenuButton()
		{
			// The menu name is the text with spaces removed plus a suffix, e.g. "File Menu" gives
			// "FileMenuContextMenu".
			m_contextMenu = new UIContextMenu(Text.Replace(" ", string.Empty) + "ContextMenu");
			m_contextMenu.VisibleChanged += new EventHandler(m_contextMenu_VisibleChanged);
            
            InitializeComponent();
		}

		public UIMenuButton(string text)
		{
			Text = text;
            // Text is assigned first so the menu name reflects the given caption.
            m_contextMenu = new UIContextMenu(Text.Replace(" ", string.Empty) + "ContextMenu");
			m_contextMenu.VisibleChanged += new EventHandler(m_contextMenu_VisibleChanged);

			InitializeComponent();
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		public UIContextMenuItemsCollection Items
		{
			get
			{
				return m_contextMenu.Items;
			}
		}

		public bool IsPopup
		{
			get
			{
				return m_contextMenu.Visible;
			}
		}

		public string HotKey
		{
			get
			{
				return m_hotKey;
			}
		}

		public bool JustOpen
		{
			set
			{
				m_justOpen = value;
			}
		}

		public override void OnSetText()
		{
			base.OnSetText();
			GetHotKey();

			if (Parent != null)
			{
				Parent.ResizeItems();
			}
			DrawItem();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		public override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (m_contextMenu == null)
			{
				return;
			}
			m_contextMenu.MainMenu = Parent as UIMenuBar;
			if (!m_contextMenu.Visible)
			{
                // Marks this press so that its own mouse-up does not immediately close the menu it
                // just opened.
                m_justOpen = true;
				switch (Position)
				{
					case UIBarPosition.Top:
						m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Location.X, Bounds.Bottom)));
						break;
					case UIBarPosition.Bottom:
						m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Location.X, Bounds.Top -
							m_contextMenu.Height)));
						break;
					case UIBarPosition.Left:
						m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Bounds.Right, Bounds.Top)));
						break;
					case UIBarPosition.Right:
						m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Bounds.Left - m_contextMenu.Width,
							Bounds.Top)));
						break;
                    // With no docked edge, the menu opens below unless the button's screen top
                    // plus menu height passes the primary screen bottom. For example, top 900,
                    // menu 200 and bottom 1080 give 1100 > 1080, so it opens above. No menu is
                    // shown without a parent form.
                    case UIBarPosition.None:
                        Form parentForm = Parent.FindForm();
                        Point parhPoint = Parent.PointToScreen(new Point(Bounds.X, Bounds.Y));
                        if (parentForm == null)
                        {
                            break;
                        }
                        if (parhPoint.Y + m_contextMenu.Height > Screen.PrimaryScreen.Bounds.Bottom)
                        {
                            m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Location.X, Bounds.Top - m_contextMenu.Height)));
                        }
                        else
                        {
                            m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Location.X, Bounds.Bottom)));
                        }
                        break;
					default:
						m_contextMenu.Show(Parent.PointToScreen(new System.Drawing.Point(Location.X, Bounds.Bottom)));
						break;
				}
			}
		}

		public override void MeasureItem()
		{
			Graphics g = Parent.CreateGraphics();
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			if (IsVertical)
			{
				format.FormatFlags = StringFormatFlags.DirectionVertical;
			}
			else
			{
				format.FormatFlags = StringFormatFlags.NoWrap;
			}

			// Width is capped at the parent's item area.
			Size newSize = g.MeasureString(Text, Font, Parent.ItemsRectangle.Width, format).ToSize();
			format.Dispose();
			g.Dispose();

			// Adds 10 pixels along the text direction, so a horizontal caption measuring 40x15
			// becomes 50x15.
			if (IsVertical)
			{
				newSize.Height += 10;
			}
			else
			{
				newSize.Width += 10;
			}

			Size = newSize;
		}

		public override void Draw(System.Drawing.Graphics g)
		{
			base.Draw (g);
			DrawManager.DrawBarMenuButton(this, g);
		}

		public override void OnMouseLeave(EventArgs e)
		{
			m_justOpen = false;
			// While the menu is open, the base leave is skipped so the button keeps its
			// highlighted look.
			if (m_contextMenu.Visible)
			{
				return;
			}
            base.OnMouseLeave(e);
		}

		public override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// A release that did not follow an opening press closes the whole menu chain.
			if (!m_justOpen)
			{
				if (m_contextMenu.Visible)
				{
					m_contextMenu.CascadeClose();
				}
			}
			else
			{
				m_justOpen = false;
			}
		}

		public void CloseMenu()
		{
			m_contextMenu.Hide();
			m_justOpen = false;
			// Clears Selected before the base leave resets hover drawing.
			State = State & ~DrawItemState.Selected;
			base.OnMouseLeave(EventArgs.Empty);
		}

		private void GetHotKey()
		{
			m_hotKey = string.Empty;
			// Splits at the first ampersand only: "&File" gives "F" and "Save &As" gives "A". No
			// ampersand, or one at the end, leaves the hotkey empty.
			string[] strings = Text.Split("&".ToCharArray(), 2);
			if (strings.Length < 2 || strings[1].Length == 0)
			{
				return;
			}
			m_hotKey = strings[1][0].ToString();
		}

		private void m_contextMenu_VisibleChanged(object sender, EventArgs e)
		{
			if (!m_contextMenu.Visible)
			{
				base.OnMouseLeave(e);
			}
		}
	}
}
