using System;
using System.ComponentModel;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Mandanteneigenschaften: der verlorene Teil der Klasse (Felder, Konstruktor, Aufbau, Zustand der
	/// Dokumentverwaltung), geschrieben aus den Aufrufen in FillData (Forms/Clients/TzFormClientDetail.cs) und
	/// den Ereignissen (Sources/Client/BatchEngine/TzFormClientDetail.cs).
	/// </summary>
	public partial class TzFormClientDetail
	{
		#region Fields

		private IContainer components = new Container();
		private readonly TzClient netClient;
		private TzClientDataRow clientInfo = new TzClientDataRow();
		private TzClientConfig clientConfig;
		private EInvoiceManager eInvoiceManager;
		private TzDWIntegrationManager docuWareManager;
		private DMSManager _dmsManager;
		private object _addonsData;
		private Timer timer;
		private ErrorProvider errorProvider;
		private readonly TzEventLocker lockPassKey = new TzEventLocker();
		private DateTime date_mandalink;
		private string prevName = string.Empty;
		// Sekunden bis zum selbsttätigen Speichern (ClientAction.TIMER)
		private int counter;
		private bool isAnyDMSUsed;
		// true, sobald der Benutzer nach dem Öffnen zum Fenster kommt: das selbsttätige Speichern hört auf
		private bool isActivated;
		private bool isShown;
		private ClientAction action;

		#endregion
		#region Constructor

		public TzFormClientDetail(TzClient netClient)
			: base()
		{
			this.netClient = netClient;
		}

		#endregion
		#region Overridables

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();

			errorProvider = new ErrorProvider(components);
			timer = new Timer(components);
			timer.Interval = 1000;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			isShown = true;
			CheckClient();
			// Nach einem Import: Speichern nach einigen Sekunden, solange der Benutzer nicht eingreift
			if ((action & ClientAction.TIMER) == ClientAction.TIMER)
			{
				counter = 10;
				btn_Save.Text = String.Format("{0} ({1})", TzLocalization.CreateText(3402, "Save"), counter);
				timer.Tick += timer_Tick;
				timer.Start();
			}
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (isShown)
				isActivated = true;
		}

		#endregion
		#region Document management

		/// <summary>
		/// Gibt die Felder der Dokumentverwaltung nach den gewählten Modulen frei (Eingangsordner, Scan,
		/// E-Rechnungen, DocuWare).
		/// </summary>
		private void CheckDocManagementControls()
		{
			bool inbox = chb_ActivateInbox.Checked;
			gb_DebtorInboxPath.Enabled = inbox;
			gb_CreditorInboxPath.Enabled = inbox;

			bool eInvoice = chb_UseEInvoice.Checked;
			gb_EInvoiceCredentials.Enabled = eInvoice;
			gb_EInvoiceProvider.Enabled = eInvoice;
			gb_EInvoiceInbox.Enabled = eInvoice;
			btn_CheckConnection.Enabled = eInvoice
				&& tb_userName.Text.Trim().Length > 0
				&& tb_AccountNum.Text.Trim().Length > 0;

			bool docuWare = chb_UseDocuware.Checked;
			gb_DocuwareAction.Enabled = docuWare;
			dwControl.Enabled = docuWare;
		}

		/// <summary>
		/// Der E-Rechnungs-Manager fragt nach den Zugangsdaten: Seite der E-Rechnungen zeigen und die Eingaben prüfen.
		/// </summary>
		DialogResult IEinvoiceManager.SetCredentials()
		{
			if (treeViewPanel.SelectedPanel != einvoices)
			{
				treeViewPanel.SelectedPanel = einvoices;
			}
			tb_userName.Focus();
			return CheckEInvoiceCredentials() ? DialogResult.OK : DialogResult.Cancel;
		}

		#endregion
	}
}
