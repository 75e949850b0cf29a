#region Using directives

using System;
using System.Collections.Generic;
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
	/// Das Buchungsfenster: zeigt eine Belegmaske (TzTransactionEditor) je Art (TzTransactionEditorType), holt die
	/// Belegdaten beim Server (CMD_TRANSACTION_GET, wie TzClientManager.LoadTransaction) und sendet die Speicheranfrage
	/// der Maske (CMD_TRANSACTION_SAVE). Nach dem Speichern melden TransactionSaved (für die Listen der Navigation) und
	/// SaveTransactionCallback (für das aufrufende Fenster) den Beleg; die Maske wird für den nächsten Beleg geleert.
	/// </summary>
	public partial class TzTransactionForm : TzForm
	{
		#region Static

		private static DateTime lastDate = DateTime.Today;

		/// <summary>Belegdatum des zuletzt gespeicherten Belegs (Vorschlag für den nächsten).</summary>
		public static DateTime LastDate
		{
			get { return lastDate; }
			set { lastDate = value.Date; }
		}

		/// <summary>Ein Beleg wurde gespeichert (Antwort des Servers).</summary>
		public static event QueryEventHandler TransactionSaved;

		/// <summary>Ein Buchungsfenster über dem Fenster owner (für Belege, die ein anderes Fenster öffnet).</summary>
		public static TzTransactionForm Create(Form owner)
		{
			TzTransactionForm form = new TzTransactionForm(true);
			form.Owner = owner;
			return form;
		}

		#endregion
		#region Fields

		/// <summary>Werkzeugleiste des Fensters; die Masken fügen ihre Schaltflächen ein.</summary>
		public ToolStrip BarLeft;
		public ToolStripButton tbtn_Save;
		public ToolStripButton tbtn_SaveAndPrint;
		public ToolStripSeparator sep_SaveAndPrint;
		public ToolStripButton tbtn_New;
		public ToolStripDropDownButton tddb_Options;
		private ToolStripMenuItem mi_ControlSettings;
		private StatusStrip statusBar;
		private ToolStripStatusLabel sl_Account;
		private ToolStripStatusLabel sl_Information;
		private Panel panelEditor;

		private readonly bool isSubForm;
		private TzTransactionForm subForm;
		private TzTransactionEditor editor;
		private TzTransactionEditorType editorType = TzTransactionEditorType.None;
		private TzTransactionType transactionType = TzTransactionType.Simple;
		private readonly List<TzReportInfo> reports = new List<TzReportInfo>();
		private readonly Dictionary<string, string> autoTexts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		/// <summary>Das laufende Speichern kam von "Speichern und Drucken": nach dem Speichern wird der Bericht des Belegs gedruckt.</summary>
		private bool printAfterSave;

		#endregion
		#region Constructor

		public TzTransactionForm() : this(false)
		{
		}

		/// <param name="isSubForm">true: Fenster eines anderen Fensters (modal, schliesst statt sich zu verstecken).</param>
		public TzTransactionForm(bool isSubForm)
		{
			this.isSubForm = isSubForm;
		}

		protected override void InitForm()
		{
			base.InitForm();

			BarLeft = new ToolStrip();
			tbtn_New = new ToolStripButton(TzLocalization.CreateText(101205, "New"));
			tbtn_Save = new ToolStripButton(TzLocalization.CreateText(101204, "Save"));
			sep_SaveAndPrint = new ToolStripSeparator();
			tbtn_SaveAndPrint = new ToolStripButton(TzLocalization.CreateText(101206, "Save and print"));
			tddb_Options = new ToolStripDropDownButton(TzLocalization.CreateText(100013, "Options"));
			mi_ControlSettings = new ToolStripMenuItem(TzLocalization.CreateText(100014, "Field settings..."));
			statusBar = new StatusStrip();
			sl_Account = new ToolStripStatusLabel();
			panelEditor = new Panel();

			tddb_Options.Name = "tdb_Options";
			tddb_Options.DropDownItems.Add(mi_ControlSettings);
			BarLeft.Items.AddRange(new ToolStripItem[] { tbtn_New, tbtn_Save, sep_SaveAndPrint, tbtn_SaveAndPrint, tddb_Options });
			tbtn_SaveAndPrint.Visible = false;
			sep_SaveAndPrint.Visible = false;
			mi_ControlSettings.Visible = false;
			sl_Information = new ToolStripStatusLabel();
			sl_Information.Spring = true;
			sl_Information.TextAlign = ContentAlignment.MiddleRight;
			statusBar.Items.Add(sl_Account);
			statusBar.Items.Add(sl_Information);
			panelEditor.Dock = DockStyle.Fill;

			Controls.Add(panelEditor);
			Controls.Add(BarLeft);
			Controls.Add(statusBar);
			ClientSize = new Size(830, 260);
			StartPosition = FormStartPosition.CenterParent;
			KeyPreview = true;

			tbtn_New.Click += delegate { NewTransaction(); };
			tbtn_Save.Click += delegate { if (editor != null) editor.PerformSave(); };
			tbtn_SaveAndPrint.Click += delegate { if (editor != null) { printAfterSave = true; editor.PerformSave(); printAfterSave = false; } };
			mi_ControlSettings.Click += delegate { if (editor != null) editor.ShowControlSettings(); };
			TzClient.VATPeriodChanged += new EventHandler(Client_VATPeriodChanged);
		}

		protected override void DoneForm()
		{
			TzClient.VATPeriodChanged -= new EventHandler(Client_VATPeriodChanged);
			SetEditor(null);
			if (subForm != null)
			{
				subForm.Dispose();
				subForm = null;
			}
			base.DoneForm();
		}

		#endregion
		#region Properties

		/// <summary>Die gezeigte Belegmaske.</summary>
		public TzTransactionEditor TransactionEditor
		{
			get { return editor; }
		}
		/// <summary>Art der gezeigten Maske; gesetzt: die Art des nächsten Belegs (FillData, NewTransaction).</summary>
		public TzTransactionEditorType TransactionEditorType
		{
			get { return editorType; }
			set
			{
				if (editorType == value)
					return;
				if (editor != null && editorType != TzTransactionEditorType.None)
					SetEditor(null);
				editorType = value;
			}
		}
		/// <summary>Fenster für einen Beleg, den diese Maske öffnet (z. B. die Rechnung einer Zahlung).</summary>
		public TzTransactionForm SubForm
		{
			get
			{
				if (subForm == null || subForm.IsDisposed)
				{
					subForm = new TzTransactionForm(true);
					subForm.Owner = this;
				}
				return subForm;
			}
		}
		/// <summary>Wird nach dem Speichern mit der Antwort des Servers gerufen; true: das aufrufende Fenster hat den Beleg übernommen.</summary>
		public Func<TzTransactionForm, TzQuery, bool> SaveTransactionCallback { get; set; }
		/// <summary>Wird gerufen, wenn die Maske mit den Belegdaten gefüllt ist.</summary>
		public System.Action<TzTransactionForm> GetTransactionCallback { get; set; }
		/// <summary>Eine Vorlage wird gerade geschrieben (die Maske ersetzt keine Autotexte).</summary>
		public bool IsTemplateWriting { get; set; }
		/// <summary>Die Rechnung wurde aus einer Zahlung geöffnet.</summary>
		public bool IsInvoiceOpenedFromPayment { get; set; }
		/// <summary>Die Einstellung der Felder (Reihenfolge, Sichtbarkeit) ist wählbar.</summary>
		public bool ControlSettingsVisible
		{
			get { return mi_ControlSettings.Visible; }
			set { mi_ControlSettings.Visible = value; }
		}
		/// <summary>Das Optionsmenü der Werkzeugleiste (die Masken fügen ihre Optionen ein).</summary>
		public ToolStripDropDownButton DropButtonOptions
		{
			get { return tddb_Options; }
		}
		/// <summary>Nach dem Speichern schliesst das Fenster (statt einen neuen Beleg zu beginnen).</summary>
		public bool IsCloseAfterSave { get; set; }
		/// <summary>Das Fenster wird geschlossen (laufende Arbeiten der Maske brechen ab).</summary>
		public bool IsCloseRequired { get; private set; }
		/// <summary>Der Beleg entsteht aus einem Bericht (z. B. Kontoauszug) mit vorgegebenem Konto.</summary>
		public bool IsCreatingTransactionFromReport { get; set; }
		/// <summary>Die Buchungszeile, die die Maske nach dem Laden wählt (Guid.Empty: keine).</summary>
		public Guid PostingID { get; set; }
		/// <summary>Der Beleg wurde vom Programm erzeugt (Zahlungsauftrag, Abgleich), nicht von Hand erfasst.</summary>
		public bool generatedTransaction;
		/// <summary>Die Datei (Scan, Dokument), die mit dem Beleg verknüpft wird (null: keine).</summary>
		public string linkedDocument;
		/// <summary>Die Belegdaten, mit denen die Maske gefüllt ist (Konten, Kostenstellen, MWST-Codes ...).</summary>
		public DataSet TransactionDataSet
		{
			get { return editor == null ? null : editor.LoadedData; }
		}
		/// <summary>Kürzel und ihre Texte, die die Masken im Buchungstext ersetzen.</summary>
		public Dictionary<string, string> AutoTexts
		{
			get { return autoTexts; }
		}
		/// <summary>Die Berichte des Belegs (für Speichern und Drucken).</summary>
		public List<TzReportInfo> Reports
		{
			get { return reports; }
		}

		#endregion
		#region Transactions

		/// <summary>Neuer Beleg derselben Art.</summary>
		public void NewTransaction()
		{
			NewTransaction(editorType == TzTransactionEditorType.None ? TzTransactionEditorType.SimpleTransaction : editorType, transactionType);
		}
		/// <summary>Neuer Beleg in der Maske der Art editorType.</summary>
		public void NewTransaction(TzTransactionEditorType editorType, TzTransactionType transactionType)
		{
			GetTransaction(editorType, transactionType, Guid.Empty, null, FillAction.SaveEnabled);
		}
		public void NewSimpleTransaction()
		{
			NewTransaction(TzTransactionEditorType.SimpleTransaction, TzTransactionType.Simple);
		}
		public void NewCompoundTransaction()
		{
			NewTransaction(TzTransactionEditorType.CompoundTransaction, TzTransactionType.Compound);
		}

		/// <summary>
		/// Zeigt den Beleg id (Guid.Empty: neuer Beleg) in der Maske der Art editorType. Die Belegdaten kommen aus ds oder
		/// vom Server (CMD_TRANSACTION_GET mit transactionID und transactionTypeFID).
		/// </summary>
		public bool GetTransaction(TzTransactionEditorType editorType, TzTransactionType transactionType, Guid id, DataSet ds = null, FillAction action = FillAction.None)
		{
			return GetTransaction(editorType, transactionType, id, ds, action, true);
		}
		/// <summary>
		/// Füllt die Maske der eingestellten Art (TransactionEditorType) mit den Belegdaten einer Serverantwort
		/// (z. B. Zahlung offener Rechnungen, Zahlungsauftrag); show: das Fenster zeigen.
		/// </summary>
		public bool FillData(DataSet ds, bool show = true, FillAction action = FillAction.None)
		{
			if (ds == null)
				return false;
			TzTransactionEditorType type = editorType == TzTransactionEditorType.None ? TzTransactionEditorType.SimpleTransaction : editorType;
			return GetTransaction(type, transactionType, Guid.Empty, ds, action, show);
		}
		private bool GetTransaction(TzTransactionEditorType editorType, TzTransactionType transactionType, Guid id, DataSet ds, FillAction action, bool show)
		{
			TzClient client = TzClient.Instance;
			if (ds == null)
			{
				if (client == null)
					return false;
				// wiederkehrende Buchungen stehen in eigenen Tabellen (RecurrentTransaction, RecurrentPosting)
				bool isRecurrent = editorType == TzTransactionEditorType.RecurrentTransaction;
				using (TzQuery query = new TzQuery(client, isRecurrent ? TzCommand.CMD_RECURRENT_TRANSACTION_GET : TzCommand.GetTransactionByGuid))
				{
					DataTable filterTable;
					if (isRecurrent)
					{
						filterTable = new DataTable("RecurrentTransaction");
						filterTable.Columns.Add("recurrentTransactionID", typeof(Guid));
						filterTable.Rows.Add(id);
					}
					else
					{
						filterTable = new DataTable("Transaction");
						filterTable.Columns.Add("transactionID", typeof(Guid));
						filterTable.Columns.Add("transactionTypeFID", typeof(Int32));
						filterTable.Rows.Add(id, (int)transactionType);
						// aus einem Zahlungsauftrag geöffnet: der Server liefert dazu dessen Zahlungen und Rechnungen
						if (paymentOrderID != Guid.Empty)
						{
							filterTable.Columns.Add("paymentOrderID", typeof(Guid));
							filterTable.Rows[0]["paymentOrderID"] = paymentOrderID;
						}
					}
					query.DS.Tables.Add(filterTable);
					using (TzQuery answer = client.ProcessQuery(query))
					{
						if (answer.Result != TzCommandError.OK)
						{
							TzClient.ShowQueryMessage(answer);
							return false;
						}
						ds = answer.DS.Copy();
					}
				}
			}

			this.transactionType = transactionType;
			if (editor == null || this.editorType != editorType)
			{
				this.editorType = editorType;
				SetEditor(CreateEditor(editorType));
			}
			if (editor == null)
				return false;
			editor.EditorType = editorType;

			editor.FillTransactionBegin();
			editor.FillTransaction(ds);
			editor.FillTransactionEnd(action);
			UpdateCaption();

			if (GetTransactionCallback != null)
				GetTransactionCallback(this);
			if (!show)
				return true;
			if (!Visible)
			{
				if (isSubForm)
					ShowDialog(Owner);
				else
					Show();
			}
			else
				Activate();
			editor.SetupFocus();
			return true;
		}

		/// <summary>Wechselt die Maske (z. B. einfache zu Sammelbuchung) und übernimmt den Beleg.</summary>
		public void ChangeType(TzTransactionEditorType editorType, DradaVel.Transaction transaction)
		{
			// gesperrte Arten (TypesEnabled, TypesRemove): die Maske bleibt
			if (!IsTypeAllowed(editorType))
				return;
			DataSet ds = editor != null ? editor.LoadedData : null;
			if (ds == null || !GetTransaction(editorType, transactionType, Guid.Empty, ds, FillAction.None))
				return;
			editor.OnLoadPostings(transaction);
		}

		/// <summary>Führt eine Aktion nach dem laufenden Ereignis aus (die Maske ändert sich nicht in ihrem eigenen Ereignis).</summary>
		public void ExecuteAction(System.Action action)
		{
			if (IsHandleCreated)
				BeginInvoke(action);
			else
				action();
		}

		/// <summary>Berichte, die mit dem Beleg gedruckt werden können.</summary>
		public void FillListReports(List<TzReportInfo> reportInfos)
		{
			reports.Clear();
			if (reportInfos != null)
				reports.AddRange(reportInfos);
			tbtn_SaveAndPrint.Enabled = reports.Count > 0;
		}

		/// <summary>Sendet die Speicheranfrage einer Maske; meldet den gespeicherten Beleg oder zeigt die Meldung des Servers.</summary>
		internal void SaveTransaction(TzTransactionEditor sender, TzQuery query)
		{
			TzClient client = TzClient.Instance;
			if (client == null)
				return;
			using (TzQuery answer = client.ProcessQuery(query))
			{
				if (answer.Result != TzCommandError.OK)
				{
					TzClient.ShowQueryMessage(answer);
					sender.ErrorProcessing(answer);
					return;
				}
				sender.OnSaveTransaction(answer);
				LinkSavedDMSDocument(answer);
				if (TransactionSaved != null)
					TransactionSaved(answer);
				// Speichern und Drucken: der erste Bericht des Belegs mit den Tabellen des gespeicherten Belegs (Transaction ...)
				if (printAfterSave && reports.Count > 0)
					TzClient.ReportManager.PrintReport(reports[0].ID.GuidValue, -1, null, null, false, null, answer.DS, false,
						reports[0]["isShowProperties"].BooleanValue, (TzReportType)reports[0]["reportType"].IntValue, TzReportPrintFromSource.TransactionForm);
				// Dialog der Maske nach dem Speichern (z. B. Abgrenzungen der wiederkehrenden Buchung erzeugen)
				Action<TzTransactionForm> postSaveDialog = sender.TakePostSaveDialog();
				if (postSaveDialog != null)
					postSaveDialog(this);
				if (SaveTransactionCallback != null && SaveTransactionCallback(this, answer))
					return;
			}
			if (IsCloseAfterSave)
			{
				IsCloseAfterSave = false;
				CloseForm(true);
			}
			else if (!IsDisposed)
				NewTransaction();
		}

		/// <summary>Schliesst das Fenster (true: ohne nach ungespeicherter Eingabe zu fragen).</summary>
		public void CloseForm(bool force)
		{
			if (!force && editor != null && editor.AllreadyStarted)
			{
				if (MessageBox.Show(this, TzLocalization.CreateText(103316, "Discard the transaction?"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					return;
			}
			IsCloseRequired = true;
			try
			{
				if (editor != null)
				{
					editor.OnBeforeFormClosing();
					editor.OnBeforeDiscardTransaction();
					editor.OnAfterDiscardTransaction();
				}
				ShowInformation(null);
				IsCreatingTransactionFromReport = false;
				PostingID = Guid.Empty;
				generatedTransaction = false;
				linkedDocument = null;
				linkedDMSDocument = null;
				if (isSubForm)
					Close();
				else
					Hide();
				if (editor != null)
					editor.OnAfterFormClosing();
			}
			finally
			{
				IsCloseRequired = false;
			}
		}

		/// <summary>Das Fenster steht über owner (Besitzer), z. B. über dem Fenster, das den Beleg öffnet.</summary>
		public void SetOwner(Form owner)
		{
			if (owner != null && owner != this && Owner != owner && !owner.IsDisposed)
				Owner = owner;
		}
		/// <summary>Hinweis der Maske in der Statusleiste (leer: keiner).</summary>
		public void ShowInformation(string text)
		{
			sl_Information.Text = text ?? String.Empty;
		}
		/// <summary>Speichern und Drucken ist möglich (wenn der Beleg Berichte hat).</summary>
		public void SetSaveAndPrintEnabled(bool enabled)
		{
			tbtn_SaveAndPrint.Enabled = enabled && reports.Count > 0;
		}

		/// <summary>Titel: Art der Maske und Belegnummer.</summary>
		public void UpdateCaption()
		{
			if (editor == null)
			{
				Text = String.Empty;
				return;
			}
			Text = editor.SetCaptionAddons(TzLocalization.GetEnumText(editorType));
			editor.OnSetCaptionsDebitCredit();
		}

		internal void SetSaveEnabled(bool enabled)
		{
			if (tbtn_Save != null)
				tbtn_Save.Enabled = enabled;
			if (tbtn_SaveAndPrint != null)
				tbtn_SaveAndPrint.Enabled = enabled && reports.Count > 0;
		}

		private void SetEditor(TzTransactionEditor newEditor)
		{
			if (editor != null)
			{
				if (editor is ITemplateTransactionControl && templateManager != null)
					templateManager.DoneEditor();
				editor.AccountSelected -= new EventHandler(Editor_AccountSelected);
				editor.OnResetEditor();
				panelEditor.Controls.Remove(editor);
				editor.Dispose();
			}
			editor = newEditor;
			if (editor != null)
			{
				editor.Dock = DockStyle.Fill;
				panelEditor.Controls.Add(editor);
				editor.AccountSelected += new EventHandler(Editor_AccountSelected);
				editor.OnSetEditor();
				// Masken mit Vorlagen: Vorlagenleiste und Auswahl der Vorlagen
				if (editor is ITemplateTransactionControl)
					TemplateManager.InitEditor(this, (ITemplateTransactionControl)editor);
			}
		}

		/// <summary>Neue MWST-Periode: ein Fenster ohne Eingabe beginnt einen neuen Beleg (Codes und Sätze der Periode).</summary>
		private void Client_VATPeriodChanged(object sender, EventArgs e)
		{
			if (Visible && editor != null && editor.CallNewTransactionWhenVatPeriodChanged && !editor.AllreadyStarted)
				NewTransaction();
		}

		private void Editor_AccountSelected(object sender, EventArgs e)
		{
			// gemeldet wird ein Kontenfeld oder direkt die Zeile eines Kontos
			TzDataRow account = sender as TzDataRow;
			if (account != null)
			{
				sl_Account.Text = account[TzAccountFrnFilter.code].StringTrimValue + " " + account[TzAccountFrnFilter.name].StringTrimValue;
				return;
			}
			AccountButtonEdit be = sender as AccountButtonEdit;
			DataRow row = be == null ? null : be.SelectedRow;
			sl_Account.Text = row == null ? String.Empty : Convert.ToString(row["code"]).Trim() + " " + Convert.ToString(row["name"]).Trim();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!isSubForm && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				CloseForm(false);
				return;
			}
			base.OnFormClosing(e);
		}

		#endregion
	}
}
