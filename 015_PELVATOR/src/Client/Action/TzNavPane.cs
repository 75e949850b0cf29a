#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	#region Navigation pane

	/// <summary>
	/// Seite (Navigationsbereich) des Hauptfensters TzClientUI: ihr Bereich links (m_Panel) mit Auswahlknöpfen und
	/// Verknüpfungen, ihre Daten rechts im Datenbereich (meist über einen TzDataViewManager, dataViewManager). Sie ist zugänglich,
	/// wenn ihre Lizenzposition lizenziert und ihr Rechtebereich dem Benutzer erlaubt ist; solange sie gewählt ist,
	/// folgt sie dem Wechsel von Mandant, Geschäftsjahr und MWST-Periode.
	/// </summary>
	public class TzNavPane : UIPaneItem, ITzAccessItem
	{
		#region Fields

		/// <summary>True, sobald die Seite verlassen ist (laufende Abfragen der Seite brechen dann ab); InitMode setzt es zurück.</summary>
		protected bool isDone = true;

		protected UI ui;
		protected TzClient client;
		protected Panel m_Panel;
		protected ModeActionEnum actionEnum = ModeActionEnum.None;
		protected Enum licenseItemType;
		protected Enum accessArea;
		protected TzHelpTopic helpID;
		/// <summary>Der Datenansichts-Manager der Seite (Liste im Datenbereich).</summary>
		protected TzDataViewManager dataViewManager;
		/// <summary>Die Auswahlknöpfe der Seite; ein Wechsel ruft RBMethod.</summary>
		protected List<TzRadioButton> rbuttons = new List<TzRadioButton>();
		/// <summary>True, während die Seite nach einem Wechsel von Mandant oder Geschäftsjahr neu liest.</summary>
		protected bool afterClientChanged;
		private bool controlDone;

		#endregion
		#region Constructors

		public TzNavPane()
			: this(false, null, TzLicenseItemType.NONE, TzAccessArea.NONE, TzHelpTopic.None)
		{
		}
		public TzNavPane(UI ui, ModeActionEnum actionEnum, Enum licenseItemType, Enum accessArea, TzHelpTopic helpID)
			: this(false, ui, licenseItemType, accessArea, helpID)
		{
			this.actionEnum = actionEnum;
			InitControl();
		}
		/// <summary>
		/// autoInit=false: die Seite ruft InitControl selbst (nach dem Setzen ihrer Felder).
		/// </summary>
		public TzNavPane(bool autoInit, UI ui, Enum licenseItemType, Enum accessArea, TzHelpTopic helpID)
			: base(ui)
		{
			this.ui = ui;
			this.client = TzClient.Instance;
			this.licenseItemType = licenseItemType;
			this.accessArea = accessArea;
			this.helpID = helpID;

			m_Panel = new Panel();
			m_Panel.Dock = DockStyle.Fill;
			m_Panel.AutoScroll = true;
			this.Controls.Add(m_Panel);

			if (autoInit)
				InitControl();
		}

		#endregion
		#region Properties

		/// <summary>Das Hauptfenster der Seite.</summary>
		public new UI Parent
		{
			get { return ui; }
		}
		/// <summary>True, solange die Seite gewählt ist (ihre Daten stehen im Datenbereich).</summary>
		public bool Selected
		{
			get { return IsActive; }
		}
		public TzGridPane GridPane
		{
			get { return dataViewManager == null ? null : dataViewManager.GridPane; }
		}
		/// <summary>True: die Seite merkt sich ihre [TzConfigItem]-Eigenschaften (Auswahl) in der Konfiguration.</summary>
		public virtual bool SaveConfigState
		{
			get { return false; }
		}
		public override Enum ActionEnum
		{
			get { return actionEnum; }
		}
		public override TzHelpTopic HelpTopic
		{
			get { return helpID; }
			set { helpID = value; }
		}
		/// <summary>Lizenzposition und Rechtebereich der Seite (TzAccessManager).</summary>
		public Enum[] ItemEnums
		{
			get { return new Enum[] { licenseItemType, accessArea }; }
		}
		/// <summary>True, wenn der Benutzer die Seite sehen darf.</summary>
		public override bool Accessed
		{
			get { return TzAccessManager.Accessed(this); }
		}

		#endregion
		#region Control

		/// <summary>Aufbau der Seite (ihr Bereich links); Nachfahren rufen base.InitControl() und dann InitializeComponent().</summary>
		protected virtual void InitControl()
		{
			controlDone = false;
			TzTypesSettings.OnDebugModeChanged += OnDebugModeChanged;
			// der Name der Seite für die Navigationsleiste gleich, die übrigen Texte in OnCreateControl
			LocalizeTitle();
		}
		/// <summary>Die Texte, wenn die Seite erstmals angezeigt wird: erst dann stehen die Controls der Nachfahren
		/// (ihr InitializeComponent folgt auf base.InitControl()).</summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			Localization();
		}
		/// <summary>Abbau der Seite; einmal beim Entsorgen.</summary>
		protected virtual void DoneControl()
		{
			TzTypesSettings.OnDebugModeChanged -= OnDebugModeChanged;
		}
		/// <summary>Setzt die Texte der Seite (TextID der Controls); ohne TextID den Text der Seitenart.</summary>
		protected virtual void Localization()
		{
			LocalizeTitle();
		}
		private void LocalizeTitle()
		{
			if (TextID == 0 && actionEnum != ModeActionEnum.None)
				Text = TzLocalization.GetEnumText(actionEnum, false);
		}
		protected virtual void OnDebugModeChanged()
		{
		}

		#endregion
		#region Mode

		/// <summary>Die Seite wird gewählt: Konfiguration laden, den Wechseln folgen, Auswahlknöpfe anschliessen.</summary>
		protected override void InitMode()
		{
			isDone = false;
			client = TzClient.Instance;
			if (SaveConfigState)
				TzConfigManager.Instance.LoadItem(this);

			TzClient.BeforeChangeClient += TzClient_BeforeChangeClient;
			TzClient.ClientChanged += TzClient_ClientChanged;
			TzClient.AfterChangeClient += TzClient_AfterChangeClient;
			TzClient.BeforeChangeFiscalYear += TzClient_BeforeChangeFiscalYear;
			TzClient.FiscalYearChanged += TzClient_FiscalYearChanged;
			TzClient.AfterChangeFiscalYear += TzClient_AfterChangeFiscalYear;
			TzClient.VATPeriodChanged += TzClient_VATPeriodChanged;

			foreach (TzRadioButton button in rbuttons)
				button.CheckedChanged += RadioButton_CheckedChanged;
		}
		/// <summary>Die Seite wird verlassen: Auswahl merken, Ereignisse lösen, Datenansicht abbauen.</summary>
		protected override void DoneMode()
		{
			isDone = true;
			BeforeDoneMode();

			foreach (TzRadioButton button in rbuttons)
				button.CheckedChanged -= RadioButton_CheckedChanged;

			TzClient.BeforeChangeClient -= TzClient_BeforeChangeClient;
			TzClient.ClientChanged -= TzClient_ClientChanged;
			TzClient.AfterChangeClient -= TzClient_AfterChangeClient;
			TzClient.BeforeChangeFiscalYear -= TzClient_BeforeChangeFiscalYear;
			TzClient.FiscalYearChanged -= TzClient_FiscalYearChanged;
			TzClient.AfterChangeFiscalYear -= TzClient_AfterChangeFiscalYear;
			TzClient.VATPeriodChanged -= TzClient_VATPeriodChanged;

			if (SaveConfigState)
				TzConfigManager.Instance.SaveItem(this);

			DoneDVManager();
		}
		/// <summary>Vor dem Abbau der Seite (die Daten sind noch da).</summary>
		protected virtual void BeforeDoneMode()
		{
		}
		/// <summary>Darf die Seite verlassen werden? False hält sie (ungespeicherte Daten).</summary>
		protected virtual bool OnCancelChangeMode()
		{
			return false;
		}

		#endregion
		#region Data view

		/// <summary>Legt die Datenansicht an (Nachfahre: dataViewManager = new ...; dann base) und wählt die Auswahl.</summary>
		protected virtual void InitDVManager(TzDVStateEnum initState)
		{
		}
		/// <summary>Baut die Datenansicht ab.</summary>
		protected virtual void DoneDVManager()
		{
			if (dataViewManager != null)
			{
				if (ui != null)
					ui.DataControlRemove(dataViewManager.GridPane, false);
				dataViewManager.Dispose();
				dataViewManager = null;
			}
		}
		/// <summary>Ein Auswahlknopf hat gewechselt: die Liste nach der Auswahl lesen (Nachfahre).</summary>
		protected virtual void RBMethod()
		{
		}
		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			TzRadioButton button = sender as TzRadioButton;
			if (button != null && button.Checked && Selected)
				RBMethod();
		}

		#endregion
		#region Client, fiscal year and VAT period

		protected virtual void OnBeforeClientChanged()
		{
		}
		/// <summary>Der Mandant hat gewechselt: die gewählte Auswahl neu lesen.</summary>
		protected virtual void OnClientChanged()
		{
			if (dataViewManager != null && rbuttons.Exists(b => b.Checked))
				RBMethod();
		}
		protected virtual void OnAfterClientChanged()
		{
		}
		protected virtual void OnBeforeFiscalYearChanged()
		{
		}
		/// <summary>Das Geschäftsjahr hat gewechselt: wie beim Mandanten.</summary>
		protected virtual void OnFiscalYearChanged()
		{
			OnClientChanged();
		}
		protected virtual void OnAfterFiscalYearChanged()
		{
		}
		protected virtual void OnVatPeriodChanged()
		{
		}
		/// <summary>Nach einem Import in den Mandanten.</summary>
		protected virtual void OnImport()
		{
		}

		private void TzClient_BeforeChangeClient(object sender, EventArgs e)
		{
			OnBeforeClientChanged();
		}
		private void TzClient_ClientChanged(object sender, EventArgs e)
		{
			afterClientChanged = true;
			try
			{
				OnClientChanged();
			}
			finally
			{
				afterClientChanged = false;
			}
		}
		private void TzClient_AfterChangeClient(object sender, EventArgs e)
		{
			OnAfterClientChanged();
		}
		private void TzClient_BeforeChangeFiscalYear(object sender, EventArgs e)
		{
			OnBeforeFiscalYearChanged();
		}
		private void TzClient_FiscalYearChanged(object sender, EventArgs e)
		{
			afterClientChanged = true;
			try
			{
				OnFiscalYearChanged();
			}
			finally
			{
				afterClientChanged = false;
			}
		}
		private void TzClient_AfterChangeFiscalYear(object sender, EventArgs e)
		{
			OnAfterFiscalYearChanged();
		}
		private void TzClient_VATPeriodChanged(object sender, EventArgs e)
		{
			OnVatPeriodChanged();
		}

		#endregion
		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && !controlDone)
			{
				controlDone = true;
				DonePane();
				DoneControl();
			}
			base.Dispose(disposing);
		}

		#endregion
	}

	#endregion
}
