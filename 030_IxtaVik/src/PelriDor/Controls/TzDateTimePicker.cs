using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Datumsauswahl mit Grenzen (MinValue/MaxValue) und Nur-Lese-Modus.
	/// </summary>
	public class TzDateTimePicker : System.Windows.Forms.DateTimePicker
	{
		private bool m_ReadOnly;
		private bool m_Reverting;
		private DateTime m_ReadOnlyValue;
		private IxtaVik.TzLocalizationString m_OtherDateText;
		private ToolTip m_OtherDateToolTip;

		/// <summary>Kleinstes wählbares Datum (nicht vor DateTimePicker.MinimumDateTime).</summary>
		public DateTime MinValue
		{
			get { return this.MinDate; }
			set { this.MinDate = value < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime : value; }
		}
		/// <summary>Grösstes wählbares Datum (nicht nach DateTimePicker.MaximumDateTime).</summary>
		public DateTime MaxValue
		{
			get { return this.MaxDate; }
			set { this.MaxDate = value > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : value; }
		}
		/// <summary>Werte ausserhalb MinValue/MaxValue erweitern die Grenzen statt begrenzt zu werden.</summary>
		[DefaultValue(false)]
		public bool AllowSetValueBeyondMinimumMaximumValues { get; set; }
		/// <summary>Der Benutzer kann das Datum nicht ändern.</summary>
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return m_ReadOnly; }
			set
			{
				m_ReadOnly = value;
				m_ReadOnlyValue = base.Value;
			}
		}
		/// <summary>Das gewählte Datum ohne Uhrzeit (Stichtag der Fremdwährungsbewertung, 015 TzValuationFCAccountsNavPane).</summary>
		public DateTime TempDate
		{
			get { return base.Value.Date; }
		}
		public new DateTime Value
		{
			get { return base.Value; }
			set
			{
				if (AllowSetValueBeyondMinimumMaximumValues)
				{
					if (value < MinDate) MinValue = value;
					if (value > MaxDate) MaxValue = value;
				}
				if (value.Date < MinDate.Date && m_OtherDateText != null)
					ShowOtherDateText();
				if (value < MinDate) value = MinDate;
				if (value > MaxDate) value = MaxDate;
				m_ReadOnlyValue = value;
				base.Value = value;
			}
		}

		/// <summary>
		/// Das Datum hängt von einem anderen Datum ab, das als MinValue gesetzt wird (z. B. Fälligkeit nach dem
		/// Rechnungsdatum): wird ein früheres Datum gesetzt, bleibt MinValue und text erscheint als Hinweis am Feld.
		/// </summary>
		public void SetOtherDate(IxtaVik.TzLocalizationString text)
		{
			m_OtherDateText = text;
		}

		private void ShowOtherDateText()
		{
			if (!IsHandleCreated || !Visible)
				return;
			if (m_OtherDateToolTip == null)
			{
				m_OtherDateToolTip = new ToolTip();
				m_OtherDateToolTip.ToolTipIcon = ToolTipIcon.Warning;
			}
			m_OtherDateToolTip.Show(m_OtherDateText.Text, this, 0, Height, 3000);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_OtherDateToolTip != null)
			{
				m_OtherDateToolTip.Dispose();
				m_OtherDateToolTip = null;
			}
			base.Dispose(disposing);
		}

		protected override void OnValueChanged(EventArgs eventargs)
		{
			// nur Eingaben zurücknehmen: hat MinDate/MaxDate den Wert verschoben, ist der alte Wert nicht mehr wählbar
			if (m_ReadOnly && !m_Reverting && base.Value != m_ReadOnlyValue && m_ReadOnlyValue >= MinDate && m_ReadOnlyValue <= MaxDate)
			{
				m_Reverting = true;
				base.Value = m_ReadOnlyValue;
				m_Reverting = false;
				return;
			}
			base.OnValueChanged(eventargs);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (m_ReadOnly)
				e.SuppressKeyPress = true;
			base.OnKeyDown(e);
		}
	}
}
