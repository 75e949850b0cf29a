using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;
using PelvaTor.Features.Transactions;

namespace PelvaTor
{
	/// <summary>
	/// Sammelbuchung (und Kassenbuch, wenn das Fenster sie als MoneyTransaction öffnet): die Buchungszeilen stehen in
	/// der Liste dg_Postings (Postings), die Felder darunter bearbeiten die gewählte Zeile (PostingInfo) und
	/// übernehmen sie mit btn_AddUpdatePosting. Gespeichert wird der Beleg mit allen Zeilen (SaveTransaction).
	/// </summary>
	public partial class TzCompoundTransactionEditor
	{
		#region TzButtonState

		/// <summary>Zustand der Schaltfläche Hinzufügen/Ändern.</summary>
		public enum TzButtonState
		{
			/// <summary>Die Felder ergeben eine neue Buchungszeile.</summary>
			Add,
			/// <summary>Die Felder ändern die gewählte Buchungszeile.</summary>
			Update,
		}

		#endregion
		#region Fields

		/// <summary>Die Buchungszeilen des Belegs (TzDataRow der Tabelle Posting), in der Reihenfolge der Liste.</summary>
		protected TzArrayList Postings = new TzArrayList();
		/// <summary>Alle Konten und die Geldkonten der Belegdaten (TzAccountDataRow).</summary>
		protected TzArrayList AllAccounts = new TzArrayList();
		protected TzArrayList MoneyAccounts = new TzArrayList();
		/// <summary>Kostenstellen und Verteilmethoden der Belegdaten.</summary>
		protected TzArrayList CostCenters = new TzArrayList();
		protected TzArrayList CostCenterMethods = new TzArrayList();

		/// <summary>Die Buchungszeile der Felder (gewählte Zeile oder die neue).</summary>
		protected TzDataRow PostingInfo = new TzDataRow(TzTable.Posting);
		/// <summary>Das Konto, der MWST-Code und die Kostenstelle der Felder.</summary>
		protected TzDataRow AccountInfo = new TzDataRow(TzTable.Account);
		protected TzDataRow VATInfo = new TzDataRow(TzTable.VAT);
		protected TzDataRow CostCenterInfo = new TzDataRow(TzTable.Costcenter);
		/// <summary>Leitwährung des Mandanten (aus UserSettings).</summary>
		protected TzDataRow KeyCurrency = new TzDataRow(TzTable.Currency);
		/// <summary>Das Geldkonto des Kassenbuchs.</summary>
		protected TzDataRow MoneyAccountInfo = new TzDataRow(TzTable.Account);

		/// <summary>Verknüpfung des Belegs mit seiner Rückbuchung (null: keine).</summary>
		protected TzTransactionLinkDataRow dr_TransactionLink;
		/// <summary>Konten, MWST-Codes, Kostenstellen und Währungen der Belegdaten für die Buchungsmodelle.</summary>
		protected DataContext _dataContext;

		protected CurrencyCalculator m_PostingCalculator;
		/// <summary>Art der neuen Buchungszeilen.</summary>
		protected TzPostingType m_PostingType = TzPostingType.Compound;
		protected TzButtonState m_ButtonState = TzButtonState.Add;
		/// <summary>false: die erste Buchungszeile (Hauptzeile) kann in den Feldern nicht geändert werden.</summary>
		protected bool m_AllowEditFirstPosting = true;
		/// <summary>false: ControlsEnabled lässt die Liste, wie sie ist.</summary>
		protected bool m_GridEnabledChange = true;

		protected TzEventLocker lockMoneyAccount = new TzEventLocker(true, null);
		protected TzEventLocker lockCC = new TzEventLocker(true, null);
		protected TzEventLocker lockGetText = new TzEventLocker(true, null);
		/// <summary>Das Geldkonto steht fest (Kassenbuch): SetAccountCode(-1) sperrt das Kontenfeld darauf.</summary>
		protected bool isMoneyAccLocked;
		/// <summary>Die Maske schreibt eine Vorlage (Speichern gibt SaveTemplate aus statt zu buchen).</summary>
		protected bool templateWriting;

		/// <summary>Text und Konto der letzten gespeicherten Buchung (Vorschlag des nächsten Belegs).</summary>
		protected string oldText = string.Empty;
		protected int oldAccountFID = -1;

		private readonly List<Control> templateControls = new List<Control>();
		private readonly List<Control> addControls = new List<Control>();
		private bool allowAdd;

		private ToolStripButton tbtn_SwapDebitCredit;
		private ToolStripButton tbtn_SimpleCompound;

		#endregion
		#region Events

		/// <summary>Speichern im Vorlagenmodus: die Vorlage wird geschrieben (TzTemplateManager).</summary>
		public event EventHandler SaveTemplate;

		#endregion
		#region Constructor

		public TzCompoundTransactionEditor()
		{
		}

		public TzCompoundTransactionEditor(TzTransactionForm form) : base(form)
		{
			// Reihenfolge wie TzTemplateManager.CompoundControls
			templateControls.AddRange(new Control[] { rb_Credit, rb_Debit, rb_Exclusive, rb_Inclusive, be_VATCode, tb_Text,
				be_Account, edit_Amount, edit_FCAmount, dtp_DocumentDate, btn_AddUpdatePosting, tb_DocType, tb_Free,
				be_CostCenter, btn_SaveTransaction });
			addControls.AddRange(new Control[] { be_Account, edit_Amount });
		}

		#endregion
		#region Properties

		/// <summary>Tabellen des Belegs in den Belegdaten (wiederkehrende Buchungen: RecurrentTransaction/RecurrentPosting).</summary>
		protected virtual string TransactionTableName => "Transaction";
		protected virtual string PostingTableName => "Posting";

		public override TzTransactionType TransactionType => TzTransactionType.Compound;

		/// <summary>Die Maske ist das Kassenbuch (ein Geldkonto, dessen Gegenbuchungen erfasst werden).</summary>
		protected bool isMoneyEditor => EditorType == TzTransactionEditorType.MoneyTransaction;

		/// <summary>Zustand der Schaltfläche Hinzufügen/Ändern (Text der Schaltfläche).</summary>
		protected virtual TzButtonState AddButtonState
		{
			get { return m_ButtonState; }
			set
			{
				m_ButtonState = value;
				btn_AddUpdatePosting.Text = value == TzButtonState.Add
					? TzLocalization.CreateText(103313, "Add")
					: TzLocalization.CreateText(103314, "Update");
			}
		}

		/// <summary>Die Schaltfläche Hinzufügen/Ändern ist frei.</summary>
		protected bool AddEnabled
		{
			get { return btn_AddUpdatePosting.Enabled; }
			set { btn_AddUpdatePosting.Enabled = value; }
		}

		/// <summary>Die Felder der Buchungszeile sind frei (mit m_GridEnabledChange auch die Liste).</summary>
		protected bool ControlsEnabled
		{
			get { return be_Account.Enabled; }
			set
			{
				be_Account.Enabled = value;
				tb_Text.Enabled = value;
				tb_Free.Enabled = value;
				edit_Amount.Enabled = value;
				edit_FCAmount.Enabled = value;
				edit_ExchangeRate.Enabled = value;
				chb_ExchangeRate.Enabled = value;
				be_VATCode.Enabled = value;
				panel_InclExcl.Enabled = value;
				be_CostCenter.Enabled = value;
				panel_DebitCredit.Enabled = value;
				if (m_GridEnabledChange)
					dg_Postings.Enabled = value;
			}
		}

		/// <summary>Die Felder der Fremdwährung (Kurs, Betrag FW) sind sichtbar.</summary>
		protected bool CurrencyControlsVisible
		{
			get { return edit_FCAmount.Visible; }
			set
			{
				chb_ExchangeRate.Visible = value;
				edit_ExchangeRate.Visible = value;
				lbl_AccountCurrency.Visible = value;
				edit_FCAmount.Visible = value;
				unitControl.Visible = value && unitControl.Unit != decimal.One;
			}
		}

		#endregion
		#region ITemplateTransactionControl Members

		public List<Control> TemplateControls
		{
			get { return templateControls; }
		}

		public List<Control> AddControls
		{
			get { return addControls; }
		}

		public bool AllowAdd
		{
			get { return allowAdd; }
			set { allowAdd = value; }
		}

		public void CheckAllowAdd()
		{
			AddEnabled = AllowAddEnabled();
			SaveEnabled = AllowSaveEnabled();
		}

		public void InitTemplateMode()
		{
			templateWriting = true;
			SaveEnabled = AllowSaveEnabled();
			dtp_DocumentDate.Width += 22;
			dtp_DocumentDate.ButtonVisible = true;
		}

		public void DoneTemplateMode()
		{
			if (templateWriting)
			{
				templateWriting = false;
				dtp_DocumentDate.Width -= 22;
				dtp_DocumentDate.ButtonVisible = false;
			}
		}

		#endregion
		#region Editor

		protected override void InitEditor()
		{
			base.InitEditor();

			InitializeComponent();

			isTemplateVisibility = true;
			defWidth = Width;
			defHeight = Height;
			WithAccountsForm = true;

			AddButtonState = TzButtonState.Add;
			be_NumberRange.AutoComplete = false;

			if (client != null)
			{
				_dataContext = new DataContext(client as DradaVel.IClientQueryManager);
				m_PostingCalculator = new CurrencyCalculator();
				m_PostingCalculator.Setup(unitControl, edit_Amount, edit_FCAmount, edit_ExchangeRate, chb_ExchangeRate,
					client.Client[TzClientFilter.AllowInclusive].BooleanValue);
				m_PostingCalculator.Bind();
				m_PostingCalculator.AmountChanged += new AmountChangedEventHandler(m_PostingCalculator_AmountChanged);
			}

			be_Account.SelectedItemChanged += new EventHandler(be_Account_SelectedItemChanged);
			be_Account.Enter += new EventHandler(be_Account_Enter);
			be_VATCode.SelectedItemChanged += new EventHandler(be_VATCode_SelectedItemChanged);
			be_CostCenter.SelectedItemChanged += new EventHandler(be_CostCenter_SelectedItemChanged);
			rb_Inclusive.CheckedChanged += new EventHandler(rb_InclExcl_CheckedChanged);
			rb_Debit.CheckedChanged += new EventHandler(PostingControl_TextChanged);
			tb_Text.TextChanged += new EventHandler(PostingControl_TextChanged);
			tb_Text.Leave += new EventHandler(tb_Text_Leave);
			edit_Amount.TextChanged += new EventHandler(PostingControl_TextChanged);
			btn_AddUpdatePosting.Click += new EventHandler(btn_AddUpdatePosting_Click);
			dg_Postings.SelectedIndexChanged += new RowEventHandler(dg_Postings_SelectedIndexChanged);
			dg_Postings.AfterRowsDeleted += new RowsEventHandler(dg_Postings_AfterRowsDeleted);
			tb_DocType.TextChanged += new EventHandler(TransactionControl_TextChanged);
			tb_BarCode.TextChanged += new EventHandler(TransactionControl_TextChanged);
		}

		protected override void DoneEditor()
		{
			if (m_PostingCalculator != null)
			{
				m_PostingCalculator.Unbind();
				m_PostingCalculator.AmountChanged -= new AmountChangedEventHandler(m_PostingCalculator_AmountChanged);
				m_PostingCalculator = null;
			}
			if (be_Account != null)
			{
				be_Account.SelectedItemChanged -= new EventHandler(be_Account_SelectedItemChanged);
				be_Account.Enter -= new EventHandler(be_Account_Enter);
				be_VATCode.SelectedItemChanged -= new EventHandler(be_VATCode_SelectedItemChanged);
				be_CostCenter.SelectedItemChanged -= new EventHandler(be_CostCenter_SelectedItemChanged);
				rb_Inclusive.CheckedChanged -= new EventHandler(rb_InclExcl_CheckedChanged);
				rb_Debit.CheckedChanged -= new EventHandler(PostingControl_TextChanged);
				tb_Text.TextChanged -= new EventHandler(PostingControl_TextChanged);
				tb_Text.Leave -= new EventHandler(tb_Text_Leave);
				edit_Amount.TextChanged -= new EventHandler(PostingControl_TextChanged);
				btn_AddUpdatePosting.Click -= new EventHandler(btn_AddUpdatePosting_Click);
				dg_Postings.SelectedIndexChanged -= new RowEventHandler(dg_Postings_SelectedIndexChanged);
				dg_Postings.AfterRowsDeleted -= new RowsEventHandler(dg_Postings_AfterRowsDeleted);
				tb_DocType.TextChanged -= new EventHandler(TransactionControl_TextChanged);
				tb_BarCode.TextChanged -= new EventHandler(TransactionControl_TextChanged);
			}
			if (_dataContext != null)
			{
				_dataContext.Dispose();
				_dataContext = null;
			}

			base.DoneEditor();
		}

		protected override void Localization()
		{
			base.Localization();

			be_Account.ButtonTextID = 101205;
			be_Account.CaptionID = 101206;
			be_VATCode.ButtonTextID = 101816;
			be_VATCode.CaptionID = 101816;
			chb_ExchangeRate.TextID = 101605;
			lbl_Text.TextID = 101609;
			lbl_Free.TextID = 101610;
			rb_Inclusive.TextID = 101611;
			rb_Exclusive.TextID = 101612;
			be_CostCenter.ButtonTextID = 101716;
			be_CostCenter.CaptionID = 101614;
			lbl_BarCode.TextID = 107437;
			LocalizeDebitCredit();
		}

		/// <summary>Soll und Haben; im Kassenbuch aus Sicht des Geldkontos: Eingang und Ausgang.</summary>
		protected void LocalizeDebitCredit()
		{
			if (isMoneyEditor)
			{
				rb_Debit.Text = TzLocalization.CreateText(103317, "Receipt");
				rb_Credit.Text = TzLocalization.CreateText(103318, "Payment");
			}
			else
			{
				rb_Debit.Text = TzLocalization.CreateText(101206, "Debit");
				rb_Credit.Text = TzLocalization.CreateText(101406, "Credit");
			}
		}

		protected override void LoadControlSettings()
		{
			csc.ClearItems();

			csc.AddItem(new TzControlSettingsItem(lbl_DocType.TextID, "DocType", tb_DocType, true, false, false, new Control[] { lbl_DocType }));
			csc.AddItem(new TzControlSettingsItem(lbl_DocNumber.TextID, "DocNumber", be_NumberRange, true, false, true, new Control[] { lbl_DocNumber }));
			csc.AddItem(new TzControlSettingsItem(lbl_Date.TextID, "DocDate", dtp_DocumentDate, true, true, true, new Control[] { lbl_Date }));
			csc.AddItem(new TzControlSettingsItem(be_Account.ButtonTextID, "Account", be_Account, true, true, true, new Control[] { }));
			csc.AddItem(new TzControlSettingsItem(lbl_Text.TextID, "Text", tb_Text, true, true, true, new Control[] { lbl_Text }));
			csc.AddItem(new TzControlSettingsItem(103311, "AmountFC", edit_FCAmount, true, true, true, new Control[] { lbl_AccountCurrency }));
			csc.AddItem(new TzControlSettingsItem(103312, "Amount", edit_Amount, true, true, true, new Control[] { lbl_KeyCurrency }));
			csc.AddItem(new TzControlSettingsItem(chb_ExchangeRate.TextID, "ExchangeRate", edit_ExchangeRate, true, true, true, new Control[] { chb_ExchangeRate }));
			csc.AddItem(new TzControlSettingsItem(101816, "VAT", be_VATCode, true, false, false, new Control[] { edit_VATAmount, panel_InclExcl }));
			csc.AddItem(new TzControlSettingsItem(be_CostCenter.ButtonTextID, "CostCenter", be_CostCenter, false, false, false, new Control[] { tb_CostCenterName }));
			csc.AddItem(new TzControlSettingsItem(lbl_Free.TextID, "Free", tb_Free, false, false, false, new Control[] { lbl_Free }));
			csc.AddItem(new TzControlSettingsItem(lbl_BarCode.TextID, "BarCode", tb_BarCode, false, false, false, new Control[] { lbl_BarCode }));
			csc.AddItem(new TzControlSettingsItem(103313, "AddUpdate", btn_AddUpdatePosting, true, false, true, new Control[] { }));
			csc.AddItem(new TzControlSettingsItem(btn_SaveTransaction.TextID, "Save", btn_SaveTransaction, true, false, true, new Control[] { }));

			if (TzClient.ClientConfig != null)
				csc.LoadConfig(TzClient.ClientConfig.CompoundControlSettings);
		}

		protected override void SaveControlSettings()
		{
			if (csc != null && TzClient.ClientConfig != null)
				TzClient.ClientConfig.CompoundControlSettings = csc.SaveConfig();
		}

		protected override void InitToolbar()
		{
			base.InitToolbar();

			tbtn_SwapDebitCredit = new TzToolStripButton("Swap Debit/Credit", new EventHandler(tbtn_SwapDebitCredit_OnClick));
			tbtn_SimpleCompound = new TzToolStripButton("Simple/Compound", new EventHandler(tbtn_SimpleCompound_OnClick));
			((TzToolStripButton)tbtn_SwapDebitCredit).TextID = 100029;
			((TzToolStripButton)tbtn_SimpleCompound).TextID = 100028;
			// Kassenbuch und wiederkehrende Buchungen haben keine einfache Maske
			tbtn_SimpleCompound.Visible = !isMoneyEditor && GetType() == typeof(TzCompoundTransactionEditor);

			if (TransactionForm != null && TransactionForm.BarLeft != null)
			{
				TransactionForm.BarLeft.Items.Add(tbtn_SwapDebitCredit);
				TransactionForm.BarLeft.Items.Add(tbtn_SimpleCompound);
				TransactionForm.ControlSettingsVisible = true;
				TransactionForm.TextMandatoryOptionsVisible = true;
				TransactionForm.AutoTextOptionsVisible = true;
			}
		}

		protected override void DoneToolbar()
		{
			if (TransactionForm != null && TransactionForm.BarLeft != null)
			{
				TransactionForm.BarLeft.Items.Remove(tbtn_SwapDebitCredit);
				TransactionForm.BarLeft.Items.Remove(tbtn_SimpleCompound);
			}
			if (tbtn_SwapDebitCredit != null)
			{
				tbtn_SwapDebitCredit.Dispose();
				tbtn_SwapDebitCredit = null;
			}
			if (tbtn_SimpleCompound != null)
			{
				tbtn_SimpleCompound.Dispose();
				tbtn_SimpleCompound = null;
			}

			base.DoneToolbar();
		}

		public override void SetupFocus()
		{
			if (IsNewTransaction)
				dtp_DocumentDate.Focus();
			else
				be_Account.Focus();
		}

		#endregion
		#region Fill

		internal override void FillTransactionBegin()
		{
			base.FillTransactionBegin();

			if (m_PostingCalculator != null)
				m_PostingCalculator.Unbind();
			controlLocker.Lock();

			Postings.Clear();
			dg_Postings.ClearRows();
			PostingInfo.Reset();
			AccountInfo.Reset();
			VATInfo.Reset();
			CostCenterInfo.Reset();
			MoneyAccountInfo.Reset();
			dr_TransactionLink = null;
			AddButtonState = TzButtonState.Add;

			FillTransactionBeginDates();
			tb_DocType.Text = string.Empty;
			tb_BarCode.Text = string.Empty;
			tb_Text.Text = string.Empty;
			tb_Free.Text = string.Empty;
			tb_CostCenterName.Text = string.Empty;
			be_Account.SelectedIndex = -1;
			be_VATCode.SelectedIndex = -1;
			be_CostCenter.SelectedIndex = -1;
			edit_Amount.DecimalValue = 0;
			edit_FCAmount.DecimalValue = 0;
			edit_VATAmount.DecimalValue = 0;
			edit_ExchangeRate.DecimalValue = 1;
			chb_ExchangeRate.Checked = false;
			lbl_AccountCurrency.Text = string.Empty;
			rb_Debit.Checked = true;
			rb_Exclusive.Checked = true;
			CurrencyControlsVisible = false;
			ControlsEnabled = true;

			controlLocker.Unlock();
			if (m_PostingCalculator != null)
				m_PostingCalculator.Bind();
		}

		/// <summary>Belegdatum und seine Grenzen (Geschäftsjahr) eines neuen Belegs.</summary>
		protected virtual void FillTransactionBeginDates()
		{
			DocumentDateMimimum = client.FiscalYear.DateFrom;
			DocumentDateMaximum = client.FiscalYear.DateUntil;
			DocumentDate = TzTransactionForm.LastDate;
		}

		/// <summary>Übernimmt den Belegkopf (Tabelle TransactionTableName).</summary>
		protected virtual void FillTransactionInfo(DataTable dt)
		{
			TransactionInfo.Import(dt.Rows[0], false);
		}

		/// <summary>Übernimmt die Buchungszeilen (Tabelle PostingTableName) in Postings und die Liste.</summary>
		protected virtual void FillPostings(DataTable dt)
		{
			foreach (DataRow row in dt.Rows)
			{
				TzDataRow posting = new TzDataRow(TzTable.Posting);
				posting.Import(row, false);

				// Bruttobeträge der Zeile (inklusive MWST); 100%-Codes buchen den ganzen Betrag als Steuer
				if (posting[TzPostingFilter.vatPercent].DecimalValue == 100)
				{
					posting[TzPostingFrnFilter.grossAmount].Value = posting[TzPostingFilter.amount].DecimalValue;
					posting[TzPostingFrnFilter.grossFcAmount].Value = posting[TzPostingFilter.fcAmount].DecimalValue;
				}
				else
				{
					posting[TzPostingFrnFilter.grossAmount].Value = posting[TzPostingFilter.amount].DecimalValue + posting[TzPostingFilter.vatAmount].DecimalValue;
					posting[TzPostingFrnFilter.grossFcAmount].Value = posting[TzPostingFilter.fcAmount].DecimalValue + posting[TzPostingFilter.vatFcAmount].DecimalValue;
				}

				if (posting[TzPostingFrnFilter.currencyFID].IntValue != KeyCurrency.ID && client != null)
				{
					client.SetTempCurrencyRate(posting[TzPostingFrnFilter.currencyCode].StringTrimValue,
						TransactionInfo[TzTransactionFilter.docDate].DateValue, posting[TzPostingFilter.exchangeRate].DecimalValue);
				}

				Postings.Add(posting);
			}

			dg_Postings.BeginUpdate();
			dg_Postings.ClearRows();
			foreach (TzDataRow posting in Postings)
			{
				TzRow row = dg_Postings.NewRow();
				FillGridRow(row, posting, true);
				dg_Postings.Rows.Add(row);
			}
			dg_Postings.EndUpdate();

			TzDataRow[] rows = new TzDataRow[Postings.Count];
			for (int i = 0; i < Postings.Count; i++)
				rows[i] = (TzDataRow)Postings[i];
			OnPostingsRecreated(rows);
		}

		/// <summary>Füllt die Kontenauswahl aus den Konten der Belegdaten (withFilter: nur buchbare, nicht gesperrte Konten).</summary>
		protected void FillAccounts(bool withFilter)
		{
			DataTable dtAccount = LoadedData != null ? LoadedData.Tables["Account"] : null;
			if (dtAccount == null)
				return;

			int fid = be_Account.SelectedDataID;
			DataTable dt = dtAccount.Clone();
			foreach (DataRow row in dtAccount.Rows)
			{
				TzDataRow account = new TzDataRow(row);
				if (!withFilter || IsAllowedAccount(account))
					dt.ImportRow(row);
			}
			be_Account.DataTable = dt;
			be_Account.SelectedDataID = fid;
		}

		/// <summary>Fügt die Buchungen ins Formular und füllt die Zellen einer Zeile der Liste (create: neue Zeile).</summary>
		protected virtual void FillGridRow(TzRow row, TzDataRow posting, bool create)
		{
			if (create)
				row.Tag = posting;

			bool isDebit = posting[TzPostingFilter.isDebit].BooleanValue;
			bool isInclusive = posting[TzPostingFilter.isInclusive].BooleanValue;
			decimal amount = isInclusive ? posting[TzPostingFrnFilter.grossAmount].DecimalValue : posting[TzPostingFilter.amount].DecimalValue;
			decimal fcAmount = isInclusive ? posting[TzPostingFrnFilter.grossFcAmount].DecimalValue : posting[TzPostingFilter.fcAmount].DecimalValue;
			bool isCostCenterDistribution = posting[TzPostingFilter.postingTypeFID].IntValue == (int)TzPostingAccountType.PAD_CostCenterDistribution;

			row[TzCompoundPostingsGrid.COL_ACCOUNT].Value = isCostCenterDistribution ? string.Empty : posting[TzPostingFrnFilter.accountCode].StringTrimValue;
			row[TzCompoundPostingsGrid.COL_TEXT].Value = posting[TzPostingFilter.text].StringTrimValue;
			row[TzCompoundPostingsGrid.COL_DEBIT].Value = isDebit ? TzFormat.ConvertCurrencyToString(amount) : string.Empty;
			row[TzCompoundPostingsGrid.COL_CREDIT].Value = isDebit ? string.Empty : TzFormat.ConvertCurrencyToString(amount);
			row[TzCompoundPostingsGrid.COL_VAT].Value = posting[TzPostingFrnFilter.vatCode].StringTrimValue;
			row[TzCompoundPostingsGrid.COL_VATAMOUNT].Value = posting[TzPostingFilter.vatFID].IntValue == -1 ? string.Empty : TzFormat.ConvertCurrencyToString(posting[TzPostingFilter.vatAmount].DecimalValue);
			row[TzCompoundPostingsGrid.COL_COSTCENTER].Value = posting[TzPostingFrnFilter.costCenterCode].StringTrimValue;
			row[TzCompoundPostingsGrid.COL_FREECODE].Value = posting[TzPostingFilter.freeCode].StringTrimValue;

			bool isForeign = posting[TzPostingFrnFilter.currencyFID].IntValue > 0 && posting[TzPostingFrnFilter.currencyFID].IntValue != KeyCurrency.ID;
			row[TzCompoundPostingsGrid.COL_CURRENCY].Value = isForeign ? posting[TzPostingFrnFilter.currencyCode].StringTrimValue : string.Empty;
			row[TzCompoundPostingsGrid.COL_FCAMOUNT].Value = isForeign ? TzFormat.ConvertCurrencyToString(fcAmount) : string.Empty;
			row[TzCompoundPostingsGrid.COL_EXCHANGERATE].Value = isForeign ? posting[TzPostingFilter.exchangeRate].DecimalValue.ToString("0.######") : string.Empty;
		}

		#endregion
		#region Save

		protected override bool AllowSaveEnabled()
		{
			if (templateWriting)
				return AllowAdd || Postings.Count > 1;

			// ein Beleg braucht mindestens zwei Zeilen und keine Differenz zwischen Soll und Haben
			if (Postings.Count < 2 || CalculateDifferency() != 0)
				return false;
			return base.AllowSaveEnabled();
		}

		/// <summary>Die Felder ergeben eine Buchungszeile (Konto und Betrag).</summary>
		protected virtual bool AllowAddEnabled()
		{
			if (templateWriting)
				return be_Account.SelectedIndex != -1;
			// die Hauptzeile darf mit m_AllowZeroFirstPosting den Betrag 0 haben
			bool isFirstPosting = Postings.Count == 0 || (m_ButtonState == TzButtonState.Update && dg_Postings.SelectedRow != null
				&& dg_Postings.SelectedRow.Tag == Postings[0]);
			return be_Account.SelectedIndex != -1 && (edit_Amount.DecimalValue != 0 || (m_AllowZeroFirstPosting && isFirstPosting));
		}

		public override void OnSaveTransaction(TzQuery readQuery)
		{
			base.OnSaveTransaction(readQuery);
			AddButtonState = TzButtonState.Add;
		}

		protected override void OnErrorProcessing(TzQuery readQuery)
		{
			base.OnErrorProcessing(readQuery);

			// Kostenstelle verlangt: die Zeile ohne Kostenstelle wählen
			if (readQuery.Result == TzCommandError.NoCostCenter)
			{
				foreach (TzRow row in dg_Postings.Rows)
				{
					TzDataRow posting = row.Tag as TzDataRow;
					TzDataRow account = FindAccount(posting[TzPostingFilter.accountFID].IntValue);
					if (account != null && account[TzAccountFilter.NeedCostCenter].BooleanValue && posting[TzPostingFilter.costCenterFID].IntValue == -1)
					{
						dg_Postings.SelectedRow = row;
						be_CostCenter.Focus();
						break;
					}
				}
			}
		}

		public override void OnBeforeDiscardTransaction()
		{
			oldText = string.Empty;
			oldAccountFID = -1;
			base.OnBeforeDiscardTransaction();
		}

		#endregion
		#region Postings

		/// <summary>Klick auf Hinzufügen/Ändern: übernimmt die Felder in die Zeile currRow (neu: null) und bereitet die nächste vor.</summary>
		protected virtual bool AddUpdatePosting(ref TzRow currRow)
		{
			if (!OnAddUpdatePosting(ref currRow))
				return false;

			OnPostingChanged(currRow);
			OnAfterAddUpdatePosting();

			dg_Postings.SelectedRow = null;
			AddButtonState = TzButtonState.Add;
			SelectedRow(null);
			be_Account.SetEditFocus();
			return true;
		}

		/// <summary>
		/// Schreibt die Felder in die Buchungszeile: im Zustand Update in die Zeile currRow, sonst in eine neue Zeile
		/// (currRow ist danach die neue Zeile). false: die Felder ergeben keine Buchung.
		/// </summary>
		protected virtual bool OnAddUpdatePosting(ref TzRow currRow)
		{
			if (be_Account.SelectedIndex == -1)
			{
				be_Account.Focus();
				return false;
			}
			if (TzClient.ClientConfig != null && TzClient.ClientConfig.isTransactionTextMandatory && tb_Text.Text.Trim().Length == 0 && !templateWriting)
			{
				MessageBox.Show(this, TzLocalization.CreateText(101817, "Can't save transaction with empty posting text"),
					TzLocalization.CreateText(103315, "Edit Transaction"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				tb_Text.Focus();
				return false;
			}

			bool isNew = m_ButtonState == TzButtonState.Add || currRow == null || !(currRow.Tag is TzDataRow);
			TzDataRow posting = isNew ? new TzDataRow(TzTable.Posting) : (TzDataRow)currRow.Tag;
			if (isNew)
			{
				posting[TzPostingFilter.postingTypeFID].Value = (int)m_PostingType;
				posting[TzPostingFilter.transactionFID].Value = TransactionInfo.Guid;
			}

			TzDataRow account = new TzDataRow(be_Account.SelectedRow);
			bool isDebit = rb_Debit.Checked;
			bool isInclusive = rb_Inclusive.Checked && VATInfo.ID != -1;
			decimal enteredAmount = Math.Abs(edit_Amount.DecimalValue);
			decimal enteredFcAmount = CurrencyControlsVisible ? Math.Abs(edit_FCAmount.DecimalValue) : enteredAmount;
			// negative Beträge buchen auf die andere Seite
			if (edit_Amount.DecimalValue < 0)
				isDebit = !isDebit;

			decimal vatAmount = 0, netAmount = enteredAmount, vatFcAmount = 0, netFcAmount = enteredFcAmount;
			if (VATInfo.ID != -1)
			{
				TzFormat.CalcVATAmount(enteredAmount, VATInfo["rate"].DecimalValue, VATInfo["quote"].DecimalValue,
					isInclusive, ref netAmount, ref vatAmount);
				TzFormat.CalcVATAmount(enteredFcAmount, VATInfo["rate"].DecimalValue, VATInfo["quote"].DecimalValue,
					isInclusive, ref netFcAmount, ref vatFcAmount);
			}

			posting[TzPostingFilter.accountFID].Value = account.ID;
			posting[TzPostingFrnFilter.accountCode].Value = account[TzAccountFrnFilter.code].StringTrimValue;
			posting[TzPostingFrnFilter.accountName].Value = account[TzAccountFrnFilter.name].StringTrimValue;
			posting[TzPostingFrnFilter.currencyFID].Value = account[TzAccountFilter.currencyFID].IntValue;
			posting[TzPostingFrnFilter.currencyCode].Value = account[TzAccountFrnFilter.currencyCode].StringTrimValue;
			posting[TzPostingFrnFilter.currencyUnit].Value = CurrencyControlsVisible ? unitControl.Unit : 1m;
			posting[TzPostingFilter.isDebit].Value = isDebit;
			posting[TzPostingFilter.text].Value = tb_Text.Text.Trim();
			posting[TzPostingFilter.freeCode].Value = tb_Free.Text.Trim();
			posting[TzPostingFilter.isInclusive].Value = isInclusive;
			posting[TzPostingFilter.vatFID].Value = VATInfo.ID;
			posting[TzPostingFilter.vatAccountFID].Value = VATInfo.ID == -1 ? -1 : VATInfo["accountFID"].IntValue;
			posting[TzPostingFilter.vatPercent].Value = VATInfo.ID == -1 ? 0m : VATInfo["rate"].DecimalValue;
			posting[TzPostingFilter.vatQuote].Value = VATInfo.ID == -1 ? 0m : VATInfo["quote"].DecimalValue;
			posting[TzPostingFrnFilter.vatCode].Value = VATInfo.ID == -1 ? string.Empty : VATInfo[TzVATFilter.code].StringTrimValue;
			posting[TzPostingFilter.amount].Value = netAmount;
			posting[TzPostingFilter.vatAmount].Value = vatAmount;
			posting[TzPostingFilter.fcAmount].Value = CurrencyControlsVisible ? netFcAmount : 0m;
			posting[TzPostingFilter.vatFcAmount].Value = CurrencyControlsVisible ? vatFcAmount : 0m;
			posting[TzPostingFilter.exchangeRate].Value = CurrencyControlsVisible ? edit_ExchangeRate.DecimalValue : 1m;
			posting[TzPostingFrnFilter.grossAmount].Value = netAmount + vatAmount;
			posting[TzPostingFrnFilter.grossFcAmount].Value = CurrencyControlsVisible ? netFcAmount + vatFcAmount : 0m;

			TzDataRow costCenter = be_CostCenter.SelectedItem;
			posting[TzPostingFilter.costCenterFID].Value = costCenter == null ? -1 : costCenter.ID;
			posting[TzPostingFrnFilter.costCenterCode].Value = costCenter == null ? string.Empty : costCenter[TzCostCenterFilter.code].StringTrimValue;

			dg_Postings.BeginUpdate();
			if (isNew)
			{
				posting[TzPostingFilter.postingIndex].Value = Postings.Count;
				Postings.Add(posting);
				currRow = dg_Postings.NewRow();
				FillGridRow(currRow, posting, true);
				dg_Postings.Rows.Add(currRow);
			}
			else
			{
				FillGridRow(currRow, posting, false);
			}
			dg_Postings.EndUpdate();

			posting.CopyTo(PostingInfo);
			AllreadyStarted = true;
			edit_Difference.DecimalValue = CalculateDifferency();
			SaveEnabled = AllowSaveEnabled();
			return true;
		}

		/// <summary>Nach dem Übernehmen einer Zeile (Masken passen ihre Zeilen an).</summary>
		protected virtual void OnAfterAddUpdatePosting()
		{
		}

		/// <summary>Die Liste wechselt zwischen Hinzufügen (keine Zeile gewählt) und Ändern der gewählten Zeile.</summary>
		protected void HandleAddButtonState()
		{
			bool isUpdateState = dg_Postings.SelectedRow != null;
			AddButtonState = isUpdateState ? TzButtonState.Update : TzButtonState.Add;
			OnUpdateStateSet(isUpdateState);
		}

		/// <summary>Der Zustand Hinzufügen/Ändern wurde gesetzt.</summary>
		protected virtual void OnUpdateStateSet(bool isUpdateState)
		{
			be_Account.Enabled = !IsEditingFirstPostingInAutomaticTransactions();
			CheckAllowAdd();
		}

		/// <summary>Die Maske bearbeitet die erste Zeile eines automatisch gebildeten Belegs (deren Konto bleibt).</summary>
		protected virtual bool IsEditingFirstPostingInAutomaticTransactions()
		{
			return false;
		}

		/// <summary>Differenz Soll minus Haben aller Zeilen (inklusive MWST).</summary>
		protected decimal CalculateDifferency()
		{
			decimal dif = 0;
			foreach (TzDataRow posting in Postings)
			{
				decimal amount = posting[TzPostingFilter.amount].DecimalValue + posting[TzPostingFilter.vatAmount].DecimalValue;
				if (posting[TzPostingFilter.vatPercent].DecimalValue == 100)
					amount = posting[TzPostingFilter.amount].DecimalValue;
				dif += posting[TzPostingFilter.isDebit].BooleanValue ? amount : -amount;
			}
			return dif;
		}

		/// <summary>
		/// Differenz in Fremdwährung: stehen alle Zeilen mit Fremdwährung in derselben Währung, die Differenz in dieser
		/// Währung (hasFC), sonst die Differenz dif umgerechnet zum Kurs der Zeile posting oder des Kontos der Felder.
		/// </summary>
		protected decimal CalculateDifferencyFC(TzDataRow posting, decimal dif, out bool hasFC, out string currencyCode,
			out decimal exchangeRate, out decimal debitFc, out decimal creditFc)
		{
			hasFC = false;
			currencyCode = string.Empty;
			exchangeRate = 1;
			debitFc = 0;
			creditFc = 0;
			int currencyFID = -1;
			bool sameCurrency = true;

			foreach (TzDataRow row in Postings)
			{
				int rowCurrency = row[TzPostingFrnFilter.currencyFID].IntValue;
				if (rowCurrency <= 0 || rowCurrency == KeyCurrency.ID)
					continue;
				if (currencyFID == -1)
				{
					currencyFID = rowCurrency;
					currencyCode = row[TzPostingFrnFilter.currencyCode].StringTrimValue;
					exchangeRate = row[TzPostingFilter.exchangeRate].DecimalValue;
				}
				else if (currencyFID != rowCurrency)
					sameCurrency = false;

				decimal fc = row[TzPostingFilter.fcAmount].DecimalValue + row[TzPostingFilter.vatFcAmount].DecimalValue;
				if (row[TzPostingFilter.isDebit].BooleanValue)
					debitFc += fc;
				else
					creditFc += fc;
			}

			if (posting != null && posting[TzPostingFrnFilter.currencyFID].IntValue > 0 && posting[TzPostingFrnFilter.currencyFID].IntValue != KeyCurrency.ID)
			{
				exchangeRate = posting[TzPostingFilter.exchangeRate].DecimalValue;
				currencyCode = posting[TzPostingFrnFilter.currencyCode].StringTrimValue;
			}

			hasFC = currencyFID != -1 && sameCurrency;
			if (hasFC && exchangeRate != 0)
				return debitFc - creditFc;
			return exchangeRate == 0 ? 0 : TzFormat.CalcFCAmount(dif, exchangeRate);
		}

		/// <summary>Text der neuen Zeile: der Text der vorigen Zeile.</summary>
		protected virtual string GetText(string text)
		{
			if (Postings.Count > 0)
				return ((TzDataRow)Postings[Postings.Count - 1])[TzPostingFilter.text].StringTrimValue;
			return text;
		}

		/// <summary>Konto der neuen Zeile: im Kassenbuch die Gegenbuchung (kein Konto), sonst das Konto der Felder.</summary>
		protected virtual int GetNextAccountFID()
		{
			if (isMoneyEditor && Postings.Count == 0)
				return MoneyAccountInfo.ID;
			if (Postings.Count > 0)
				return -1;
			return AccountInfo.ID;
		}

		/// <summary>Wählt das Konto (-1 im Kassenbuch mit festem Geldkonto: sperrt das Konto aus der Auswahl).</summary>
		protected void SetAccountCode(int accountFID)
		{
			if (accountFID == -1 && isMoneyAccLocked)
			{
				// das Geldkonto wird nur von der ersten Zeile bebucht
				be_Account.Filter = string.Format("[accountID]<>{0}", MoneyAccountInfo.ID);
				be_Account.SelectedIndex = -1;
				return;
			}
			be_Account.SelectedDataID = accountFID;
			OnAccountChanged(be_Account.SelectedItem ?? new TzDataRow(TzTable.Account));
		}

		/// <summary>Das Konto der Felder wurde gewählt: Währung, MWST-Code und Kostenstelle des Kontos.</summary>
		protected virtual void OnAccountChanged(TzDataRow account)
		{
			account.CopyTo(AccountInfo);
			if (controlLocker.Unlocked)
			{
				if (VATAutoDefault && VATVisible)
					OnSetVatFromAccountChanged(AccountInfo[TzAccountFilter.vatFID].IntValue);
				if (lockCC.Unlocked && AccountInfo[TzAccountFilter.costCenterFID].IntValue != -1)
					OnSetCCFromAccountChanged(AccountInfo[TzAccountFilter.costCenterFID].IntValue);
			}
			DefineFCPosting(AccountInfo);
			AddEnabled = AllowAddEnabled();
		}

		/// <summary>Zeigt die Felder der Fremdwährung für ein Konto in fremder Währung (Kurs des Belegdatums).</summary>
		protected void DefineFCPosting(TzDataRow account)
		{
			int currencyFID = account[TzAccountFilter.currencyFID].IntValue;
			bool isForeign = account.ID != -1 && currencyFID > 0 && currencyFID != KeyCurrency.ID;

			if (m_PostingCalculator != null)
				m_PostingCalculator.Unbind();
			if (isForeign)
			{
				lbl_AccountCurrency.Text = account[TzAccountFrnFilter.currencyCode].StringTrimValue;
				unitControl.Unit = account[TzAccountFrnFilter.currencyUnit].DecimalValue == 0 ? 1m : account[TzAccountFrnFilter.currencyUnit].DecimalValue;
				if (client != null)
					edit_ExchangeRate.DecimalValue = client.GetCurrencyRate(lbl_AccountCurrency.Text, DocumentDate, unitControl.Unit);
			}
			else
			{
				lbl_AccountCurrency.Text = string.Empty;
				unitControl.Unit = 1;
				edit_ExchangeRate.DecimalValue = 1;
				edit_FCAmount.DecimalValue = 0;
			}
			CurrencyControlsVisible = isForeign;
			if (m_PostingCalculator != null)
			{
				m_PostingCalculator.Bind();
				if (isForeign)
					m_PostingCalculator.SetCalcFCAmount();
			}
		}

		/// <summary>Wählt den MWST-Code.</summary>
		protected void SetVATCode(int vatID)
		{
			be_VATCode.SelectedDataID = vatID;
			RefreshVATData();
		}

		/// <summary>Übernimmt den gewählten MWST-Code in VATInfo und rechnet die MWST der Felder.</summary>
		protected void RefreshVATData()
		{
			TzDataRow vat = be_VATCode.SelectedItem;
			if (vat != null)
				vat.CopyTo(VATInfo);
			else
				VATInfo.Reset();

			// MWST auf das eigene MWST-Konto: der ganze Betrag ist Steuer
			if (VATInfo.ID != -1 && VATInfo["accountFID"].IntValue == AccountInfo.ID)
			{
				VATInfo["rate"].Value = 100;
				VATInfo["quote"].Value = 100;
			}
			panel_InclExcl.Enabled = VATInfo.ID != -1;
			edit_VATAmount.Enabled = VATInfo.ID != -1;
			CalculateVATAmount(false);
		}

		/// <summary>MWST-Betrag der Felder (setup: Inklusive/Exklusive nach dem MWST-Code setzen).</summary>
		protected void CalculateVATAmount(bool setup = false)
		{
			if (setup && VATInfo.ID != -1)
				SetInclExcl(VATInfo[TzVATFilter.isInclusive].BooleanValue);

			if (VATInfo.ID == -1)
			{
				edit_VATAmount.DecimalValue = 0;
				return;
			}
			decimal amount = 0, vatAmount = 0;
			TzFormat.CalcVATAmount(Math.Abs(edit_Amount.DecimalValue), VATInfo["rate"].DecimalValue,
				VATInfo["quote"].DecimalValue, rb_Inclusive.Checked, ref amount, ref vatAmount);
			edit_VATAmount.DecimalValue = vatAmount;
		}

		/// <summary>Wählt die Kostenstelle (und die Verteilmethode der Buchungszeile, wenn angegeben).</summary>
		protected void SetCostCenter(int costCenterFID, TzDataRow costCenterMethod = null)
		{
			lockCC.Lock();
			try
			{
				be_CostCenter.SelectedDataID = costCenterFID;
				TzDataRow costCenter = be_CostCenter.SelectedItem;
				if (costCenter != null)
					costCenter.CopyTo(CostCenterInfo);
				else
					CostCenterInfo.Reset();
				tb_CostCenterName.Text = costCenter == null ? string.Empty : costCenter[TzCostCenterFilter.name].StringTrimValue;
				if (costCenterMethod != null)
					PostingInfo[TzPostingFilter.costCenterFID].Value = costCenterMethod.ID;
			}
			finally
			{
				lockCC.Unlock();
			}
		}

		/// <summary>Setzt Soll oder Haben der Felder.</summary>
		protected void SetDebitCredit(bool isDebit)
		{
			rb_Debit.Checked = isDebit;
			rb_Credit.Checked = !isDebit;
		}

		/// <summary>Setzt Inklusive oder Exklusive MWST der Felder.</summary>
		protected void SetInclExcl(bool isInclusive)
		{
			rb_Inclusive.Checked = isInclusive;
			rb_Exclusive.Checked = !isInclusive;
		}

		/// <summary>Das Konto kann bebucht werden (nicht gesperrt).</summary>
		private bool IsAllowedAccount(TzDataRow account)
		{
			if (account[TzAccountFilter.UserLocked].BooleanValue)
				return false;
			// Währungsfilter: nach der ersten Zeile nur Leitwährung oder die Währung der ersten Zeile
			if (m_CurrencyFilter && Postings.Count > 0)
			{
				int currencyFID = account[TzAccountFilter.currencyFID].IntValue;
				int firstCurrencyFID = ((TzDataRow)Postings[0])[TzPostingFrnFilter.currencyFID].IntValue;
				if (currencyFID > 0 && currencyFID != KeyCurrency.ID && currencyFID != firstCurrencyFID)
					return false;
			}
			return true;
		}

		private TzDataRow FindAccount(int accountFID)
		{
			foreach (TzDataRow account in AllAccounts)
			{
				if (account.ID == accountFID)
					return account;
			}
			return null;
		}

		/// <summary>Tauscht Soll und Haben aller Zeilen.</summary>
		protected virtual void SwapDebitCredit()
		{
			dg_Postings.BeginUpdate();
			foreach (TzRow row in dg_Postings.Rows)
			{
				TzDataRow posting = row.Tag as TzDataRow;
				posting[TzPostingFilter.isDebit].Value = !posting[TzPostingFilter.isDebit].BooleanValue;
				FillGridRow(row, posting, false);
			}
			dg_Postings.EndUpdate();
			SelectedRow(dg_Postings.SelectedRow);
		}

		#endregion
		#region Events

		private void m_PostingCalculator_AmountChanged(decimal amount, decimal fcAmount, decimal exchangeRate)
		{
			if (controlLocker.Unlocked)
				CalculateVATAmount(false);
		}

		/// <summary>Ein Feld der Buchungszeile hat sich geändert: Hinzufügen je nach Eingabe erlauben.</summary>
		protected virtual void PostingControl_TextChanged(object sender, EventArgs e)
		{
			if (controlLocker.Locked || IsDataLoading)
				return;
			if (sender == edit_Amount)
				CalculateVATAmount(false);
			AddEnabled = AllowAddEnabled();
		}

		private void be_Account_SelectedItemChanged(object sender, EventArgs e)
		{
			if (controlLocker.Locked)
				return;
			OnAccountChanged(be_Account.SelectedItem ?? new TzDataRow(TzTable.Account));
			GetPostingsFromButtonEdit(be_Account);
		}

		private void be_Account_Enter(object sender, EventArgs e)
		{
			GetPostingsFromButtonEdit(be_Account);
		}

		private void be_VATCode_SelectedItemChanged(object sender, EventArgs e)
		{
			if (controlLocker.Locked)
				return;
			RefreshVATData();
			CalculateVATAmount(true);
		}

		private void be_CostCenter_SelectedItemChanged(object sender, EventArgs e)
		{
			if (lockCC.Locked)
				return;
			SetCostCenter(be_CostCenter.SelectedDataID);
		}

		private void rb_InclExcl_CheckedChanged(object sender, EventArgs e)
		{
			if (controlLocker.Unlocked)
				CalculateVATAmount(false);
		}

		private void tb_Text_Leave(object sender, EventArgs e)
		{
			if (TransactionForm != null && !TransactionForm.IsTemplateWriting)
				CheckTextForAutoReplace(tb_Text);
		}

		private void btn_AddUpdatePosting_Click(object sender, EventArgs e)
		{
			TzRow row = m_ButtonState == TzButtonState.Update ? dg_Postings.SelectedRow : null;
			AddUpdatePosting(ref row);
		}

		private void dg_Postings_SelectedIndexChanged(TzRow row)
		{
			if (controlLocker.Locked)
				return;
			SelectedRow(row);
			HandleAddButtonState();
		}

		private void dg_Postings_AfterRowsDeleted(TzRow[] rows)
		{
			foreach (TzRow row in rows)
				Postings.Remove(row.Tag);
			for (int i = 0; i < Postings.Count; i++)
				((TzDataRow)Postings[i])[TzPostingFilter.postingIndex].Value = i;
			AllreadyStarted = true;
			SelectedRow(null);
			HandleAddButtonState();
			OnPostingsRemoved(rows);
		}

		private void tbtn_SwapDebitCredit_OnClick(object sender, EventArgs e)
		{
			SwapDebitCredit();
		}

		private void tbtn_SimpleCompound_OnClick(object sender, EventArgs e)
		{
			// zwei Zeilen ohne Kostenverteilung gehen als einfache Buchung weiter
			if (TransactionForm != null)
			{
				DradaVel.Transaction transaction = Transaction;
				TransactionForm.ExecuteAction(delegate { TransactionForm.ChangeType(TzTransactionEditorType.SimpleTransaction, transaction); });
			}
		}

		#endregion
	}

	#region TzPostingAccountType

	/// <summary>Art der Buchungszeile nach ihrem Konto (Wert von postingTypeFID).</summary>
	public enum TzPostingAccountType
	{
		/// <summary>Zeile der Kostenverteilung (auf eine Kostenstelle einer Methode verteilter Betrag).</summary>
		PAD_CostCenterDistribution = TzPostingType.SubPosting,
	}

	#endregion
}
