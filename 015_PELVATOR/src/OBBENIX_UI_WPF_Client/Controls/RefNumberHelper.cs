using System;
using System.Linq;
using System.Text;

namespace PelvaTor
{
	/// <summary>
	/// Zahlungsreferenzen der Rechnungen: QR-Referenz (27 Ziffern, Prüfziffer Modulo 10 rekursiv, wie die ESR-Referenz)
	/// und Creditor Reference nach ISO 11649 (RF, zwei Prüfziffern, Modulo 97).
	/// </summary>
	public static class RefNumberHelper
	{
		private static readonly int[] Mod10Table = { 0, 9, 4, 6, 8, 2, 7, 1, 3, 5 };

		/// <summary>
		/// Prüft die Referenz; formatted ist sie in der üblichen Schreibweise (QR: 2 und je 5 Ziffern, RF: je 4 Zeichen).
		/// Eine leere Referenz ist gültig.
		/// </summary>
		public static bool IsValidReferenceNum(string reference, out string formatted)
		{
			formatted = String.Empty;
			string value = (reference ?? String.Empty).Replace(" ", String.Empty).ToUpperInvariant();
			if (value.Length == 0)
				return true;

			if (value.All(Char.IsDigit))
			{
				if (value.Length > 27)
					return false;
				value = value.PadLeft(27, '0');
				if (CheckDigit(value.Substring(0, 26)) != value[26] - '0')
					return false;
				formatted = Group(value, 2, 5);
				return true;
			}

			if (value.StartsWith("RF") && value.Length >= 5 && value.Length <= 25 && value.All(Char.IsLetterOrDigit)
				&& Char.IsDigit(value[2]) && Char.IsDigit(value[3]) && Mod97(value.Substring(4) + value.Substring(0, 4)) == 1)
			{
				formatted = Group(value, 4, 4);
				return true;
			}
			return false;
		}

		/// <summary>Prüfziffer Modulo 10 rekursiv.</summary>
		private static int CheckDigit(string digits)
		{
			int carry = 0;
			foreach (char c in digits)
				carry = Mod10Table[(carry + c - '0') % 10];
			return (10 - carry) % 10;
		}

		/// <summary>Rest Modulo 97 der Zeichen, Buchstaben als Zahlen (A = 10 ... Z = 35).</summary>
		private static int Mod97(string value)
		{
			int rest = 0;
			foreach (char c in value)
			{
				string part = Char.IsDigit(c) ? c.ToString() : (c - 'A' + 10).ToString();
				foreach (char d in part)
					rest = (rest * 10 + d - '0') % 97;
			}
			return rest;
		}

		private static string Group(string value, int first, int size)
		{
			StringBuilder sb = new StringBuilder(value.Substring(0, Math.Min(first, value.Length)));
			for (int i = first; i < value.Length; i += size)
				sb.Append(' ').Append(value.Substring(i, Math.Min(size, value.Length - i)));
			return sb.ToString();
		}
	}
}
