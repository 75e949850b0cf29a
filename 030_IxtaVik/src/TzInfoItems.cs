using System;

namespace IxtaVik
{
	/// <summary>
	/// Felder einer TzInfo nach ihrem Typ (TzInfo.AddField legt sie an): die Navigationsseiten (015 TzBudgetNavPane)
	/// lesen die Felder einer Info als TzIntItem, TzStringItem bzw. TzBoolItem.
	/// </summary>
	public class TzIntItem : TzDataCell
	{
		internal TzIntItem(TzDataColumn column) : base(column) { }
	}

	/// <summary>Textfeld einer TzInfo</summary>
	public class TzStringItem : TzDataCell
	{
		internal TzStringItem(TzDataColumn column) : base(column) { }
	}

	/// <summary>Ja/Nein-Feld einer TzInfo</summary>
	public class TzBoolItem : TzDataCell
	{
		internal TzBoolItem(TzDataColumn column) : base(column) { }
	}
}
