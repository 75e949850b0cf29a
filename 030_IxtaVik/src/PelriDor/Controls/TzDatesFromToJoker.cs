using System;
using System.Globalization;
using System.Windows.Forms;

using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// Zeitraum (von, bis), dessen Daten als fester Tag oder als Platzhalter (Joker) des Geschäftsjahres eingegeben werden,
	/// z.B. "&lt;/&lt;/&lt;" Beginn, "&gt;/&gt;/&gt;" Ende des Geschäftsjahres, "-1" ein Jahr früher (Spalten der Bilanz mit
	/// mehreren Beträgen, TzFormReportMultiAmount). DateFrom/DateTo sind die Tage, die die Texte im Geschäftsjahr ergeben.
	/// </summary>
	public class TzDatesFromToJoker : UserControl
	{
		private readonly TzLabel lbl_DateFrom = new TzLabel();
		private readonly TzLabel lbl_DateTo = new TzLabel();
		private readonly TzTextBox tb_DateFrom = new TzTextBox();
		private readonly TzTextBox tb_DateTo = new TzTextBox();
		private DateTime fiscalYearFrom = DateTime.Today;
		private DateTime fiscalYearTo = DateTime.Today;

		public TzDatesFromToJoker()
		{
			SuspendLayout();
			lbl_DateFrom.Location = new System.Drawing.Point(8, 8);
			lbl_DateFrom.Size = new System.Drawing.Size(104, 23);
			lbl_DateFrom.Text = "Date from";
			tb_DateFrom.Location = new System.Drawing.Point(120, 8);
			tb_DateFrom.Size = new System.Drawing.Size(120, 20);
			lbl_DateTo.Location = new System.Drawing.Point(8, 36);
			lbl_DateTo.Size = new System.Drawing.Size(104, 23);
			lbl_DateTo.Text = "Date to";
			tb_DateTo.Location = new System.Drawing.Point(120, 36);
			tb_DateTo.Size = new System.Drawing.Size(120, 20);
			Controls.AddRange(new Control[] { lbl_DateFrom, tb_DateFrom, lbl_DateTo, tb_DateTo });
			Size = new System.Drawing.Size(496, 64);
			ResumeLayout(false);
		}

		/// <summary>Geschäftsjahr, in dem die Platzhalter gelten.</summary>
		public void SetFiscalYear(DateTime dateFrom, DateTime dateTo)
		{
			fiscalYearFrom = dateFrom;
			fiscalYearTo = dateTo;
		}

		/// <summary>Beginn als Text: Tag oder Platzhalter.</summary>
		public string DateFromJoker
		{
			get { return tb_DateFrom.Text.Trim(); }
			set { tb_DateFrom.Text = value ?? string.Empty; }
		}

		/// <summary>Ende als Text: Tag oder Platzhalter.</summary>
		public string DateToJoker
		{
			get { return tb_DateTo.Text.Trim(); }
			set { tb_DateTo.Text = value ?? string.Empty; }
		}

		/// <summary>Der Tag, den der Beginn im Geschäftsjahr ergibt (ohne gültigen Text der Beginn des Geschäftsjahres).</summary>
		public DateTime DateFrom
		{
			get { return Resolve(DateFromJoker, fiscalYearFrom); }
		}

		/// <summary>Der Tag, den das Ende im Geschäftsjahr ergibt (ohne gültigen Text das Ende des Geschäftsjahres).</summary>
		public DateTime DateTo
		{
			get { return Resolve(DateToJoker, fiscalYearTo); }
		}

		public int DateFromLabelID
		{
			set { lbl_DateFrom.TextID = value; }
		}

		public int DateToLabelID
		{
			set { lbl_DateTo.TextID = value; }
		}

		// fester Tag (Schreibweise des Benutzers) oder Platzhalter des Geschäftsjahres
		private DateTime Resolve(string text, DateTime defaultDate)
		{
			DateTime date;
			if (TryResolveJoker(text, fiscalYearFrom, fiscalYearTo, out date))
				return date;
			if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
				return date.Date;
			return defaultDate.Date;
		}

		/// <summary>
		/// Platzhalter Tag/Monat/Jahr (Trenner "/" oder "."): "&lt;" der Teil des Beginns, "&gt;" der Teil des Endes des
		/// Geschäftsjahres, sonst eine Zahl; "-n"/"+n" nach dem Jahr verschiebt um n Jahre. Nur Texte mit einem Platzhalter.
		/// </summary>
		public static bool TryResolveJoker(string text, DateTime fiscalYearFrom, DateTime fiscalYearTo, out DateTime date)
		{
			date = DateTime.MinValue;
			if (string.IsNullOrEmpty(text) || text.IndexOfAny(new[] { '<', '>' }) < 0)
				return false;
			string[] parts = text.Trim().Split('/', '.');
			if (parts.Length != 3)
				return false;

			int yearOffset = 0;
			string yearPart = parts[2];
			int sign = yearPart.Length > 0 ? yearPart.IndexOfAny(new[] { '-', '+' }, 1) : -1;
			if (sign > 0)
			{
				if (!int.TryParse(yearPart.Substring(sign), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out yearOffset))
					return false;
				yearPart = yearPart.Substring(0, sign);
			}

			int day, month, year;
			if (!Part(parts[0], fiscalYearFrom.Day, fiscalYearTo.Day, out day) || !Part(parts[1], fiscalYearFrom.Month, fiscalYearTo.Month, out month)
				|| !Part(yearPart, fiscalYearFrom.Year, fiscalYearTo.Year, out year) || month < 1 || month > 12)
				return false;
			year += yearOffset;
			if (year < 1 || year > 9999 || day < 1)
				return false;
			date = new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month)));
			return true;
		}

		private static bool Part(string text, int begin, int end, out int value)
		{
			text = text.Trim();
			if (text == "<") { value = begin; return true; }
			if (text == ">") { value = end; return true; }
			return int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
		}
	}
}
