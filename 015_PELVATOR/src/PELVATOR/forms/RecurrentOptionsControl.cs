using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Einstellungen für das Erzeugen der Buchungen aus wiederkehrenden Buchungen (Abgrenzungen): Ausführungsdatum,
	/// tageweise Rundung (sonst monatsweise) und, mit WithSourceFiltering, die Herkunft der wiederkehrenden Buchungen
	/// (ohne Rechnung, aus Debitoren-, aus Kreditorenrechnungen). Steht in der Seite der wiederkehrenden Buchungen
	/// (TzRecurrentTransactionNavPane) und im Dialog GenerateRecurrentOptionsForm.
	/// </summary>
	public class RecurrentOptionsControl : UserControl
	{
		#region Fields

		private TzLabel lbl_ExecutionDate;
		private TzDateTimePicker dtp_ExecutionDate;
		private TzCheckBox chb_DailyRounding;
		private TzGroupBox gb_Source;
		private TzCheckBox chb_SourceManual;
		private TzCheckBox chb_SourceDebtor;
		private TzCheckBox chb_SourceCreditor;
		private bool withSourceFiltering = true;
		private readonly TzEventLocker locker = new TzEventLocker(true, null);

		#endregion
		#region Events

		/// <summary>Ausführungsdatum, Rundung oder Herkunft wurden vom Benutzer geändert.</summary>
		public event NullEventHandler OptionsChanged;

		#endregion
		#region Constructor

		public RecurrentOptionsControl()
		{
			InitializeComponent();

			dtp_ExecutionDate.ValueChanged += new EventHandler(Option_Changed);
			chb_DailyRounding.CheckedChanged += new EventHandler(Option_Changed);
			chb_SourceManual.CheckedChanged += new EventHandler(Option_Changed);
			chb_SourceDebtor.CheckedChanged += new EventHandler(Option_Changed);
			chb_SourceCreditor.CheckedChanged += new EventHandler(Option_Changed);
		}

		#endregion
		#region Properties

		/// <summary>Datum, bis zu dem die Abgrenzungen gebucht werden.</summary>
		public DateTime ExecutionDate
		{
			get { return dtp_ExecutionDate.Value.Date; }
			set
			{
				locker.Lock();
				dtp_ExecutionDate.Value = value.Date;
				locker.Unlock();
			}
		}

		/// <summary>Die Beträge werden tageweise aufgeteilt (sonst monatsweise).</summary>
		public bool DailyRounding
		{
			get { return chb_DailyRounding.Checked; }
			set
			{
				locker.Lock();
				chb_DailyRounding.Checked = value;
				locker.Unlock();
			}
		}

		/// <summary>Die Auswahl nach Herkunft ist sichtbar (sonst gelten alle Herkünfte).</summary>
		[DefaultValue(true)]
		public bool WithSourceFiltering
		{
			get { return withSourceFiltering; }
			set
			{
				withSourceFiltering = value;
				gb_Source.Visible = value;
			}
		}

		/// <summary>
		/// Herkunft der wiederkehrenden Buchungen: PartyPerson ohne Rechnung, DebtorPerson aus Debitorenrechnungen,
		/// CreditorPerson aus Kreditorenrechnungen; ohne Auswahl nach Herkunft alle.
		/// </summary>
		public TzPersonRoleFilterEnum SourceFilter
		{
			get
			{
				if (!withSourceFiltering)
					return TzPersonRoleFilterEnum.All;
				TzPersonRoleFilterEnum filter = TzPersonRoleFilterEnum.None;
				if (chb_SourceManual.Checked)
					filter |= TzPersonRoleFilterEnum.PartyPerson;
				if (chb_SourceDebtor.Checked)
					filter |= TzPersonRoleFilterEnum.DebtorPerson;
				if (chb_SourceCreditor.Checked)
					filter |= TzPersonRoleFilterEnum.CreditorPerson;
				return filter;
			}
		}

		#endregion
		#region Methods

		/// <summary>Ausführungsdatum: heute, begrenzt auf das Geschäftsjahr.</summary>
		public void SetExecutionDate(DradaVel.FiscalYear fiscalYear)
		{
			DateTime date = DateTime.Today;
			if (fiscalYear != null)
			{
				if (date > fiscalYear.DateUntil)
					date = fiscalYear.DateUntil;
				if (date < fiscalYear.DateFrom)
					date = fiscalYear.DateFrom;
				dtp_ExecutionDate.MinValue = fiscalYear.DateFrom;
				dtp_ExecutionDate.MaxValue = fiscalYear.DateUntil;
			}
			ExecutionDate = date;
		}

		private void Option_Changed(object sender, EventArgs e)
		{
			if (locker.Unlocked && OptionsChanged != null)
				OptionsChanged();
		}

		private void InitializeComponent()
		{
			lbl_ExecutionDate = new TzLabel();
			dtp_ExecutionDate = new TzDateTimePicker();
			chb_DailyRounding = new TzCheckBox();
			gb_Source = new TzGroupBox();
			chb_SourceManual = new TzCheckBox();
			chb_SourceDebtor = new TzCheckBox();
			chb_SourceCreditor = new TzCheckBox();
			gb_Source.SuspendLayout();
			SuspendLayout();

			lbl_ExecutionDate.Location = new Point(4, 8);
			lbl_ExecutionDate.Size = new Size(110, 20);
			lbl_ExecutionDate.Text = TzLocalization.CreateText(35857, "Execution date");

			dtp_ExecutionDate.Location = new Point(118, 6);
			dtp_ExecutionDate.Size = new Size(110, 20);
			dtp_ExecutionDate.Format = DateTimePickerFormat.Short;
			dtp_ExecutionDate.TabIndex = 0;

			chb_DailyRounding.Location = new Point(4, 34);
			chb_DailyRounding.Size = new Size(224, 20);
			chb_DailyRounding.Text = TzLocalization.CreateText(35858, "Daily rounding");
			chb_DailyRounding.TabIndex = 1;

			chb_SourceManual.Location = new Point(8, 18);
			chb_SourceManual.Size = new Size(200, 20);
			chb_SourceManual.Checked = true;
			chb_SourceManual.Text = TzLocalization.CreateText(35859, "Automatic transactions");
			chb_SourceDebtor.Location = new Point(8, 40);
			chb_SourceDebtor.Size = new Size(200, 20);
			chb_SourceDebtor.Checked = true;
			chb_SourceDebtor.Text = TzLocalization.CreateText(35860, "Sales invoices");
			chb_SourceCreditor.Location = new Point(8, 62);
			chb_SourceCreditor.Size = new Size(200, 20);
			chb_SourceCreditor.Checked = true;
			chb_SourceCreditor.Text = TzLocalization.CreateText(35861, "Purchase invoices");

			gb_Source.Controls.Add(chb_SourceManual);
			gb_Source.Controls.Add(chb_SourceDebtor);
			gb_Source.Controls.Add(chb_SourceCreditor);
			gb_Source.Location = new Point(4, 60);
			gb_Source.Size = new Size(224, 88);
			gb_Source.Text = TzLocalization.CreateText(35862, "Source");
			gb_Source.TabIndex = 2;

			Controls.Add(lbl_ExecutionDate);
			Controls.Add(dtp_ExecutionDate);
			Controls.Add(chb_DailyRounding);
			Controls.Add(gb_Source);
			Name = "RecurrentOptionsControl";
			Size = new Size(240, 152);
			gb_Source.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}
}
