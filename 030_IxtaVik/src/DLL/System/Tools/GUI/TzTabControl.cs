/*
 * Owner-drawn tab control that keeps TzTabPage pages out of TabPages while they are not Accessed
 * and brings them back in the order they were first added. OnControlAdded numbers each page in
 * PageComparer and parks inaccessible ones in m_notAccessedPages. The access manager's
 * AccessUpdated event runs RefreshPages, which swaps pages between the two lists and rebuilds
 * TabPages sorted by those numbers. OnPaintBackground draws the tabs through DrawTabPage with
 * SchemaManager colors, and ProcessCmdKey cycles tabs through SelectTab.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

using IxtaVik;

namespace PelriDor
{
	public class TzTabControl : TabControl
	{
		private class PageComparer : IComparer<TabPage>
		{
			private Dictionary<TabPage, int> m_pages = new Dictionary<TabPage, int>();
			private int m_order;

			/// <summary>
			/// A page seen again gets a fresh, higher number; RefreshPages locks the locker while
			/// re-adding, so its rebuild keeps each page's first number.
			/// </summary>
			public void AddPage(TabPage page)
			{
				if (m_pages.ContainsKey(page))
				{
					m_pages[page] = m_order++;
				}
				else
				{
					m_pages.Add(page, m_order++);
				}
			}

			/// <summary>
			/// An unrecorded page counts as -1 and sorts before every recorded page.
			/// </summary>
			public int Compare(TabPage x, TabPage y)
			{
				int dx = -1;
				if (m_pages.ContainsKey(x))
				{
					dx = m_pages[x];
				}
				int dy = -1;
				if (m_pages.ContainsKey(y))
				{
					dy = m_pages[y];
				}

				return dx.CompareTo(dy);
			}
		}

		#region public members

		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public TzTabControl()
		{
			InitializeComponent();
			InitControl();
		}

		#endregion

		#region private members

		private void InitControl()
		{
			tooltip = new ToolTip();
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			ItemSize = new Size(20, 20);
			accessManager = TzAccessManager.Instance;
			if (accessManager != null)
			{
				// DoneControl removes this handler again on dispose.
				accessManager.AccessUpdated += new NullEventHandler(Instance_AccessUpdated);
			}
		}

		private void DoneControl()
		{
			if (accessManager != null)
			{
				accessManager.AccessUpdated -= new NullEventHandler(Instance_AccessUpdated);
				accessManager = null;
			}
			if (components != null)
			{
				components.Dispose();
			}
		}

		private TabPage FindPage(Point point)
		{
			foreach (TabPage page in TabPages)
			{
				if (GetTabRect(page).Contains(point))
				{
					return page;
				}
			}

			return null;
		}

		private Rectangle GetTabRect(TabPage page)
		{
			int index = TabPages.IndexOf(page);
			return GetTabRect(index);
		}

		private void DrawTabPage(Graphics g, TabPage page, StringFormat strFormat, bool selected)
		{
			Rectangle tabRect = GetTabRect(TabPages.IndexOf(page));
			Rectangle rect;
			LinearGradientBrush gradientBrush;
			if (selected)
			{
				// The selected tab is drawn 1 pixel higher and 3 pixels taller than its tab
				// rectangle, so it reaches past the border's top line; its outline stays open
				// along the bottom.
				rect = new Rectangle(new Point(tabRect.Left, tabRect.Top - 1), new Size(tabRect.Width, tabRect.Height + 3));
				gradientBrush = new LinearGradientBrush(rect, SchemaManager.Current.NavigationButtonSelectedColorOne, SchemaManager.Current.NavigationButtonSelectedColorTwo, LinearGradientMode.Vertical);
				g.FillRectangle(gradientBrush, rect);
				g.DrawLines(Pens.DarkGray, new Point[] { new Point(rect.Left, rect.Bottom), new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom) });
				if (Focused)
				{
					Rectangle focusRect = new Rectangle(rect.Left + 1, rect.Top + 1, rect.Width - 1, rect.Height - 2);
					ControlPaint.DrawFocusRectangle(g, focusRect);
				}
			}
			else
			{
				rect = new Rectangle(new Point(tabRect.Left + 1, tabRect.Top + 1), new Size(tabRect.Width - 2, tabRect.Height));

				// Got colors are used while the rectangle contains Control.MousePosition, Lost
				// colors otherwise.
				if (rect.Contains(Control.MousePosition))
				{
					gradientBrush = new LinearGradientBrush(rect, SchemaManager.Current.NavigationButtonGotColorOne, SchemaManager.Current.NavigationButtonGotColorTwo, LinearGradientMode.Vertical);
				}
				else
				{
					gradientBrush = new LinearGradientBrush(rect, SchemaManager.Current.NavigationButtonLostColorOne, SchemaManager.Current.NavigationButtonLostColorTwo, LinearGradientMode.Vertical);
				}
				g.FillRectangle(gradientBrush, rect);
				g.DrawLines(Pens.DarkGray, new Point[] { new Point(rect.Left, rect.Bottom), new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom), new Point(rect.Left, rect.Bottom) });
			}
			g.DrawString(page.Text, Font, SystemBrushes.ControlText, rect, strFormat);
			if (gradientBrush != null)
			{
				gradientBrush.Dispose();
			}
		}

		private void RefreshPages()
		{
			// Invoke reruns this method on the control's thread when AccessUpdated arrives from
			// another one.
			if (InvokeRequired)
			{
				Invoke(new NullEventHandler(RefreshPages));
			}
			else
			{
				List<TabPage> pages = new List<TabPage>();
				bool needToSort = false;
				// i advances only when nothing is removed, because RemoveAt shifts the next page
				// into slot i.
				for (int i = 0; i < m_notAccessedPages.Count; )
				{
					TzTabPage page = m_notAccessedPages[i];
					if (page.Accessed)
					{
						needToSort = true;
						pages.Add(page);
						m_notAccessedPages.RemoveAt(i);
					}
					else
					{
						i++;
					}
				}

				foreach (TabPage tabPage in TabPages)
				{
					TzTabPage page = tabPage as TzTabPage;
					if (page != null)
					{
						if (page.Accessed)
						{
							pages.Add(page);
						}
						else
						{
							needToSort = true;
							m_notAccessedPages.Add(page);
						}
					}
					else
					{
						pages.Add(tabPage);
					}
				}

				// Example: A, B and C are numbered 0, 1 and 2, and B is hidden when added; once B
				// is accessible, pages is [B, A, C], sorting gives [A, B, C], and TabPages is
				// rebuilt in that order.
				if (needToSort)
				{
					pages.Sort(comparer);
					TabPages.Clear();
					locker.Lock();
					TabPages.AddRange(pages.ToArray());
					locker.Unlock();
				}
			}
		}

		#endregion

		#region protected members

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			Graphics g = pevent.Graphics;
			SolidBrush brush = new SolidBrush(SchemaManager.Current.BackgroundColor);
			g.FillRectangle(brush, 0, 0, Width, Height);

			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Center;
			strFormat.LineAlignment = StringAlignment.Center;

			// left starts at 1, grows by each tab's width and then by one more, so the border
			// starts just right of the last tab; top is ItemSize.Height + 3, which is 23 with the
			// size set in InitControl.
			int width = ItemSize.Width;
			int height = ItemSize.Height;
			int left = 1;
			int top = height + 3;
			foreach (TabPage page in TabPages)
			{
				bool selected = (page == SelectedTab);
				Rectangle tabRect = GetTabRect(TabPages.IndexOf(page));
				DrawTabPage(g, page, strFormat, selected);
				left += tabRect.Width;
			}
			left++;
			g.DrawLines(Pens.DarkGray, new Point[] { new Point(left, top), new Point(Width - 2, top), new Point(Width - 2, Height - 1), new Point(1, Height - 1), new Point(1, top) });
			strFormat.Dispose();
			brush.Dispose();
		}

		private PageComparer comparer = new PageComparer();

		protected override void OnControlAdded(ControlEventArgs e)
		{
			TabPage newPage = e.Control as TabPage;
			if (newPage != null)
			{
				if (locker.Unlocked)
				{
					comparer.AddPage(newPage);
				}
			}

			TzTabPage page = e.Control as TzTabPage;
			if (page != null)
			{
				// A TzTabPage that is not Accessed is parked and taken out of TabPages, and
				// base.OnControlAdded is skipped for it.
				if (!page.Accessed)
				{
					m_notAccessedPages.Add(page);
					TabPages.Remove(page);
				}
				else
				{
					base.OnControlAdded(e);
				}
			}
			else
			{
				base.OnControlAdded(e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DoneControl();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Ctrl+PageUp and Ctrl+Shift+Tab go back, Ctrl+Tab and Ctrl+PageDown go forward; returning
		/// true keeps the base class from handling the key.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				case Keys.PageUp | Keys.Control:
				case Keys.Tab | Keys.Shift | Keys.Control:
				{
					SelectTab(false);
					return true;
				}

				case Keys.Tab | Keys.Control:
				case Keys.PageDown | Keys.Control:
				{
					SelectTab(true);
					return true;
				}

				default:
				{
					return base.ProcessCmdKey(ref msg, keyData);
				}
			}
		}

		#endregion

		#region private members

		private void Instance_AccessUpdated()
		{
			RefreshPages();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		private ToolTip tooltip;
		private TzAccessManager accessManager;
		private List<TzTabPage> m_notAccessedPages = new List<TzTabPage>();
		private TzEventLocker locker = new TzEventLocker(true, null);
		private TzEventLocker lockSelectChanged = new TzEventLocker(true, null);

		#endregion

		#region public method

		public void SetTooltip(string text)
		{
			tooltip.SetToolTip(this, text);
		}

		public void DelTooltip()
		{
			tooltip.RemoveAll();
		}

		/// <summary>
		/// Wraps at both ends, then focuses the first control in the new page. With no selected
		/// tab, IndexOf gives -1, so forward picks index 0 and backward picks the last tab.
		/// </summary>
		public void SelectTab(bool forward)
		{
			int count = TabPages.Count;
			if (count > 0)
			{
				int index = TabPages.IndexOf(SelectedTab);
				if (forward)
				{
					if (index < (count - 1))
					{
						index++;
					}
					else
					{
						index = 0;
					}
				}
				else
				{
					if (index > 0)
					{
						index--;
					}
					else
					{
						index = count - 1;
					}
				}
				SelectedTab = TabPages[index];
				SelectNextControl(SelectedTab, true, true, true, true);
			}
		}

		#endregion

		#region public delegates

		public delegate void EventHandler(object sender, EventArgs args);

		#endregion

		#region public EventArgs

		public class EventArgs : System.EventArgs
		{
			public bool Cancel = false;
			public int selectedIndex = -1;

			public EventArgs()
			{
			}
		}

		#endregion
	}
}
