using System;
using System.Text;
using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Eingabefeld im Gitter, das nur die Zeichen aus Filter annimmt (ESR-Teilnehmernummer, Referenz des
	/// Einzahlungsscheins); Kleinbuchstaben werden zu Grossbuchstaben, wenn nur diese erlaubt sind. Leerer Filter:
	/// jedes Zeichen.
	/// </summary>
	public class TzFilterTextBox : TzGridEdit
	{
		private string m_Filter = String.Empty;
		private bool m_Filtering;

		/// <summary>Die erlaubten Zeichen (leer: alle).</summary>
		public string Filter
		{
			get { return m_Filter; }
			set
			{
				m_Filter = value ?? String.Empty;
				ApplyFilter();
			}
		}

		/// <summary>Das Zeichen, wie es das Feld annimmt, oder '\0', wenn der Filter es abweist.</summary>
		private char Accept(char c)
		{
			if (m_Filter.Length == 0 || m_Filter.IndexOf(c) >= 0)
				return c;
			char upper = Char.ToUpperInvariant(c);
			return m_Filter.IndexOf(upper) >= 0 ? upper : '\0';
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!Char.IsControl(e.KeyChar))
			{
				char accepted = Accept(e.KeyChar);
				if (accepted == '\0')
					e.Handled = true;
				else
					e.KeyChar = accepted;
			}
			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// eingefügter Text: abgewiesene Zeichen fallen weg
			ApplyFilter();
			base.OnTextChanged(e);
		}

		private void ApplyFilter()
		{
			if (m_Filtering || m_Filter.Length == 0 || String.IsNullOrEmpty(Text))
				return;
			StringBuilder sb = new StringBuilder(Text.Length);
			foreach (char c in Text)
			{
				char accepted = Accept(c);
				if (accepted != '\0')
					sb.Append(accepted);
			}
			string filtered = sb.ToString();
			if (filtered == Text)
				return;
			m_Filtering = true;
			try
			{
				int caret = Math.Min(SelectionStart, filtered.Length);
				Text = filtered;
				SelectionStart = caret;
			}
			finally
			{
				m_Filtering = false;
			}
		}
	}
}
