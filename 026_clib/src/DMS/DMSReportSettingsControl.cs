using System.Linq;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace TelbeNix
{
	/// <summary>
	/// Auswahl der Berichtsablage (DMS-Berichtseinstellungen des Mandanten) in der Druckaufgabe der Automatisierung
	/// (RenvaVex.PrintReportSetup): zeigt die Berichtsablagen des DMSManager und gibt die gewählte zurück.
	/// </summary>
	public class DMSReportSettingsControl : UserControl
	{
		#region Members
		private TzComboBox cmb_Storage;
		#endregion

		#region Constructor
		public DMSReportSettingsControl()
		{
			this.cmb_Storage = new TzComboBox();
			this.cmb_Storage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmb_Storage.DisplayMember = "Name";
			this.cmb_Storage.Dock = DockStyle.Top;
			this.Controls.Add(this.cmb_Storage);
		}
		#endregion

		#region Init / GetReportSettings
		/// <summary>Füllt die Liste mit den Berichtsablagen des Mandanten und wählt die gespeicherte (falls vorhanden);
		/// die Ablagen stehen in den DMS-Einstellungen des Mandanten, der Server wird dafür nicht gefragt.</summary>
		public void Init(IQueryManager queryManager, DMSManager manager, IDMSReportFileSettings settings)
		{
			this.cmb_Storage.Items.Clear();
			foreach (IDMSReportFileSettings item in manager.GetReportSettings())
				this.cmb_Storage.Items.Add(item);

			IDMSReportFileSettings selected = settings == null ? null :
				this.cmb_Storage.Items.Cast<IDMSReportFileSettings>().FirstOrDefault(s => s.ID == settings.ID);
			if (selected != null)
				this.cmb_Storage.SelectedItem = selected;
			else if (this.cmb_Storage.Items.Count > 0)
				this.cmb_Storage.SelectedIndex = 0;
		}

		/// <summary>Die gewählte Berichtsablage, null wenn der Mandant keine hat.</summary>
		public IDMSReportFileSettings GetReportSettings()
		{
			return this.cmb_Storage.SelectedItem as IDMSReportFileSettings;
		}
		#endregion
	}
}
