/*
 * Records a user's entries in a transaction editor as an ordered list of template actions and
 * replays them later. While recording, entering a registered editor control hooks its Leave event.
 * Leaving it stores the control's position in the editor's control list, its current value and
 * whether replay should wait there; saving prunes repeated controls and sends the list as
 * TemplateRecord rows next to a header row. Replay loads those rows back into the shared template
 * by orderID, and a WinForms timer sets each control in turn, moving on after forward actions and
 * pausing at wait actions until the user leaves that control. InitEditor must attach a form and
 * editor before recording or replay, DoneEditor detaches them, and the template list picks
 * templates by selection or typed prefix, with two flags telling browsing and autocompletion apart
 * from a real choice. Templates can also be built directly from a finished simple or compound
 * transaction and saved without recording.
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
    /// <summary>
    /// Owns the toolbar items created in the constructor and releases them in Dispose; the form and
    /// the editor control are only attached between InitEditor and DoneEditor, and the replay timer
    /// exists only in that span.
    /// </summary>
    public class TzTemplateManager : IDisposable
    {
        #region controls
        /// <summary>
        /// Public, unlike the other items. Item 0 is the empty entry and every later item is a
        /// TzTemplateDataRow, which is why lookups start at index 1 or accept only indexes above 0.
        /// </summary>
        public TzToolStripComboBox tcb_Templates;
        private TzToolStripButton tsbtn_Save;
        private TzToolStripButton tsbtn_Reset;
        private TzToolStripButton tsbtn_Wait;
        private TzToolStripDropDownButton tdb_TemplateManagement;
        private TzMenuItem mi_NewTemplate;
        private TzMenuItem mi_EditTemplates;
        #endregion

        #region fields
        /// <summary>
        /// The one action list shared by recording, saving, loading and replay; each phase clears
        /// or refills it, so only one template is held at a time.
        /// </summary>
        readonly TzTemplate template = new TzTemplate();

        TzButtonEdit templateButtonEdit;

        TzTransactionForm formTransaction;
        TzTransactionEditorType transactionEditorType;

        /// <summary>
        /// Supplies TemplateControls, whose positions are the control indexes stored in every
        /// action, plus AddControls and the template-mode hooks.
        /// </summary>
        ITemplateTransactionControl transactionControl;
        /// <summary>
        /// Distinct TemplateControls positions of add-controls entered since recording began or
        /// since the last button; when its count reaches AddControls.Count, adding is allowed.
        /// </summary>
        readonly List<int> addControlsCount = new List<int>();

        /// <summary>
        /// Set after Back/Delete or before a selection change made from code, so the next
        /// TextChanged only hands over to indexChangedByText instead of autocompleting.
        /// </summary>
        bool textChangedAfterSelectedIndexChanged;
        /// <summary>
        /// When set, the next SelectedIndexChanged is consumed without loading a template; set by
        /// arrow keys and by a consumed TextChanged.
        /// </summary>
        bool indexChangedByText;
        /// <summary>
        /// True from RunTemplate until the timer loop runs out of actions, a value cannot be set,
        /// or NewTemplate starts recording.
        /// </summary>
        bool isRunning;
        /// <summary>
        /// True while recording, between NewTemplate and a save, reset or DoneEditor.
        /// </summary>
        bool isWriting;

        /// <summary>
        /// Position in template.Actions that replay has reached; -1 until a run starts, and any
        /// value at or past Count ends the run on the next tick.
        /// </summary>
        int currentIndex = -1;
        /// <summary>
        /// The control whose Leave is hooked: during recording the one being filled, during replay
        /// the one a wait action paused on.
        /// </summary>
        Control currentControl;
        /// <summary>
        /// Control that already had focus when recording started, so it got no Enter event; its
        /// Leave hook is removed on the next Enter unless control_Leave has already cleared this
        /// field.
        /// </summary>
        Control tempEnteredControl;

        /// <summary>
        /// Keeps runTimer_Tick from re-entering while an earlier tick is still working through
        /// actions.
        /// </summary>
        readonly TzEventLocker timerLocker = new TzEventLocker(true);
        /// <summary>
        /// Created in InitEditor and disposed in DoneEditor; it stays stopped while replay waits on
        /// a control.
        /// </summary>
        Timer runTimer;

        /// <summary>
        /// Set for the whole of SaveTemplate so control_Enter ignores focus changes caused by the
        /// name dialog.
        /// </summary>
        bool isSavingTemplate;

        #endregion

        #region control indices

        // control indices of the simple transaction editor
        private enum Controls
        {
            /// <summary>
            /// Values are positions in TemplateControls for the simple editor and are written as
            /// controlID, so renumbering them changes what saved templates refer to.
            /// </summary>
            RadioButtonCC = 0,
            RadioButtonDC = 1,
            RadioButtonExcl = 2,
            RadioButtonInc = 3,
            VATCode = 4,
            Text = 5,
            AccountCodeCredit = 6,
            AccountCodeDebit = 7,
            Amount = 8,
            AmountFC = 9,
            Date = 10,
            DocType = 11,
            FreeText = 12,
            CostCenterCode = 13,
            Post = 14,
            RadioButtonCreditVat = 15,
            RadioButtonDebitVat = 16
        }

        // control indices of the compound transaction editor
        private enum CompoundControls
        {
            /// <summary>
            /// Same scheme for the compound editor, where the numbers map to other controls: 6 is
            /// AccountCode here but AccountCodeCredit in Controls, and 10 is Add here but Date
            /// there.
            /// </summary>
            RadioButtonCC = 0,
            RadioButtonDC = 1,
            RadioButtonExcl = 2,
            RadioButtonInc = 3,
            VATCode = 4,
            Text = 5,
            AccountCode = 6,
            Amount = 7,
            AmountFC = 8,
            Date = 9,
            Add = 10,
            DocType = 11,
            FreeText = 12,
            CostCenterCode = 13,
            Post = 14
        }

        #endregion

        #region panel event handling

        /// <summary>
        /// Focuses the template list, doing nothing while no editor is attached.
        /// </summary>
        public void SelectTemplate()
        {
            if (transactionEditorType == TzTransactionEditorType.None)
                return;

            tcb_Templates.Focus();
        }

        #endregion

        #region TemplateControlManager

        #region public properties

        /// <summary>
        /// True while replay is in progress, including while it is paused on a wait action.
        /// </summary>
        public bool IsTemplateRunning { get { return isRunning; } }
        /// <summary>
        /// True while input is being recorded into a new template.
        /// </summary>
        public bool IsTemplateWriting { get { return isWriting; } }

        #endregion

        #region public methods

        /// <summary>
        /// Builds the toolbar items only; InitEditor later places them on a form.
        /// </summary>
        public TzTemplateManager()
        {
            Init();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Creates the toolbar items with their default texts and hooks their click handlers. The
        /// Wait button toggles on click, and its checked state is read each time a recorded control
        /// is left.
        /// </summary>
        private void Init()
        {
            mi_NewTemplate = new TzMenuItem("New template");
            mi_NewTemplate.Click += tsbtn_NewTemplate_Click;
            mi_NewTemplate.TextID = 117500;

            tsbtn_Reset = new TzToolStripButton("Reset");
            tsbtn_Reset.Click += tsbtn_Reset_Click;
            tsbtn_Reset.TextID = 117501;

            tsbtn_Wait = new TzToolStripButton("Wait");
            tsbtn_Wait.ToolTipText = "Wait for user action";
            tsbtn_Wait.CheckOnClick = true;
            tsbtn_Wait.TextID = 117502;

            tsbtn_Save = new TzToolStripButton("Save template");
            tsbtn_Save.Click += tsbtn_SaveTemplate_Click;
            tsbtn_Save.TextID = 117503;

            tcb_Templates = new TzToolStripComboBox(TzAccessArea.TemplateList);
            tcb_Templates.Name = "Templates ComboBox";
            // The DropDown style lets the user type a name, which tcb_Templates_TextChanged
            // completes by prefix.
            tcb_Templates.DropDownStyle = ComboBoxStyle.DropDown;

            tdb_TemplateManagement = new TzToolStripDropDownButton("Templates", TzAccessArea.TemplateList);
            tdb_TemplateManagement.TextID = 117504;

            mi_EditTemplates = new TzMenuItem("Edit templates", mi_EditTemplate_OnClick);
            mi_EditTemplates.TextID = 117505;
            
            tdb_TemplateManagement.DropDownItems.Add(mi_NewTemplate);
            tdb_TemplateManagement.DropDownItems.Add(mi_EditTemplates);

            templateButtonEdit = new TzButtonEdit();
            templateButtonEdit.Columns.Add("template", "Template", 70).CaptionID = 117510;
            templateButtonEdit.Columns.Add("description", "Description", 140).CaptionID = 117511;
            templateButtonEdit.DefaultColumnIndex = 0;
            templateButtonEdit.AddSearchColumn(templateButtonEdit.Columns[0]);
            templateButtonEdit.AddSearchColumn(templateButtonEdit.Columns[1]);

            templateButtonEdit.CaptionID = 117509;
        }

        /// <summary>
        /// Releases every toolbar item made in Init and nulls its field, so a second call passes
        /// over items already released; it also ends recording.
        /// </summary>
        private void Done()
        {
            if (mi_NewTemplate != null)
            {
                mi_NewTemplate.Dispose();
                mi_NewTemplate = null;
            }

            if (tsbtn_Reset != null)
            {
                tsbtn_Reset.Dispose();
                tsbtn_Reset = null;
            }

            if (tsbtn_Wait != null)
            {
                tsbtn_Wait.Dispose();
                tsbtn_Wait = null;
            }

            if (tsbtn_Save != null)
            {
                tsbtn_Save.Dispose();
                tsbtn_Save = null;
            }

            if (tcb_Templates != null)
            {
                tcb_Templates.Dispose();
                tcb_Templates = null;
            }

            if (tdb_TemplateManagement != null)
            {
                tdb_TemplateManagement.Dispose();
                tdb_TemplateManagement = null;
            }

            if (mi_EditTemplates != null)
            {
                mi_EditTemplates.Dispose();
                mi_EditTemplates = null;
            }

            if (templateButtonEdit != null)
            {
                templateButtonEdit.Dispose();
                templateButtonEdit = null;
            }

            isWriting = false;
        }

        /// <summary>
        /// Loads and runs the template chosen in the list. It takes the selected index, or, when
        /// nothing is selected but text was typed, the first item whose text starts with that text.
        /// </summary>
        private void GetTemplate()
        {
            int index = tcb_Templates.SelectedIndex;

            if (index == -1 && tcb_Templates.Text.Length > 0)
            {
                index = GetIndexByText(out _);
            }

            // Index 0 is the empty entry and -1 means no match, so neither loads anything.
            if (index > 0) // 0 is ""
            {
                var sourceRow = (TzTemplateDataRow)tcb_Templates.Items[index];

                // The name is taken from the box text and shown in the failure message during
                // replay.
                template.Name = tcb_Templates.Text;
                LoadTemplate(sourceRow[TzTemplateFilter.IndexID].GuidValue);

                // An unknown ID or a failed query leaves the action list empty, and then nothing
                // runs.
                if (template.Actions.Count > 0)
                {
                    // A visible form gets a fresh transaction so the replayed values go into an
                    // empty entry.
                    if (formTransaction != null && formTransaction.Visible)
                        formTransaction.NewTransaction();

                    RunTemplate();
                }
            }
        }

        /// <summary>
        /// Führt die Vorlage templateID aus (Vorlagenleiste des Hauptfensters; der Beleg ist schon neu).
        /// </summary>
        public void RunTemplate(Guid templateID, string templateName)
        {
            // Needs an attached editor, since replay resolves every action against its
            // TemplateControls.
            if (transactionControl == null)
                return;
            template.Name = templateName;
            LoadTemplate(templateID);
            if (template.Actions.Count > 0)
                RunTemplate();
        }

        /// <summary>
        /// Liest die Eingaben der Vorlage templateID (Tabelle TemplateRecord) in template.Actions.
        /// </summary>
        private void LoadTemplate(Guid templateID)
        {
            {
                // The filter row carries only the template ID, and its exported table is the whole
                // query input.
                TzTemplateDataRow templateDataRow = new TzTemplateDataRow();

                templateDataRow[TzTemplateFilter.IndexID].Value = templateID;

                using (TzQuery query = new TzQuery(this, TzCommand.GetTemplates))
                {
                    query.DS.Tables.Add(templateDataRow.ExportToDataTable());

                    using (TzQuery result = TzClient.Manager.ProcessQuery(query, true))
                    {
                        // Cleared before the result is checked, so a failed query yields an empty
                        // template rather than the previous one.
                        template.Actions.Clear();
                        if (result.Result == TzCommandError.None)
                        {
                            DataTable dataTable = result.DS.Tables["TemplateRecord"];
                            if (dataTable != null)
                            {
                                // One empty action per row is created first so each row can be
                                // placed by its orderID whatever order the rows arrive in; orderID
                                // values must therefore run from 0 to row count minus one.
                                // Example: rows with orderIDs 2, 0 and 1 fill positions 2, 0 and
                                // 1.
                                for (int i = 0; i < dataTable.Rows.Count; i++)
                                {
                                    template.Actions.Add(new TzTemplateAction());
                                }

                                foreach (DataRow row in dataTable.Rows)
                                {
                                    int orderIndex = Convert.ToInt32(row["orderID"]);
                                    TzTemplateAction action = template.Actions[orderIndex];

                                    action.ControlIndex = Convert.ToInt32(row["controlID"]);
                                    int actionID = Convert.ToInt32(row["actionID"]);
                                    // actionID 1 marks a forward action; any other value makes
                                    // replay stop at that control for the user.
                                    action.IsForward = actionID == 1;
                                    action.Value = Convert.ToString(row["controlValue"]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the first list item whose text starts with the box text, ignoring
        /// case, and reports the caret position in selectionStart; both are -1 when nothing
        /// matches. Example: items "", "Rent", "Repair" and text "re" give 1. Empty text matches
        /// item 0 at once, since every string starts with "".
        /// </summary>
        private int GetIndexByText(out int selectionStart)
        {
            string text = tcb_Templates.Text;
            selectionStart = -1;
            foreach (object o in tcb_Templates.Items)
            {
                if (o.ToString().StartsWith(text, StringComparison.OrdinalIgnoreCase))
                {
                    selectionStart = tcb_Templates.SelectionStart;
                    return tcb_Templates.Items.IndexOf(o);
                }
            }
            return -1;
        }

        /// <summary>
        /// Hooks Enter on every template control and routes the editor's own SaveTemplate event to
        /// the same handler as the toolbar save button.
        /// </summary>
        private void SubscribeControls()
        {
            if (transactionControl != null)
            {
                foreach (Control control in transactionControl.TemplateControls)
                {
                    control.Enter += control_Enter;
                }
                transactionControl.SaveTemplate += new EventHandler(tsbtn_SaveTemplate_Click);
            }
        }

        /// <summary>
        /// Mirrors SubscribeControls; a new EventHandler over the same method and target equals the
        /// one added, so -= removes it.
        /// </summary>
        private void UnSubscribeControls()
        {
            if (transactionControl != null)
            {
                foreach (Control control in transactionControl.TemplateControls)
                {
                    control.Enter -= control_Enter;
                }
                transactionControl.SaveTemplate -= new EventHandler(tsbtn_SaveTemplate_Click);
            }
        }

        /// <summary>
        /// Prepares recording of a control just entered. Wait is preset to checked only for a
        /// control whose exact type is TzTextBox with a non-automatic input type, so such fields
        /// default to wait actions, and Leave is hooked to record the value.
        /// </summary>
        private void CheckControlWait(Control control)
        {
            Type controlType = control.GetType();
            bool valueEntered = false;
            // The GetType equality excludes subclasses of TzTextBox, which therefore get Wait
            // unchecked.
            if (controlType == typeof(TzTextBox) && ((control as TzTextBox).InputType != TzInputType.Automatic))
            {
                // text entered in TzTextBox
                valueEntered = true;
                // else type of control reference, not interested -> wait the user!
            }

            // The user may still toggle the button before leaving; control_Leave reads it at that
            // point.
            tsbtn_Wait.Checked = valueEntered;

            control.Leave += control_Leave;

            currentControl = control;
        }

        /// <summary>
        /// Reads the value to store for a control. The first matching type test wins, so the order
        /// of the tests decides which reader applies; buttons and unhandled types give an empty
        /// string.
        /// </summary>
        private string GetControlValue(Control control)
        {
            if (control is TzButton)
            {
                // do nothing
                return string.Empty;
            }

            if (control is AutoExpandTextBox)
            {
                return (control as AutoExpandTextBox).Text;
            }

            if (control is TzTextBox)
            {
                TzTextBox textBox = control as TzTextBox;

                // A number field holding zero is stored as empty, and replay then skips the space
                // preset for it.
                if (textBox.IsNumberControl && textBox.DecimalValue == 0)
                {
                    return string.Empty;
                }

                return textBox.Text;
            }

            if (control is TzNumRangeButtonEdit)
            {
                TzNumRangeButtonEdit numRangeControl = (TzNumRangeButtonEdit) control;

                string value = string.Empty;
                if (numRangeControl.SelectedItem != null)
                {
                    // Stores the range name of the selected row, which SetControlValue matches
                    // against on replay.
                    value = ((TzDataRow)numRangeControl.SelectedItem.Tag)[TzNumRangeFilter.RangeName].StringValue;
                }

                return value;
            }

            if (control is TableButtonEdit)
            {
                return ((TableButtonEdit)control).EditText;
            }

            if (control is TzButtonEdit)
            {
                return ((TzButtonEdit)control).EditText;
            }

            if (control is TzRadioButton)
            {
                // Stored as bool.ToString, "True" or "False", which SetControlValue turns back
                // with bool.Parse; any other text would make that parse throw.
                return ((TzRadioButton)control).Checked.ToString();
            }

            if (control is ComboBox)
            {
                ComboBox combobox = (ComboBox)control;
                if (combobox.SelectedIndex == -1)
                {
                    return string.Empty;
                }
                // For both combo types the Code column of the selected row is stored; index -1
                // means nothing is selected and gives an empty value.
                return (combobox.SelectedItem as TzDataRow)[TzVATFilter.Code].StringValue;
            }

            if (control is ComboEditBox)
            {
                ComboEditBox combobox = (ComboEditBox)control;
                if (combobox.SelectedIndex == -1)
                {
                    return string.Empty;
                }
                return (combobox.SelectedItem as TzDataRow)[TzVATFilter.Code].StringValue;
            }

            if (control is TzDateTimeJoker)
            {
                return ((TzDateTimeJoker)control).Joker;
            }

            return string.Empty;
        }

        /// <summary>
        /// Applies a stored value to a control and returns false only when a combo box has no item
        /// whose text equals the value or a button to be clicked is disabled. Every other case,
        /// including no match in a range list or an unhandled type, returns true.
        /// </summary>
        private bool SetControlValue(Control control, string value, bool wait)
        {
            if (control is AutoExpandTextBox)
            {
                (control as AutoExpandTextBox).Text = value;

                AutoExpandTextBox textbox = control as AutoExpandTextBox;
                textbox.Focus();
                transactionControl.CheckTextForAutoReplace(control as TextBox);
                textbox.SelectAll();
            }
            else if (control is TzTextBox)
            {
                (control as TzTextBox).Text = value;

                TzTextBox textbox = control as TzTextBox;
                textbox.Focus();
                textbox.SelectAll();
            }
            else if (control is TzNumRangeButtonEdit)
            {
                TzNumRangeButtonEdit numRangeButtonEdit = (TzNumRangeButtonEdit) control;

                // An empty value keeps the current selection; otherwise the first row whose range
                // name equals the value is selected, and no match also keeps the selection.
                if (value != string.Empty)
                {
                    foreach (TzRow row in numRangeButtonEdit.Items)
                    {
                        if (((TzDataRow)row.Tag)[TzNumRangeFilter.RangeName].StringValue == value)
                        {
                            numRangeButtonEdit.SelectedItem = row;
                            break;
                        }
                    }
                }
            }
            else if (control is TableButtonEdit)
            {
                ((TableButtonEdit)control).SetValue(value);
            }
            else if (control is TzButtonEdit)
            {
                ((TzButtonEdit)control).SetValue(value);
            }
            else if (control is TzRadioButton)
            {
                ((TzRadioButton)control).Checked = bool.Parse(value);
            }
            else if (control is ComboBox)
            {
                ComboBox comboBox = (ComboBox)control;
                // Compares the value with each row's ToString and selects the first equal row.
                foreach (TzDataRow row in comboBox.Items)
                {
                    if (row.ToString() == value)
                    {
                        comboBox.SelectedItem = row;
                        return true;
                    }
                }
                return false;
            }
            else if (control is ComboEditBox)
            {
                ComboEditBox comboBox = (ComboEditBox)control;
                foreach (TzDataRow row in comboBox.Items)
                {
                    if (row.ToString() == value)
                    {
                        comboBox.SelectedItem = row;
                        return true;
                    }
                }
                return false;
            }
            else if (control is TzDateTimeJoker)
            {
                ((TzDateTimeJoker)control).SetJoker(value);
            }
            else if (control is TzButton && !wait)
            {
                // Only forward actions click: with wait set, the caller has just focused the
                // button and replay pauses there.
                TzButton button = (TzButton)control;
                if (button.Enabled)
                {
                    button.PerformClick();
                }
                else // button could be disabled if an automatic command is not yet finished
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the action to fill for a control being left: the last action again if it is for
        /// the same control, otherwise a new one appended. Example: leaving controls 6, 6 and 7 in
        /// a row gives two actions, the second value of 6 overwriting the first.
        /// </summary>
        private TzTemplateAction GetNewAction(Control control)
        {
            TzTemplateAction action;

            int controlIndex = transactionControl.TemplateControls.IndexOf(control);

            if (template.Actions.Count == 0)
            {
                action = new TzTemplateAction();
                template.Actions.Add(action);
                return action;
            }
            else
            {
                action = template.Actions[template.Actions.Count - 1];
                if (action.ControlIndex == controlIndex)
                {
                    return action;
                }
                else
                {
                    action = new TzTemplateAction();
                    template.Actions.Add(action);
                    return action;
                }
            }
        }

        /// <summary>
        /// Switches to recording: stops any replay, leaves a previous recording through
        /// ResetTemplate, shows the template toolbar, then empties the action list, subscribes the
        /// controls and puts the editor into template mode.
        /// </summary>
        private void NewTemplate()
        {
            isRunning = false;

            ResetTemplate();

            isWriting = true;

            if (currentControl != null) 
            {
                currentControl.Leave -= control_Leave;
                currentControl = null;
            }
            ToolBarVisible(true);

            ((TzTransactionEditor)transactionControl).GetFocusedControl();

            template.Actions.Clear();
            SubscribeControls();
            // Add stays off until every add-control has been entered; control_Enter counts them.
            transactionControl.AllowAdd = false;
            addControlsCount.Clear();
            transactionControl.InitTemplateMode();

            // A control that already has focus raises no Enter, so it is passed to control_Enter
            // directly and remembered in tempEnteredControl.
            var ctrl = transactionControl.FocusedControl;
            if (ctrl != null && transactionControl.TemplateControls.Contains(ctrl))
            {
                tempEnteredControl = ctrl;
                control_Enter(transactionControl.FocusedControl, EventArgs.Empty); // to save initial object
            }
        }

        /// <summary>
        /// Scans template.Actions downward from indexFrom to indexTo, both inclusive, for the first
        /// action on controlIndex; -1 if none.
        /// </summary>
        private int GetActionIndex(int controlIndex, int indexFrom, int indexTo)
        {
            for (int i = indexFrom; i >= indexTo; i--)
            {
                if (template.Actions[i].ControlIndex == controlIndex)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Removes earlier actions in the range that repeat a later action's control, so only the
        /// last action per control survives between indexTo and the starting indexFrom.
        /// </summary>
        private void CheckForSameAction(int indexFrom, int indexTo)
        {
            while (indexFrom > indexTo) // from current to previous "date" action
            {
                int controlIndex = template.Actions[indexFrom].ControlIndex;
                int i = indexFrom - 1;
                int r = 0;
                for (; i >= indexTo; i--)
                {
                    int index = GetActionIndex(controlIndex, i, indexTo);
                    if (index != -1)
                    {
                        template.Actions.RemoveAt(index);
                        r++;
                    }
                }
                // After r removals below indexFrom the examined action sits at indexFrom - r, so
                // the next one to examine is at indexFrom - 1 - r. Example: controls [5, 7, 5, 8]
                // with 3 and 0: 8 has no earlier copy, then the 5 at 2 removes the 5 at 0, leaving
                // [7, 5, 8], and indexFrom drops to 0.
                indexFrom -= 1 + r;
            }
        }

        /// <summary>
        /// Asks for a name and description, prunes the recorded actions, writes them as
        /// TemplateRecord rows, leaves recording mode and sends the save query; returns true only
        /// when the dialog was confirmed and the query succeeded.
        /// </summary>
        private bool SaveTemplate(bool fromSaveButton, bool fromTransaction)
        {
            isSavingTemplate = true;
            try
            {
                using (TzFormTemplateName formTemplateName = new TzFormTemplateName())
                {
                    if (formTemplateName.ShowDialog() != DialogResult.OK)
                    {
                        // "Cancel" or "X" button clicked
                        return false;
                    }

                    TzTemplateDataRow templateRow = new TzTemplateDataRow();

                    string templateName = formTemplateName.TemplateName;
                    // der Name der Vorlage ist in diesem Schema ihr Code (TzTemplateFilter.Name steht für die Beschreibung)
                    templateRow[TzTemplateFilter.Code].Value = templateName;
                    templateRow[TzTemplateFilter.Description].Value = formTemplateName.Description;
                    // The editor type is stored with the template, and EditTemplates later lists
                    // templates by that type.
                    templateRow[TzTemplateFilter.EditorID].Value = (int)transactionEditorType;

                    using (TzQuery query = new TzQuery(this, TzCommand.SaveTemplate))
                    {
                        query.DS.Tables.Add(templateRow.ExportToDataTable());

                        DataTable templateTable = query.DS.Tables.Add("TemplateRecord");
                        templateTable.Columns.Add("sessionIndex", typeof(int));
                        templateTable.Columns.Add("orderID", typeof(int));
                        templateTable.Columns.Add("controlID", typeof(int));
                        templateTable.Columns.Add("controlValue", typeof(string));
                        templateTable.Columns.Add("actionID", typeof(int));

                        int orderID = 0;
                        // For editors other than the simple one, actions are deduplicated per
                        // segment bounded by actions with control index 10; the simple editor
                        // deduplicates the whole list at once.
                        if (transactionEditorType != TzTransactionEditorType.SimpleTransaction)
                        {
                            int dateActionIndex = 10; // date textbox

                            // Drops the actions just before the last one until the one before it
                            // has control index 10. Example: controls [10, 6, 7, 10, 6, 5, 14]
                            // lose 5 and 6, ending as [10, 6, 7, 10, 14]; a list ending in Add
                            // (10), Post (14), as SaveTemplateFromCompoundTransaction builds it,
                            // loses nothing.
                            if (fromSaveButton)
                            {
                                // save button was pressed in the middle of the template 
                                while (template.Actions[template.Actions.Count - 2].ControlIndex != dateActionIndex)
                                    template.Actions.RemoveAt(template.Actions.Count - 2);
                            }

                            // Walks back from the last action: each pass finds the nearest earlier
                            // index-10 action, or position 0, deduplicates from the current
                            // position down to it, then continues just below it. Example: controls
                            // [10, 6, 7, 6, 10, 6, 14] are checked from 6 down to 4, removing
                            // nothing, then from 3 down to 0, removing the 6 at 1 and giving [10,
                            // 7, 6, 10, 6, 14].
                            int currentDateActionIndex = template.Actions.Count - 1;
                            while (currentDateActionIndex > 0)
                            {
                                int previousDateActionIndex = currentDateActionIndex - 1;
                                for (; previousDateActionIndex > 0
                                        && template.Actions[previousDateActionIndex].ControlIndex != dateActionIndex; previousDateActionIndex--)
                                { }

                                CheckForSameAction(currentDateActionIndex, previousDateActionIndex);

                                // Removals happen only at or above previousDateActionIndex, so
                                // that position still names the same action here.
                                currentDateActionIndex = previousDateActionIndex - 1;
                            }
                        }
                        else
                        {
                            // simple transaction template
                            CheckForSameAction(template.Actions.Count - 1, 0);
                        }

                        // orderID is the list position, which LoadTemplate uses to rebuild the
                        // same order; sessionIndex is always written as -1.
                        foreach (TzTemplateAction action in template.Actions)
                        {
                            DataRow newRow = templateTable.NewRow();

                            newRow["sessionIndex"] = -1;
                            newRow["orderID"] = orderID;
                            newRow["controlID"] = action.ControlIndex;
                            newRow["controlValue"] = action.Value;
                            newRow["actionID"] = action.IsForward ? 1 : 0;

                            templateTable.Rows.Add(newRow);
                            orderID += 1;
                        }

                        // Recording ends before the server answers, so a failed save still leaves
                        // recording mode.
                        ResetTemplate();

                        isWriting = false;

                        using (TzQuery result = TzClient.Manager.ProcessQuery(query))
                        {
                            if (result.Result == TzCommandError.None)
                            {
                                // A template saved from a finished transaction opens the template
                                // dialog on its name; otherwise a visible form gets a fresh
                                // transaction.
                                if (fromTransaction)
                                {
                                    EditTemplates(templateName);
                                }
                                else if (formTransaction != null && formTransaction.Visible)
                                {
                                    formTransaction.NewTransaction();
                                }
                            }

                            return result.Result == TzCommandError.None;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the cancelled dialog and exceptions.
                isSavingTemplate = false;
            }
        }

        /// <summary>
        /// Starts replay from the first action; the work happens on the timer's next tick, and
        /// without a timer only the flags change.
        /// </summary>
        private void RunTemplate()
        {
            isRunning = true;
            currentIndex = 0;
            if (runTimer != null)
            {
                runTimer.Start();
            }
        }

        /// <summary>
        /// Leaves recording: restores the normal toolbar, disables Add, drops the pending Leave
        /// hook and the control subscriptions, and ends the editor's template mode; the action list
        /// itself is kept. Needs an attached editor.
        /// </summary>
        private void ResetTemplate()
        {
            ToolBarVisible(false);
            transactionControl.AllowAdd = false;
            addControlsCount.Clear();

            if (currentControl != null)
            {
                currentControl.Leave -= control_Leave;
                currentControl = null;
            }

            isWriting = false;
            UnSubscribeControls();
            transactionControl.DoneTemplateMode();
        }

        #endregion

        #endregion

        #region CTransactionEditor

        /// <summary>
        /// Attaches the manager to a form and its editor: creates the replay timer with a 100 ms
        /// interval, puts Reset, Wait and Save on the template bar and the management button and
        /// template list on the left bar, and hooks the list's events. DoneEditor undoes each of
        /// these steps.
        /// </summary>
        public void InitEditor(TzTransactionForm form, ITemplateTransactionControl transactionControl)
        {
            runTimer = new Timer();
            runTimer.Interval = 100;
            
            runTimer.Tick += new EventHandler(runTimer_Tick);

            formTransaction = form;
            transactionEditorType = form.TransactionEditorType;
            this.transactionControl = transactionControl;

            formTransaction.BarTemplate.Items.Add(tsbtn_Reset);
            formTransaction.BarTemplate.Items.Add(new ToolStripSeparator());
            formTransaction.BarTemplate.Items.Add(tsbtn_Wait);
            formTransaction.BarTemplate.Items.Add(new ToolStripSeparator());
            formTransaction.BarTemplate.Items.Add(tsbtn_Save);

            formTransaction.BarLeft.Items.Add(tdb_TemplateManagement);
            
            formTransaction.BarLeft.Items.Add(tcb_Templates);
            tcb_Templates.TextChanged += new EventHandler(tcb_Templates_TextChanged);
            tcb_Templates.Leave += new EventHandler(tcb_Templates_Leave);
            tcb_Templates.SelectedIndexChanged += new EventHandler(tcb_Templates_SelectedIndexChanged);
            tcb_Templates.KeyDown += new KeyEventHandler(tcb_Templates_KeyDown);
        }

        /// <summary>
        /// Detaches from the form: stops the timer, drops the Leave and Enter hooks, clears the
        /// template bar, removes the two left-bar items and unhooks the list, then disposes the
        /// timer. The toolbar items themselves stay alive until Dispose.
        /// </summary>
        public void DoneEditor()
        {
            if (runTimer != null)
            {
                runTimer.Stop();
            }

            if (currentControl != null)
            {
                currentControl.Leave -= control_Leave;
                currentControl = null;
            }

            if (transactionControl != null)
            {
                foreach (Control control in transactionControl.TemplateControls)
                {
                    control.Enter -= control_Enter;
                }
                transactionControl = null;
                // With the type back at None, SelectTemplate does nothing until the next
                // InitEditor.
                transactionEditorType = TzTransactionEditorType.None;
            }

            if (formTransaction != null)
            {
                // Clear takes off the Reset, Wait and Save buttons together with the separators
                // InitEditor added.
                formTransaction.BarTemplate.Items.Clear();

                if (tdb_TemplateManagement != null)
                {
                    formTransaction.BarLeft.Items.Remove(tdb_TemplateManagement);
                }

                if (tcb_Templates != null)
                {
                    formTransaction.BarLeft.Items.Remove(tcb_Templates);
                    tcb_Templates.TextChanged -= new EventHandler(tcb_Templates_TextChanged);
                    tcb_Templates.Leave -= new EventHandler(tcb_Templates_Leave);
                    tcb_Templates.SelectedIndexChanged -= new EventHandler(tcb_Templates_SelectedIndexChanged);
                    tcb_Templates.KeyDown -= new KeyEventHandler(tcb_Templates_KeyDown);
                }
            }

            isWriting = false;

            if (runTimer != null)
            {
                runTimer.Dispose();
                runTimer = null;
            }
        }

        /// <summary>
        /// Shows the template bar while recording or the left bar otherwise, hiding the other;
        /// layout of the left bar's parent is suspended during the swap, and the form then resizes
        /// its toolbar.
        /// </summary>
        public void ToolBarVisible(bool visible)
        {
            if (formTransaction != null)
            {
                var pn = formTransaction.BarLeft.Parent;
                pn.SuspendLayout();
                if (visible)
                {
                    formTransaction.BarTemplate.Visible = true;
                    formTransaction.BarLeft.Visible = false;
                }
                else
                {
                    formTransaction.BarLeft.Visible = true;
                    formTransaction.BarTemplate.Visible = false;
                }
                pn.ResumeLayout(true);
                formTransaction.ResizeToolbar();
            }
        }

        #endregion

        #region posting template

        #region  dialog actions

        /// <summary>
        /// Jumps a paused replay past the rest of the current posting: scans forward to the next
        /// action on Controls.Date (10) and resumes after it through control_Leave. Example: paused
        /// at 2 in [Date, A, B, C, Date, D] gives currentIndex 4, control_Leave moves it to 5, and
        /// replay continues at D; with no later Date, replay runs past the end and finishes.
        /// </summary>
        public void SkipPosting()
        {
            int index = currentIndex + 1;
            while (index < template.Actions.Count)
            {
                TzTemplateAction action = template.Actions[index++];
                if (action.ControlIndex == (int)Controls.Date)
                    break;
            }

            // Acts only when a control's Leave is hooked, as when replay is paused at a wait
            // action.
            if (currentControl != null)
            {
                currentIndex = index - 1;
                control_Leave(currentControl, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Moves currentIndex to the end; the running loop, or the tick after the paused control is
        /// left, then finds no action and clears isRunning.
        /// </summary>
        public void StopRunning()
        {
            if (IsTemplateRunning)
            {
                currentIndex = template.Actions.Count;
            }
        }

        #endregion

        /// <summary>
        /// Selects the list row with the given code, starting at 1 to skip the empty entry; loading
        /// and running then happen in tcb_Templates_SelectedIndexChanged unless a pending flag
        /// consumes that event. An unknown code changes nothing.
        /// </summary>
        public void RunTemplate(string templateCode)
        {
            for (int i = 1; i < tcb_Templates.Items.Count; i++) // First item is ""
            {
                TzTemplateDataRow row = (TzTemplateDataRow) tcb_Templates.Items[i];
                if (row[TzTemplateFilter.Code].StringValue == templateCode)
                {
                    tcb_Templates.SelectedItem = row;
                    return;
                }
            }
        }

        /// <summary>
        /// Builds a template straight from a simple transaction's values and saves it. The actions
        /// follow a fixed order ending with Post, and the Amount and AmountFC actions are wait
        /// actions, so replay stops there for the user.
        /// </summary>
        public void SaveTemplateFromSimpleTransaction(DateTime date, string text, string accountCodeDebit, 
                                                        string accountCodeCredit, decimal amount, decimal amountFC, 
                                                        bool isDebitVAT, string vatCode, bool isInclusive, bool isDebitCC, 
                                                        string costCenterCode, string docType, string freeText)
        {
            template.Clear();

            template.Reset();

            TzTemplateAction action = new TzTemplateAction();
            action.ControlIndex = (int)Controls.Date;
            action.IsForward = true;
            action.Value = date.ToShortDateString();
            template.AddAction(action);

            action = new TzTemplateAction();
            action.ControlIndex = (int)Controls.AccountCodeDebit;
            action.IsForward = true;
            action.Value = accountCodeDebit;
            template.AddAction(action);

            action = new TzTemplateAction();
            action.ControlIndex = (int)Controls.AccountCodeCredit;
            action.IsForward = true;
            action.Value = accountCodeCredit;
            template.AddAction(action);

            action = new TzTemplateAction();
            action.ControlIndex = (int)Controls.Text;
            action.IsForward = true;
            action.Value = text;
            template.AddAction(action);

            // Each radio pair is stored as the one button to check, with "True"; the other button
            // of the pair gets no action.
            int controlIndex = isInclusive ? (int)Controls.RadioButtonInc : (int)Controls.RadioButtonExcl;
            action = new TzTemplateAction();
            action.ControlIndex = controlIndex;
            action.IsForward = true;
            action.Value = true.ToString();
            template.AddAction(action);

            controlIndex = isDebitCC ? (int)Controls.RadioButtonDC : (int)Controls.RadioButtonCC;
            action = new TzTemplateAction();
            action.ControlIndex = controlIndex;
            action.IsForward = true;
            action.Value = true.ToString();
            template.AddAction(action);

            action = new TzTemplateAction();
            action.ControlIndex = (int)Controls.CostCenterCode;
            action.IsForward = true;
            action.Value = costCenterCode;
            template.AddAction(action);

            // Doc type and free text are left out when empty.
            if (docType != string.Empty)
            {
                action = new TzTemplateAction();
                action.ControlIndex = (int)Controls.DocType;
                action.IsForward = true;
                action.Value = docType;
                template.AddAction(action);
            }

            if (freeText != string.Empty)
            {
                action = new TzTemplateAction();
                action.ControlIndex = (int)Controls.FreeText;
                action.IsForward = true;
                action.Value = freeText;
                template.AddAction(action);
            }

            controlIndex = isDebitVAT ? (int)Controls.RadioButtonDebitVat : (int)Controls.RadioButtonCreditVat;
            action = new TzTemplateAction();
            action.ControlIndex = controlIndex;
            action.IsForward = true;
            action.Value = true.ToString();
            template.AddAction(action);

            action = new TzTemplateAction();
            action.ControlIndex = (int)Controls.VATCode;
            action.IsForward = true;
            action.Value = vatCode;
            template.AddAction(action);

            // Example: amount 100 with amountFC 100 or 0 gives no AmountFC action, while amountFC
            // 92 adds one before Amount.
            if (amountFC != 0 && amountFC != amount)
            {
                action = new TzTemplateAction();
                action.ControlIndex = (int)Controls.AmountFC;
                action.IsForward = false;
                action.Value = amountFC.ToString();
                template.AddAction(action);
            }

            action = new TzTemplateAction();
            action.ControlIndex = (int)Controls.Amount;
            action.IsForward = false;
            action.Value = amount.ToString();
            template.AddAction(action);

            action = new TzTemplateAction();
            action.ControlIndex = (int)Controls.Post;
            action.IsForward = true;
            template.AddAction(action);

            // fromTransaction true makes a successful save open the template dialog on the new
            // name.
            SaveTemplate(true, true);
        }

        /// <summary>
        /// Builds a compound template: Date, an optional DocType, then per posting its account,
        /// debit/credit and inclusive/exclusive radio choices, text, optional free text, cost
        /// center, VAT code, optional AmountFC, Amount as a wait action and Add, and finally Post.
        /// </summary>
        public void SaveTemplateFromCompoundTransaction(DateTime date, string docType, TzArrayList Postings)
        {
            template.Clear();

            template.Reset();

            TzTemplateAction action = new TzTemplateAction();
            action.ControlIndex = (int)CompoundControls.Date;
            action.IsForward = true;
            action.Value = date.ToShortDateString();
            template.AddAction(action);

            if (docType != string.Empty)
            {
                action = new TzTemplateAction();
                action.ControlIndex = (int)CompoundControls.DocType;
                action.IsForward = true;
                action.Value = docType;
                template.AddAction(action);
            }

            foreach (TzDataRow posting in Postings)
            {
                // In diesem Schema keine Spalten ExchangeIsReverseChange/ExchangeAmntIndicator (und keine Kursdifferenz-Beträge
                // ExchangeValueFc/Lc): Soll/Haben und inklusive/exklusive MWST stehen in isDebit und isInclusive, die Beträge in fcAmount und amount
                bool rChange = posting[TzPostingFilter.IsDebit].BooleanValue;
                bool isInclusive = posting[TzPostingFilter.IsInclusive].BooleanValue;

                string account = posting[TzPostingFrnFilter.AccountCode].StringValue;
                string text = posting[TzPostingFilter.Text].StringValue;
                string freeText = posting[TzPostingFilter.FreeText].StringValue;
                string vatCode = posting[TzPostingFrnFilter.VATCode].StringValue;
                string costCenter = posting[TzPostingFrnFilter.CodeKSTr].StringValue;
                decimal amntFC = posting[TzPostingFilter.ValueFc].DecimalValue;
                decimal amnt = posting[TzPostingFilter.ValueLc].DecimalValue;

                action = new TzTemplateAction();
                action.ControlIndex = (int)CompoundControls.AccountCode;
                action.IsForward = true;
                action.Value = account;
                template.AddAction(action);

                // rChange holds IsDebit: true selects RadioButtonDC, false RadioButtonCC.
                int radioButtonIndex = rChange ? (int)CompoundControls.RadioButtonDC : (int)CompoundControls.RadioButtonCC;
                action = new TzTemplateAction();
                action.ControlIndex = radioButtonIndex;
                action.IsForward = true;
                action.Value = true.ToString();
                template.AddAction(action);

                radioButtonIndex = isInclusive ? (int)CompoundControls.RadioButtonInc : (int)CompoundControls.RadioButtonExcl;
                action = new TzTemplateAction();
                action.ControlIndex = radioButtonIndex;
                action.IsForward = true;
                action.Value = true.ToString();
                template.AddAction(action);

                action = new TzTemplateAction();
                action.ControlIndex = (int)CompoundControls.Text;
                action.IsForward = true;
                action.Value = text;
                template.AddAction(action);

                if (freeText != "")
                {
                    action = new TzTemplateAction();
                    action.ControlIndex = (int)CompoundControls.FreeText;
                    action.IsForward = true;
                    action.Value = freeText;
                    template.AddAction(action);
                }

                action = new TzTemplateAction();
                action.ControlIndex = (int)CompoundControls.CostCenterCode;
                action.IsForward = true;
                action.Value = costCenter;
                template.AddAction(action);
                
                action = new TzTemplateAction();
                action.ControlIndex = (int)CompoundControls.VATCode;
                action.IsForward = true;
                action.Value = vatCode;
                template.AddAction(action);

                // Same rule as the simple case: the AmountFC action appears only when amntFC is
                // non-zero and differs from amnt.
                if (amntFC != decimal.Zero && amntFC != amnt)
                {
                    action = new TzTemplateAction();
                    action.ControlIndex = (int)CompoundControls.AmountFC;
                    action.IsForward = false;
                    action.Value = amntFC.ToString();
                    template.AddAction(action);
                }

                action = new TzTemplateAction();
                action.ControlIndex = (int)CompoundControls.Amount;
                action.IsForward = false;
                action.Value = amnt.ToString();
                template.AddAction(action);

                // Add closes each posting, so the postings become repeated blocks each ending in
                // control index 10.
                action = new TzTemplateAction();
                action.ControlIndex = (int)CompoundControls.Add;
                action.IsForward = true;
                template.AddAction(action);
            }

            action = new TzTemplateAction();
            action.ControlIndex = (int)CompoundControls.Post;
            action.IsForward = true;
            template.AddAction(action);

            SaveTemplate(true, true);
        }

        #endregion

        /// <summary>
        /// Opens the template dialog for the attached editor type, preselecting templateName when
        /// given, and shows it only if the templates loaded. Afterwards a visible form always
        /// starts a new transaction. The local named template hides the field of that name.
        /// </summary>
        public void EditTemplates(string templateName = null)
        {
            using (TzFormTemplate template = new TzFormTemplate(transactionEditorType))
            {
                if (template.GetTemplates(templateName) == TzCommandError.None)
                {
                    template.ShowDialog();
                }

                if (formTransaction != null && formTransaction.Visible) // in dialog could be deleted current transaction type
                    formTransaction.NewTransaction();
            }
        }

        #region event handlers

        /// <summary>
        /// Replay loop on the UI timer: runs actions from currentIndex in order, setting forward
        /// actions one after another within a single tick, and returns with the timer stopped at a
        /// wait action or a failure.
        /// </summary>
        private void runTimer_Tick(object sender, EventArgs eventArgs)
        {
            if (timerLocker.Locked)
                return;

            // Stopped first so no tick fires while this one works; control_Leave restarts it after
            // a wait.
            runTimer.Stop();

            try
            {
                timerLocker.Lock();
                while (currentIndex < template.Actions.Count)
                {
                    // NewTemplate or a failed action clears isRunning and ends the loop here.
                    if (!isRunning)
                        return;

                    TzTemplateAction action = template.Actions[currentIndex];
                    Control control = transactionControl.TemplateControls[action.ControlIndex];

                    if (action.Value != "")
                    {
                        if (control is AutoExpandTextBox || control is TzTextBox)
                        {
                            // A space preset makes the assignment that follows a real change, so
                            // TextChanged is raised even when the stored value equals the current
                            // text.
                            control.Text = " "; // trigger Text Cahnged
                        }
                    }

                    control.Focus();

                    // wait is the inverse of IsForward, so buttons are clicked only on forward
                    // actions.
                    if (!SetControlValue(control, action.Value, !action.IsForward))
                    {
                        MessageBox.Show(TzLocalization.CreateText(520046, "Automated process failed. Manual interaction required."),
                            TzLocalization.CreateText(520047, "Execution Template \"{0}\"", template.Name), MessageBoxButtons.OK,
                            MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        isRunning = false;
                        return;
                    }

                    if (action.IsForward)
                    {
                        currentIndex++;
                    }
                    else
                    {
                        // Pauses: the hooked Leave advances currentIndex and restarts the timer
                        // once the user moves on.
                        currentControl = control;
                        control.Leave += control_Leave;
                        return;
                    }
                }

                // Reached only after every action has run.
                isRunning = false;
            }
            finally
            {
                // Runs on each return above as well.
                timerLocker.Unlock();
            }
        }

        /// <summary>
        /// Recording hook for entering a template control: drops the Leave hook of a control
        /// focused at start, counts add-controls, resets the count on a button, then prepares the
        /// control through CheckControlWait.
        /// </summary>
        private void control_Enter(object sender, EventArgs e)
        {
            if (isSavingTemplate)
                return;

            if (tempEnteredControl != null)
            {
                tempEnteredControl.Leave -= control_Leave;
            }

            Control control = sender as Control;
            int viewIndex = transactionControl.TemplateControls.IndexOf(control);

            // Positions are counted once each. Example: with three add-controls at positions 6, 7
            // and 8, entering 6, 7, 6, 8 enables Add on the fourth entry.
            if (transactionControl.AddControls.Contains(control) && !addControlsCount.Contains(viewIndex))
            {
                addControlsCount.Add(viewIndex);
                if (addControlsCount.Count == transactionControl.AddControls.Count)
                {
                    transactionControl.AllowAdd = true;
                    transactionControl.CheckAllowAdd();
                }
            }
            
            // An exact TzButton clears the count, so the next posting must visit every add-control
            // again.
            if (control.GetType() == typeof(TzButton))
            {
                addControlsCount.Clear();
                transactionControl.AllowAdd = false;
            }

            CheckControlWait(control);
        }

        /// <summary>
        /// Leave hook, removed on each call so it fires once per hookup. During replay it advances
        /// past the paused action and restarts the timer; during recording it stores the control's
        /// position, value and the Wait state as an action.
        /// </summary>
        private void control_Leave(object sender, EventArgs e)
        {
            tempEnteredControl = null;
            Control control = sender as Control;
            control.Leave -= control_Leave;
            if (isRunning)
            {
                currentIndex++;
                runTimer.Start();
            }
            else
            {
                if (currentControl != control)
                    throw new Exception("TEST!");

                TzTemplateAction action = GetNewAction(control);
                action.ControlIndex = transactionControl.TemplateControls.IndexOf(control);
                // Wait checked means replay will stop at this control.
                action.IsForward = !tsbtn_Wait.Checked;
                action.Value = GetControlValue(control);

                currentControl = null;
            }
        }

        /// <summary>
        /// Stores the control still being filled before saving. The toolbar button passes false as
        /// fromSaveButton, while the editor's SaveTemplate event, which also lands here, passes
        /// true.
        /// </summary>
        private void tsbtn_SaveTemplate_Click(object sender, EventArgs e)
        {
            if (currentControl != null)
                control_Leave(currentControl, EventArgs.Empty);

            SaveTemplate(sender != tsbtn_Save, false);
        }

        private void tsbtn_Reset_Click(object sender, EventArgs e)
        {
            ResetTemplate();
        }

        private void tsbtn_NewTemplate_Click(object sender, EventArgs e)
        {
            NewTemplate();
        }

        #region combobox events

        /// <summary>
        /// Back and Delete set the flag so the TextChanged after a deletion is not autocompleted
        /// back to the full name; arrows mark the coming index change as browsing, which does not
        /// load; Enter loads the template.
        /// </summary>
        private void tcb_Templates_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Back || e.KeyData == Keys.Delete)
                textChangedAfterSelectedIndexChanged = true;

            if (e.KeyData == Keys.Up || e.KeyData == Keys.Down)
            {
                indexChangedByText = true;
            }
            else if (e.KeyData == Keys.Enter)
            {
                GetTemplate();
            }
        }

        /// <summary>
        /// Leaving the list also loads whatever it shows.
        /// </summary>
        private void tcb_Templates_Leave(object sender, EventArgs e)
        {
            GetTemplate();
        }

        /// <summary>
        /// Consumes the browsing flag once; any other index change loads and runs the chosen
        /// template.
        /// </summary>
        private void tcb_Templates_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (indexChangedByText)
            {
                indexChangedByText = false;
                return;
            }

            GetTemplate();
        }

        /// <summary>
        /// Autocompletes typed text: skips once after a deletion or a change made from code, does
        /// nothing while a real template is already selected, and otherwise selects the first
        /// prefix match and highlights the part not typed.
        /// </summary>
        private void tcb_Templates_TextChanged(object sender, EventArgs e)
        {
            if (textChangedAfterSelectedIndexChanged)
            {
                textChangedAfterSelectedIndexChanged = false;
                indexChangedByText = true;
                return;
            }

            if (tcb_Templates.SelectedIndex > 0)
                return;

            int selectionStart;
            int index = GetIndexByText(out selectionStart);

            if (index > 0) // 0 = ""
            {
                textChangedAfterSelectedIndexChanged = true;
                tcb_Templates.SelectedIndex = index;

                string text = tcb_Templates.Text;

                // Example: caret 2 after typing "re" with match "Rent" gives SelectionStart 2 and
                // SelectionLength 2, highlighting "nt" so further typing replaces it.
                tcb_Templates.SelectionStart = selectionStart == -1 ? 0 : selectionStart;
                tcb_Templates.SelectionLength = text.Length - selectionStart < 0 ? 0 : text.Length - selectionStart;
            }
        }

        #endregion

        private void mi_EditTemplate_OnClick(object sender, EventArgs e)
        {
            EditTemplates(null);
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Releases the toolbar items; it does not call DoneEditor, which detaches from the form
        /// and disposes the timer.
        /// </summary>
        public void Dispose()
        {
            Done();
        }

        #endregion
    }
}
