using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	#region ReadingSubItem

	/// <summary>
	/// Zeile eines Lesebereich-Eintrags (ReadingItem): Beschriftung links, Wert rechts.
	/// </summary>
	public class ReadingSubItem
	{
		private readonly string m_Name;
		private readonly TzLocalizationString m_Caption;
		private string m_Value = String.Empty;
		private ReadingItem m_Parent;

		// (Name, Beschriftung) wie die Aufrufer mit verschiedenen Werten sie schreiben (015 TzBankDVManager, TzCountryDVManager, TzDepreciationDVManager)
		public ReadingSubItem(string name, string caption)
		{
			m_Name = name;
			m_Caption = new TzLocalizationString(caption);
			m_Caption.LocalizeString += delegate { Update(); };
			ShowValue = true;
		}
		public ReadingSubItem(string caption) : this(caption, caption)
		{
		}
		/// <summary>Zeile mit Namen und übersetzter Beschriftung (Text-ID).</summary>
		public ReadingSubItem(string name, int captionID) : this(name, captionID, true)
		{
		}
		/// <summary>Zeile mit Namen und übersetzter Beschriftung; showValue=false: nur die Beschriftung (Zwischentitel).</summary>
		public ReadingSubItem(string name, int captionID, bool showValue) : this(name, name)
		{
			m_Caption.LocalizationID = captionID;
			ShowValue = showValue;
		}

		public string Name
		{
			get { return m_Name; }
		}
		public string Caption
		{
			get { return m_Caption.Text; }
			set { m_Caption.Text = value; Update(); }
		}
		public int CaptionID
		{
			get { return m_Caption.LocalizationID; }
			set { m_Caption.LocalizationID = value; }
		}
		/// <summary>Der angezeigte Wert: Text, oder ein Häkchen für ein gesetztes Kennzeichen (bool).</summary>
		public object Value
		{
			get { return m_Value; }
			set
			{
				if (value is bool)
					m_Value = (bool)value ? "\u2713" : String.Empty;
				else
					m_Value = value == null ? String.Empty : value.ToString();
				Update();
			}
		}
		public string Text
		{
			get { return m_Value; }
			set { Value = value; }
		}
		public bool ShowValue { get; set; }
		public Point Location { get; set; }
		public ReadingItem Parent
		{
			get { return m_Parent; }
			set { m_Parent = value; }
		}

		/// <summary>Platz, den die Beschriftung bei höchstens maxWidth Breite braucht.</summary>
		public Size SizeCaptionRequire(int maxWidth)
		{
			return TextRenderer.MeasureText(Caption, TzReading.FontItem, new Size(Math.Max(1, maxWidth), 0), TextFormatFlags.WordBreak);
		}
		/// <summary>Platz, den der Wert bei höchstens maxWidth Breite braucht.</summary>
		public Size SizeValueRequire(int maxWidth)
		{
			return TextRenderer.MeasureText(ShowValue ? m_Value : String.Empty, TzReading.FontItem, new Size(Math.Max(1, maxWidth), 0), TextFormatFlags.WordBreak);
		}
		public void Draw(Graphics g, Rectangle rect)
		{
			g.DrawString(m_Value, TzReading.FontItem, Brushes.Black, rect, TzReading.FormatItem);
		}
		private void Update()
		{
			if (m_Parent != null)
				m_Parent.Update();
		}
	}

	/// <summary>
	/// Die Zeilen eines ReadingItem, auch über ihren Namen erreichbar.
	/// </summary>
	public class ReadingSubItemCollection : IEnumerable<ReadingSubItem>
	{
		private readonly List<ReadingSubItem> m_Items = new List<ReadingSubItem>();
		private ReadingItem m_Parent;

		public ReadingItem Parent
		{
			get { return m_Parent; }
			set
			{
				m_Parent = value;
				foreach (ReadingSubItem item in m_Items)
					item.Parent = value;
			}
		}
		public int Count
		{
			get { return m_Items.Count; }
		}
		public ReadingSubItem this[int index]
		{
			get { return m_Items[index]; }
		}
		public ReadingSubItem this[string name]
		{
			get { return m_Items.Find(item => item.Name == name); }
		}
		public void Add(ReadingSubItem item)
		{
			item.Parent = m_Parent;
			m_Items.Add(item);
			if (m_Parent != null)
				m_Parent.Update();
		}
		public void Clear()
		{
			m_Items.Clear();
			if (m_Parent != null)
				m_Parent.Update();
		}
		public IEnumerator<ReadingSubItem> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
	}

	#endregion
	#region TzReadingPane

	/// <summary>
	/// Lesebereich: Titel mit Schaltfläche "Öffnen" und darunter die Einträge (TzReading) des gewählten Datensatzes.
	/// </summary>
	public class TzReadingPane : System.Windows.Forms.UserControl
	{
		private readonly UIHeaderPane m_Header = new UIHeaderPane();
		private readonly TzButton btn_Open = new TzButton();
		private readonly TzReading m_Reading;
		private int m_UpdateCount;

		public event EventHandler OpenButtonClicked;
		public event EventHandler SettingsChanged;

		public TzReadingPane()
		{
			m_Reading = new TzReading(this);
			m_Reading.Dock = DockStyle.Fill;
			m_Header.Dock = DockStyle.Top;
			m_Header.Height = 24;
			btn_Open.Text = TzLocalization.CreateText(520048, "Open");
			btn_Open.Dock = DockStyle.Right;
			btn_Open.Width = 70;
			btn_Open.Click += delegate { if (OpenButtonClicked != null) OpenButtonClicked(this, EventArgs.Empty); };
			m_Header.Controls.Add(btn_Open);
			this.Controls.Add(m_Reading);
			this.Controls.Add(m_Header);
		}
		/// <summary>
		/// Lesebereich, der statt der Einträge ein eigenes Steuerelement des Aufrufers zeigt (unter dem Titel).
		/// </summary>
		public TzReadingPane(Control subControl)
			: this()
		{
			m_Reading.Visible = false;
			subControl.Dock = DockStyle.Fill;
			this.Controls.Add(subControl);
			subControl.BringToFront();
		}

		/// <summary>Die Einträge des Lesebereichs.</summary>
		public ReadingItemCollection Items
		{
			get { return m_Reading.Items; }
		}
		public string Caption
		{
			get { return m_Header.Caption; }
			set { m_Header.Caption = value; }
		}
		public bool IsButtonVisible
		{
			get { return btn_Open.Visible; }
			set { btn_Open.Visible = value; }
		}
		public int ButtonOpenID
		{
			get { return btn_Open.TextID; }
			set { btn_Open.TextID = value; }
		}
		/// <summary>Die Einstellungen (Breiten) werden gespeichert.</summary>
		[DefaultValue(false)]
		public bool ConfigActive { get; set; }
		/// <summary>Zeichnen ist erlaubt (kein BeginUpdate offen).</summary>
		public bool AllowUpdate
		{
			get { return m_UpdateCount == 0; }
		}

		public void BeginUpdate()
		{
			m_UpdateCount++;
			m_Reading.BeginUpdate();
		}
		public void EndUpdate()
		{
			if (m_UpdateCount > 0)
				m_UpdateCount--;
			m_Reading.EndUpdate();
		}
		/// <summary>Die Anordnung hat sich geändert (vom TzReading gemeldet).</summary>
		public void OnSettingsChanged()
		{
			if (SettingsChanged != null)
				SettingsChanged(this, EventArgs.Empty);
		}
	}

	#endregion
}
