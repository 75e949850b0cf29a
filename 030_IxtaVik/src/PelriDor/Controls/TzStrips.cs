using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	#region TzToolStrip, TzStatusStrip, TzMenuStrip

	/// <summary>
	/// Werkzeugleiste im Farbschema (SchemaManager) mit übersetzbarem Namen (TextID).
	/// </summary>
	public class TzToolStrip : System.Windows.Forms.ToolStrip
	{
		private TzLocalizationString m_Text;

		public TzToolStrip()
		{
			m_Text = new TzLocalizationString(0, this.Text);
			m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
			this.Renderer = new TzToolStripRenderer();
		}
		/// <summary>Leiste mit Namen (übersetzt, sobald TextID gesetzt ist).</summary>
		public TzToolStrip(string text) : this()
		{
			m_Text.Text = text;
			this.Text = text;
		}

		[DefaultValue(0)]
		public int TextID
		{
			get { return m_Text.LocalizationID; }
			set { m_Text.LocalizationID = value; }
		}
		/// <summary>Die Leiste merkt sich ihre Einstellungen (Konfiguration).</summary>
		[DefaultValue(false)]
		public bool ConfigActive { get; set; }

		void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			this.Text = args.Text;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Text != null)
			{
				m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
				m_Text.Dispose();
				m_Text = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Statusleiste mit übersetzbarem Namen (TextID).
	/// </summary>
	public class TzStatusStrip : System.Windows.Forms.StatusStrip
	{
		private TzLocalizationString m_Text;

		public TzStatusStrip()
		{
			m_Text = new TzLocalizationString(0, this.Text);
			m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
		}

		[DefaultValue(0)]
		public int TextID
		{
			get { return m_Text.LocalizationID; }
			set { m_Text.LocalizationID = value; }
		}

		void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			this.Text = args.Text;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Text != null)
			{
				m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
				m_Text.Dispose();
				m_Text = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Menüleiste im Farbschema (Verlauf MenuStripBeginColor - MenuStripEndColor, TzToolStripRenderer).
	/// </summary>
	public class TzMenuStrip : System.Windows.Forms.MenuStrip
	{
		private TzLocalizationString m_Text;

		public TzMenuStrip()
		{
			m_Text = new TzLocalizationString(0, this.Text);
			m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
			this.Renderer = new TzToolStripRenderer();
		}

		[DefaultValue(0)]
		public int TextID
		{
			get { return m_Text.LocalizationID; }
			set { m_Text.LocalizationID = value; }
		}

		void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			this.Text = args.Text;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Text != null)
			{
				m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
				m_Text.Dispose();
				m_Text = null;
			}
			base.Dispose(disposing);
		}
	}

	#endregion
	#region TzMenuItem, TzToolStripLabel

	/// <summary>
	/// Menüeintrag mit übersetztem Text (TextID).
	/// </summary>
	public class TzMenuItem : System.Windows.Forms.ToolStripMenuItem, ITzAccessItem
	{
		private TzLocalizationString m_Text;
		private Enum[] m_AccessEnums;
		private TzAccessMethod m_AccessMethod;
		/// <summary>True: die Übersetzung (TextID) ersetzt den Text des Eintrags; false: der gesetzte Text bleibt.</summary>
		public bool replaceText = true;

		public TzMenuItem() : this(String.Empty)
		{
		}
		public TzMenuItem(string text) : base(text)
		{
			m_Text = new TzLocalizationString(0, text);
			m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
		}
		public TzMenuItem(string text, EventHandler onClick) : this(text)
		{
			if (onClick != null)
				this.Click += onClick;
		}
		/// <summary>
		/// Eintrag, den nur sieht, wer im Bereich die Methode ausführen darf (Rechte des Benutzers, TzAccessManager).
		/// </summary>
		public TzMenuItem(string text, Enum area, TzAccessMethod method) : this(text)
		{
			m_AccessEnums = new Enum[] { area };
			m_AccessMethod = method;
			TzAccessManager.Instance.AccessUpdated += new NullEventHandler(UpdateAccess);
			UpdateAccess();
		}

		/// <summary>Eintrag, den nur sieht, wer den Bereich sehen darf.</summary>
		public TzMenuItem(string text, Enum area) : this(text, area, TzAccessMethod.VISIBLE)
		{
		}
		/// <summary>Eintrag, den nur sieht, wer den Bereich sehen darf; onClick beim Anklicken.</summary>
		public TzMenuItem(string text, Enum area, EventHandler onClick) : this(text, area, TzAccessMethod.VISIBLE)
		{
			if (onClick != null)
				this.Click += onClick;
		}

		#region ITzAccessItem
		public Enum[] ItemEnums
		{
			get { return m_AccessEnums; }
		}
		public bool Accessed
		{
			get
			{
				if (m_AccessEnums == null)
					return true;
				foreach (Enum area in m_AccessEnums)
				{
					if (!TzAccessManager.Accessed(area, m_AccessMethod))
						return false;
				}
				return true;
			}
		}
		void UpdateAccess()
		{
			this.Available = Accessed;
		}
		#endregion

		[DefaultValue(0)]
		public int TextID
		{
			get { return m_Text.LocalizationID; }
			set { m_Text.LocalizationID = value; }
		}

		void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			if (replaceText)
				this.Text = args.Text;
			if (!String.IsNullOrEmpty(args.ToolTipText))
				this.ToolTipText = args.ToolTipText;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_AccessEnums != null)
				TzAccessManager.Instance.AccessUpdated -= new NullEventHandler(UpdateAccess);
			if (disposing && m_Text != null)
			{
				m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
				m_Text.Dispose();
				m_Text = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Beschriftung einer Werkzeug- oder Statusleiste mit übersetztem Text (TextID).
	/// </summary>
	public class TzToolStripLabel : System.Windows.Forms.ToolStripLabel
	{
		private TzLocalizationString m_Text;

		public TzToolStripLabel()
		{
			m_Text = new TzLocalizationString(0, String.Empty);
			m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
		}

		[DefaultValue(0)]
		public int TextID
		{
			get { return m_Text.LocalizationID; }
			set { m_Text.LocalizationID = value; }
		}

		void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			this.Text = args.Text;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Text != null)
			{
				m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
				m_Text.Dispose();
				m_Text = null;
			}
			base.Dispose(disposing);
		}
	}

	#endregion
}
