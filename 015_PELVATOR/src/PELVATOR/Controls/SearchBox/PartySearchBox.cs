using System;
using System.ComponentModel;
using IxtaVik;
using PelvaTor.Controls.SearchBox.Services;
using PelvaTor.Controls.SearchBox.ViewModel;

namespace PelvaTor.Controls.SearchBox
{
	/// <summary>
	/// Suchfeld der Parteien (Rechnungsmaske, Abgleich der Zahlungen): sucht in Nummer, Name, Kurzname und freier
	/// Nummer der Parteien des Mandanten, eingeschränkt auf die Rolle PersonRole (Debitor/Kreditor).
	/// </summary>
	public class PartySearchBox : SearchBoxControl
	{
		private TzPersonRole personRole = TzPersonRole.Undefined;

		static PartySearchBox()
		{
			TzReactiveWinForms.Register();
		}

		public PartySearchBox(Action<SearchBoxControl> configureAction) : base(configureAction)
		{
		}

		/// <summary>Die Rolle der gesuchten Parteien; ein Wechsel leert die gelesenen Treffer.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TzPersonRole PersonRole
		{
			get { return personRole; }
			set
			{
				if (personRole == value)
					return;
				personRole = value;
				if (ViewModel != null)
					Reset(true);
			}
		}

		protected override ISearchService GetSearchService()
		{
			return new PartyTableSearchService(() => personRole);
		}

		/// <summary>Spalten der Trefferliste (Texte wie im Parteifeld PartyButtonEdit); angezeigt wird der Name.</summary>
		protected override void OnConfigureModel()
		{
			base.OnConfigureModel();
			ViewModel.Columns = new[]
			{
				new GridColumn("partyNum", TzLocalization.CreateText(107202, "Party #"), 12),
				new GridColumn("name", TzLocalization.CreateText(107204, "Name"), 30),
				new GridColumn("shortName", TzLocalization.CreateText(107203, "Short Name"), 15),
				new GridColumn("zip", TzLocalization.CreateText(26809, "ZIP Code"), 10),
				new GridColumn("city", TzLocalization.CreateText(26810, "City"), 15),
				new GridColumn("address1", TzLocalization.CreateText(26811, "Address"), 18),
			};
			ViewModel.DisplayColumnName = string.IsNullOrEmpty(DisplayColumnName) ? "name" : DisplayColumnName;
		}

		/// <summary>
		/// Öffnet das Parteifenster mit der Partei partyID, ohne (-1) mit der gewählten Partei; ist keine gewählt,
		/// mit einer neuen Partei.
		/// </summary>
		public void ShowProperties(int partyID = -1)
		{
			TzClient client = TzClient.Instance;
			if (client == null)
				return;
			int id = partyID > 0 ? partyID : SelectedID;
			if (id > 0)
				client.GetParty(id);
			else
				client.NewParty();
		}
	}
}
