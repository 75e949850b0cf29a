using System;
using System.Threading;
using System.Windows.Forms;
using PelvaTor.Classes;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Controls
{
	/// <summary>Eine Firma ist im Firmenverzeichnis gewählt (companySettings null: nur die Kurzangaben der Suche).</summary>
	public delegate void SelectedCompanyChangedEventHandler(CompanyDescription company, CompanySettings companySettings);

	/// <summary>
	/// Eingabefeld für den Namen einer Firma: F3 (oder Enter nach mindestens fünf Zeichen) sucht den Namen im
	/// Firmenverzeichnis (MelroVik, FormSearchCompany); die gewählte Firma steht danach im Feld und wird gemeldet.
	/// </summary>
	public class CompanyControl : TzTextBox
	{
		#region Fields

		private const int MinSearchLength = 5;
		private bool m_Searching;

		#endregion

		#region Events

		/// <summary>Der Benutzer hat eine Firma aus dem Verzeichnis gewählt.</summary>
		public event SelectedCompanyChangedEventHandler SelectedCompanyChanged;

		#endregion

		#region Properties

		/// <summary>Die zuletzt gewählte Firma (null: keine oder der Text wurde danach geändert).</summary>
		public CompanyDescription CompanyDescription { get; private set; }

		/// <summary>Die vollständigen Angaben der gewählten Firma, wenn sie schon gelesen sind (sonst null).</summary>
		public CompanySettings CompanySettings { get; private set; }

		#endregion

		#region Overrides

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (!ReadOnly && (e.KeyCode == Keys.F3 || (e.KeyCode == Keys.Enter && Text.Trim().Length >= MinSearchLength && CompanyDescription == null)))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				SearchCompany();
				return;
			}
			base.OnKeyDown(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// ein geänderter Name gehört nicht mehr zur gewählten Firma
			if (!m_Searching && CompanyDescription != null && Text.Trim() != (CompanyDescription.CompanyName ?? string.Empty).Trim())
			{
				CompanyDescription = null;
				CompanySettings = null;
			}
			base.OnTextChanged(e);
		}

		#endregion

		#region Methods

		/// <summary>Sucht den Text im Firmenverzeichnis; true, wenn der Benutzer eine Firma gewählt hat.</summary>
		public bool SearchCompany()
		{
			if (!MelroVikManager.IsAvailable)
				return false;
			CompanyDescription company = CompanyDescription;
			if (!MelroVikManager.SearchCompany(FindForm(), ref company, Text.Trim(), CancellationToken.None) || company == null)
				return false;
			m_Searching = true;
			try
			{
				CompanyDescription = company;
				CompanySettings = null;
				Text = company.CompanyName;
			}
			finally
			{
				m_Searching = false;
			}
			SelectedCompanyChanged?.Invoke(company, null);
			return true;
		}

		#endregion
	}
}
