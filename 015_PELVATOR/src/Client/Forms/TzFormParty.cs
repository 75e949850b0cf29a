/*
 * Backs a form that edits one party record and its optional debtor and creditor roles. Each role
 * has its own data rows, enabled flag, apply/save/cancel buttons, event locker and detail tab.
 * GetParty and NewParty start GetPartyAsync and return at once, and values passed earlier through
 * SetValues wait in a dictionary for that read. UpdateCache merges each server answer into a
 * dataset that is kept across reads. ExecuteAction queues work on the form's message loop and
 * hands back a task that completes once the work has run. HaveDebtor and HaveCreditor keep the
 * party row, the detail tabs and the statistics group boxes in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelvaTor.Controls;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public partial class TzFormParty : TzFormModify
	{
		private TzTabPage tab_Debtor;

		private TzTabPage tab_Creditor;

		private TzLabel lbl_PartyNum;

		private Line tzLine3;

		private Line tzLine6;

		private TzTabControl tab_Control;

		private TzTabPage tab_DebtorDetails;

		private TzTextBox tb_PTitleSuffix;

		private TzLabel lbl_PJobTitle;

		private TzLabel lbl_PTitleSuffix;

		private TzLabel lbl_PMiddleName;

		private TzLabel lbl_PFirstName;

		private TzLabel lbl_PTitle;

		private TzTextBox tb_PMiddleName;

		private TzTextBox tb_PLastName;

		private TzTextBox tb_PJobTitle;

		private TzTextBox tb_PFirstName;

		private TzLabel lbl_PLastName;

		private TzTextBox tb_PartyLanguage;

		private TzComboBox ce_PartyLanguage;

		private TzTextBox tb_PEMail;

		private TzLabel lbl_PEMail;

		private TzTextBox tb_PartyCountry;

		private TzLabel lbl_PartyCountry;

		private CompanyControl tb_PartyName;

		private TzTextBox tb_PartyZIPCode;

		private TzLabel lbl_PartyZIPCode;

		private TzLabel lbl_PartyCity;

		private TzLabel lbl_PartyShortName;

		private TzLabel lbl_PartyName;

		private TzLabel lbl_PartyLanguage;

		private TzCheckBox chb_PartyPrivate;

		private TzComboBox ce_PartyCountry;

		private TzLabel lbl_PartyTel;

		private TzLabel lbl_PartyFax;

		private TzLabel lbl_PartyEMail;

		private TzLabel lbl_PartyWeb;

		private TzLabel lbl_PTel;

		private TzLabel lbl_PMobileTel;

		private TzTextBox tb_PartyFax;

		private TzTextBox tb_PartyEMail;

		private TzTextBox tb_PartyWeb;

		private TzTextBox tb_PTel;

		private TzTextBox tb_PMobileTel;

		private TzTextBox tb_PartyTel;

		private TzLabel lbl_PartyAddress;

		private TzLabel lbl_PartyAddress2;

		private TzTextBox tb_PartyAddress;

		private TzTextBox tb_PartyAddress2;

		private TzComboBox cb_PTitle;

		private TzTabPage tab_Party;

		private TzButton btn_PartySave;

		private TzTextBox tb_PartyShortName;

		private TzButton btn_PartyCancel;

		private TzButton btn_PartyApply;

		private StatusStrip StatusBar;

		private TzTextBox edit_DTurnoverCurrentYear;

		private TzLabel lbl_DTurnoverCurrentYear;

		private TzGroupBox gb_DebtorStats;

		private TzTextBox edit_DTurnoverPreviousYear;

		private TzLabel lbl_DTurnoverPreviousYear;

		private TzTextBox edit_DTurnoverPrePreviousYear;

		private TzLabel lbl_DPrePreviousYear;

		private TzTextBox edit_DTurnoverAllYears;

		private TzLabel lbl_DTurnoverAllYears;

		private TzTextBox edit_DCurrentBalance;

		private TzLabel lbl_DCurrentBalance;

		private TzTextBox tb_PartyAddressBlock;

		private TzTextBox tb_PartyRemarks;

		private TzTextBox tb_PartyLine2;

		private TzTextBox tb_PartyLine1;

		private TzTextBox tb_PSalutation;

		private TzTextBox tb_DSalutation;

		private AccountButtonEdit be_DebtorContraAccount;

		private TzComboBox cb_DTitle;

		private TzLabel lbl_DTel;

		private TzLabel lbl_DMobileTel;

		private TzLabel lbl_DEMail;

		private TzLabel lbl_DebtorFreeCode;

		private TzTextBox tb_DMobilTel;

		private TzTextBox tb_DEMail;

		private TzTextBox tb_DebtorFree;

		private TzTextBox tb_DTel;

		private TzTextBox tb_DJobTitle;

		private TzLabel lbl_DJobTitle;

		private TzTextBox tb_DTitleSuffix;

		private TzLabel lbl_DTitleSuffix;

		private TzTextBox tb_DLastName;

		private TzLabel lbl_DLastName;

		private TzTextBox tb_DMiddleName;

		private TzLabel lbl_DMiddleName;

		private TzTextBox tb_DFirstName;

		private TzLabel lbl_DFirstName;

		private TzLabel lbl_DTitle;

		private TzCheckBox chb_DebtorNoReminderFee;

		private TzCheckBox chb_DebtorNoReminders;

		private TzComboBox ce_DebtorTerms;

		private TzLabel lbl_DebtorTerms;

		private TzTextBox edit_DebtorCreditLine;

		private TzLabel lbl_DebtorCreditLine;

		private Line tzLine7;

		private Line tzLine8;

		private Panel panel_DebtorControls;

		private Panel panel_Creditor;

		private TzButton btn_CreditorApply;

		private TzButton btn_CreditorSave;

		private TzButton btn_CreditorCancel;

		private Line tzLine42;

		private TzTextBox tb_CSalutation;

		private AccountButtonEdit be_CreditorContraAccount;

		private TzTextBox edit_CreditorCreditLine;

		private Line tzLine9;

		private TzComboBox cb_CTitle;

		private TzTextBox tb_CreditorOurCustomNum;

		private TzLabel lbl_CreditorOurCustomerNo;

		private TzLabel lbl_CTel;

		private TzLabel lbl_CMobileTel;

		private TzLabel lbl_CEMail;

		private TzLabel lbl_CreditorFreeCode;

		private TzTextBox tb_CMobilTel;

		private TzTextBox tb_CEMail;

		private TzTextBox tb_CreditorFree;

		private TzTextBox tb_CTel;

		private TzTextBox tb_CJobTitle;

		private TzLabel lbl_CJobTitle;

		private TzTextBox tb_CTitleSuffix;

		private TzLabel lbl_CTitleSuffix;

		private TzTextBox tb_CLastName;

		private TzLabel lbl_CLastName;

		private TzTextBox tb_CMiddleName;

		private TzLabel lbl_CMiddleName;

		private TzTextBox tb_CFirstName;

		private TzLabel lbl_CFirstName;

		private TzLabel lbl_CTitle;

		private TzComboBox ce_CreditorTerms;

		private TzLabel lbl_CreditorTerms;

		private TzLabel lbl_CreditorCreditLine;

		private Line tzLine41;

		private Panel panel_CreditorControls;

		private TzCheckBox chb_Creditor;

		private TzComboBox cb_PartyCity;

		private Line line_PartyAddressBlock;

		private Line line_PNotes;

		private Line line_PSalutation;

		private Line line_PartyContactPerson;

		private Line line_PartyContactInformation;

		private Line line_PartyData;

		private Line line_DebtorSalutation;

		private Line line_DebtorContactPerson;

		private Line line_DebtorContactInformation;

		private Line line_DebtorData;

		private Line line_CreditorSalutation;

		private Line line_CreditorContactPerson;

		private Line line_CreditorContactInformation;

		private Line line_CreditorData;

		private Line line_DebtorPayMethods;

		private Line line_CreditorPayMethods;

		private Line tzLine;

		private TzGridPayMethod grid_Debtor;

		private TzGridPayMethod grid_Creditor;

		private TzTextBox de_DebtorAccountBalance;

		private TzTextBox tb_DebtorAccountName;

		private TzTextBox de_CreditorAccountBalance;

		private TzTextBox tb_CreditorAccountName;

		private TzCheckBox chb_IsDebtorInactiv;

		private TzCheckBox chb_IsCreditorInactiv;

		private Line line;

		private TzLabel lbl_FreePartyNum;

		private TzTextBox tb_FreePartyNum;

		private TableButtonEditButton btn_PartyNew;

		private Panel panel_Debtor;

		private TzCheckBox chb_Debtor;

		private TzButton btn_DebtorApply;

		private TzButton btn_DebtorSave;

		private TzButton btn_DebtorCancel;

		private TzTabPage tab_CreditorDetails;

		private TzGroupBox gb_CreditorStats;

		private TzTextBox edit_CNInvoicesTurnoverPreviousYear;

		private TzTextBox edit_CNInvoicesTurnoverCurrentYear;

		private TzTextBox edit_CCurrentBalance;

		private TzLabel lbl_CCurrentBalance;

		private TzTextBox edit_CTurnoverAllYears;

		private TzLabel lbl_CTurnoverAllYears;

		private TzTextBox edit_CTurnoverPrePreviousYear;

		private TzLabel lbl_CPrePreviousYear;

		private TzTextBox edit_CTurnoverPreviousYear;

		private TzLabel lbl_CTurnoverPreviousYear;

		private TzTextBox edit_CTurnoverCurrentYear;

		private TzLabel lbl_CTurnoverCurrentYear;

		private TzGroupBox gb_DebtorInvoices;

		private TzGrid grid_DebtorPartyInvoices;

		private TzGroupBox gb_CreditorInvoices;

		private TzGrid grid_CreditorPartyInvoices;

		private TzCheckBox chb_DebtorAllInvoices;

		private TzCheckBox chb_CreditorAllInvoices;

		private TzGroupBox gb_DebtorPostings;

		private TzGridInvoiceDetail grid_DebtorPostings;

		private TzGroupBox gb_CreditorPostings;

		private TzGridInvoiceDetail grid_CreditorPostings;

		private TzTextBox edit_DNInvoicesTurnoverPreviousYear;

		private TzTextBox edit_DNInvoicesTurnoverPrePreviousYear;

		private TzTextBox edit_DNInvoicesTurnoverAllYears;

		private TzTextBox edit_DNInvoicesTurnoverCurrentYear;

		private TzTextBox edit_CNInvoicesTurnoverAllYears;

		private TzTextBox edit_CNInvoicesTurnoverPrePreviousYear;

		private TzTextBox edit_EveragePaymentDays_Debtor;

		private TzLabel lbl_EveragePaymentDays_Debtor;

		private TzTextBox edit_EveragePaymentDaysCurrentFY_Debtor;

		private TzLabel lbl_EveragePaymentDaysCurrentFY_Debtor;

		private TzTextBox edit_EveragePaymentDays_Creditor;

		private TzLabel lbl_EveragePaymentDays_Creditor;

		private TzTextBox edit_EveragePaymentDaysCurrentFY_Creditor;

		private TzLabel lbl_EveragePaymentDaysCurrentFY_Creditor;

		private TzTextBox edit_paymentDaysAllYearsCount_Debtor;

		private TzTextBox edit_paymentDaysCurrentYearCount_Debtor;

		private TzTextBox edit_paymentDaysCurrentYearCount_Creditor;

		private TzTextBox edit_paymentDaysAllYearsCount_Creditor;

		private TzLabel lbl_Party;

		private TzTextBox edit_PartyNum;

		private TzTextBox tb_CreditorVATNumber;

		private TzLabel lbl_CreditorVATNumber;

		/// <summary>
		/// Main party row. PartyID, Party and both the HaveDebtor and HaveCreditor setters
		/// dereference it, so it must be loaded before any of them is used.
		/// </summary>
		private TzDataRow m_PartyInfo = null;

		private TzDataRow m_PartyPersonInfo = null;

		private TzDataRow m_DebtorInfo;

		private TzDataRow m_DebtorPersonInfo;

		private TzDataRow m_CreditorInfo;

		private TzDataRow m_CreditorPersonInfo;

		private TzPartyTypeFilter m_filter;

		private bool m_AutoClose;

		private bool m_PartyEnabled;

		private bool m_DebtorEnabled;

		private bool m_CreditorEnabled;

		private TzEventLocker m_LockZIP;

		private TzEventLocker m_LockTabControl;

		private TzEventLocker m_LockPartyControls;

		private TzEventLocker m_LockDebtorControls;

		private TzEventLocker m_LockCreditorControls;

		/// <summary>
		/// Backing field for HaveDebtor. Set it through the property so that the party row cell,
		/// the group boxes and the detail tab change with it.
		/// </summary>
		private bool haveDebtor = false;

		private bool haveCreditor = false;

		private TzLocalizationString loc_Caption;

		private TzCommandError cmdResult;

		private TzControlSettingsComponent csc;

		protected TzPopupButton btn_PrintDebtor;

		protected TzPopupButton btn_PrintCreditor;

		private TzClient client;

		private bool editing = false;

		private TzLabel lbl_MaximumReminderLevel;

		private TzComboBox cmb_ReminderLevel;

		private TzCheckBox chb_NoDefaultVAT;

		private ErrorProvider infoProvider;

		private IContainer components;

		public PartyAction PartyAction;

		private TzCheckBox chb_NoPaymentRun;

		private TzLabel lbl_creditorBillerID;

		private TzTextBox tb_CreditorBillerID;

		private SplitContainer splitAR;

		private TableLayoutPanel tlp_PartyMain;

		private TableLayoutPanel tlp_PartyData;

		private Panel panelPartyLanguage;

		private Panel panelPartyCountry;

		private TableLayoutPanel tlp_PartyPerson;

		private TableLayoutPanel tlp_PartyContact;

		private TableLayoutPanel tlp_PartyContactInformation;

		private Panel panelPartyName;

		private TableLayoutPanel tlpDebtor;

		private Panel panelDebtorContactInformation;

		private Panel panelDebtorData;

		private Panel panelDebtorContact;

		private TableLayoutPanel tlpCreditor;

		private Panel panelCreditorContactInformation;

		private Panel panelCreditorContactPerson;

		private Panel panelCreditorData;

		private TzTextBox tb_PartyUID;

		private TzLabel lbl_PartyUID;

		private TzTextBox tb_PartyLEI;

		private TzLabel lbl_PartyLEI;

		private SplitContainer splitAP;

		private bool m_firstTime = true;

		/// <summary>
		/// Kept for the form's lifetime and shared by every read. UpdateCache replaces its tables
		/// by name, so a table that a later answer leaves out keeps its earlier contents.
		/// </summary>
		private Cache cache = new Cache();

		private bool m_IsNewParty = true;

		private bool m_IsNewDebtor = true;

		private bool m_IsNewCreditor = true;

		private TzEventLocker m_LockCheckbox = new TzEventLocker(true);

		/// <summary>
		/// Starts empty, so Title returns a string until someone assigns null.
		/// </summary>
		private string m_Title = string.Empty;

		protected TzEventLocker lockCloseDialog = new TzEventLocker(true);

		private TzEventLocker lockUpDown = new TzEventLocker(true);

		/// <summary>
		/// Filled only by SetValues. Keys are unique, so a second entry for the same PartyValue
		/// overwrites the first.
		/// </summary>
		private Dictionary<PartyValue, object> values = new Dictionary<PartyValue, object>();

		public bool AutoShow { get; set; } = true;

		public TzPersonRole formRole = TzPersonRole.DebitorCreditor;

		/// <summary>
		/// Reads the ID straight from m_PartyInfo, so it throws NullReferenceException if no party
		/// has been loaded.
		/// </summary>
		public int PartyID => m_PartyInfo.ID;

		/// <summary>
		/// Hands callers a new TzDataRow built from m_PartyInfo with false as the second argument,
		/// not the field itself.
		/// </summary>
		public TzDataRow Party => new TzDataRow(m_PartyInfo, false);

		/// <summary>
		/// The setter writes the flag to all three party buttons. The getter returns only the
		/// stored flag, so changing a button's Enabled directly does not change this property.
		/// </summary>
		public bool PartyEnabled
		{
			get
			{
				return m_PartyEnabled;
			}
			set
			{
				m_PartyEnabled = value;
				btn_PartyApply.Enabled = value;
				btn_PartySave.Enabled = value;
				btn_PartyCancel.Enabled = value;
			}
		}

		/// <summary>
		/// Same pattern as PartyEnabled, applied to the three debtor buttons.
		/// </summary>
		public bool DebtorEnabled
		{
			get
			{
				return m_DebtorEnabled;
			}
			set
			{
				m_DebtorEnabled = value;
				btn_DebtorApply.Enabled = value;
				btn_DebtorSave.Enabled = value;
				btn_DebtorCancel.Enabled = value;
			}
		}

		/// <summary>
		/// Same pattern as PartyEnabled, applied to the three creditor buttons.
		/// </summary>
		public bool CreditorEnabled
		{
			get
			{
				return m_CreditorEnabled;
			}
			set
			{
				m_CreditorEnabled = value;
				btn_CreditorApply.Enabled = value;
				btn_CreditorSave.Enabled = value;
				btn_CreditorCancel.Enabled = value;
			}
		}

		/// <summary>
		/// Every assignment calls UpdateCaption, even when the value is unchanged, so the caption
		/// is rebuilt each time.
		/// </summary>
		public string Title
		{
			get
			{
				return m_Title;
			}
			set
			{
				m_Title = value;
				UpdateCaption();
			}
		}

		private bool HaveDebtor
		{
			get
			{
				return haveDebtor;
			}
			set
			{
				// The cell is fetched through m_PartyInfo's indexer before anything else changes,
				// so a missing party row fails here and leaves the visibility and the tabs
				// untouched.
				TzDataCell tzDataCell = m_PartyInfo[TzPartyFrnFilter.ptHaveDebtor];
				// Chained assignment. The value is stored in haveDebtor first, then the same value
				// is applied to the invoices, stats and postings group boxes, from the innermost
				// assignment outward.
				gb_DebtorPostings.Visible = (gb_DebtorStats.Visible = (gb_DebtorInvoices.Visible = (haveDebtor = value)));
				// Writes the flag back into the party row, so the row that is later saved reflects
				// whether the party has a debtor role.
				tzDataCell.Value = haveDebtor;
				if (haveDebtor)
				{
					// The Contains check keeps repeated true assignments from inserting the tab
					// twice. The tab goes directly after tab_Debtor: if tab_Debtor is at index 1,
					// the details tab lands at 2. If tab_Debtor is absent, IndexOf returns -1 and
					// the details tab is inserted at 0.
					if (!tab_Control.TabPages.Contains(tab_DebtorDetails))
					{
						tab_Control.TabPages.Insert(tab_Control.TabPages.IndexOf(tab_Debtor) + 1, tab_DebtorDetails);
					}
					// The tab gets a nonzero text ID while it is shown and is reset to 0 when it
					// is hidden.
					tab_DebtorDetails.TextID = 27291;
				}
				else
				{
					tab_DebtorDetails.TextID = 0;
					if (tab_Control.TabPages.Contains(tab_DebtorDetails))
					{
						// Selection moves to the debtor tab before the page is removed, so the
						// user ends up on the related tab rather than one chosen by the tab
						// control.
						if (tab_Control.SelectedTab == tab_DebtorDetails)
						{
							tab_Control.SelectedTab = tab_Debtor;
						}
						tab_Control.TabPages.Remove(tab_DebtorDetails);
					}
				}
			}
		}

		/// <summary>
		/// Mirrors HaveDebtor for the creditor role. It writes the ptHaveCreditor cell and shows or
		/// hides tab_CreditorDetails next to tab_Creditor.
		/// </summary>
		private bool HaveCreditor
		{
			get
			{
				return haveCreditor;
			}
			set
			{
				TzDataCell tzDataCell = m_PartyInfo[TzPartyFrnFilter.ptHaveCreditor];
				gb_CreditorPostings.Visible = (gb_CreditorStats.Visible = (gb_CreditorInvoices.Visible = (haveCreditor = value)));
				tzDataCell.Value = haveCreditor;
				if (haveCreditor)
				{
					if (!tab_Control.TabPages.Contains(tab_CreditorDetails))
					{
						tab_Control.TabPages.Insert(tab_Control.TabPages.IndexOf(tab_Creditor) + 1, tab_CreditorDetails);
					}
					tab_CreditorDetails.TextID = 27512;
				}
				else
				{
					tab_CreditorDetails.TextID = 0;
					if (tab_Control.TabPages.Contains(tab_CreditorDetails))
					{
						if (tab_Control.SelectedTab == tab_CreditorDetails)
						{
							tab_Control.SelectedTab = tab_Creditor;
						}
						tab_Control.TabPages.Remove(tab_CreditorDetails);
					}
				}
			}
		}

		/// <summary>
		/// Hidden from designer serialization, so the forms designer never writes a value for it
		/// into generated code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTable TablePaymethods
		{
			get;
			set;
		}

		#region Öffnen und Vorgaben

		/// <summary>Liest die Partei und zeigt sie (AutoShow); after läuft, wenn die Felder gefüllt sind.</summary>
		public void GetParty(int partyID, System.Action<TzFormParty> after = null)
		{
			// The task is discarded, so GetParty returns before the read finishes and does not
			// observe the task's outcome. The after callback is passed through unchanged.
			_ = GetPartyAsync(partyID, after);
		}

		/// <summary>Leert das Fenster für eine neue Partei mit den Vorgaben des Mandanten (der Server antwortet auf partyID -1).</summary>
		public void NewParty()
		{
			// Passes no after callback, and, like GetParty, returns without waiting for the read.
			_ = GetPartyAsync(-1);
		}

		/// <summary>
		/// Übernimmt die Werte, die der Aufrufer (Beleg, QR-Rechnung, E-Rechnung) in die Partei tragen will;
		/// sie werden nach dem Lesen der Partei eingesetzt (ProcessValues).
		/// </summary>
		public void SetValues(Dictionary<PartyValue, object> newValues)
		{
			// Cleared first, so the previous call's values are dropped even when newValues is
			// null. A null argument leaves the dictionary empty.
			values.Clear();
			if (newValues == null)
				return;
			// Entries are copied into the form's own dictionary, so the caller can modify its
			// dictionary afterwards without affecting this one.
			foreach (KeyValuePair<PartyValue, object> item in newValues)
				values[item.Key] = item.Value;
		}

		/// <summary>Das Fenster, über dem das nicht modale Parteifenster steht.</summary>
		public void SetOwner(Form owner)
		{
			// Ignores null, the form itself (which would make it its own owner) and disposed
			// forms. In each of those cases the current Owner stays as it is.
			if (owner != null && owner != this && !owner.IsDisposed)
				Owner = owner;
		}

		/// <summary>Füllt die Adresse aus dem Firmenverzeichnis (UID oder bereits gelesene Firmendaten).</summary>
		private void FillByCompany(string companyUid, PelvaTor.Classes.CompanySettings companySettings = null)
		{
			// companySettings defaults to null when only a UID is known. Both values go unchanged
			// to SetCompanyUid.
			SetCompanyUid(companyUid, companySettings);
		}

		/// <summary>
		/// Lädt die Einstellungen des Fensters: die Spalten der Gitter, die ihre Einstellungen speichern
		/// (Gegenstück zu SaveConfig beim Schliessen).
		/// </summary>
		public void LoadConfig()
		{
			// Starts the recursive search at the form's top-level controls.
			LoadConfig(Controls);
		}

		/// <summary>
		/// Walks the whole control tree depth-first, so grids nested inside panels, split
		/// containers and tab pages are found. Only grids with ConfigActive load their settings,
		/// each with false as the argument. The recursion also descends into a grid's own children.
		/// </summary>
		private static void LoadConfig(Control.ControlCollection controls)
		{
			foreach (Control control in controls)
			{
				TzGrid grid = control as TzGrid;
				if (grid != null && grid.ConfigActive)
					grid.LoadConfig(false);
				LoadConfig(control.Controls);
			}
		}

		#endregion

		#region Cache und verzögerte Aktionen

		/// <summary>
		/// Übernimmt die Tabellen einer Antwort von CMD_PARTY_GET in den Cache: jede gelieferte Tabelle ersetzt die
		/// gleichnamige; was der Server nur beim ersten Lesen schickt (Länder, Sprachen, Konditionen, Konten, Banken,
		/// Vorgaben, Berichte), bleibt aus dem ersten Lesen stehen.
		/// </summary>
		private void UpdateCache(DataSet answer)
		{
			// The dataset is created lazily on the first answer and then reused for all later
			// ones.
			if (cache.DS == null)
				cache.DS = new DataSet();
			foreach (DataTable table in answer.Tables)
			{
				// Remove-then-add replaces a same-named table. The copy is required because a
				// DataTable can belong to only one DataSet, and adding the answer's own table
				// would throw.
				if (cache.DS.Tables.Contains(table.TableName))
					cache.DS.Tables.Remove(table.TableName);
				cache.DS.Tables.Add(table.Copy());
			}
			// Cleared after every merge, including an answer that carries no tables.
			cache.isNeedData = false;
		}

		/// <summary>
		/// Führt die Aktion aus, sobald das Fenster die anstehenden Meldungen verarbeitet hat (nach dem Wechsel des
		/// Registers bzw. nach dem Füllen der Felder); der Task endet mit der Aktion.
		/// </summary>
		private Task ExecuteAction(System.Action action)
		{
			// Lets callers await the deferred action, even though BeginInvoke itself gives them
			// nothing to await.
			TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
			System.Action run = delegate
			{
				// An exception from the action is shown to the user and swallowed. The task still
				// completes with true, so awaiting callers never see the failure.
				try
				{
					// Checked when the action runs, not when it is queued, because the form may
					// close in between.
					if (!IsDisposed)
						action();
				}
				catch (Exception ex)
				{
					TzClient.ShowException(this, ex);
				}
				// Runs on both the success and the failure path, so the returned task always
				// completes.
				tcs.TrySetResult(true);
			};
			// With a live handle, BeginInvoke posts the action behind the pending messages, even
			// when the caller is already on the UI thread. Without a handle, for example before
			// the form is shown, the action runs synchronously and the task is complete on return.
			if (IsHandleCreated && !IsDisposed)
				BeginInvoke(run);
			else
				run();
			return tcs.Task;
		}

		#endregion

		/// <summary>
		/// Has no body of its own, so the form starts with only the field initializers above:
		/// AutoShow true, formRole DebitorCreditor, the m_IsNew flags true and an empty cache.
		/// </summary>
		public TzFormParty()
		{
		}
	}
}
