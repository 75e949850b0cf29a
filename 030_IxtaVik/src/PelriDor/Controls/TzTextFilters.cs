using System;
using System.Globalization;
using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// Filter für Textspalten einer Datenansicht: Wert, von, bis (zwei Textfelder wie TzDecimalFilter).
	/// Mit OnlySingle (vom Kriterium der Ansicht gesetzt) nimmt er nur einen einzelnen Wert an.
	/// </summary>
	public class TzSimpleStringFilter : TzDecimalFilter
	{
		private bool onlySingle;

		public TzSimpleStringFilter() : base(TzInputType.Text)
		{
		}

		/// <summary>True: nur "gleich" ist wählbar (kein Bereich).</summary>
		public override bool OnlySingle
		{
			get { return onlySingle; }
			set
			{
				onlySingle = value;
				cmb_Selection.Enabled = !value;
				if (value && SelectionMode != TzSelectionMode.None && SelectionMode != TzSelectionMode.Single)
					SelectionMode = TzSelectionMode.Single;
			}
		}
		protected override object ValueOf(TzTextBox box)
		{
			string text = box.Text.Trim();
			return text.Length == 0 ? null : text;
		}
		protected override void SetValueOf(TzTextBox box, object value)
		{
			box.Text = Convert.ToString(value);
		}
		protected override void FromToChanged(TzSelectionMode selectionMode)
		{
			if (onlySingle && selectionMode != TzSelectionMode.None && selectionMode != TzSelectionMode.Single)
			{
				SelectionMode = TzSelectionMode.Single;
				selectionMode = TzSelectionMode.Single;
			}
			base.FromToChanged(selectionMode);
		}
	}

	/// <summary>
	/// Filter für Datumsspalten einer Datenansicht: Datum oder Datums-Joker (z.B. "[<D.M.Y]" oder "01.[M].[Y-1]"),
	/// aufgelöst im Geschäftsjahr, das die Datenansicht mit SetFYDates setzt.
	/// </summary>
	public class TzFilterControlDateTimeTemplate : TzDecimalFilter
	{
		private readonly TzDateTimeJockerManager jokerManager = new TzDateTimeJockerManager(DateTime.Today, DateTime.Today);

		public TzFilterControlDateTimeTemplate() : base(TzInputType.Text)
		{
		}

		/// <summary>Das Geschäftsjahr, in dem die Joker aufgelöst werden.</summary>
		public void SetFYDates(DateTime dateFrom, DateTime dateUntil)
		{
			jokerManager.BeginFYDate = dateFrom;
			jokerManager.EndFYDate = dateUntil;
		}
		protected override object ValueOf(TzTextBox box)
		{
			string text = box.Text.Trim();
			if (text.Length == 0)
				return null;
			DateTime date;
			if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
				return date;
			if (jokerManager.GetDate(text, out date))
				return date;
			return null;
		}
		protected override void SetValueOf(TzTextBox box, object value)
		{
			box.Text = value is DateTime ? ((DateTime)value).ToShortDateString() : Convert.ToString(value);
		}
	}
}
