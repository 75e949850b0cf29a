using System;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// Knoten der Bäume der Anwendung (Navigationsbaum des Agenten, Kostenstellenbaum des Budgets, Unterseiten der
	/// Stammdaten im Hauptfenster): mit Text-ID (übersetzter Text) und, wo angegeben, Lizenzposition und Rechtebereich.
	/// </summary>
	public class TzTreeNode : TreeNode, ITzAccessItem
	{
		#region Fields

		private TzLocalizationString m_Text;
		private Enum[] m_AccessEnums;

		#endregion
		#region Constructor

		public TzTreeNode(string text) : base(text)
		{
		}
		/// <summary>Knoten, den nur sieht, wer Lizenz (licenseType) und Recht (accessType) hat.</summary>
		public TzTreeNode(string text, Enum licenseType, Enum accessType) : this(text)
		{
			m_AccessEnums = new Enum[] { licenseType, accessType };
		}

		#endregion
		#region Properties

		/// <summary>Text-ID der Übersetzung; der Text des Knotens folgt der Sprache.</summary>
		public int TextID
		{
			get { return m_Text == null ? 0 : m_Text.LocalizationID; }
			set
			{
				// erst mit einer Text-ID folgt der Knoten der Sprache
				if (m_Text == null)
				{
					m_Text = new TzLocalizationString(0, this.Text);
					m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
				}
				m_Text.Text = this.Text;
				m_Text.LocalizationID = value;
			}
		}

		#endregion
		#region ITzAccessItem

		public Enum[] ItemEnums
		{
			get { return m_AccessEnums; }
		}
		/// <summary>True, wenn der Benutzer den Knoten sehen darf (TzAccessManager).</summary>
		public bool Accessed
		{
			get { return TzAccessManager.Accessed(this); }
		}

		#endregion
		#region Methods

		void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			this.Text = args.Text;
		}

		#endregion
	}
}
