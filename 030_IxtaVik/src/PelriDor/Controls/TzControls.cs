using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	#region TzButton

	/// <summary>
	/// Schaltfläche mit übersetztem Text (TextID) und Tooltip.
	/// </summary>
	public class TzButton : System.Windows.Forms.Button
	{
		private ToolTip tooltip = new ToolTip();
		private TzLocalizationString m_Text;

		public TzButton()
		{
			m_Text = new TzLocalizationString(0, this.Text, this);
			m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
		}

		[DefaultValue(0)]
		public int TextID
		{
			get { return m_Text.LocalizationID; }
			set { m_Text.LocalizationID = value; }
		}
		[DefaultValue("")]
		public string TooltipText
		{
			get { return m_Text.ToolTipText; }
			set
			{
				m_Text.ToolTipText = value;
				tooltip.SetToolTip(this, value);
			}
		}

		void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			this.Text = args.Text;
			if (!String.IsNullOrEmpty(args.ToolTipText))
				tooltip.SetToolTip(this, args.ToolTipText);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Text != null)
			{
				m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
				m_Text.Dispose();
				m_Text = null;
				tooltip.Dispose();
			}
			base.Dispose(disposing);
		}
	}

	#endregion
	#region TzCheckBox

	/// <summary>
	/// CheckBox mit übersetztem Text (TextID).
	/// </summary>
	public class TzCheckBox : System.Windows.Forms.CheckBox
	{
		private TzLocalizationString m_Text;

		public TzCheckBox()
		{
			m_Text = new TzLocalizationString(0, this.Text, this);
			m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
		}

		[DefaultValue(0)]
		public int TextID
		{
			get { return m_Text.LocalizationID; }
			set { m_Text.LocalizationID = value; }
		}
		/// <summary>Die CheckBox zählt bei der Tabulatorfolge der Einstellungen (TzControlSettingsComponent) mit.</summary>
		[DefaultValue(false)]
		public bool withTabStop { get; set; }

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
	/// CheckBox mit Text, der mehrzeilig umbricht (Höhe wächst mit dem Text).
	/// </summary>
	public class TzCheckBox2 : TzCheckBox
	{
		public TzCheckBox2()
		{
			this.AutoSize = false;
			this.CheckAlign = ContentAlignment.TopLeft;
			this.TextAlign = ContentAlignment.TopLeft;
		}
	}

	#endregion
	#region TzLinkLabel

	/// <summary>
	/// LinkLabel mit übersetztem Text (TextID).
	/// </summary>
	public class TzLinkLabel : System.Windows.Forms.LinkLabel
	{
		private TzLocalizationString m_Text;

		public TzLinkLabel()
		{
			m_Text = new TzLocalizationString(0, this.Text, this);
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
