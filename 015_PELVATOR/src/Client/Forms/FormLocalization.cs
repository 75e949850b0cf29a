/*
 * A resizable tool window for browsing the registered localization strings, switching the active
 * localization language and editing one string's text and tooltip. Init loads the languages for an
 * ID and fills the combo box, then ProcessLanguage enables the buttons and may call
 * SetLocalization. SetLocalization sends a GetStrings query through TzClient.Manager and, on
 * success, rebuilds the string list and calls Init again. m_LockLanguage is held across those
 * steps so that selection changes made by code do not start another language switch.
 * TzLocalization events are marshalled onto the UI thread and keep the grid rows in step, and
 * btn_Localize writes the edited text back to TzLocalization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzFormLocalization : TzForm
    {
        private TzComboBox cb_Languages;
        private TzLabel lbl_Text;
        private TzLabel lbl_Tooltip;
        private TzTextBox tb_Text;
        private TzTextBox tb_Tooltip;
        private TzGroupBox gb_Languages;
        private TzGroupBox gb_Strings;
        private TzButton btn_Export;
        private TzButton btn_Import;
        private TzButton btn_Localize;
        private TzButton btn_Find;
        private TzButtonEdit be_Strings;
        private TzButton btn_Edit;

        /// <summary>
        /// While false, OnClosing cancels the close and hides the form, so the instance keeps its
        /// TzLocalization subscriptions and a selection event can show it again.
        /// </summary>
        private bool m_isAllowClosed = false;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Reads StringID from the tag of the selected row, or returns -1 with no selection; it
        /// relies on the tag being the TzLocalizationInfo that NewLocalizationString stores.
        /// </summary>
        public int CurrentStringID
        {
            get
            {
                if (be_Strings.SelectedItem != null)
                {
                    TzLocalizationInfo lsi = (be_Strings.SelectedItem.Tag as TzLocalizationInfo);
                    return lsi.StringID;
                }

                return -1;
            }
        }

        /// <summary>
        /// Same pattern for the combo box: the selected language's ID, or -1 when SelectedIndex is
        /// -1.
        /// </summary>
        public int CurrentLanguageID
        {
            get
            {
                if (cb_Languages.SelectedIndex != -1)
                {
                    TzLocalizationLanguage lsi = (cb_Languages.SelectedItem as TzLocalizationLanguage);
                    return lsi.languageID;
                }

                return -1;
            }
        }

        /// <summary>
        /// Object form of CurrentStringID: null instead of -1 when no row is selected.
        /// </summary>
        public TzLocalizationInfo CurrentLocalization
        {
            get
            {
                if (be_Strings.SelectedItem != null)
                    return (be_Strings.SelectedItem.Tag as TzLocalizationInfo);

                return null;
            }
        }

        /// <summary>
        /// Object form of CurrentLanguageID: null instead of -1 when no language is selected.
        /// </summary>
        public TzLocalizationLanguage CurrentLanguage
        {
            get
            {
                if (cb_Languages.SelectedIndex != -1)
                    return (cb_Languages.SelectedItem as TzLocalizationLanguage);

                return null;
            }
        }

        /// <summary>
        /// Held by Init and SetLocalization so that ProcessLanguage, reached through the combo
        /// box's SelectedValueChanged, refreshes the buttons without switching language again.
        /// </summary>
        private TzEventLocker m_LockLanguage = new TzEventLocker(true, null);
        /// <summary>
        /// Held while be_Strings_SelectedItemChanged fills the text boxes, which lets
        /// tb_Text_TextChanged tell a fill by code from user typing.
        /// </summary>
        private TzEventLocker m_Lock = new TzEventLocker(true, null);

        /// <summary>
        /// True until the tooltip is found empty during user typing; from then on the tooltip
        /// mirrors the text. Each fill by code resets it to true.
        /// </summary>
        private bool m_CheckText = true;

        private string dir = TzTypesSettings.LocalizationPath;

        public TzFormLocalization()
        {
        }

        /// <summary>
        /// Builds a row that is not yet in the list; the cell keys must match the column names
        /// created in InitForm.
        /// </summary>
        private TzRow NewLocalizationString(TzLocalizationInfo localization)
        {
            TzRow row = be_Strings.NewItem();

            row.Tag = localization;
            row["stringID"].Value = localization.StringID;
            row["text"].Value = localization.Text;
            row["tooltip"].Value = localization.ToolTipText;

            return row;
        }

        /// <summary>
        /// Appends one row for a newly registered string without rebuilding or re-sorting the list.
        /// </summary>
        private TzRow AddLocalizationString(TzLocalizationInfo localization)
        {
            TzRow row = NewLocalizationString(localization);

            be_Strings.BeginUpdate();

            be_Strings.Items.Add(row);

            be_Strings.EndUpdateNone();

            return row;
        }

        /// <summary>
        /// Matches by the tag object itself, so only the instance stored in the row is found; when
        /// nothing matches, the list is left as it is.
        /// </summary>
        private void RemoveLocalizationString(TzLocalizationInfo localization)
        {
            TzRow row = be_Strings.FindByTag(localization);
            if (row != null)
                be_Strings.Items.Remove(row);
        }

        /// <summary>
        /// Rebuilds every row from TzLocalization.RegisteredStrings, reselects the row whose
        /// StringID equals defStringID and sorts by ID ascending. With no match the selection
        /// becomes null: InitForm passes 0, so only a string with ID 0 starts selected.
        /// </summary>
        private void UpdateStrings(int defStringID)
        {
            be_Strings.BeginUpdate();
            be_Strings.Items.Clear();

            List<TzLocalizationInfo> lst = TzLocalization.RegisteredStrings;

            // Rows are collected first and added with a single AddRange inside the update bracket.
            List<TzRow> lstRows = new List<TzRow>(lst.Count);

            TzRow defStringRow = null;

            foreach (TzLocalizationInfo localization in lst)
            {
                TzRow row = NewLocalizationString(localization);
                lstRows.Add(row);

                if (localization.StringID == defStringID)
                    defStringRow = row;
            }

            be_Strings.Items.AddRange(lstRows);

            be_Strings.SelectedItem = defStringRow;

            be_Strings.Grid.Sort("stringID", System.Windows.Forms.SortOrder.Ascending);

            be_Strings.EndUpdate();
        }

        /// <summary>
        /// Обработка языка
        /// </summary>
        private void ProcessLanguage()
        {
            string langName = string.Empty;
            bool isEdit = false;

            // Compared with the selected language below; when they differ and m_LockLanguage is
            // unlocked, SetLocalization switches language, so calls made while Init or
            // SetLocalization hold the lock only refresh the buttons.
            TzLocalizationLanguage curr_loc_lang = TzLocalization.CurrentLanguage;

            TzLocalizationLanguage loc_lang;

            if (cb_Languages.SelectedItem != null)
            {
                loc_lang = cb_Languages.SelectedItem as TzLocalizationLanguage;
                isEdit = true;
            }
            else
            {
                // With no selection a placeholder with ID -1 is used, and isEdit false disables
                // Edit and Export.
                loc_lang = new TzLocalizationLanguage(-1, "", "0.0.0.0");
                isEdit = false;
            }

            langName = loc_lang.name;

            // Отслеживание смены языка
            if ((curr_loc_lang != loc_lang) && m_LockLanguage.Unlocked)
                SetLocalization(loc_lang.languageID);

            // Активизация кнопок Edit и Export
            btn_Edit.Enabled = isEdit;
            btn_Export.Enabled = isEdit;
        }

        /// <summary>
        /// Sends GetStrings with a one-row "Global" table carrying the language ID. On NoError it
        /// rebuilds the list while keeping the current string selected, then calls Init with the
        /// same ID. On any other result the form is left unchanged. The finally block releases the
        /// lock even if the query throws.
        /// </summary>
        private void SetLocalization(int locLanguageID)
        {
            m_LockLanguage.Lock();

            try
            {
                using (TzQuery query = new TzQuery(TzCommand.GetStrings))
                {
                    // Таблица значения
                    DataTable gt = query.DS.Tables.Add("Global");
                    gt.Columns.Add("currLocLanguageFID", typeof(int));

                    // Добавляем в таблицу значения
                    DataRow row = gt.NewRow();
                    row["currLocLanguageFID"] = locLanguageID;
                    gt.Rows.Add(row);

                    // Обращение к процедуре
                    using (TzQuery query1 = TzClient.Manager.ProcessQuery(query))
                    {
                        if (query1.Result == TzCommandError.NoError)
                        {
                            UpdateStrings(CurrentStringID);
                            this.Init(locLanguageID);
                        }
                    }
                }
            }
            finally
            {
                m_LockLanguage.Unlock();
            }
        }

        /// <summary>
        /// For example, 1250 registered strings give the format string "Localization [{0} strings]"
        /// with 1250 before translation by Localize.
        /// </summary>
        private void UpdateCaption()
        {
            int c = TzLocalization.RegisteredStrings.Count;
            Text = TzLocalization.Localize("Localization [{0} strings]", c);
        }

        /// <summary>
        /// Selects the first row whose StringID equals obj.LocalizationID; with no match the
        /// previous selection stays, and null clears it. Show and Activate then bring the form back
        /// even if it was hidden.
        /// </summary>
        private void OnLocalization_SelectedLocalization(ITzLocalization obj)
        {
            if (obj != null)
            {
                int strID = obj.LocalizationID;
                foreach (TzRow row in be_Strings.Items)
                {
                    if ((row.Tag as TzLocalizationInfo).StringID == strID)
                    {
                        be_Strings.SelectedItem = row;
                        break;
                    }
                }
            }
            else
                be_Strings.SelectedItem = null;

            Show();
            Activate();
        }

        private void OnLocalization_RegisteredString(TzLocalizationInfo localization)
        {
            AddLocalizationString(localization);
        }

        /// <summary>
        /// Removal goes through FindByTag, so only the same instance that was registered is
        /// removed.
        /// </summary>
        private void OnLocalization_UnregisteredString(TzLocalizationInfo localization)
        {
            RemoveLocalizationString(localization);
        }

        /// <summary>
        /// Replaces the tag and all three cells of the first row with a matching StringID; a string
        /// with no row is ignored.
        /// </summary>
        private void OnLocalization_LocalizationStringChanged(TzLocalizationInfo localization)
        {
            foreach (TzRow row in be_Strings.Items)
            {
                if ((row.Tag as TzLocalizationInfo).StringID == localization.StringID)
                {
                    be_Strings.BeginUpdate();
                    row.Tag = localization;
                    row["stringID"].Value = localization.StringID;
                    row["text"].Value = localization.Text;
                    row["tooltip"].Value = localization.ToolTipText;
                    be_Strings.EndUpdate();

                    break;
                }
            }
        }

        /// <summary>
        /// Инициализация/обновление управляющих контролов, задействованных в модуле локализации
        /// </summary>
        /// <param name="locLanguageID">ID локализованного языка</param>
        public void Init(int locLanguageID)
        {
            // Set when a loaded language matches locLanguageID; otherwise the selection is cleared
            // after the loop.
            bool isLocLangFind = false;

            // Init also runs from inside SetLocalization, which already holds this lock, and takes
            // it again here.
            m_LockLanguage.Lock();

            try
            {
                // Загрузка данных из базы
                TzLocalization.Load(locLanguageID);

                // Заполнение комбобокса
                cb_Languages.Items.Clear();

                // Adding the matching language and setting SelectedIndex raises
                // SelectedValueChanged while the lock is held, so no language switch follows.
                foreach (TzLocalizationLanguage loc_lang in TzLocalization.Languages)
                {
                    int indx = cb_Languages.Items.Add(loc_lang);

                    if (loc_lang.languageID == locLanguageID)
                    {
                        isLocLangFind = true;
                        cb_Languages.SelectedIndex = indx;
                    }
                }

                if (!isLocLangFind)
                    cb_Languages.SelectedItem = null;
            }
            finally
            {
                // Released before ProcessLanguage runs below, because ProcessLanguage checks this
                // lock before switching language.
                m_LockLanguage.Unlock();
            }

            // Активизация кнопок Edit и Export
            ProcessLanguage();

            // Локализация
            this.Localization();
        }

        /// <summary>
        /// Creates the controls and defines three read-only, resizable, sortable and searchable
        /// columns. Their names must match the cell keys in NewLocalizationString and the caption
        /// lookups in Localization. It then fills the list and subscribes to TzLocalization events.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();

            be_Strings.BeginUpdate();

            TzColumn col = null;

            // Integer-only editor attached to the ID column.
            TzGridNumberEdit grid_num_edit = new TzGridNumberEdit();
            grid_num_edit.InputType = TzInputType.Integer;

            col = new TzColumn("stringID", "String ID");
            col.AllowEdit = false;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 50;
            col.EditControl = grid_num_edit;
            be_Strings.Columns.Add(col);
            be_Strings.AddSearchColumn(col);

            col = new TzColumn("text", "Text");
            col.AllowEdit = false;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 200;
            be_Strings.Columns.Add(col);
            be_Strings.AddSearchColumn(col);

            col = new TzColumn("tooltip", "ToolTip");
            col.AllowEdit = false;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 200;
            be_Strings.Columns.Add(col);
            be_Strings.AddSearchColumn(col);

            be_Strings.EndUpdate();

            // 0 is the default string ID; see UpdateStrings.
            UpdateStrings(0);

            // Each handler added here is removed in DoneForm; without that, events would keep
            // reaching a disposed form.
            TzLocalization.SelectedLocalization += TzLocalizationSelectedLocalization;
            TzLocalization.RegisteredString += TzLocalization_RegisteredString;
            TzLocalization.UnregisteredString += TzLocalization_UnregisteredString;
            TzLocalization.LocalizationStringChanged += TzLocalization_LocalizationStringChanged;

            if (TzClient.Manager != null)
                TzClient.Manager.AllowHandle(this);
        }

        /// <summary>
        /// Returns early if the form is already disposed, so a second call does not unregister
        /// twice.
        /// </summary>
        protected override void DoneForm()
        {
            if (isDisposed)
                return;

            if (TzClient.Manager != null)
                TzClient.Manager.DeniedHandle(this);

            TzLocalization.SelectedLocalization -= TzLocalizationSelectedLocalization;
            TzLocalization.RegisteredString -= TzLocalization_RegisteredString;
            TzLocalization.UnregisteredString -= TzLocalization_UnregisteredString;
            TzLocalization.LocalizationStringChanged -= TzLocalization_LocalizationStringChanged;

            base.DoneForm();
        }

        /// <summary>
        /// The caption is recounted on each activation, since strings may have been registered
        /// while the form was hidden.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            UpdateCaption();
        }

        /// <summary>
        /// Runs after localization so that the caption uses the translated format.
        /// </summary>
        protected override void OnLocalized()
        {
            base.OnLocalized();

            UpdateCaption();
        }

        /// <summary>
        /// Assigns text IDs that are resolved during localization; the column lookups use the names
        /// given in InitForm.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            TextID = 230001;

            gb_Languages.TextID = 230002;
            gb_Strings.TextID = 230003;

            btn_Edit.TextID = 230004;
            btn_Import.TextID = 230005;
            btn_Export.TextID = 230006;


            be_Strings.ButtonTextID = 230010;
            be_Strings.CaptionID = 230011;

            be_Strings.Grid.Columns["stringID"].CaptionID = 230012;
            be_Strings.Grid.Columns["text"].CaptionID = 230013;
            be_Strings.Grid.Columns["tooltip"].CaptionID = 230014;


            lbl_Text.TextID = 230211;
            lbl_Tooltip.TextID = 230212;

            btn_Find.TextID = 230213;
            btn_Localize.TextID = 230214;
        }

        /// <summary>
        /// Unless m_isAllowClosed is set, the close is cancelled and the form is hidden instead.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (m_isAllowClosed)
            {
                base.OnClosing(e);
                return;
            }

            e.Cancel = true;

            base.OnClosing(e);

            Hide();
        }

        /// <summary>
        /// A null selection is ignored here, for example when Init clears the combo box.
        /// </summary>
        private void cb_Languages_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cb_Languages.SelectedItem != null)
                ProcessLanguage();
        }

        /// <summary>
        /// Find and Localize are enabled only when the selected row carries a TzLocalizationInfo.
        /// The text boxes are shown through ReplaceLine1, and btn_Localize converts them back with
        /// ReplaceLine2.
        /// </summary>
        private void be_Strings_SelectedItemChanged(object sender, EventArgs e)
        {
            m_Lock.Lock();

            string text = string.Empty;
            string tooltip = string.Empty;
            bool find_btns_enabled = false;

            TzLocalizationInfo loc;

            if (be_Strings.SelectedItem != null)
            {
                loc = (be_Strings.SelectedItem.Tag as TzLocalizationInfo);

                if (loc != null)
                {
                    text = loc.Text;
                    tooltip = loc.ToolTipText;

                    find_btns_enabled = true;
                }
            }
            else
                loc = null;

            // Активизация кнопок
            btn_Find.Enabled = find_btns_enabled;
            btn_Localize.Enabled = find_btns_enabled;

            // Вывод строковых данных
            tb_Text.Text = TzFormat.ReplaceLine1(text);
            tb_Tooltip.Text = TzFormat.ReplaceLine1(tooltip);

            m_Lock.Unlock();
        }

        private void btn_Edit_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, new NotImplementedException().ToString());
        }

        private void btn_Import_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, new NotImplementedException().ToString());
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, new NotImplementedException().ToString());
        }

        /// <summary>
        /// Passes CurrentStringID, which is -1 when no row is selected; the button is disabled in
        /// that state.
        /// </summary>
        private void btn_Find_Click(object sender, EventArgs e)
        {
            TzLocalization.ShowLocalizationString(CurrentStringID);
        }

        /// <summary>
        /// Sends a new TzLocalizationInfo for the selected ID, then rebuilds the list with that ID
        /// so the edited row stays selected, and returns focus to the list.
        /// </summary>
        private void btn_Localize_Click(object sender, EventArgs e)
        {
            string text = TzFormat.ReplaceLine2(tb_Text.Text);
            string tooltip = TzFormat.ReplaceLine2(tb_Tooltip.Text);

            TzLocalization.SetLocalization(new TzLocalizationInfo(CurrentStringID, text, tooltip));

            UpdateStrings(CurrentStringID);

            be_Strings.Focus();
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Trace: the user selects a row with an empty tooltip, so m_CheckText is true. Typing "a"
        /// finds the tooltip empty, sets the flag false and copies "a". Typing "b" copies "ab"
        /// without checking again. A non-empty tooltip is never overwritten. When m_Lock is held (a
        /// fill by code), only the flag is reset.
        /// </summary>
        private void tb_Text_TextChanged(object sender, EventArgs e)
        {
            if (m_Lock.Unlocked)
            {
                string text = tb_Text.Text.Trim();

                if (m_CheckText)
                {
                    if (tb_Tooltip.Text.Trim() == string.Empty)
                        m_CheckText = false;
                }

                // Копирование первого текста во второй ...
                if (!m_CheckText)
                    tb_Tooltip.Text = text;
            }
            else
                m_CheckText = true;
        }

        /// <summary>
        /// Leaving a box applies ReplaceLine1 again; for tb_Text this raises TextChanged while
        /// m_Lock is unlocked, so the tooltip can mirror the result.
        /// </summary>
        private void tb_Text_Leave(object sender, EventArgs e)
        {
            tb_Text.Text = TzFormat.ReplaceLine1(tb_Text.Text);
        }

        private void tb_Tooltip_Leave(object sender, EventArgs e)
        {
            tb_Tooltip.Text = TzFormat.ReplaceLine1(tb_Tooltip.Text);
        }

        /// <summary>
        /// TzLocalization events may arrive off the UI thread; Invoke runs the handler on the
        /// form's thread and blocks the caller until it finishes.
        /// </summary>
        private void TzLocalizationSelectedLocalization(ITzLocalization obj)
        {
            if (InvokeRequired)
                Invoke(new TzLocalizationEventHadler(OnLocalization_SelectedLocalization), obj);
            else
                OnLocalization_SelectedLocalization(obj);
        }

        /// <summary>
        /// Same marshalling as TzLocalizationSelectedLocalization, for newly registered strings.
        /// </summary>
        private void TzLocalization_RegisteredString(TzLocalizationInfo localization)
        {
            if (InvokeRequired)
                Invoke(new TzLocalizationInfoEventHadler(OnLocalization_RegisteredString), localization);
            else
                OnLocalization_RegisteredString(localization);
        }

        /// <summary>
        /// Same marshalling, for strings that are unregistered.
        /// </summary>
        private void TzLocalization_UnregisteredString(TzLocalizationInfo localization)
        {
            if (InvokeRequired)
                Invoke(new TzLocalizationInfoEventHadler(OnLocalization_UnregisteredString), localization);
            else
                OnLocalization_UnregisteredString(localization);
        }

        /// <summary>
        /// Same marshalling, for changes to a string's text or tooltip.
        /// </summary>
        private void TzLocalization_LocalizationStringChanged(TzLocalizationInfo localization)
        {
            if (InvokeRequired)
                Invoke(new TzLocalizationInfoEventHadler(OnLocalization_LocalizationStringChanged), localization);
            else
                OnLocalization_LocalizationStringChanged(localization);
        }

        /// <summary>
        /// Designer layout: Localize is the AcceptButton, tb_Text accepts at most 256 characters
        /// and tb_Tooltip has no limit, and Find, Localize, Edit and Export start disabled until a
        /// selection enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Find = new PelriDor.TzButton();
            this.tb_Text = new PelriDor.TzTextBox();
            this.tb_Tooltip = new PelriDor.TzTextBox();
            this.lbl_Text = new PelriDor.TzLabel();
            this.lbl_Tooltip = new PelriDor.TzLabel();
            this.btn_Localize = new PelriDor.TzButton();
            this.cb_Languages = new PelriDor.TzComboBox();
            this.be_Strings = new PelriDor.TzButtonEdit();
            this.gb_Strings = new PelriDor.TzGroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gb_Languages = new PelriDor.TzGroupBox();
            this.btn_Export = new PelriDor.TzButton();
            this.btn_Import = new PelriDor.TzButton();
            this.btn_Edit = new PelriDor.TzButton();
            this.gb_Strings.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gb_Languages.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Find
            // 
            this.btn_Find.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Find.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Find.Enabled = false;
            this.btn_Find.Location = new System.Drawing.Point(144, 418);
            this.btn_Find.Name = "btn_Find";
            this.btn_Find.Size = new System.Drawing.Size(104, 24);
            this.btn_Find.TabIndex = 5;
            this.btn_Find.Text = "Find String";
            this.btn_Find.TextID = 0;
            this.btn_Find.TooltipText = "";
            this.btn_Find.UseVisualStyleBackColor = false;
            this.btn_Find.Click += new System.EventHandler(this.btn_Find_Click);
            // 
            // tb_Text
            // 
            this.tb_Text.AllowPaste = true;
            this.tb_Text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Text.Location = new System.Drawing.Point(3, 3);
            this.tb_Text.MaxLength = 256;
            this.tb_Text.Multiline = true;
            this.tb_Text.Name = "tb_Text";
            this.tb_Text.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_Text.Size = new System.Drawing.Size(461, 124);
            this.tb_Text.TabIndex = 2;
            this.tb_Text.WordWrap = false;
            this.tb_Text.TextChanged += new System.EventHandler(this.tb_Text_TextChanged);
            this.tb_Text.Leave += new System.EventHandler(this.tb_Text_Leave);
            // 
            // tb_Tooltip
            // 
            this.tb_Tooltip.AllowPaste = true;
            this.tb_Tooltip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Tooltip.Location = new System.Drawing.Point(3, 133);
            this.tb_Tooltip.Multiline = true;
            this.tb_Tooltip.Name = "tb_Tooltip";
            this.tb_Tooltip.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_Tooltip.Size = new System.Drawing.Size(461, 125);
            this.tb_Tooltip.TabIndex = 4;
            this.tb_Tooltip.WordWrap = false;
            this.tb_Tooltip.Leave += new System.EventHandler(this.tb_Tooltip_Leave);
            // 
            // lbl_Text
            // 
            this.lbl_Text.AutoEllipsis = false;
            this.lbl_Text.Location = new System.Drawing.Point(8, 62);
            this.lbl_Text.Name = "lbl_Text";
            this.lbl_Text.Size = new System.Drawing.Size(95, 20);
            this.lbl_Text.TabIndex = 1;
            this.lbl_Text.Text = "Text";
            this.lbl_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Text.TextID = 0;
            this.lbl_Text.TooltipText = "";
            // 
            // lbl_Tooltip
            // 
            this.lbl_Tooltip.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_Tooltip.AutoEllipsis = false;
            this.lbl_Tooltip.Location = new System.Drawing.Point(4, 191);
            this.lbl_Tooltip.Name = "lbl_Tooltip";
            this.lbl_Tooltip.Size = new System.Drawing.Size(97, 25);
            this.lbl_Tooltip.TabIndex = 3;
            this.lbl_Tooltip.Text = "Tooltip";
            this.lbl_Tooltip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Tooltip.TextID = 0;
            this.lbl_Tooltip.TooltipText = "";
            // 
            // btn_Localize
            // 
            this.btn_Localize.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Localize.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Localize.Enabled = false;
            this.btn_Localize.Location = new System.Drawing.Point(351, 418);
            this.btn_Localize.Name = "btn_Localize";
            this.btn_Localize.Size = new System.Drawing.Size(104, 24);
            this.btn_Localize.TabIndex = 6;
            this.btn_Localize.Text = "Localize";
            this.btn_Localize.TextID = 0;
            this.btn_Localize.TooltipText = "";
            this.btn_Localize.UseVisualStyleBackColor = false;
            this.btn_Localize.Click += new System.EventHandler(this.btn_Localize_Click);
            // 
            // cb_Languages
            // 
            this.cb_Languages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_Languages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Languages.IsLocalizableItems = false;
            this.cb_Languages.Location = new System.Drawing.Point(8, 24);
            this.cb_Languages.Name = "cb_Languages";
            this.cb_Languages.Size = new System.Drawing.Size(231, 21);
            this.cb_Languages.TabIndex = 0;
            this.cb_Languages.SelectedValueChanged += new System.EventHandler(this.cb_Languages_SelectedValueChanged);
            // 
            // be_Strings
            // 
            this.be_Strings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.be_Strings.BackColor = System.Drawing.SystemColors.Control;
            this.be_Strings.ButtonText = "Strings...";
            this.be_Strings.ButtonTextID = 0;
            this.be_Strings.ButtonWidth = 102;
            this.be_Strings.ButtonWidthPercent = 18;
            this.be_Strings.Caption = "Registered Localization Strings";
            this.be_Strings.CaptionID = -1;
            this.be_Strings.DefaultColumnIndex = 1;
            this.be_Strings.DefaultValue = null;
            this.be_Strings.EditStyle = PelriDor.TzButtonEditStyle.ButtonEdit;
            this.be_Strings.EditText = "";
            this.be_Strings.FixedButton = false;
            this.be_Strings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_Strings.IsBindingGrid = false;
            this.be_Strings.Location = new System.Drawing.Point(8, 24);
            this.be_Strings.Name = "be_Strings";
            this.be_Strings.ReadOnly = false;
            this.be_Strings.Selectable = true;
            this.be_Strings.SelectedItem = null;
            this.be_Strings.Size = new System.Drawing.Size(568, 20);
            this.be_Strings.TabIndex = 0;
            this.be_Strings.UpdateDataHandler = null;
            this.be_Strings.Value = null;
            this.be_Strings.SelectedItemChanged += new System.EventHandler(this.be_Strings_SelectedItemChanged);
            // 
            // gb_Strings
            // 
            this.gb_Strings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_Strings.Controls.Add(this.tableLayoutPanel1);
            this.gb_Strings.Controls.Add(this.be_Strings);
            this.gb_Strings.Controls.Add(this.lbl_Tooltip);
            this.gb_Strings.Controls.Add(this.lbl_Text);
            this.gb_Strings.Location = new System.Drawing.Point(8, 76);
            this.gb_Strings.Name = "gb_Strings";
            this.gb_Strings.Size = new System.Drawing.Size(580, 335);
            this.gb_Strings.TabIndex = 1;
            this.gb_Strings.TabStop = false;
            this.gb_Strings.Text = "Localization Strings";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.tb_Text, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_Tooltip, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(109, 62);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(467, 261);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // gb_Languages
            // 
            this.gb_Languages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_Languages.Controls.Add(this.btn_Export);
            this.gb_Languages.Controls.Add(this.btn_Import);
            this.gb_Languages.Controls.Add(this.btn_Edit);
            this.gb_Languages.Controls.Add(this.cb_Languages);
            this.gb_Languages.Location = new System.Drawing.Point(8, 8);
            this.gb_Languages.Name = "gb_Languages";
            this.gb_Languages.Size = new System.Drawing.Size(580, 62);
            this.gb_Languages.TabIndex = 0;
            this.gb_Languages.TabStop = false;
            this.gb_Languages.Text = "Localization Languages";
            // 
            // btn_Export
            // 
            this.btn_Export.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Export.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Export.Enabled = false;
            this.btn_Export.Location = new System.Drawing.Point(465, 24);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(104, 24);
            this.btn_Export.TabIndex = 4;
            this.btn_Export.Text = "Export";
            this.btn_Export.TextID = 0;
            this.btn_Export.TooltipText = "";
            this.btn_Export.UseVisualStyleBackColor = false;
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);
            // 
            // btn_Import
            // 
            this.btn_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Import.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Import.Location = new System.Drawing.Point(355, 24);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(104, 24);
            this.btn_Import.TabIndex = 3;
            this.btn_Import.Text = "Import";
            this.btn_Import.TextID = 0;
            this.btn_Import.TooltipText = "";
            this.btn_Import.UseVisualStyleBackColor = false;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // btn_Edit
            // 
            this.btn_Edit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Edit.Enabled = false;
            this.btn_Edit.Location = new System.Drawing.Point(245, 24);
            this.btn_Edit.Name = "btn_Edit";
            this.btn_Edit.Size = new System.Drawing.Size(104, 24);
            this.btn_Edit.TabIndex = 2;
            this.btn_Edit.Text = "Edit";
            this.btn_Edit.TextID = 0;
            this.btn_Edit.TooltipText = "";
            this.btn_Edit.UseVisualStyleBackColor = false;
            this.btn_Edit.Click += new System.EventHandler(this.btn_Edit_Click);
            // 
            // TzFormLocalization
            // 
            this.AcceptButton = this.btn_Localize;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(592, 454);
            this.Controls.Add(this.gb_Languages);
            this.Controls.Add(this.gb_Strings);
            this.Controls.Add(this.btn_Find);
            this.Controls.Add(this.btn_Localize);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 480);
            this.Name = "TzFormLocalization";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Localization";
            this.gb_Strings.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gb_Languages.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
