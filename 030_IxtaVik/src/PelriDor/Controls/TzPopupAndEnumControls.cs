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
	#region TzEnumCheckBox, TzEnumRadioButton

	/// <summary>
	/// Kontrollkästchen für ein Feld (Enum) einer Datenansicht: z.B. ob die Spalte angezeigt wird.
	/// </summary>
	public class TzEnumCheckBox : System.Windows.Forms.CheckBox
	{
		public TzEnumCheckBox(string text, Enum item)
		{
			this.Text = text;
			this.Enum = item;
			this.AutoSize = true;
		}

		/// <summary>Das Feld, für das das Kästchen steht.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Enum Enum { get; private set; }
	}

	/// <summary>
	/// Optionsfeld für ein Feld (Enum) einer Datenansicht: z.B. nach welcher Spalte sortiert wird.
	/// </summary>
	public class TzEnumRadioButton : System.Windows.Forms.RadioButton
	{
		public TzEnumRadioButton(string text, Enum item)
		{
			this.Text = text;
			this.Enum = item;
			this.AutoSize = true;
		}

		/// <summary>Das Feld, für das das Optionsfeld steht.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Enum Enum { get; private set; }
	}

	#endregion
}
