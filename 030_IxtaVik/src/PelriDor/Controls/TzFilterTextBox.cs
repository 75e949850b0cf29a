using System;
using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Texteingabe einer Gitterzelle, die nur die Zeichen aus Filter annimmt (leer: alle), z.B. Ziffern und Buchstaben
	/// einer IBAN oder die Zeichen einer ESR-Codierzeile. Kleinbuchstaben gelten als Grossbuchstaben, wenn nur diese
	/// erlaubt sind; eingefügter Text verliert die Zeichen, die der Filter nicht kennt.
	/// </summary>
	public class TzFilterTextBox : TzGridEdit
	{
		/// <summary>Erlaubte Zeichen (leer: alle).</summary>
		public string Filter { get; set; } = String.Empty;

		private bool IsAllowed(char c)
		{
			return String.IsNullOrEmpty(Filter) || Filter.IndexOf(c) >= 0;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!Char.IsControl(e.KeyChar) && !IsAllowed(e.KeyChar))
			{
				char upper = Char.ToUpperInvariant(e.KeyChar);
				if (upper != e.KeyChar && IsAllowed(upper))
					e.KeyChar = upper;
				else
					e.Handled = true;
			}
			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (!String.IsNullOrEmpty(Filter) && !String.IsNullOrEmpty(Text))
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder(Text.Length);
				foreach (char c in Text)
				{
					if (IsAllowed(c))
						sb.Append(c);
					else if (IsAllowed(Char.ToUpperInvariant(c)))
						sb.Append(Char.ToUpperInvariant(c));
				}
				string filtered = sb.ToString();
				if (filtered != Text)
				{
					int position = Math.Min(SelectionStart, filtered.Length);
					Text = filtered;
					SelectionStart = position;
					return;
				}
			}
			base.OnTextChanged(e);
		}
	}
}
