using System;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Kontenauswahl der Buchungsmasken: die Konten (Tabelle "Account" der Belegdaten) mit Nummer, Name und Währung;
	/// im Feld steht die Kontonummer, der Schlüssel ist die accountID.
	/// </summary>
	public class AccountButtonEdit : TableButtonEdit
	{
		public AccountButtonEdit() : base(true)
		{
		}

		protected override void InitControl()
		{
			base.InitControl();

			if (!DesignMode)
			{
				ButtonTextID = 520075;
				CaptionID = 520073;
			}

			AddColumn("code", TzLocalization.CreateText(101207, "Code"), true, 50);
			AddColumn("name", TzLocalization.CreateText(101208, "Name"), true, 200);
			AddColumn("currencyCode", TzLocalization.CreateText(101209, "Curr."), true, 50);
			IDColumn = "accountID";
			DefaultColumn = "code";
			SortedColumn = "code";
		}
	}
}
