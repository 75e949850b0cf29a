#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Grundlage der Belegmasken (einfache und Sammelbuchung, Rechnungen, Zahlungen, Zahlungsläufe), die das
	/// Buchungsfenster TzTransactionForm zeigt: der Belegkopf (Belegart, Nummernkreis mit Belegnummer, Belegdatum,
	/// Differenz, Speichern) auf panel2, der Belegdatensatz TransactionInfo und der Ablauf
	/// FillTransactionBegin / FillTransaction / FillTransactionEnd beim Laden und SaveTransaction / OnBeforeSaveTransaction /
	/// OnSaveTransaction beim Speichern. Die Masken setzen ihre Felder in InitEditor auf (InitializeComponent).
	/// </summary>
	public class TzTransactionEditor : UserControl, IQFocusControl
	{
		#region SaveEvent

		/// <summary>Was nach dem Speichern geschieht.</summary>
		public enum SaveEvent
		{
			None,
			/// <summary>Nach dem Speichern die Abgrenzungsbuchungen erzeugen (wiederkehrende Buchungen).</summary>
			GenerateAccrualTransactions,
			/// <summary>Nach dem Speichern einer Rechnung die einmalige Abgrenzung erfassen (Rechnungsmaske).</summary>
			SingleAccrual,
			/// <summary>Nach dem Speichern einer Rechnung die periodische Abgrenzung erfassen (Rechnungsmaske).</summary>
			PeriodicalAccrual,
		}


		#endregion
		#region Fields

		protected IContainer components;

		/// <summary>Die ganze Maske (Belegkopf und Felder der Maske).</summary>
		protected TzPanel panel2;
		/// <summary>Fuss der Maske.</summary>
		protected TzPanel panel3;
		/// <summary>Bereich der Masken über dem Belegkopf (leer: ohne Höhe).</summary>
		protected TzPanel panel1;
		/// <summary>Zusätze der Masken unter ihren Feldern (leer: ohne Höhe).</summary>
		protected TzPanel panelAddons;

		protected TzLabel lbl_DocType;
		protected TzLabel lbl_DocNumber;
		protected TzLabel lbl_Date;
		protected TzLabel lbl_Difference;
		protected TzTextBox tb_DocType;
		protected TzNumRangeButtonEdit be_NumberRange;
		protected TzDateTimeJoker dtp_DocumentDate;
		protected TzTextBox edit_Difference;
		protected TzPopupButton btn_SaveTransaction;

		/// <summary>Reihenfolge, Sichtbarkeit und Pflicht der Felder (Einstellungen des Benutzers).</summary>
		protected TzControlSettingsComponent csc;

		/// <summary>Der Client (Serververbindung) des Fensters.</summary>
		protected TzClient client;

		/// <summary>Der Belegdatensatz (Tabelle Transaction).</summary>
		protected TzDataRow TransactionInfo = new TzDataRow(TzTable.Transaction);

		/// <summary>Die MWST-Codes der Belegdaten.</summary>
		protected DataTable dt_VAT;

		/// <summary>Gesperrt, solange die Buchungen eines Kontos gelesen werden.</summary>
		protected TzEventLocker lockGetAccPostings = new TzEventLocker(true, null);
		/// <summary>Gesperrt, solange die Maske ihre Felder selbst setzt.</summary>
		protected TzEventLocker controlLocker = new TzEventLocker(true, null);

		/// <summary>Art der Maske, unter der das Fenster sie geöffnet hat.</summary>
		protected TzTransactionEditorType editorType;
		/// <summary>Was nach dem Speichern geschieht.</summary>
		protected SaveEvent saveEvent = SaveEvent.None;

		/// <summary>Die Maske kann als Vorlage gespeichert werden.</summary>
		protected bool isTemplateVisibility;
		/// <summary>Grösse, auf die das Fenster die Maske stellt.</summary>
		protected int defWidth;
		protected int defHeight;
		/// <summary>Das Fenster darf in der Grösse verändert werden.</summary>
		protected bool sizable = true;
		/// <summary>Die Wahl eines Kontos zeigt dessen Buchungen im Kontofenster.</summary>
		protected bool WithAccountsForm;
		/// <summary>Die Maske kann Belege aus der Belegerkennung (TordaVo) übernehmen.</summary>
		protected bool isTordaVoVisibility = true;
		/// <summary>Der Beleg entsteht aus einem Bericht (Speichern über den Befehl der Berichtsbuchungen).</summary>
		protected bool wasCreatedFromReport;
		/// <summary>Dialog, den das Fenster nach dem Speichern zeigt (z. B. Abgrenzungen erzeugen); null: keiner.</summary>
		protected Action<TzTransactionForm> PostSaveDialog;

		private readonly TzTransactionForm transactionForm;
		private bool isDataLoading;
		private bool allreadyStarted;
		private bool vatVisible;
		private bool? vatRequired;
		private DataSet loadedData;

		#endregion
		#region Events

		/// <summary>Ein Konto wurde in einem Kontenfeld gewählt (für das Kontofenster).</summary>
		public event EventHandler AccountSelected;

		#endregion
		#region Constructor

		public TzTransactionEditor()
		{
		}

		public TzTransactionEditor(TzTransactionForm form)
		{
			transactionForm = form;
			client = TzClient.Instance;
			InitEditor();
			Localization();
			LoadControlSettings();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SaveControlSettings();
				DoneEditor();
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Properties

		/// <summary>Das Buchungsfenster, das die Maske zeigt.</summary>
		public TzTransactionForm TransactionForm
		{
			get { return transactionForm; }
		}
		/// <summary>Belegart der Maske (Wert von transactionTypeFID beim Speichern).</summary>
		public virtual TzTransactionType TransactionType
		{
			get { return TzTransactionType.Simple; }
		}
		/// <summary>Art der Maske, unter der das Fenster sie geöffnet hat.</summary>
		public TzTransactionEditorType EditorType
		{
			get { return editorType; }
			set { editorType = value; }
		}
		/// <summary>Der Beleg ist neu (noch nicht gespeichert).</summary>
		protected bool IsNewTransaction
		{
			get { return TransactionInfo.Guid == Guid.Empty; }
		}
		/// <summary>Die Maske wird gerade gefüllt (Änderungen der Felder kommen nicht vom Benutzer).</summary>
		protected bool IsDataLoading
		{
			get { return isDataLoading; }
		}
		/// <summary>Der Benutzer hat mit der Eingabe begonnen (das Fenster fragt vor dem Verwerfen).</summary>
		public virtual bool AllreadyStarted
		{
			get { return allreadyStarted; }
			set { allreadyStarted = value; }
		}
		/// <summary>Die Schaltfläche Speichern ist frei.</summary>
		protected virtual bool SaveEnabled
		{
			get { return btn_SaveTransaction.Enabled; }
			set
			{
				btn_SaveTransaction.Enabled = value;
				if (TransactionForm != null)
					TransactionForm.SetSaveEnabled(value);
			}
		}
		/// <summary>Belegdatum.</summary>
		public DateTime DocumentDate
		{
			get { return dtp_DocumentDate.Value.Date; }
			set { dtp_DocumentDate.Value = value.Date; }
		}
		/// <summary>Frühestes Belegdatum (Beginn des Geschäftsjahres).</summary>
		protected DateTime DocumentDateMimimum
		{
			get { return dtp_DocumentDate.MinValue; }
			set { dtp_DocumentDate.MinValue = value; }
		}
		/// <summary>Spätestes Belegdatum (Ende des Geschäftsjahres).</summary>
		protected DateTime DocumentDateMaximum
		{
			get { return dtp_DocumentDate.MaxValue; }
			set { dtp_DocumentDate.MaxValue = value; }
		}
		/// <summary>Der Mandant rechnet die MWST ab.</summary>
		protected bool VATRequired
		{
			get
			{
				if (vatRequired.HasValue)
					return vatRequired.Value;
				return client != null && client.Client != null && client.Client[TzClientFilter.vatRequired].BooleanValue;
			}
			// Masken ohne MWST (wiederkehrende Buchungen) schalten sie für sich ab
			set { vatRequired = value; }
		}
		/// <summary>Der Mandant rechnet die MWST nach Saldosteuersätzen ab.</summary>
		protected bool VATSimplefied
		{
			get { return client != null && client.Client != null && client.Client[TzClientFilter.vatSimplefied].BooleanValue; }
		}
		/// <summary>Die MWST-Felder sind sichtbar.</summary>
		protected bool VATVisible
		{
			get { return vatVisible; }
			set { vatVisible = value; }
		}
		/// <summary>Nach dem Wechsel der MWST-Periode beginnt das Fenster einen neuen Beleg (wenn noch nichts erfasst ist).</summary>
		public virtual bool CallNewTransactionWhenVatPeriodChanged
		{
			get { return true; }
		}
		/// <summary>Die Wahl eines Kontos setzt dessen MWST-Code.</summary>
		public virtual bool VATAutoDefault
		{
			get { return true; }
		}
		/// <summary>Das Feld mit dem Fokus (für Vorlagen und die Rückkehr ins Fenster).</summary>
		public Control FocusedControl
		{
			get { return GetFocusedControl(); }
		}
		/// <summary>Der Beleg mit seinen Buchungen, wie ihn die Maske zeigt (OnFillPostings).</summary>
		public DradaVel.Transaction Transaction
		{
			get
			{
				DradaVel.Transaction transaction = new DradaVel.Transaction();
				transaction.Import(TransactionInfo);
				transaction[TzTransactionFilter.docType].Value = tb_DocType.Text.Trim();
				transaction[TzTransactionFilter.docDate].Value = DocumentDate;
				OnFillPostings(transaction);
				return transaction;
			}
			// Übernimmt Belegkopf und Buchungen eines von aussen gebauten Belegs (z. B. aus dem Abgleich) in die Maske
			set
			{
				if (value == null)
					return;
				TransactionInfo.Import(value);
				tb_DocType.Text = value[TzTransactionFilter.docType].StringTrimValue;
				OnLoadPostings(value);
			}
		}

		#endregion
		#region Editor

		/// <summary>Baut den Belegkopf auf; Masken rufen danach ihr InitializeComponent.</summary>
		protected virtual void InitEditor()
		{
			components = new Container();
			csc = new TzControlSettingsComponent(transactionForm);

			SuspendLayout();
			panel1 = new TzPanel();
			panel2 = new TzPanel();
			panel3 = new TzPanel();
			panelAddons = new TzPanel();
			lbl_DocType = new TzLabel();
			lbl_DocNumber = new TzLabel();
			lbl_Date = new TzLabel();
			lbl_Difference = new TzLabel();
			tb_DocType = new TzTextBox();
			be_NumberRange = new TzNumRangeButtonEdit();
			dtp_DocumentDate = new TzDateTimeJoker();
			edit_Difference = new TzTextBox();
			btn_SaveTransaction = new TzPopupButton();

			lbl_DocType.Location = new Point(12, 4);
			lbl_DocType.Size = new Size(55, 20);
			lbl_DocType.TextID = 101000;
			tb_DocType.Location = new Point(80, 4);
			tb_DocType.Size = new Size(42, 20);
			tb_DocType.TabIndex = 1;
			lbl_DocNumber.Location = new Point(124, 4);
			lbl_DocNumber.Size = new Size(36, 20);
			lbl_DocNumber.TextID = 101001;
			be_NumberRange.Location = new Point(168, 3);
			be_NumberRange.Size = new Size(93, 22);
			be_NumberRange.TabIndex = 2;
			lbl_Date.Location = new Point(350, 4);
			lbl_Date.Size = new Size(56, 20);
			lbl_Date.TextID = 101202;
			dtp_DocumentDate.Location = new Point(412, 4);
			dtp_DocumentDate.Size = new Size(100, 20);
			dtp_DocumentDate.Format = DateTimePickerFormat.Short;
			dtp_DocumentDate.TabIndex = 3;
			lbl_Difference.Location = new Point(551, 4);
			lbl_Difference.Size = new Size(33, 20);
			lbl_Difference.TextID = 101203;
			lbl_Difference.TextAlign = ContentAlignment.MiddleRight;
			edit_Difference.Location = new Point(590, 4);
			edit_Difference.Size = new Size(56, 20);
			edit_Difference.ReadOnly = true;
			edit_Difference.TabStop = false;
			btn_SaveTransaction.Location = new Point(652, 3);
			btn_SaveTransaction.Size = new Size(160, 22);
			btn_SaveTransaction.TextID = 101204;
			btn_SaveTransaction.Anchor = AnchorStyles.Top | AnchorStyles.Right;

			panel2.Dock = DockStyle.Fill;
			panel2.Controls.Add(lbl_DocType);
			panel2.Controls.Add(tb_DocType);
			panel2.Controls.Add(lbl_DocNumber);
			panel2.Controls.Add(be_NumberRange);
			panel2.Controls.Add(lbl_Date);
			panel2.Controls.Add(dtp_DocumentDate);
			panel2.Controls.Add(lbl_Difference);
			panel2.Controls.Add(edit_Difference);
			panel2.Controls.Add(btn_SaveTransaction);
			panel3.Dock = DockStyle.Bottom;
			panel3.Height = 4;
			panel1.Dock = DockStyle.Top;
			panel1.Height = 0;
			panelAddons.Dock = DockStyle.Bottom;
			panelAddons.Height = 0;
			Controls.Add(panel2);
			Controls.Add(panelAddons);
			Controls.Add(panel3);
			Controls.Add(panel1);
			ResumeLayout(false);

			dtp_DocumentDate.Leave += new EventHandler(dtp_DocumentDate_Leave);
			btn_SaveTransaction.Click += new EventHandler(btn_SaveTransaction_Click);
		}

		/// <summary>Baut die Maske ab (Ereignisse der Masken).</summary>
		protected virtual void DoneEditor()
		{
			if (dtp_DocumentDate != null)
				dtp_DocumentDate.Leave -= new EventHandler(dtp_DocumentDate_Leave);
			if (btn_SaveTransaction != null)
				btn_SaveTransaction.Click -= new EventHandler(btn_SaveTransaction_Click);
		}

		/// <summary>Texte der Maske.</summary>
		protected virtual void Localization()
		{
		}

		/// <summary>Liest die Feldeinstellungen (Masken füllen csc und laden ihre Konfiguration).</summary>
		protected virtual void LoadControlSettings()
		{
		}
		/// <summary>Speichert die Feldeinstellungen.</summary>
		protected virtual void SaveControlSettings()
		{
		}

		/// <summary>Schaltflächen der Maske in der Werkzeugleiste des Fensters.</summary>
		protected virtual void InitToolbar()
		{
		}
		protected virtual void DoneToolbar()
		{
		}
		/// <summary>Das Fenster zeigt die Maske (Werkzeugleiste).</summary>
		public virtual void OnSetEditor()
		{
			InitToolbar();
		}
		/// <summary>Das Fenster gibt die Maske ab.</summary>
		public virtual void OnResetEditor()
		{
			DoneToolbar();
		}
		/// <summary>Setzt den Fokus auf das erste Feld.</summary>
		public virtual void SetupFocus()
		{
			dtp_DocumentDate.Focus();
		}
		/// <summary>Zeigt die Einstellung der Felder (Reihenfolge, Sichtbarkeit, Pflicht).</summary>
		internal void ShowControlSettings()
		{
			csc.ShowForm();
		}
		/// <summary>Das Feld mit dem Fokus in der Maske.</summary>
		public Control GetFocusedControl()
		{
			Control control = ActiveControl;
			while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
				control = ((ContainerControl)control).ActiveControl;
			return control;
		}

		#endregion
		#region Fill

		/// <summary>Leert die Maske vor dem Füllen.</summary>
		internal virtual void FillTransactionBegin()
		{
			isDataLoading = true;
			TransactionInfo.Reset();
			allreadyStarted = false;
			saveEvent = SaveEvent.None;
			edit_Difference.DecimalValue = 0;
		}

		/// <summary>Füllt die Maske aus den Belegdaten des Servers (Tabellen Transaction, Posting, Account, VAT, NumRange ...).</summary>
		internal virtual void FillTransaction(DataSet ds)
		{
			loadedData = ds;
			wasCreatedFromReport = TransactionForm != null && TransactionForm.IsCreatingTransactionFromReport;
			dt_VAT = ds.Tables["VAT"];

			// Autotexte des Mandanten (Kürzel name, ersetzt durch text)
			DataTable dt_AutoText = ds.Tables["AutoText"];
			if (TransactionForm != null && dt_AutoText != null)
			{
				TransactionForm.AutoTexts.Clear();
				foreach (DataRow row in dt_AutoText.Rows)
				{
					TzDataRow autoText = new TzDataRow(TzTable.AutoText, row);
					string name = autoText[TzAutoTextFilter.name].StringTrimValue;
					if (name.Length > 0)
						TransactionForm.AutoTexts[name] = autoText[TzAutoTextFilter.text].StringTrimValue;
				}
			}
		}

		/// <summary>Die Belegdaten, mit denen die Maske zuletzt gefüllt wurde (Wechsel der Maske übernimmt sie).</summary>
		internal DataSet LoadedData
		{
			get { return loadedData; }
		}

		/// <summary>Schliesst das Füllen ab.</summary>
		internal virtual void FillTransactionEnd(FillAction action)
		{
			isDataLoading = false;
			if ((action & FillAction.GuidReset) != 0)
				TransactionInfo.Guid = Guid.Empty;
			SaveEnabled = (action & FillAction.SaveEnabled) != 0 || AllowSaveEnabled();
		}

		/// <summary>Setzt Betrag und Datum von aussen (z. B. aus einem Zahlungseingang).</summary>
		public virtual void SetAmountAndDate(decimal? amount, DateTime? date)
		{
			if (date.HasValue)
				DocumentDate = date.Value;
		}

		/// <summary>Füllt die Buchungen der Maske in den Beleg.</summary>
		public virtual void OnFillPostings(DradaVel.Transaction transaction)
		{
		}
		/// <summary>Übernimmt die Buchungen eines Belegs in die Maske.</summary>
		public virtual void OnLoadPostings(DradaVel.Transaction transaction)
		{
			if (transaction != null && transaction[TzTransactionFilter.docDate].DateTimeValue != DateTime.MinValue)
				DocumentDate = transaction[TzTransactionFilter.docDate].DateTimeValue;
		}

		#endregion
		#region Save

		/// <summary>Der Beleg kann gespeichert werden (Belegdatum im Geschäftsjahr).</summary>
		protected virtual bool AllowSaveEnabled()
		{
			return DocumentDate >= DocumentDateMimimum.Date && DocumentDate <= DocumentDateMaximum.Date;
		}

		/// <summary>Speichern je nach Eingabe erlauben (nach einem von aussen gesetzten Beleg, z. B. aus einem DMS-Dokument).</summary>
		public void CheckSave()
		{
			SaveEnabled = AllowSaveEnabled();
		}

		/// <summary>Baut die Speicheranfrage; die Masken geben sie an OnBeforeSaveTransaction.</summary>
		internal virtual void SaveTransaction()
		{
		}

		/// <summary>Sendet die Speicheranfrage der Maske über das Fenster an den Server.</summary>
		protected void OnBeforeSaveTransaction(TzQuery query)
		{
			// die Spalte beim Namen: ToString() des Enum-Werts gibt unter Mono einen Aliasnamen (BookType)
			query.DS.Tables["Transaction"].Rows[0]["transactionTypeFID"] = (int)TransactionType;
			if (TransactionForm != null)
				TransactionForm.SaveTransaction(this, query);
		}

		/// <summary>Der Server hat den Beleg gespeichert.</summary>
		public virtual void OnSaveTransaction(TzQuery readQuery)
		{
			TzTransactionForm.LastDate = DocumentDate;
			allreadyStarted = false;
		}

		/// <summary>Nimmt den Dialog nach dem Speichern (PostSaveDialog) ab; das Fenster zeigt ihn.</summary>
		internal Action<TzTransactionForm> TakePostSaveDialog()
		{
			Action<TzTransactionForm> dialog = PostSaveDialog;
			PostSaveDialog = null;
			return dialog;
		}

		/// <summary>Der Server hat das Speichern abgewiesen (Meldung zeigt das Fenster).</summary>
		protected virtual void OnErrorProcessing(TzQuery readQuery)
		{
			SaveEnabled = AllowSaveEnabled();
		}

		internal void ErrorProcessing(TzQuery readQuery)
		{
			OnErrorProcessing(readQuery);
		}

		/// <summary>Das Fenster wird geschlossen (vor dem Verwerfen des Belegs).</summary>
		public virtual void OnBeforeFormClosing()
		{
		}
		/// <summary>Das Fenster ist geschlossen (verborgen).</summary>
		public virtual void OnAfterFormClosing()
		{
		}

		/// <summary>Vor dem Verwerfen des Belegs.</summary>
		public virtual void OnBeforeDiscardTransaction()
		{
		}
		public virtual void OnAfterDiscardTransaction()
		{
			allreadyStarted = false;
		}

		#endregion
		#region Accounts, VAT

		/// <summary>Vor dem Öffnen des Kontofensters.</summary>
		public virtual void OnBeforeShowAccountsForm()
		{
		}

		/// <summary>Meldet das gewählte Konto eines Kontenfelds dem Kontofenster.</summary>
		protected void GetPostingsFromButtonEdit(AccountButtonEdit be)
		{
			if (!WithAccountsForm || lockGetAccPostings.Locked || be == null || be.SelectedRow == null)
				return;
			if (AccountSelected != null)
				AccountSelected(be, EventArgs.Empty);
		}

		/// <summary>Meldet ein Konto (Zeile der Tabelle Account, z. B. das Geldkonto) dem Kontofenster.</summary>
		protected void GetPostings(TzDataRow account)
		{
			if (!WithAccountsForm || lockGetAccPostings.Locked || account == null || account.ID == -1)
				return;
			if (AccountSelected != null)
				AccountSelected(account, EventArgs.Empty);
		}

		/// <summary>Die MWST-Felder wurden ein- oder ausgeblendet.</summary>
		protected virtual void OnVatVisibleChanged()
		{
		}
		/// <summary>Die MWST-Sätze wurden neu geladen.</summary>
		protected virtual void OnRefreshVatRates(DataTable dt)
		{
			dt_VAT = dt;
		}

		/// <summary>Ersetzt im Text Kürzel des Benutzers (Autotext) durch ihren vollen Text.</summary>
		public void CheckTextForAutoReplace(TextBox textBox)
		{
			if (textBox == null || TransactionForm == null)
				return;
			string text = textBox.Text.Trim();
			string replacement;
			if (text.Length > 0 && TransactionForm.AutoTextOptionsVisible && TransactionForm.AutoTexts.TryGetValue(text, out replacement))
			{
				textBox.Text = replacement;
				textBox.SelectionStart = replacement.Length;
			}
		}

		#endregion
		#region Events

		/// <summary>Zusätze zum Titel des Fensters (z. B. das Geldkonto des Kassenbuchs).</summary>
		public virtual string SetCaptionAddons(string addons)
		{
			return addons;
		}

		/// <summary>Das Fenster setzt seinen Titel: Masken passen die Beschriftung von Soll und Haben an.</summary>
		public virtual void OnSetCaptionsDebitCredit()
		{
		}

		/// <summary>Ein Feld des Belegkopfs hat sich geändert (Datumsgrenzen, Vorgaben): Speichern je nach Eingabe erlauben.</summary>
		protected void OnTransactionHeaderChanged()
		{
			if (IsDataLoading)
				return;
			allreadyStarted = true;
			SaveEnabled = AllowSaveEnabled();
		}

		/// <summary>Das Belegdatum wurde verlassen.</summary>
		protected virtual void OnDocDateLeaved()
		{
			if (!IsDataLoading)
				SaveEnabled = AllowSaveEnabled();
		}

		/// <summary>Das Belegdatum wird verlassen: Masken prüfen das Datum (vorgegeben: OnDocDateLeaved).</summary>
		protected virtual void OnDocDateLeave()
		{
			OnDocDateLeaved();
		}

		private void dtp_DocumentDate_Leave(object sender, EventArgs e)
		{
			OnDocDateLeave();
		}

		/// <summary>Ein Feld der Maske hat sich geändert: Speichern je nach Eingabe erlauben.</summary>
		protected void TransactionControl_TextChanged(object sender, EventArgs e)
		{
			if (!IsDataLoading)
				SaveEnabled = AllowSaveEnabled();
		}

		private void btn_SaveTransaction_Click(object sender, EventArgs e)
		{
			if (!SaveEnabled)
				return;
			SaveEnabled = false;
			SaveTransaction();
		}

		/// <summary>Speichert über die Schaltfläche (Fenster: Taste und Werkzeugleiste).</summary>
		internal void PerformSave()
		{
			btn_SaveTransaction_Click(this, EventArgs.Empty);
		}

		#endregion
	}
}
