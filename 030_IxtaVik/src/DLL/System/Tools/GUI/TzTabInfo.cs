/*
 * User control that fills itself with a single TzTabControl and passes page operations through to
 * its TabPages, where the pages are expected to be TzTabInfoPage instances. Pages added here still
 * go through TzTabControl's access check. A page that is not Accessed is held back and does not
 * show up in Pages, CountPages or GetPage until an access update restores it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections;


using Microsoft.Win32;
using IxtaVik;

namespace PelriDor
{
	public class TzTabInfo : UserControl
	{
		private TzTabControl m_TabControl = null;

		public TzTabInfo()
		{
			InitializeComponent();
			InitControl();
		}

		#region public properties

		public TabControl.TabPageCollection Pages
		{
			get { return m_TabControl.TabPages; }
		}

		public TzTabPage SelectedPage
		{
			get { return m_TabControl.SelectedTab as TzTabPage; }
		}

		/// <summary>
		/// Set on both this control and the inner tab control, since the tab control covers the
		/// whole area.
		/// </summary>
		public new ContextMenuStrip ContextMenuStrip
		{
			get { return base.ContextMenuStrip; }
			set
			{
				base.ContextMenuStrip = value;
				m_TabControl.ContextMenuStrip = value;
			}
		}

		#endregion

		#region private methods

		private void InitControl()
		{
			SuspendLayout();
			m_TabControl = new TzTabControl();
			m_TabControl.Name = "TabControl";
			m_TabControl.Dock = DockStyle.Fill;
			m_TabControl.Location = Point.Empty;
			m_TabControl.Size = Size;
			Controls.Add(m_TabControl);
			m_TabControl.BringToFront();
			ResumeLayout(false);
		}

		private void DoneControl()
		{
		}

		#endregion

		#region public methods

		public TzTabInfoPage NewPage()
		{
			return new TzTabInfoPage();
		}

		public void AddPage(TzTabInfoPage page)
		{
			m_TabControl.TabPages.Add(page);
		}

		public void RemovePage(TzTabInfoPage page)
		{
			m_TabControl.TabPages.Remove(page);
		}

		public void RemovePageAt(int index)
		{
			m_TabControl.TabPages.RemoveAt(index);
		}

		public void ClearPages()
		{
			m_TabControl.TabPages.Clear();
		}

		public int CountPages
		{
			get { return m_TabControl.TabPages.Count; }
		}

		public TzTabInfoPage GetPage(object value)
		{
			// Matches Tag by reference equality; the foreach casts every page to TzTabInfoPage, so
			// any other page type in the collection throws InvalidCastException.
			foreach (TzTabInfoPage page in m_TabControl.TabPages)
			{
				if (page.Tag == value)
				{
					return page;
				}
			}
			return null;
		}

		public TzTabInfoPage GetPage(int index)
		{
			// Out-of-range indexes and pages of another type give null instead of an exception.
			int count = m_TabControl.TabPages.Count - 1;
			if (index >= 0 && index <= count)
			{
				return m_TabControl.TabPages[index] as TzTabInfoPage;
			}
			return null;
		}

		public System.Collections.IEnumerator GetPageEnumerator()
		{
			return m_TabControl.TabPages.GetEnumerator();
		}

		#endregion

		#region protected members

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DoneControl();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "TzTabInfo";
			this.Size = new System.Drawing.Size(880, 568);
		}

		#endregion
	}
}
