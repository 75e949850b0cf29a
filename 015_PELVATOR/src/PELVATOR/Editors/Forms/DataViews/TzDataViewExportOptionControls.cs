namespace PelvaTor
{
	using System;
	using System.Windows.Forms;
	using PelriDor;
	using IxtaVik;

	/// <summary>
	/// Optionen des Datenansichts-Exports der Parteien (TzFormDataViewExport, Exportart Party): ob der Server
	/// die exportierten Daten vor dem Import in die anderen Mandanten prüft (ImportSettings.checkExportedDS).
	/// </summary>
	public class TzPartyDataViewOptions : UserControl, IDataViewExportOptions
	{
		private readonly TzCheckBox chb_CheckCompatibility = new TzCheckBox();

		public TzPartyDataViewOptions()
		{
			chb_CheckCompatibility.Name = "chb_CheckCompatibility";
			chb_CheckCompatibility.Text = "Check compatibility";
			chb_CheckCompatibility.Checked = true;
			chb_CheckCompatibility.Dock = DockStyle.Top;
			this.Controls.Add(chb_CheckCompatibility);
			this.Height = 28;
		}

		public bool checkCompatibility
		{
			get { return chb_CheckCompatibility.Checked; }
		}

		public DateTime date_vatFrom
		{
			get { return DateTime.Now; }
		}

		public TzFilter ignoreFilter
		{
			get { return TzFilter.EmptyFilter; }
		}

		public TzDocHandlingKind docHandlingKind
		{
			get { return TzDocHandlingKind.TakeToDeal; }
		}
	}

	/// <summary>
	/// Optionen des Exports der MWST-Codes (Exportart VAT): ab welchem Datum die Codes in den anderen Mandanten
	/// gelten (ImportSettings.dateFrom).
	/// </summary>
	public class TzVatDataViewOptions : UserControl, IDataViewExportOptions
	{
		private readonly TzLabel lbl_DateFrom = new TzLabel();
		private readonly TzDateTimePicker dtp_DateFrom = new TzDateTimePicker();

		public TzVatDataViewOptions()
		{
			lbl_DateFrom.Text = "Valid from";
			lbl_DateFrom.Dock = DockStyle.Left;
			lbl_DateFrom.Width = 120;
			dtp_DateFrom.Name = "dtp_DateFrom";
			dtp_DateFrom.Dock = DockStyle.Fill;
			dtp_DateFrom.Value = DateTime.Today;
			this.Controls.Add(dtp_DateFrom);
			this.Controls.Add(lbl_DateFrom);
			this.Height = 28;
		}

		public bool checkCompatibility
		{
			get { return true; }
		}

		public DateTime date_vatFrom
		{
			get { return dtp_DateFrom.Value.Date; }
		}

		public TzFilter ignoreFilter
		{
			get { return TzFilter.EmptyFilter; }
		}

		public TzDocHandlingKind docHandlingKind
		{
			get { return TzDocHandlingKind.TakeToDeal; }
		}
	}

	/// <summary>
	/// Optionen des Exports der Buchungen (Exportart Transaction): was mit Buchungen geschieht, deren Beleg im
	/// Zielmandanten schon besteht (ImportSettings.docHandlingKind: neu, überschreiben, bestehende verwenden, ignorieren).
	/// </summary>
	public class TzTransactionDataViewOptions : UserControl, IDataViewExportOptions
	{
		private readonly TzLabel lbl_DocHandling = new TzLabel();
		private readonly ComboBox cmb_DocHandling = new ComboBox();

		public TzTransactionDataViewOptions()
		{
			lbl_DocHandling.Text = "Existing document";
			lbl_DocHandling.Dock = DockStyle.Left;
			lbl_DocHandling.Width = 120;
			cmb_DocHandling.Name = "cmb_DocHandling";
			cmb_DocHandling.Dock = DockStyle.Fill;
			cmb_DocHandling.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (TzDocHandlingKind kind in new[] { TzDocHandlingKind.New, TzDocHandlingKind.Override, TzDocHandlingKind.UseExisting, TzDocHandlingKind.Ignore, TzDocHandlingKind.NewAll })
				cmb_DocHandling.Items.Add(new DocHandlingItem(kind));
			cmb_DocHandling.SelectedIndex = 0;
			this.Controls.Add(cmb_DocHandling);
			this.Controls.Add(lbl_DocHandling);
			this.Height = 28;
		}

		public bool checkCompatibility
		{
			get { return true; }
		}

		public DateTime date_vatFrom
		{
			get { return DateTime.Now; }
		}

		public TzFilter ignoreFilter
		{
			get { return TzFilter.EmptyFilter; }
		}

		public TzDocHandlingKind docHandlingKind
		{
			get { return ((DocHandlingItem)cmb_DocHandling.SelectedItem).Kind; }
		}

		/// <summary>Eintrag der Auswahl mit dem lokalisierten Text der Art.</summary>
		private class DocHandlingItem
		{
			public readonly TzDocHandlingKind Kind;

			public DocHandlingItem(TzDocHandlingKind kind)
			{
				Kind = kind;
			}

			public override string ToString()
			{
				return TzLocalization.GetEnumText(Kind);
			}
		}
	}
}
