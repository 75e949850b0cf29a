using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	#region TzPopupButton, TzPopupAlwaysButton

	/// <summary>
	/// Schaltfläche mit Menü: ein Klick führt den einzigen Eintrag aus oder öffnet das Menü der Einträge (Items).
	/// </summary>
	public class TzPopupButton : TzButton
	{
		public delegate void ItemClickedEventHandler(ToolStripItem item);

		private readonly TzContextMenuStrip m_Menu = new TzContextMenuStrip();

		/// <summary>Ein Eintrag wurde gewählt.</summary>
		public event ItemClickedEventHandler ItemClicked;

		public TzPopupButton()
		{
			m_Menu.ItemClicked += delegate (object sender, ToolStripItemClickedEventArgs e) { OnItemClicked(e.ClickedItem); };
		}

		/// <summary>Die Einträge des Menüs.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ToolStripItemCollection Items
		{
			get { return m_Menu.Items; }
		}
		/// <summary>Das Menü öffnet sich auch bei nur einem Eintrag.</summary>
		protected virtual bool AlwaysPopup
		{
			get { return false; }
		}

		protected virtual void OnItemClicked(ToolStripItem item)
		{
			if (ItemClicked != null)
				ItemClicked(item);
		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			int visible = 0;
			ToolStripItem single = null;
			foreach (ToolStripItem item in m_Menu.Items)
				if (item.Available && !(item is ToolStripSeparator))
				{
					visible++;
					single = item;
				}
			if (visible == 1 && !AlwaysPopup)
				OnItemClicked(single);
			else if (visible > 0)
				m_Menu.Show(this, new Point(0, this.Height));
		}
		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			if (m_Menu.Items.Count > 1 || AlwaysPopup)
			{
				int x = this.Width - 10, y = this.Height / 2;
				pevent.Graphics.FillPolygon(this.Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
					new Point[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) });
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_Menu.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Schaltfläche, die immer ihr Menü öffnet.
	/// </summary>
	public class TzPopupAlwaysButton : TzPopupButton
	{
		protected override bool AlwaysPopup
		{
			get { return true; }
		}
	}

	#endregion
	#region TzEnumGroupBox

	/// <summary>
	/// Rahmen um das Filter-Control eines Kriteriums (Enum) einer Datenansicht; meldet dessen Änderungen.
	/// </summary>
	public class TzEnumGroupBox : System.Windows.Forms.GroupBox
	{
		private TzFilterControl m_FilterControl;

		/// <summary>Der Filterwert hat sich geändert.</summary>
		public event EventHandler ValueChanged;

		/// <summary>Das Kriterium, zu dem der Filter gehört.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Enum Enum { get; set; }

		/// <summary>Das Filter-Control im Rahmen.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TzFilterControl FilterControl
		{
			get { return m_FilterControl; }
			set
			{
				DoneFiler();
				m_FilterControl = value;
				if (value == null)
					return;
				value.Dock = DockStyle.Fill;
				value.ValueChanged += new EventHandler(FilterControl_ValueChanged);
				this.Controls.Add(value);
			}
		}

		/// <summary>Löst das Filter-Control vom Rahmen.</summary>
		public void DoneFiler()
		{
			if (m_FilterControl == null)
				return;
			m_FilterControl.ValueChanged -= new EventHandler(FilterControl_ValueChanged);
			this.Controls.Remove(m_FilterControl);
			m_FilterControl = null;
		}
		void FilterControl_ValueChanged(object sender, EventArgs e)
		{
			if (ValueChanged != null)
				ValueChanged(this, e);
		}
	}

	#endregion
	#region AutoExpandTextBox

	/// <summary>
	/// Mehrzeiliges Textfeld, das mit seinem Text bis MaxExpandHeight in die Höhe wächst.
	/// </summary>
	public class AutoExpandTextBox : TzTextBox
	{
		private int m_MinHeight;

		public AutoExpandTextBox()
		{
			this.Multiline = true;
			this.WordWrap = true;
			MaxExpandHeight = 200;
		}

		/// <summary>Höchste Höhe; darüber erscheint ein Bildlauf.</summary>
		[DefaultValue(200)]
		public int MaxExpandHeight { get; set; }

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Expand();
		}
		protected override void OnResize(EventArgs e)
		{
			if (m_MinHeight == 0)
				m_MinHeight = this.Height;
			base.OnResize(e);
		}
		private void Expand()
		{
			if (m_MinHeight == 0)
				m_MinHeight = this.Height;
			Size text = TextRenderer.MeasureText(this.Text + "\n", this.Font, new Size(Math.Max(1, this.ClientSize.Width), 0), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
			int height = Math.Max(m_MinHeight, Math.Min(MaxExpandHeight, text.Height + (this.Height - this.ClientSize.Height) + 2));
			this.ScrollBars = text.Height > MaxExpandHeight ? ScrollBars.Vertical : ScrollBars.None;
			if (height != this.Height)
				this.Height = height;
		}
	}

	#endregion
	#region InvisibleForm

	/// <summary>
	/// Meldungen ohne sichtbares Hauptfenster (Server, Dienst): die Meldung erscheint zuoberst.
	/// </summary>
	public class InvisibleForm : System.Windows.Forms.Form
	{
		private InvisibleForm()
		{
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Size = new Size(1, 1);
			this.Opacity = 0;
		}

		public static DialogResult ShowMessage(string text, string caption)
		{
			return ShowMessage(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return ShowMessage(null, text, caption, buttons, icon);
		}
		/// <summary>Zeigt die Meldung über owner oder, ohne owner, über einem unsichtbaren obersten Fenster.</summary>
		public static DialogResult ShowMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			if (owner != null)
				return MessageBox.Show(owner, text, caption, buttons, icon);
			using (InvisibleForm form = new InvisibleForm())
			{
				form.Show();
				return MessageBox.Show(form, text, caption, buttons, icon);
			}
		}
	}

	#endregion
}
