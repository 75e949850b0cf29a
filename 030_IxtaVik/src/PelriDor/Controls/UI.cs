using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	#region UI

	/// <summary>
	/// Hauptfenster im Outlook-Stil: Menü, Werkzeugleisten, Navigation (Schaltflächen mit ihren Seiten, UIPaneItem)
	/// links, Datenbereich rechts, Statusleiste unten. Basis von TzClientUI.
	/// </summary>
	public class UI : TzForm, ISpeedLink
	{
		#region Fields

		private UINavigationPane m_NavigationPane;
		private UISplitter m_Splitter;
		private UIDataPane m_DataPane;
		private UIHeaderPane m_DataHeader;
		private SplitContainer m_DataSplitContainer;
		private ToolStripPanel m_BarPanel;
		private int m_UpdateCount;

		/// <summary>Menü oben.</summary>
		protected TzMenuStrip menuStrip;
		/// <summary>Statusleiste unten.</summary>
		protected TzStatusStrip statusStrip;
		/// <summary>Werkzeugleisten (oberer Rand) und Inhalt (Navigation, Datenbereich).</summary>
		protected ToolStripContainer toolStripContainer;
		/// <summary>Die gewählte Verknüpfung (Schaltfläche oder Seite).</summary>
		protected ISpeedLink selectedLink;
		/// <summary>Aktion des Fensters (für Verknüpfungen).</summary>
		protected Enum actionEnum;

		#endregion
		#region Constructor

		public UI() : base(false, true)
		{
			menuStrip = new TzMenuStrip();
			menuStrip.Dock = DockStyle.Top;
			statusStrip = new TzStatusStrip();
			statusStrip.Dock = DockStyle.Bottom;
			toolStripContainer = new ToolStripContainer();
			toolStripContainer.Dock = DockStyle.Fill;
			toolStripContainer.LeftToolStripPanelVisible = false;
			toolStripContainer.RightToolStripPanelVisible = false;
			toolStripContainer.BottomToolStripPanelVisible = false;
			m_BarPanel = toolStripContainer.TopToolStripPanel;

			// Datenbereich: Überschrift, darunter Liste (Panel1) und Vorschau (Panel2, zu Beginn zugeklappt)
			m_DataHeader = new UIHeaderPane();
			m_DataHeader.Dock = DockStyle.Top;
			m_DataPane = new UIDataPane();
			m_DataPane.Dock = DockStyle.Fill;
			m_DataSplitContainer = new SplitContainer();
			m_DataSplitContainer.Dock = DockStyle.Fill;
			m_DataSplitContainer.Orientation = Orientation.Horizontal;
			m_DataSplitContainer.Panel2Collapsed = true;
			// die Stammdaten legen ihre Listen selbst in Panel1/Panel2 und leeren sie: der Datenbereich trägt den Splitcontainer, nicht umgekehrt
			m_DataPane.Controls.Add(m_DataSplitContainer);

			m_NavigationPane = new UINavigationPane(this);
			m_NavigationPane.Dock = DockStyle.Left;
			m_NavigationPane.Width = 220;
			m_Splitter = new UISplitter(this);
			m_Splitter.SplitterType = UISplitterType.Vertical;
			m_Splitter.Dock = DockStyle.Left;
			m_Splitter.Width = 4;
			m_Splitter.MinExtra = 100;
			m_Splitter.MinSize = 600;
			m_Splitter.OnSplit += new UISplitterEventHandler(Splitter_OnSplit);

			this.SuspendLayout();
			Control content = toolStripContainer.ContentPanel;
			content.Controls.Add(m_DataPane);
			content.Controls.Add(m_DataHeader);
			content.Controls.Add(m_Splitter);
			content.Controls.Add(m_NavigationPane);
			this.Controls.Add(toolStripContainer);
			this.Controls.Add(statusStrip);
			this.Controls.Add(menuStrip);
			this.MainMenuStrip = menuStrip;
			this.Size = new Size(1024, 700);
			this.ResumeLayout(false);
			InitForm();
			InitControl();
		}

		#endregion
		#region Properties

		public UINavigationPane NavigationPane
		{
			get { return m_NavigationPane; }
		}
		/// <summary>Breite des Navigationsbereichs in Prozent der Fensterbreite (die Benutzerkonfiguration merkt sie sich).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float NavigationPaneWidthPercent
		{
			get { return this.ClientSize.Width <= 0 ? 0f : m_NavigationPane.Width * 100f / this.ClientSize.Width; }
			set
			{
				if (value <= 0 || value >= 100 || this.ClientSize.Width <= 0)
					return;
				m_NavigationPane.Width = Math.Max(m_Splitter.MinExtra, (int)(this.ClientSize.Width * value / 100));
			}
		}
		/// <summary>Die Navigationsschaltflächen.</summary>
		public UINavigationBarButtonCollection Buttons
		{
			get { return m_NavigationPane.Buttons; }
		}
		/// <summary>Bereich rechts, in dem die Seiten ihre Daten zeigen.</summary>
		public UIDataPane DataPane
		{
			get { return m_DataPane; }
		}
		public Size DataPaneSize
		{
			get { return m_DataPane.ClientSize; }
		}
		public TzMenuStrip MenuStrip
		{
			get { return menuStrip; }
		}
		public TzStatusStrip StatusStrip
		{
			get { return statusStrip; }
		}
		/// <summary>Liste (Panel1) und Vorschau (Panel2) der Seite, die sie selbst füllt (Stammdaten); liegt im Datenbereich hinter dessen Controls.</summary>
		[Browsable(false)]
		public SplitContainer DataSplitContainer
		{
			get { return m_DataSplitContainer; }
		}
		/// <summary>Überschrift des Datenbereichs.</summary>
		[Browsable(false)]
		public string DataCaption
		{
			get { return m_DataHeader.Caption; }
			set { m_DataHeader.Caption = value; }
		}
		/// <summary>Text-ID der Überschrift des Datenbereichs (0: der Text von DataCaption).</summary>
		[Browsable(false)]
		public int DataCaptionID
		{
			get { return m_DataHeader.CaptionID; }
			set { m_DataHeader.CaptionID = value; }
		}
		/// <summary>Die gewählte Navigationsschaltfläche (null: keine).</summary>
		[Browsable(false)]
		public UINavigationBarButton SelectedButton
		{
			get { return m_NavigationPane.SelectedButton; }
			set { m_NavigationPane.SelectedButton = value; }
		}
		/// <summary>Die Seiten der gewählten Navigationsschaltfläche.</summary>
		public UIPaneItems Items
		{
			get { return m_NavigationPane.Items; }
		}
		/// <summary>Die gewählte Seite.</summary>
		public UIPaneItem SelectedItem
		{
			get { return m_NavigationPane.SelectedItem; }
			set { m_NavigationPane.SelectedItem = value; }
		}
		/// <summary>Index der gewählten Seite unter den Seiten der gewählten Schaltfläche; -1: keine.</summary>
		public int SelectedIndex
		{
			get
			{
				UIPaneItem item = SelectedItem;
				return item == null ? -1 : Items.IndexOf(item);
			}
		}
		/// <summary>Die gewählte Navigationsschaltfläche (als Verknüpfung).</summary>
		[Browsable(false)]
		public ISpeedLink SelectedLink
		{
			get { return selectedLink; }
			set
			{
				if (selectedLink == value)
					return;
				selectedLink = value;
				OnSelectedLinkChanged();
			}
		}

		#endregion
		#region Methods

		/// <summary>Fügt eine Navigationsschaltfläche hinzu.</summary>
		public void AddButton(UINavigationBarButton button)
		{
			m_NavigationPane.AddButton(button);
		}
		/// <summary>Fügt eine Werkzeugleiste unter dem Menü hinzu.</summary>
		public virtual void AddBar(TzToolStrip bar)
		{
			m_BarPanel.Join(bar, m_BarPanel.Rows.Length);
		}
		/// <summary>Entfernt eine Werkzeugleiste (die Seite, die sie zeigte, wird verlassen).</summary>
		public virtual void RemoveBar(TzToolStrip bar)
		{
			if (bar != null && m_BarPanel.Controls.Contains(bar))
				m_BarPanel.Controls.Remove(bar);
		}
		/// <summary>Zeigt ein Control (Liste einer Seite) im Datenbereich.</summary>
		public void DataControlAdd(Control control)
		{
			m_DataPane.ControlAdd(control);
		}
		/// <summary>Nimmt ein Control aus dem Datenbereich, ohne es zu entsorgen.</summary>
		public void DataControlRemove(Control control)
		{
			DataControlRemove(control, false);
		}
		/// <summary>Nimmt ein Control aus dem Datenbereich; dispose=true entsorgt es.</summary>
		public void DataControlRemove(Control control, bool dispose)
		{
			m_DataPane.ControlRemove(control, dispose);
		}
		/// <summary>Wählt die Seite mit dem Index unter den Seiten der gewählten Schaltfläche.</summary>
		public void SelectItem(int index)
		{
			if (index >= 0 && index < Items.Count)
				SelectedItem = Items[index];
		}
		/// <summary>Unterdrückt das Neuzeichnen und Anordnen, bis EndUpdate so oft gerufen wurde.</summary>
		public void BeginUpdate()
		{
			if (m_UpdateCount++ == 0)
			{
				this.SuspendLayout();
				m_NavigationPane.BeginUpdate();
			}
		}
		public void EndUpdate()
		{
			if (m_UpdateCount == 0 || --m_UpdateCount > 0)
				return;
			m_NavigationPane.EndUpdate();
			this.ResumeLayout(true);
		}
		/// <summary>Nach dem Aufbau der Controls (im Konstruktor): Controls der abgeleiteten Fenster anlegen.</summary>
		protected virtual void InitControl()
		{
		}
		/// <summary>Beim Entsorgen: Controls der abgeleiteten Fenster abbauen.</summary>
		protected virtual void DoneControl()
		{
		}
		/// <summary>Eine andere Verknüpfung wurde gewählt: Überschrift des Datenbereichs nachführen.</summary>
		protected virtual void OnSelectedLinkChanged()
		{
			if (selectedLink == null)
			{
				DataCaptionID = 0;
				DataCaption = String.Empty;
			}
			else
			{
				DataCaptionID = selectedLink.TextID;
				DataCaption = selectedLink.Text;
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				DoneControl();
			base.Dispose(disposing);
		}
		/// <summary>Aufbau des Hauptfensters (Schaltflächen, Leisten) beim Laden.</summary>
		public virtual void InitMode()
		{
		}
		/// <summary>Abbau beim Schliessen.</summary>
		public virtual void DoneMode()
		{
			m_NavigationPane.SelectedIndex = -1;
		}

		protected override void OnLoad(EventArgs e)
		{
			// die Navigation ordnet ihre Schaltflächen erst beim Anzeigen an (OnShown), mit ihrer Höhe: vorher legte ihr
			// ReCalculate (EndUpdate nach dem Hinzufügen der Schaltflächen) jede Schaltfläche klein in die Leiste
			m_NavigationPane.BeginUpdate();
			InitMode();
			base.OnLoad(e);
			if (m_NavigationPane.CountButtons > 0 && m_NavigationPane.SelectedIndex < 0)
				m_NavigationPane.SelectedIndex = 0;
		}
		protected override void OnShown(EventArgs e)
		{
			m_NavigationPane.EndUpdate();
			base.OnShown(e);
		}
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			DoneMode();
			base.OnFormClosed(e);
		}
		void Splitter_OnSplit(object sender, UISplitterEventArgs args)
		{
			m_NavigationPane.Width = Math.Max(m_Splitter.MinExtra, m_NavigationPane.Width + args.dx);
		}

		#endregion
		#region ISpeedLink

		public List<ISpeedLink> Links
		{
			get
			{
				List<ISpeedLink> links = new List<ISpeedLink>();
				foreach (UINavigationBarButton button in m_NavigationPane.Buttons)
					links.Add(button);
				return links;
			}
		}
		public ISpeedLink ParentLink
		{
			get { return null; }
		}
		string ISpeedLink.Text
		{
			get { return this.Text; }
		}
		public Image Image
		{
			get { return this.Icon == null ? null : this.Icon.ToBitmap(); }
		}
		public Enum ActionEnum
		{
			get { return actionEnum; }
		}
		public bool Go()
		{
			this.Activate();
			return true;
		}

		#endregion
	}

	#endregion
	#region UIDataPane

	/// <summary>
	/// Datenbereich des Hauptfensters.
	/// </summary>
	public class UIDataPane : TzPanel
	{
		#region Fields

		private readonly List<UIFavoritePage> m_FavoritePages = new List<UIFavoritePage>();
		private ToolStrip m_FavoriteBar;
		private bool m_ShowFavoriteIcons;

		#endregion
		#region Favoriten

		/// <summary>Die Lieblingsseiten des Benutzers (Leiste oben im Datenbereich).</summary>
		public List<UIFavoritePage> FavoritePages
		{
			get { return m_FavoritePages; }
		}
		/// <summary>Zeigt die Leiste der Lieblingsseiten (sofern es welche gibt).</summary>
		public bool ShowFavoriteIcons
		{
			get { return m_ShowFavoriteIcons; }
			set
			{
				m_ShowFavoriteIcons = value;
				UpdateFavoriteBar();
			}
		}
		/// <summary>Nimmt eine Lieblingsseite auf; ein Klick auf ihren Knopf öffnet die Seite.</summary>
		public void AddFavoritePage(UIFavoritePage page)
		{
			if (page == null || page.link == null)
				return;
			m_FavoritePages.Add(page);
			if (m_FavoriteBar == null)
			{
				m_FavoriteBar = new ToolStrip();
				m_FavoriteBar.Dock = DockStyle.Top;
				m_FavoriteBar.GripStyle = ToolStripGripStyle.Hidden;
			}
			ToolStripButton button = new ToolStripButton(page.Caption, page.link.Image);
			button.Tag = page;
			button.Click += delegate { page.link.Go(); };
			m_FavoriteBar.Items.Add(button);
			UpdateFavoriteBar();
		}
		private void UpdateFavoriteBar()
		{
			if (m_FavoriteBar == null)
				return;
			bool visible = m_ShowFavoriteIcons && m_FavoritePages.Count > 0;
			if (visible && !this.Controls.Contains(m_FavoriteBar))
				this.Controls.Add(m_FavoriteBar);
			else if (!visible && this.Controls.Contains(m_FavoriteBar))
				this.Controls.Remove(m_FavoriteBar);
			m_FavoriteBar.Visible = visible;
		}

		#endregion
		#region Methods

		/// <summary>Entfernt die Controls der vorigen Seite (sie werden nicht entsorgt); die Favoritenleiste und der Splitcontainer des Fensters bleiben.</summary>
		public void Clear()
		{
			for (int i = this.Controls.Count - 1; i >= 0; i--)
				if (this.Controls[i] != (FindForm() as UI)?.DataSplitContainer)
					this.Controls.RemoveAt(i);
			UpdateFavoriteBar();
		}
		/// <summary>Legt ein zweites Control neben die Seite (z. B. die Meldungen), vor die übrigen.</summary>
		public void Control2Add(Control control)
		{
			ControlAdd(control);
		}
		/// <summary>Nimmt das zweite Control wieder heraus; dispose=true entsorgt es.</summary>
		public void Control2Remove(Control control, bool dispose)
		{
			ControlRemove(control, dispose);
		}
		/// <summary>Zeigt ein Control im Datenbereich (vor den übrigen).</summary>
		public void ControlAdd(Control control)
		{
			if (control == null)
				return;
			this.Controls.Add(control);
			control.BringToFront();
		}
		/// <summary>Nimmt ein Control aus dem Datenbereich; dispose=true entsorgt es.</summary>
		public void ControlRemove(Control control, bool dispose)
		{
			if (control == null)
				return;
			this.Controls.Remove(control);
			if (dispose)
				control.Dispose();
		}

		#endregion
	}

	#endregion
	#region UIFavoritePage

	/// <summary>
	/// Eine Lieblingsseite des Datenbereichs: die Verknüpfung auf die Seite und der Text, den der Benutzer ihr gab.
	/// </summary>
	public class UIFavoritePage
	{
		/// <summary>Die Seite (Verknüpfung der Navigationsleiste).</summary>
		public ISpeedLink link;
		/// <summary>Eigener Text des Benutzers; leer: der Text der Seite.</summary>
		public string UserCaption;

		public UIFavoritePage(ISpeedLink link)
		{
			this.link = link;
		}

		/// <summary>Der angezeigte Text.</summary>
		public string Caption
		{
			get
			{
				if (!string.IsNullOrEmpty(UserCaption))
					return UserCaption;
				return link.TextID > 0 ? TzLocalization.CreateText(link.TextID, link.Text) : link.Text;
			}
		}
	}

	#endregion
	#region UIPaneItem, UIPaneItems, UIPane

	/// <summary>
	/// Seite einer Navigationsschaltfläche: ihr Control steht im Navigationsbereich, InitMode/DoneMode
	/// bauen beim Wählen und Verlassen ihre Daten im Datenbereich auf und ab.
	/// </summary>
	public class UIPaneItem : System.Windows.Forms.UserControl, ISpeedLink
	{
		private readonly UI m_UI;
		private UINavigationBarButton m_ParentButton;
		private TzLocalizationString m_Text;
		private bool m_Active;

		public UIPaneItem() : this(null)
		{
		}
		public UIPaneItem(UI ui)
		{
			m_UI = ui;
			m_Text = new TzLocalizationString(0, String.Empty);
			m_Text.LocalizeString += delegate (object sender, TzLocalizeEventArgs args) { this.Text = args.Text; };
			this.Dock = DockStyle.Fill;
		}

		/// <summary>Das Hauptfenster.</summary>
		[Browsable(false)]
		public UI UI
		{
			get { return m_UI; }
		}
		/// <summary>True, wenn der Benutzer die Seite sehen darf (Lizenz und Rechte ihrer Bereiche, ITzAccessItem).</summary>
		[Browsable(false)]
		public virtual bool Accessed
		{
			get { return TzAccessManager.Accessed(this); }
		}
		/// <summary>Hilfethema der Seite (F1).</summary>
		[Browsable(false)]
		public virtual TzHelpTopic HelpTopic { get; set; }
		/// <summary>Die Navigationsschaltfläche der Seite.</summary>
		[Browsable(false)]
		public UINavigationBarButton ParentButton
		{
			get { return m_ParentButton; }
			set { m_ParentButton = value; }
		}
		public int TextID
		{
			get { return m_Text.LocalizationID; }
			set { m_Text.LocalizationID = value; }
		}
		public bool IsActive
		{
			get { return m_Active; }
		}

		/// <summary>Die Seite wird angezeigt (ihre Schaltfläche wurde gewählt).</summary>
		public void InitPane()
		{
			// nur die gewählte Seite baut ihre Daten auf, die übrigen beim Wählen (UIPane.SelectedItem)
			if (m_Active || (m_UI != null && m_UI.SelectedItem != this))
				return;
			m_Active = true;
			InitMode();
		}
		/// <summary>Die Seite wird verlassen.</summary>
		public void DonePane()
		{
			if (!m_Active)
				return;
			m_Active = false;
			DoneMode();
		}
		protected virtual void InitMode()
		{
		}
		protected virtual void DoneMode()
		{
		}
		/// <summary>Wechselt in einen Untermodus der Seite; die Seite wird dazu gewählt.</summary>
		public virtual bool GoToMode(UIPaneItemSubMode subMode)
		{
			return Go();
		}
		/// <summary>Verknüpfungen der Seite (Untermodi).</summary>
		protected virtual List<ISpeedLink> GetLinks()
		{
			return new List<ISpeedLink>();
		}

		#region ISpeedLink

		public List<ISpeedLink> Links
		{
			get { return GetLinks(); }
		}
		public ISpeedLink ParentLink
		{
			get { return m_ParentButton; }
		}
		public virtual Image Image
		{
			get { return m_ParentButton == null ? null : m_ParentButton.ImageSmall; }
		}
		public virtual Enum ActionEnum
		{
			get { return null; }
		}
		public bool Go()
		{
			if (m_ParentButton != null && !m_ParentButton.Go())
				return false;
			if (m_UI != null)
				m_UI.SelectedItem = this;
			return true;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Text != null)
			{
				m_Text.Dispose();
				m_Text = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Die Seiten im Navigationsbereich; Hinzufügen und Leeren zeigt sie im Bereich an.
	/// </summary>
	public class UIPaneItems : List<UIPaneItem>
	{
		private readonly UIPane m_Pane;

		public UIPaneItems(UIPane pane)
		{
			m_Pane = pane;
		}
		public new void Add(UIPaneItem item)
		{
			base.Add(item);
			m_Pane.ItemsChanged();
		}
		public new void Clear()
		{
			base.Clear();
			m_Pane.ItemsChanged();
		}
	}

	/// <summary>
	/// Navigationsbereich: die Seiten untereinander als Kopfzeilen, die gewählte Seite darunter.
	/// </summary>
	public class UIPane : System.Windows.Forms.Panel
	{
		/// <summary>Vor dem Wechsel der Seite; Cancel = true behält die bisherige (z.B. ungespeicherte Änderungen).</summary>
		public class CancelEventArgs : System.ComponentModel.CancelEventArgs
		{
			public CancelEventArgs(UIPaneItem newItem)
			{
				NewItem = newItem;
			}
			public UIPaneItem NewItem { get; private set; }
		}
		public delegate void CancelEventHandler(object sender, CancelEventArgs args);
		public event CancelEventHandler BeforeSelectedIndexChanged;

		private readonly UI m_Parent;
		private readonly UIPaneItems m_Items;
		private UIPaneItem m_SelectedItem;
		private int m_UpdateCount;

		public UIPane(UI parent)
		{
			m_Parent = parent;
			m_Items = new UIPaneItems(this);
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public UIPaneItems Items
		{
			get { return m_Items; }
		}
		public UIPaneItem SelectedItem
		{
			get { return m_SelectedItem; }
			set
			{
				if (value != null && !m_Items.Contains(value))
					return;
				if (value != m_SelectedItem && BeforeSelectedIndexChanged != null)
				{
					CancelEventArgs args = new CancelEventArgs(value);
					BeforeSelectedIndexChanged(this, args);
					if (args.Cancel)
						return;
				}
				UIPaneItem old = m_SelectedItem;
				m_SelectedItem = value;
				LayoutItems();
				// die verlassene Seite baut ihre Daten ab, die gewählte auf (nur, solange ihre Schaltfläche gewählt ist)
				if (old != null && old != value && old.IsActive)
				{
					old.DonePane();
					if (value != null)
						value.InitPane();
				}
			}
		}
		private int HeaderHeight
		{
			get { return m_Items.Count > 1 ? SchemaManager.Current.NavigationPaneItemHeaderHeight : 0; }
		}
		public void BeginUpdate()
		{
			m_UpdateCount++;
			SuspendLayout();
		}
		public void EndUpdate()
		{
			if (m_UpdateCount > 0)
				m_UpdateCount--;
			ResumeLayout(true);
			if (m_UpdateCount == 0)
				LayoutItems();
		}
		internal void ItemsChanged()
		{
			if (m_SelectedItem != null && !m_Items.Contains(m_SelectedItem))
				m_SelectedItem = null;
			if (m_SelectedItem == null && m_Items.Count > 0)
				m_SelectedItem = m_Items[0];
			LayoutItems();
		}
		private void LayoutItems()
		{
			if (m_UpdateCount > 0)
				return;
			this.SuspendLayout();
			this.Controls.Clear();
			if (m_SelectedItem != null)
			{
				int index = m_Items.IndexOf(m_SelectedItem);
				m_SelectedItem.Dock = DockStyle.None;
				m_SelectedItem.Bounds = new Rectangle(0, (index + 1) * HeaderHeight, this.ClientSize.Width,
					Math.Max(0, this.ClientSize.Height - m_Items.Count * HeaderHeight));
				m_SelectedItem.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
				this.Controls.Add(m_SelectedItem);
			}
			this.ResumeLayout(true);
			Invalidate();
		}
		private Rectangle HeaderRectangle(int index)
		{
			int selected = m_SelectedItem == null ? m_Items.Count : m_Items.IndexOf(m_SelectedItem);
			int y = index <= selected ? index * HeaderHeight : this.ClientSize.Height - (m_Items.Count - index) * HeaderHeight;
			return new Rectangle(0, y, this.ClientSize.Width, HeaderHeight);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (HeaderHeight == 0)
				return;
			UISchema schema = SchemaManager.Current;
			for (int i = 0; i < m_Items.Count; i++)
			{
				Rectangle rect = HeaderRectangle(i);
				bool selected = m_Items[i] == m_SelectedItem;
				using (LinearGradientBrush brush = (selected ? schema.NavigationPaneItemSelectedColorOne : schema.NavigationPaneItemLostColorOne)
					.GetVGBrush(selected ? schema.NavigationPaneItemSelectedColorTwo : schema.NavigationPaneItemLostColorTwo, rect))
					e.Graphics.FillRectangle(brush, rect);
				e.Graphics.DrawRectangle(schema.BorderColor.Pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
				TextRenderer.DrawText(e.Graphics, m_Items[i].Text, schema.NavigationPaneItemFont ?? this.Font,
					Rectangle.Inflate(rect, -4, 0), this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
		}
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			for (int i = 0; i < m_Items.Count; i++)
				if (HeaderRectangle(i).Contains(e.Location))
				{
					SelectedItem = m_Items[i];
					return;
				}
		}
		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			LayoutItems();
		}
	}

	#endregion
	#region UIHeaderPane

	/// <summary>
	/// Kopf des Navigationsbereichs mit dem Titel der gewählten Schaltfläche (Verlauf des Schemas).
	/// </summary>
	public class UIHeaderPane : System.Windows.Forms.Control
	{
		private TzLocalizationString m_Caption;

		public UIHeaderPane()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			m_Caption = new TzLocalizationString(0, String.Empty);
			m_Caption.LocalizeString += delegate (object sender, TzLocalizeEventArgs args) { Caption = args.Text; };
		}

		public string Caption
		{
			get { return this.Text; }
			set { this.Text = value; Invalidate(); }
		}
		public int CaptionID
		{
			get { return m_Caption.LocalizationID; }
			set { m_Caption.LocalizationID = value; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			UISchema schema = SchemaManager.Current;
			Rectangle rect = this.ClientRectangle;
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			using (LinearGradientBrush brush = schema.HeaderBeginColor.GetVGBrush(schema.HeaderEndColor, rect))
				e.Graphics.FillRectangle(brush, rect);
			TextRenderer.DrawText(e.Graphics, this.Text, schema.HeaderTextFont ?? this.Font, Rectangle.Inflate(rect, -4, 0), Color.White,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Caption != null)
			{
				m_Caption.Dispose();
				m_Caption = null;
			}
			base.Dispose(disposing);
		}
	}

	#endregion
	#region UINavigationBarButtonCollection

	/// <summary>
	/// Die Schaltflächen eines Navigationsbereichs.
	/// </summary>
	public class UINavigationBarButtonCollection : List<UINavigationBarButton>
	{
		private UINavigationPane m_Parent;

		/// <summary>Der Navigationsbereich; neue Schaltflächen gehören zu ihm.</summary>
		public UINavigationPane Parent
		{
			get { return m_Parent; }
			set
			{
				m_Parent = value;
				foreach (UINavigationBarButton button in this)
					button.Parent = value;
			}
		}
		public new void Add(UINavigationBarButton button)
		{
			Add(button, true);
		}
		/// <summary>Fügt eine Schaltfläche an; resize=false ordnet die Schaltflächen nicht neu (mehrere nacheinander).</summary>
		public void Add(UINavigationBarButton button, bool resize)
		{
			button.Parent = m_Parent;
			// die Stelle beim ersten Anfügen; unter ihr merkt sich die Benutzerkonfiguration die Reihenfolge (TzUISettings)
			if (button.OrderIndex < 0)
				button.OrderIndex = Count;
			base.Add(button);
			if (resize && m_Parent != null)
				m_Parent.ResizeItems();
		}
		/// <summary>Tauscht zwei Schaltflächen (Reihenfolge per Ziehen).</summary>
		public void Swap(UINavigationBarButton first, UINavigationBarButton second)
		{
			int a = IndexOf(first), b = IndexOf(second);
			if (a < 0 || b < 0)
				return;
			this[a] = second;
			this[b] = first;
		}
	}

	#endregion
}
