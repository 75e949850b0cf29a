using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Datumsfeld, das statt eines festen Datums einen Datums-Joker halten kann (Buchungsvorlagen: "[d].[m].[yyyy]" ist
	/// der Tag, an dem die Vorlage läuft). Die Schaltfläche (ButtonVisible, im Vorlagenmodus) schaltet den Joker des
	/// Tages ein und aus; eine Eingabe von Hand löscht den Joker.
	/// </summary>
	public class TzDateTimeJoker : TzDateTimePicker
	{
		/// <summary>Joker des Tages, an dem die Vorlage läuft (Tag, Monat, Jahr: TzDateStringJokerManager).</summary>
		public const string TodayJoker = "[d].[m].[yyyy]";

		private Button m_JokerButton;
		private string m_Joker;
		private bool m_Setting;

		/// <summary>Der Joker des Felds, ohne Joker das Datum (dd.MM.yyyy).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Joker
		{
			get { return String.IsNullOrEmpty(m_Joker) ? Value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture) : m_Joker; }
		}
		/// <summary>Zeigt rechts im Feld die Schaltfläche des Jokers (der Aufrufer verbreitert das Feld dafür um 22 Punkte).</summary>
		[DefaultValue(false)]
		public bool ButtonVisible
		{
			get { return m_JokerButton != null && m_JokerButton.Visible; }
			set
			{
				if (value && m_JokerButton == null)
				{
					m_JokerButton = new Button();
					m_JokerButton.Text = "J";
					m_JokerButton.TabStop = false;
					m_JokerButton.Width = 20;
					m_JokerButton.Dock = DockStyle.Right;
					m_JokerButton.Click += delegate
					{
						if (!ReadOnly)
							SetJoker(String.IsNullOrEmpty(m_Joker) ? TodayJoker : Value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture));
					};
					this.Controls.Add(m_JokerButton);
				}
				if (m_JokerButton != null)
					m_JokerButton.Visible = value;
				if (!value)
					m_Joker = null;
				UpdateButton();
			}
		}

		/// <summary>
		/// Setzt einen Joker (Text mit "[": das Datum des Jokers im Geschäftsjahr) oder ein Datum (dd.MM.yyyy).
		/// </summary>
		public void SetJoker(string value)
		{
			DateTime date;
			if (String.IsNullOrEmpty(value))
				return;
			bool isJoker = value.Contains("[");
			if (isJoker ? !TzGUIDateJokerManager.GetDate(value, out date)
						: !DateTime.TryParse(value, CultureInfo.GetCultureInfo("de-CH"), DateTimeStyles.None, out date))
				return;
			m_Setting = true;
			try
			{
				Value = date;
			}
			finally
			{
				m_Setting = false;
			}
			m_Joker = isJoker ? value : null;
			UpdateButton();
		}

		protected override void OnValueChanged(EventArgs eventargs)
		{
			if (!m_Setting && !ReadOnly && m_Joker != null)
			{
				m_Joker = null;
				UpdateButton();
			}
			base.OnValueChanged(eventargs);
		}

		private void UpdateButton()
		{
			if (m_JokerButton != null)
				m_JokerButton.FlatStyle = m_Joker == null ? FlatStyle.Standard : FlatStyle.Flat;
		}
	}
}
