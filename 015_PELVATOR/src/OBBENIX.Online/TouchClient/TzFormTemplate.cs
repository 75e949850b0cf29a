/*
 * Runs a dialog for editing named templates, each an ordered list of editor actions with a wait
 * flag and a value, for a chosen transaction editor type, and stores them on the server through
 * TzQuery commands. The constructor fills the type combo with the accessible types. Picking a type
 * selects an action catalog, and GetTemplates then fills the template combo, whose selection loads
 * one template into the name, description and grid. Actions are added from the catalog list,
 * reordered and removed in the grid. Edits raise templateChanged, which makes switching templates
 * or pressing OK offer to save first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;

using System.Windows.Forms;
using PelriDor;
using IxtaVik;


namespace PelvaTor
{
    /// <summary>
    /// Each grid row holds one template action: the catalog text in "control", the wait flag in
    /// "wait", the entered text in "value", and the action's catalog index in Tag. SaveTemplate
    /// sends that Tag index, not the text, as controlID, and GetTemplate turns it back into text,
    /// so the rows and the catalogs built in InitForm must stay in step.
    /// </summary>
    public class TzFormTemplate : TzForm
    {
        #region private

        /// <summary>
        /// Designer-created controls; InitializeComponent constructs them and wires them to the
        /// handlers below.
        /// </summary>
        private PelriDor.TzButton btn_OK;
        private PelriDor.TzLabel lbl_transaction;
        private PelriDor.TzLabel lbl_Template;
        private PelriDor.TzComboBox cmb_Transaction;
        private PelriDor.TzComboBox cmb_Template;
        private PelriDor.TzGrid gridTemplate;
        private PelriDor.TzTextBox tb_TemplateDescription;
        private PelriDor.TzTextBox tb_TemplateName;
        private PelriDor.TzLabel lbl_TemplateDescription;
        private PelriDor.TzLabel lbl_TemplateName;
        private PelriDor.TzLabel lbl_TemplateActions;
        private PelriDor.TzLabel lbl_EnableActions;
        private PelriDor.TzListBox lb_EnableActions;

        /// <summary>
        /// Правила для сделок с представлением простая
        /// </summary>
        private List<TzLocalizationString> simpleEditorControls = new List<TzLocalizationString>();
        /// <summary>
        /// Правила для сделок с представлением сложная
        /// </summary>
        private List<TzLocalizationString> compaundEditorControls = new List<TzLocalizationString>();

        /// <summary>
        /// Доступные правила для конкретного типа сделки
        /// </summary>
        private List<TzLocalizationString> editorControls;

        /// <summary>
        /// Editor type of the selected transaction item. It picks the catalog in editorControls,
        /// decides which catalog indices get locked cells in GetTemplate and btn_AddAction_Click,
        /// and is written into each saved template.
        /// </summary>
        private TzTransactionEditorType transactionEditorType;

        /// <summary>
        /// Mouse position where a left-button press on the action list began. Together with
        /// pressed, it lets the MouseMove handler start a drag only after the pointer has moved a
        /// few pixels.
        /// </summary>
        private System.Drawing.Point tempPoint = Point.Empty;
        private bool pressed;
        /// <summary>
        /// Guards cmb_Transaction_SelectedIndexChanged: the constructor locks it while choosing the
        /// initial type, and the handler loads templates from the server only when it is unlocked.
        /// </summary>
        TzEventLocker locker = new TzEventLocker(true);

        private PelriDor.TzButton btn_AddAction;
        private PelriDor.TzButton btn_DownAction;
        private PelriDor.TzButton btn_UpAction;
        private PelriDor.TzGroupBox gb_Template;
        private PelriDor.TzButton btn_Save;
        private PelriDor.TzButton btn_SaveAsNew;
        private PelriDor.TzButton btn_Delete;
        private PelriDor.TzButton btn_Clear;

        /// <summary>
        /// True once the name, description or grid has been edited since the last load or save;
        /// IsTemplateSavedOrNotNeededToSave reads it to decide whether to ask about saving.
        /// </summary>
        private bool templateChanged;
        private PelriDor.TzButton btn_RemoveAction;
        /// <summary>
        /// Template row whose data was loaded into the editor fields.
        /// cmb_Template_SelectedIndexChanged sets it only after the save prompt, so a save
        /// triggered by switching still targets the template being left. Null means the fields did
        /// not come from a stored template.
        /// </summary>
        private TzTemplateDataRow templateOld;

        /// <summary>
        /// Тип транзакции "Простая"
        /// </summary>
        private TzTransactionTypeItem ttiSimple;
        /// <summary>
        /// Тип транзакции "Сложная"
        /// </summary>
        private TzTransactionTypeItem ttiCompound;
        /// <summary>
        /// Тип транзакции "Валюта"
        /// </summary>
        private TzTransactionTypeItem ttiMoney;
        /// <summary>
        /// Mirrors whether the shown template's ID is in TzClient.UserConfig.TemplateShortcuts;
        /// GetTemplate sets it on load and SaveTemplate writes it back to that list.
        /// </summary>
        private TzCheckBox chb_ShowShortcut;

        #endregion

        /// <summary>
        /// Проверка разницы между изначальным шаблоном и текущим
        /// В случае внесения изменений и необходимости сохранения просит пользователя сохранить шаблон
        /// </summary>
        /// <returns>Результат обработки запроса</returns>
        private bool IsTemplateSavedOrNotNeededToSave()
        {
            // если в гриде нет данных
            if (gridTemplate.Rows.Count == 0)
            {
                // An empty grid with a blank or whitespace-only name counts as nothing to keep,
                // even if typing and deleting set the flag, so the flag is cleared and no prompt
                // appears.
                if (tb_TemplateName.Text.Trim().Length == 0)
                {
                    templateChanged = false;
                    return true;
                }
            }

            // An unchanged template needs no prompt and falls through to true.
            if (templateChanged)
            {
                // OK/Cancel prompt. Cancel skips saving and still returns true, so the caller goes
                // on and the edits are dropped; only a failed save after OK returns false.
                var result = MessageBox.Show(
                    this, 
                    TzLocalization.CreateText(117435, "Save template?"), 
                    TzLocalization.CreateText(117436, "Template was changed"), 
                    MessageBoxButtons.OKCancel);
                if (result == DialogResult.OK)
                {
                    // Saves back to the template being left (templateOld), or as a new template
                    // when there is none. SaveTemplate returns false on a blank name or a server
                    // error, and the flag then stays set.
                    bool saved = SaveTemplate(false, true);

                    if (saved)
                    {
                        templateChanged = false;
                    }
                    // btn_OK_Click keeps the dialog open when this is false.
                    return saved;
                }
            }
            return true;
        }


        // сделал для получения шаблонов по умолчанию по типам транзакции
        public IxtaVik.TzCommandError GetTemplates(string templateName)
        {
            // Reloads the template list for the selected editor type and selects the item whose
            // text equals templateName, or the first item when the name is empty or not found.
            // Without a selected type there is nothing to filter by, so WrongParameters is
            // returned and the combo is left untouched.
            if (cmb_Transaction.SelectedIndex == -1)
            {
                return IxtaVik.TzCommandError.WrongParameters;
            }
            IxtaVik.TzCommandError retResult = IxtaVik.TzCommandError.NoError;

            using (var command = new IxtaVik.TzQuery(this, IxtaVik.TzCommand.TemplateSelect))
            {
                // The request carries one row naming the editor type: the selected item's
                // TransactionEditorType, cast to int, goes in the transactionTypeFID column.
                DataTable dtTemplate = command.DS.Tables.Add("Template");
                dtTemplate.Columns.Add("transactionTypeFID", typeof(int));

                DataRow dr = dtTemplate.NewRow();
                TzTransactionTypeItem item = (TzTransactionTypeItem)cmb_Transaction.SelectedItem;
                dr["transactionTypeFID"] = (int)item.TransactionEditorType;
                dtTemplate.Rows.Add(dr);

                using (TzQuery r = TzClient.Manager.ProcessQuery(command))
                {
                    retResult = r.Result;
                    // A server error is returned before the combo is cleared, so the previous list
                    // stays in place.
                    if (retResult != TzCommandError.NoError)
                        return retResult;

                    var dt = new IxtaVik.TzDataTable(TzTable.Template, r.DS);
                    // The list is rebuilt from the reply. Each row is copied into a
                    // TzTemplateDataRow so SaveTemplate and btn_Delete_Click can later read its
                    // templateID.
                    cmb_Template.Items.Clear();
                    int newItemIndex = 0;
                    foreach (TzDataRow tr in dt.Rows)
                    {
                        TzTemplateDataRow tdr = new TzTemplateDataRow();
                        tr.CopyTo(tdr);
                        cmb_Template.Items.Add(tdr);
                        // Matching uses the row's ToString text, and with duplicate names the last
                        // match wins. Example: names A, B, B with templateName "B" give index 2.
                        if (!String.IsNullOrEmpty(templateName) && ((object)tdr).ToString() == templateName)
                            newItemIndex = cmb_Template.Items.Count - 1;
                    }
                    if (cmb_Template.Items.Count > 0)
                    {
                        // Changing the index raises cmb_Template_SelectedIndexChanged, which loads
                        // the chosen template into the fields.
                        cmb_Template.SelectedIndex = newItemIndex;
                    }
                    else
                    {
                        // With no templates for this type, the editor fields are emptied so
                        // nothing from the previous type remains.
                        ClearTemplate();
                    }
                }
            }

            return retResult;
        }


        /// <summary>
        /// Loads the selected template's name, description and action rows from the server into the
        /// editor. It must run only with a template selected, which
        /// cmb_Template_SelectedIndexChanged checks. It must also run after ClearTemplate, because
        /// rows are appended to the grid and then addressed from index 0.
        /// </summary>
        private void GetTemplate()
        {
            var tr = cmb_Template.SelectedItem as TzTemplateDataRow;
            TzTemplateDataRow tdr = new TzTemplateDataRow();
            // The request sends a fresh row that holds only the template ID, not the whole combo
            // item.
            tdr[TzTemplateFilter.templateID].Value = tr[TzTemplateFilter.templateID].GuidValue;

            TzQuery query = new TzQuery(this, TzCommand.TemplateGet);
            query.DS.Tables.Add(tdr.ExportToDataTable());

            TzQuery q = TzClient.Manager.ProcessQuery(query, false);
            // When the query fails, the fields stay as ClearTemplate left them, and the flag is
            // still reset below.
            if (q.Result == IxtaVik.TzCommandError.NoError)
            {
                DataTable dtTemplate = q.DS.Tables["Template"];
                // Code, description and, further down, templateID are read from the first row of
                // the reply's Template table.
                DataRow rowTemplate = dtTemplate.Rows[0];
                tb_TemplateName.Text = Convert.ToString(rowTemplate["code"]).Trim();
                tb_TemplateDescription.Text = Convert.ToString(rowTemplate["description"]).Trim();

                DataTable dtTemplateRecord = q.DS.Tables["TemplateRecord"];
                if (dtTemplateRecord != null)
                {
                    gridTemplate.BeginUpdate();
                    for (int i = 0; i < dtTemplateRecord.Rows.Count; i++)
                    {
                        // All rows are created first because records are placed by orderID, not in
                        // reply order. SaveTemplate writes orderID as 0..N-1, so each value names
                        // one of these N rows. Example: records with orderIDs 2, 0 and 1 fill rows
                        // 2, 0 and 1.
                        gridTemplate.Rows.Add(gridTemplate.NewRow());
                    }
                    foreach (DataRow row in dtTemplateRecord.Rows)
                    {
                        // порядковый номер действия в гриде
                        int orderID = Convert.ToInt32(row["orderID"]);
                        // строка грида
                        TzRow rowGrid = gridTemplate.Rows[orderID];
                        // идентификатор контрола (действия в меню)
                        int controlID = Convert.ToInt32(row["controlID"]);
                        // помещение его в тэг строки грида для быстрого доступа
                        rowGrid.Tag = controlID;
                        // получение текста действия для отображения в гриде
                        string controlText = (editorControls[controlID].Text);
                        // controlID indexes the current catalog, so the text shown depends on the
                        // selected editor type. An ID past the catalog's end makes the list
                        // indexer throw.
                        rowGrid["control"].Value = controlText;
                        // идентификатор действия выполнить или ожидать
                        int actionID = Convert.ToInt32(row["actionID"]);
                        // actionID 0 means wait, the same encoding SaveTemplate uses: 0 for a
                        // checked wait, 1 otherwise.
                        rowGrid["wait"].Value = actionID == 0;
                        // значение контрола
                        rowGrid["value"].Value = Convert.ToString(row["controlValue"]);

                        // устанавливаем возможность редактирования ячеек для нужных действий из меню
                        if (controlID < 4 || // выбрать "Начислить" / "Списать" / "Исключительный" / "Включительный"
                            (transactionEditorType == TzTransactionEditorType.Simple && 
                                controlID >= 15 &&  // выбрать "Проверка кредитового НДС"
                                controlID <= 16) || // выбрать "Проверка дебетового НДС"
                            transactionEditorType == TzTransactionEditorType.Simple && controlID == 14 || // если транзакция "Простая" и выбрать "Сохранить"
                            transactionEditorType != TzTransactionEditorType.Simple && (controlID == 10 || controlID == 14)) // если это не "Простая" транзакция и выбрать "Добавить проводку" или "Сохранить"
                        {
                            // The stored value text is kept but locked, and wait is forced off and
                            // locked. These are the same locked cells btn_AddAction_Click gives a
                            // newly added row of these actions.
                            rowGrid["value"].Editable = false;
                            rowGrid["wait"].Value = false;
                            rowGrid["wait"].Editable = false;
                        }
                    }
                    gridTemplate.EndUpdate();
                }

                Guid templateID = new Guid(Convert.ToString(rowTemplate["templateID"]));

                // The checkbox comes from the per-user shortcut list, not from the template reply.
                chb_ShowShortcut.Checked = TzClient.UserConfig.TemplateShortcuts.Contains(templateID);
            }
            // Filling the fields can raise the change handlers that set templateChanged, so the
            // flag is cleared here and a freshly loaded template counts as unchanged.
            templateChanged = false;
            query.Dispose();
            q.Dispose();
        }

        /// <summary>
        /// Очистка полей на форме
        /// </summary>
        private void ClearTemplate()
        {
            // Empties only the editor fields; the template combo, templateOld and the shortcut
            // checkbox are left as they are.
            tb_TemplateName.Text = string.Empty;
            tb_TemplateDescription.Text = string.Empty;
            gridTemplate.Rows.Clear();
        }






        #region changing form's state


        private void CheckUpDownEnabled()
        {
            // Remove needs a selected row, Up needs one that is not first, and Down needs one that
            // is not last. Example: with three rows and the first selected, Remove and Down are
            // enabled and Up is disabled. These checks keep ChangeRows from reaching past either
            // end.
            btn_RemoveAction.Enabled = gridTemplate.Rows.Count > 0 && gridTemplate.SelectedRow != null;
            btn_UpAction.Enabled = gridTemplate.Rows.Count > 0 && gridTemplate.SelectedRow != null && gridTemplate.SelectedRow != gridTemplate.Rows[0];
            btn_DownAction.Enabled = gridTemplate.Rows.Count > 0 && gridTemplate.SelectedRow != null && gridTemplate.SelectedRow != gridTemplate.Rows[gridTemplate.Rows.Count - 1];
        }

        /// <summary>
        /// Moves the selected action one place up or down. It swaps cell values, editable flags and
        /// Tag with the neighbouring row instead of moving row objects. Example: rows A, B, C with
        /// B selected and up=true end as B, A, C, with the first row selected. The neighbour must
        /// exist, and the Up and Down buttons are enabled only then.
        /// </summary>
        private void ChangeRows(bool up)
        {
            // начинаем обновление грида
            gridTemplate.BeginUpdate();
            // сохраняем во временной переменной текущую строку грида
            TzRow tempRow = gridTemplate.SelectedRow;
            // получаем индекс строки
            int tempIndex = gridTemplate.Rows.IndexOf(tempRow);
            // в зависимости от того куда сдвигаем (вверх или вниз) получаем строку, с котрой меняемся
            TzRow tempChangeRow = up ? gridTemplate.Rows[tempIndex - 1] : gridTemplate.Rows[tempIndex + 1];
            // сохраняем во временных переменных данные строки, на которую будет произведена замена
            int tempTag = Convert.ToInt32(tempRow.Tag);
            string tempAction = Convert.ToString(tempRow["control"].Value);
            string tempValue = Convert.ToString(tempRow["value"].Value);
            bool tempWait = Convert.ToBoolean(tempRow["wait"].Value);
            // Editable flags are swapped too, so a locked Save or check action stays locked after
            // moving.
            bool tempValueEditable = tempRow["value"].Editable;
            bool tempWaitEditable = tempRow["wait"].Editable;

            tempRow["control"].Value = tempChangeRow["control"].Value;
            tempRow["wait"].Value = tempChangeRow["wait"].Value;
            tempRow["wait"].Editable = tempChangeRow["wait"].Editable;
            tempRow["value"].Value = tempChangeRow["value"].Value;
            tempRow["value"].Editable = tempChangeRow["value"].Editable;
            tempRow.Tag = tempChangeRow.Tag;

            tempChangeRow["control"].Value = tempAction;
            tempChangeRow["wait"].Value = tempWait;
            tempChangeRow["wait"].Editable = tempWaitEditable;
            tempChangeRow["value"].Value = tempValue;
            tempChangeRow["value"].Editable = tempValueEditable;
            tempChangeRow.Tag = tempTag;

            // выбранной строкой будет строка, с которой произведена замена
            gridTemplate.SelectedRow = tempChangeRow;
            // обновление грида
            gridTemplate.EndUpdate();

            // A swap leaves the row count unchanged, so the flag is set here rather than left to
            // gridTemplate_RowsCountChanged.
            templateChanged = true;
        }

        #endregion






        #region Общение с сервером

        /// <summary>
        /// Сохранение шаблона
        /// </summary>
        /// <param name="asNew">Сохранить как новый</param>
        /// <param name="fromOldTemplate">Переключение на другой шаблон или закрытие окна</param>
        /// <returns>true - сохранено</returns>
        private bool SaveTemplate(bool asNew, bool fromOldTemplate)
        {
            // Picks the ID to save under. When switching away (fromOldTemplate), it is the
            // template being left, or a new template if none was loaded. Otherwise it is the
            // selected template, unless nothing is selected or asNew is set. Guid.Empty is sent
            // for a new template, and afterwards the ID read from the reply is used.
            Guid templateID = Guid.Empty;
            if (fromOldTemplate)
            {
                if (templateOld != null)
                {
                    templateID = templateOld[TzTemplateFilter.templateID].GuidValue;
                }
                else asNew = true;
            }
            else
            {
                if (cmb_Template.SelectedItem == null)
                    asNew = true;
                else if (!asNew)
                {
                    templateID = (cmb_Template.SelectedItem as TzTemplateDataRow)[TzTemplateFilter.templateID].GuidValue;
                }
            }

            string templateName = tb_TemplateName.Text.Trim();
            // A blank name stops the save before any server call and returns false.
            if (templateName == string.Empty)
            {
                MessageBox.Show(
                    TzLocalization.CreateToolTipText(117443, "Template name is empty!"),
                    TzLocalization.CreateText(117443, "Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            TzTemplateDataRow tdr = new TzTemplateDataRow();
            tdr[TzTemplateFilter.templateID].Value = templateID;
            tdr[TzTemplateFilter.code].Value = templateName;
            tdr[TzTemplateFilter.description].Value = tb_TemplateDescription.Text.Trim();
            // The current editor type is stored with the template; GetTemplates later asks for
            // templates by this type.
            tdr[TzTemplateFilter.transactionEditorType].Value = (int)transactionEditorType; // TzTransactionEditorType
            using (TzQuery command = new TzQuery(this, TzCommand.TemplateReplace))
            {
                command.DS.Tables.Add(tdr.ExportToDataTable());
                // One record per grid row, in grid order. orderID counts from 0, controlID comes
                // from the row Tag, and actionID is 0 for wait and 1 otherwise. Example: rows [set
                // Amount, wait] then [click 'Save'] in a Simple template give (0, 8, 0) and (1,
                // 14, 1).
                DataTable dtTemplateRecord = command.DS.Tables.Add("TemplateRecord");
                dtTemplateRecord.Columns.Add("sessionIndex", typeof(Int32));
                dtTemplateRecord.Columns.Add("orderID", typeof(Int32));
                dtTemplateRecord.Columns.Add("controlID", typeof(Int32));
                dtTemplateRecord.Columns.Add("controlValue", typeof(String));
                dtTemplateRecord.Columns.Add("actionID", typeof(Int32));
                int actionCount = 0;
                foreach (TzRow row in gridTemplate.Rows)
                {
                    int tempControl = Convert.ToInt32(row.Tag);
                    string tempValue = Convert.ToString(row["value"].Value);
                    bool tempWait = Convert.ToBoolean(row["wait"].Value);
                    DataRow dr = dtTemplateRecord.NewRow();
                    dr["sessionIndex"] = -1;
                    dr["orderID"] = actionCount;
                    dr["controlID"] = tempControl;
                    dr["controlValue"] = tempValue;
                    dr["actionID"] = tempWait ? 0 : 1;
                    dtTemplateRecord.Rows.Add(dr);
                    actionCount++;
                }

                using (TzQuery q = TzClient.Manager.ProcessQuery(command))
                {
                    // On a server error, false is returned and the combo and flag are left
                    // unchanged.
                    if (q.Result == IxtaVik.TzCommandError.NoError)
                    {
                        // The first Template row of the reply is the saved template, carrying the
                        // ID it was stored under.
                        TzDataTable dtTemplate = new TzDataTable(TzTable.Template, q.DS.Tables["Template"]);
                        TzTemplateDataRow row = new TzTemplateDataRow();
                        dtTemplate.Rows[0].CopyTo(row);
                        templateID = row[TzTemplateFilter.templateID].GuidValue;
                        // Adds or removes the ID in the user's shortcut list so that it matches
                        // the checkbox; nothing changes when they already agree.
                        if (TzClient.UserConfig.TemplateShortcuts.Contains(templateID) && !chb_ShowShortcut.Checked)
                            TzClient.UserConfig.TemplateShortcuts.Remove(templateID);
                        else if (!TzClient.UserConfig.TemplateShortcuts.Contains(templateID) && chb_ShowShortcut.Checked)
                            TzClient.UserConfig.TemplateShortcuts.Add(templateID);
                        int index = cmb_Template.SelectedIndex;
                        // A new template is appended to the combo. An existing one has its combo
                        // item replaced at the same position by the returned row.
                        if (asNew)
                        {
                            cmb_Template.Items.Add(row);
                            index = cmb_Template.Items.IndexOf(row);
                        }
                        else
                        {
                            foreach (TzTemplateDataRow toRemoveTdr in cmb_Template.Items)
                            {
                                if (toRemoveTdr[TzTemplateFilter.templateID].GuidValue ==
                                    row[TzTemplateFilter.templateID].GuidValue)
                                {
                                    int i = cmb_Template.Items.IndexOf(toRemoveTdr);
                                    cmb_Template.Items.RemoveAt(i);
                                    cmb_Template.Items.Insert(i, row);
                                    break;
                                }
                            }
                        }
                        // The flag is cleared before the selection changes below. Changing the
                        // selection runs cmb_Template_SelectedIndexChanged, whose prompt would
                        // otherwise ask about the template just saved.
                        templateChanged = false;
                        // During a switch, SelectedIndex already pointed at the template the user
                        // picked, so that index is reselected, or the new item's index when it was
                        // saved as new. Otherwise the saved row itself is selected.
                        if (fromOldTemplate)
                            cmb_Template.SelectedIndex = index;
                        else
                            cmb_Template.SelectedItem = row;
                    }
                    else
                        return false;
                }
            }
            return true;
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            // Saves over the selected template; with nothing selected, SaveTemplate saves as new
            // instead.
            SaveTemplate(false, false);
        }

        private void btn_SaveAsNew_Click(object sender, EventArgs e)
        {
            // Always stores the current fields as a new template, even when one is selected.
            SaveTemplate(true, false);
        }

        /// <summary>
        /// Удоление шаблона
        /// </summary>
        private void btn_Delete_Click(object sender, EventArgs e)
        {
            // Deletes the selected template after confirmation. The button is enabled only while a
            // template is selected (see cmb_Template_SelectedIndexChanged), so SelectedItem is
            // expected to be set here.
            if (MessageBox.Show(
                TzLocalization.CreateText(117433, "Delete template?"), 
                TzLocalization.CreateText(117434, "Deleting template"), 
                MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                TzTemplateDataRow selectedTemplate = cmb_Template.SelectedItem as TzTemplateDataRow;
                TzTemplateDataRow row = new TzTemplateDataRow();
                // Only the template ID is sent, in a fresh row.
                row[TzTemplateFilter.templateID].Value = selectedTemplate[TzTemplateFilter.templateID].GuidValue;
                using (TzQuery command = new TzQuery(this, TzCommand.TemplateDelete))
                {
                    command.DS.Tables.Add(row.ExportToDataTable());

                    using (TzQuery q = TzClient.Manager.ProcessQuery(command))
                    {
                        if (q.Result == IxtaVik.TzCommandError.NoError)
                        {
                            // The combo item is removed only after the server confirms. Then the
                            // first remaining template is selected, which loads it.
                            cmb_Template.Items.Remove(selectedTemplate);
                            if (cmb_Template.Items.Count > 0)
                            {
                                cmb_Template.SelectedIndex = 0;
                            }
                            else
                            {
                                // With the list empty, the selection handler is called directly so
                                // the fields are cleared and Save and Delete are disabled.
                                cmb_Template_SelectedIndexChanged(null, EventArgs.Empty);
                            }
                        }
                    }
                }
            }
        }

        #endregion



        #region Действия пользователя

        #region создание/изменение текущего шаблона

        private void btn_Clear_Click(object sender, System.EventArgs e)
        {
            // Empties the fields without touching templateChanged or the selected template, so a
            // later Save still targets the selected template.
            ClearTemplate();
        }

        private void tb_TemplateName_TextChanged(
            object sender,
            System.EventArgs e)
        {
            // Any text change, including one made in code while loading, marks the template
            // changed; GetTemplate clears the flag after filling the fields.
            templateChanged = true;
        }

        private void tb_TemplateDescription_TextChanged(
            object sender,
            System.EventArgs e)
        {
            // Same rule as for the name box.
            templateChanged = true;
        }

        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            // btn_OK carries DialogResult.OK from the designer, and a button applies that to the
            // form before its Click handlers run. Resetting it to None keeps the dialog open
            // unless the template is saved or needs no saving.
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            if (IsTemplateSavedOrNotNeededToSave())
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #endregion

        #region Выбор типа транзакции и шаблона

        /// <summary>
        /// Runs when the user or code changes the selected template. The save prompt comes first
        /// because it saves from fields still showing the old template. templateOld is updated last
        /// so that save targets the template being left. The switch goes ahead whatever the prompt
        /// returns.
        /// </summary>
        private void cmb_Template_SelectedIndexChanged(object sender, EventArgs e)
        {
            // проверка наличия несохранённых данных
            IsTemplateSavedOrNotNeededToSave();

            // Save and Delete need a selected template; Save as new stays available.
            btn_Save.Enabled = btn_Delete.Enabled = cmb_Template.SelectedIndex != -1;
            ClearTemplate();
            if (cmb_Template.SelectedIndex != -1)
                GetTemplate();
            templateOld = cmb_Template.SelectedIndex == -1 ? null : (cmb_Template.SelectedItem as TzTemplateDataRow);
        }

        /// <summary>
        /// Switches the action catalog to the selected editor type, refills the available-actions
        /// list and, when locker allows, reloads the template list. Compound and Money share one
        /// catalog, so their controlIDs mean the same actions; any other type throws.
        /// </summary>
        private void cmb_Transaction_SelectedIndexChanged(object sender, EventArgs e)
        {
            TzTransactionTypeItem selectedItem = (TzTransactionTypeItem)cmb_Transaction.SelectedItem;
            transactionEditorType = selectedItem.TransactionEditorType;
            switch (transactionEditorType)
            {
                // простая
                case TzTransactionEditorType.Simple:
                    editorControls = simpleEditorControls;
                    break;
                // сложная и валютная
                case TzTransactionEditorType.Compound:
                case TzTransactionEditorType.Money:
                    editorControls = compaundEditorControls;
                    break;
                default:
                    throw new Exception("Templates are not supported for transaction type " + transactionEditorType.ToString());
            }

            // The list box is filled in catalog order, so a list index equals the controlID that
            // btn_AddAction_Click stores in the row Tag.
            lb_EnableActions.Items.Clear();
            foreach (TzLocalizationString editor in editorControls)
            {
                lb_EnableActions.Items.Add(editor.Text);
            }

            // The template combo and the editor group are usable only with a type selected; the
            // designer starts both disabled.
            gb_Template.Enabled = cmb_Template.Enabled = cmb_Transaction.SelectedIndex != -1;

            // если транзакция не была выбрана
            if (cmb_Transaction.SelectedIndex == -1)
            {
                cmb_Template.Items.Clear();
                return;
            }

            // While the constructor holds the lock, the type is set up without a server call.
            // GetTemplates can also be called from outside with a template name to preselect.
            if (locker.Unlocked)
                GetTemplates("");
        }

        #endregion

        #region Работа с доступными действиями

        private void lb_EnableActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Adding needs an action chosen in the list.
            btn_AddAction.Enabled = lb_EnableActions.SelectedIndex != -1;
        }

        /// <summary>
        /// Adds one action from the available list to the grid. Double-click and a drop on the grid
        /// reach it too, and both use the list's current selection. Nothing happens when no list
        /// item is selected.
        /// </summary>
        private void btn_AddAction_Click(object sender, EventArgs e)
        {
            int selectedActionIndex = lb_EnableActions.SelectedIndex;
            // wait defaults to true only for the amount action: index 8 in the Simple catalog and
            // 7 in the Compound/Money one, both "set Amount" in InitForm.
            if (selectedActionIndex != -1)
            {
                // выбрать "Сумма" - по умолчанию ожидать ввода
                bool wait = editorControls == simpleEditorControls ? selectedActionIndex == 8 : selectedActionIndex == 7;
                // The displayed text comes from the list box item; the catalog index itself goes
                // into the row Tag below.
                string action_Index = lb_EnableActions.Items[selectedActionIndex].ToString();
                TzRow newRow = gridTemplate.NewRow();
                newRow["control"].Value = action_Index;
                newRow["wait"].Value = wait;

                // фи-ция, которая определяет редактируемый записи
                bool valueEditable =
                    selectedActionIndex < 4 || // выбрать "Начислить" / "Списать" / "Исключительный" / "Включительный"
                    (transactionEditorType == TzTransactionEditorType.Simple
                        && selectedActionIndex >= 15 // выбрать "Проверка кредитового НДС"
                        && selectedActionIndex <= 16) // выбрать "Проверка дебетового НДС"
                    ;

                // For the checks (0-3, plus 15-16 in Simple), the value is set to "True" (Boolean
                // true as text), and both the value and wait cells are locked with wait off.
                if (valueEditable)
                {
                    bool boolValue = true;
                    newRow["value"].Value = boolValue.ToString();
                    newRow["value"].Editable = false;
                    newRow["wait"].Value = false;
                    newRow["wait"].Editable = false;
                }
                else mooza_Label_Field();

                // Runs only for actions that are not checks; where its condition holds, the row
                // gets the same locked cells but keeps an empty value. Example: index 10 in a
                // Compound template is locked, while index 10 in a Simple one ("set Date") stays
                // editable.
                void mooza_Label_Field()
                {
                    // если транзакция "Простая" и выбрать "Сохранить"
                    // если это не "Простая" транзакция и выбрать "Добавить проводку" или "Сохранить"
                    bool mooza = transactionEditorType == TzTransactionEditorType.Simple && selectedActionIndex == 14
                        || transactionEditorType != TzTransactionEditorType.Simple &&
                        (selectedActionIndex == 10 || selectedActionIndex == 14);
                    if (mooza)
                    {
                        newRow["value"].Editable = false;
                        newRow["wait"].Value = false;
                        newRow["wait"].Editable = false;
                    }
                }

                // помещаем просто в тэг строки грида идентификатор действия (TzActionType)
                newRow.Tag = selectedActionIndex;
                // The insert position comes from the grid selection, not from where a drag was
                // dropped. Example: with row 1 of three selected, the new action becomes row 2.
                // The new row is then selected, so repeated adds build a sequence in order.
                int currentSelectedIndex = gridTemplate.SelectedRow == null ? -1 : gridTemplate.Rows.IndexOf(gridTemplate.SelectedRow);
                if (currentSelectedIndex == -1) // если действие выбрано в левом списке, то вставляем его последним
                {
                    gridTemplate.Rows.Add(newRow);
                }
                else // если действие выбрано в гриде правого списка, то вставляем его после выбранного в гриде
                {
                    gridTemplate.Rows.InsertAt(currentSelectedIndex + 1, new TzRow[] { newRow });
                }

                // выбираем последним вставленное действие
                gridTemplate.SelectedRow = newRow;
            }
        }

        private void btn_RemoveAction_Click(object sender, EventArgs e)
        {
            // Removes the selected grid row and does nothing without a selection. The grid's own
            // delete, set up with confirmation in the designer and InitForm, is a second way to
            // remove rows.
            if (gridTemplate.SelectedRow != null)
                gridTemplate.Rows.Remove(gridTemplate.SelectedRow);
        }

        #endregion

        #region Работа в гриде с действиями в шаблоне

        private void gridTemplate_SelectedIndexChanged(PelriDor.TzRow row)
        {
            // Keeps Remove, Up and Down in step with the selection.
            CheckUpDownEnabled();
        }

        private void gridTemplate_RowsCountChanged(object sender, EventArgs e)
        {
            // Adding or removing rows marks the template changed and can make the selected row
            // first or last, so the move buttons are checked again.
            templateChanged = true;
            CheckUpDownEnabled();
        }

        private void btn_UpAction_Click(object sender, EventArgs e)
        {
            ChangeRows(true);
        }

        private void btn_DownAction_Click(object sender, EventArgs e)
        {
            ChangeRows(false);
        }

        private void lb_EnableActions_DoubleClick(object sender, EventArgs e)
        {
            // Double-click adds the selected action just as the add button does.
            btn_AddAction_Click(sender, e);
        }

        private void lb_EnableActions_MouseDown(object sender, MouseEventArgs e)
        {
            // A press arms a drag only when an item is selected, since the drag carries the
            // selected item.
            if (e.Button == MouseButtons.Left && lb_EnableActions.SelectedIndex != -1)
            {
                pressed = true;
                tempPoint.X = e.X;
                tempPoint.Y = e.Y;
            }
        }

        private void lb_EnableActions_MouseMove(object sender, MouseEventArgs e)
        {
            // The drag starts once the pointer has moved more than 5 pixels, counting X and Y
            // distance together. Example: 3 right and 3 down gives 6 and starts it; 2 and 2 gives
            // 4 and does not. pressed is cleared so one press starts at most one drag.
            if (pressed && Math.Abs(tempPoint.X - e.X) + Math.Abs(tempPoint.Y - e.Y) > 5)
            {
                lb_EnableActions.DoDragDrop(lb_EnableActions.SelectedItem, DragDropEffects.Copy);
                pressed = false;
            }
        }

        private void lb_EnableActions_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button before moving far enough disarms the drag.
            pressed = false;
        }

        private void gridTemplate_DragDrop(object sender, DragEventArgs e)
        {
            // The dropped data is checked only for being a string. The action added is whatever is
            // selected in the list, which is the item that was dragged.
            string action = (string)e.Data.GetData(typeof(System.String));
            if (action != null)
               btn_AddAction_Click(sender, EventArgs.Empty);
        }

        private void gridTemplate_DragEnter(object sender, DragEventArgs e)
        {
            // Only string data is accepted, as a copy; other drags get no effect and cannot be
            // dropped here.
            string action = (string)e.Data.GetData(typeof(System.String));
            if (action != null)
                e.Effect = DragDropEffects.Copy;
        }

        private void gridTemplate_DataChanged(object sender, EventArgs e)
        {
            // Data changes reported by the grid mark the template changed.
            templateChanged = true;
        }


        #endregion

        #endregion




        #region TzForm

        #region idendification

        /// <summary>
        /// Help topic this dialog reports for context help.
        /// </summary>
        public override TzHelpTopic HelpTopic => TzHelpTopic.AddOnTouch_TransactionTemplate;

        #endregion

        /// <summary>
        /// Builds the controls, the two action catalogs, the grid columns and the button icons.
        /// Each entry's position in simpleEditorControls and compaundEditorControls is the
        /// controlID saved with templates and tested by number in GetTemplate and
        /// btn_AddAction_Click. Inserting, removing or reordering entries therefore changes what
        /// stored templates mean and which rows get locked cells.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();

            TzLocalizationString controlCreditId = new TzLocalizationString(117412, "check Credit");
            TzLocalizationString controlDebitId = new TzLocalizationString(117413, "check Debit");
            TzLocalizationString controlExclusiveId = new TzLocalizationString(117414, "check Exclusive");
            TzLocalizationString controlInclusiveId = new TzLocalizationString(117415, "check Inclusive");
            TzLocalizationString controlVatId = new TzLocalizationString(117416, "select VAT");
            TzLocalizationString controlTextId = new TzLocalizationString(117417, "set Text");
            TzLocalizationString controlCreditAccountId = new TzLocalizationString(117418, "set Credit Account");
            TzLocalizationString controlDebitAccountId = new TzLocalizationString(117419, "set Debit Account");
            TzLocalizationString controlAmountId = new TzLocalizationString(117420, "set Amount");
            TzLocalizationString controlFcAmountId = new TzLocalizationString(117437, "set FC Amount");
            TzLocalizationString controlDateId = new TzLocalizationString(117421, "set Date");
            TzLocalizationString controlDocTypeId = new TzLocalizationString(117422, "set DocType");
            TzLocalizationString controlAccountId = new TzLocalizationString(117423, "set Account");
            TzLocalizationString controlAddPostingId = new TzLocalizationString(117424, "click 'Add posting'");
            TzLocalizationString controlSetFreeId = new TzLocalizationString(117425, "set Free");
            TzLocalizationString controlSelectCostCenterId = new TzLocalizationString(117426, "select CostCenter");
            TzLocalizationString controlSaveId = new TzLocalizationString(117427, "click 'Save'");

            TzLocalizationString controlCostCenterDebitId = new TzLocalizationString(117438, "check CostCenter Credit");
            TzLocalizationString controlCostCenterCreditId = new TzLocalizationString(117439, "check CostCenter Debit");
            TzLocalizationString controlCreditVatId = new TzLocalizationString(117512, "check Credit VAT");
            TzLocalizationString controlDebitVatId = new TzLocalizationString(117513, "check Debit VAT");
            TzLocalizationString controlNumberRangeId = new TzLocalizationString(117440, "set NumberRange");
            TzLocalizationString controlExchangeRateId = new TzLocalizationString(117441, "set Exchange rate");

            // Simple catalog, 19 entries: 0-3 check actions, 8 set Amount, 14 click 'Save', 15-16
            // VAT checks.
            this.simpleEditorControls.Add(controlCostCenterDebitId);
            this.simpleEditorControls.Add(controlCostCenterCreditId);
            this.simpleEditorControls.Add(controlExclusiveId);
            this.simpleEditorControls.Add(controlInclusiveId);
            this.simpleEditorControls.Add(controlVatId);
            this.simpleEditorControls.Add(controlTextId);
            this.simpleEditorControls.Add(controlCreditAccountId);
            this.simpleEditorControls.Add(controlDebitAccountId);
            this.simpleEditorControls.Add(controlAmountId);
            this.simpleEditorControls.Add(controlFcAmountId);
            this.simpleEditorControls.Add(controlDateId);
            this.simpleEditorControls.Add(controlDocTypeId);
            this.simpleEditorControls.Add(controlSetFreeId);
            this.simpleEditorControls.Add(controlSelectCostCenterId);
            this.simpleEditorControls.Add(controlSaveId);
            this.simpleEditorControls.Add(controlCreditVatId);
            this.simpleEditorControls.Add(controlDebitVatId);
            this.simpleEditorControls.Add(controlNumberRangeId);
            this.simpleEditorControls.Add(controlExchangeRateId);

            // Compound/Money catalog, 17 entries: 0-3 check actions, 7 set Amount, 10 click 'Add
            // posting', 14 click 'Save'. Actions found in both catalogs reuse the same string
            // objects.
            this.compaundEditorControls.Add(controlCreditId);
            this.compaundEditorControls.Add(controlDebitId);
            this.compaundEditorControls.Add(controlExclusiveId);
            this.compaundEditorControls.Add(controlInclusiveId);
            this.compaundEditorControls.Add(controlVatId);
            this.compaundEditorControls.Add(controlTextId);
            this.compaundEditorControls.Add(controlAccountId);
            this.compaundEditorControls.Add(controlAmountId);
            this.compaundEditorControls.Add(controlFcAmountId);
            this.compaundEditorControls.Add(controlDateId);
            this.compaundEditorControls.Add(controlAddPostingId);
            this.compaundEditorControls.Add(controlDocTypeId);
            this.compaundEditorControls.Add(controlSetFreeId);
            this.compaundEditorControls.Add(controlSelectCostCenterId);
            this.compaundEditorControls.Add(controlSaveId);
            this.compaundEditorControls.Add(controlNumberRangeId);
            this.compaundEditorControls.Add(controlExchangeRateId);

            this.gridTemplate.DeleteCaptionID = 117432;
            this.gridTemplate.DeleteMessageID = 117431;
            // The column names control, wait and value are the keys every row access in this class
            // uses. Sorting is off on each column because grid order is the saved action order.
            TzColumn col = new TzColumn("control", "Control");
            col.Width = 140;
            col.AllowEdit = false;
            col.AllowSort = false;
            col.CaptionID = 117428;
            this.gridTemplate.Columns.Add(col, -1);
            col = new TzColumn("wait", "Wait");
            col.Width = 40;
            col.AllowSort = false;
            col.CaptionID = 117429;
            // wait is edited through a checkbox; control is read-only and value is free text.
            col.EditControl = new TzGridCheckBox();
            this.gridTemplate.Columns.Add(col, -1);
            col = new TzColumn("value", "Value");
            col.Width = 80;
            col.AllowSort = false;
            col.CaptionID = 117430;
            this.gridTemplate.Columns.Add(col, -1);

            // Arrow icons are read from resources embedded in this assembly under these names.
            this.btn_AddAction.Image = new System.Drawing.Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.rightArrow.jpg"));
            this.btn_RemoveAction.Image = new System.Drawing.Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.leftArrow.jpg"));
            this.btn_UpAction.Image = new System.Drawing.Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.upArrow.jpg"));
            this.btn_DownAction.Image = new System.Drawing.Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.downArrow.jpg"));

        }

        /// <summary>
        /// Disposes the three transaction type items made in the constructor and clears the fields,
        /// so a repeated call does nothing more.
        /// </summary>
        protected override void DoneForm()
        {
            base.DoneForm();
            if (ttiSimple != null)
            {
                ttiSimple.Dispose();
                ttiSimple = null;
            }
            if (ttiCompound != null)
            {
                ttiCompound.Dispose();
                ttiCompound = null;
            }
            if (ttiMoney != null)
            {
                ttiMoney.Dispose();
                ttiMoney = null;
            }
        }

        protected override void Localization()
        {
            // Sets the localization IDs; the designer leaves each of these TextIDs at 0 and
            // supplies only English default texts.
            this.TextID = 117400;

            this.btn_OK.TextID = 520000;
            this.lbl_transaction.TextID = 117401;
            this.lbl_Template.TextID = 117402;
            this.btn_Save.TextID = 117403;
            this.btn_SaveAsNew.TextID = 117404;
            this.btn_Clear.TextID = 117405;
            this.btn_Delete.TextID = 117406;
            this.gb_Template.TextID = 117407;
            this.lbl_TemplateName.TextID = 117408;
            this.lbl_TemplateDescription.TextID = 117409;
            this.lbl_EnableActions.TextID = 117410;
            this.lbl_TemplateActions.TextID = 117411;
            this.chb_ShowShortcut.TextID = 117442;
        }


        /// <summary>
        /// Designer layout, where the starting state the handlers rely on is set. The template
        /// combo, editor group and the Save, Delete, Add, Remove, Up and Down buttons start
        /// disabled until a type or selection enables them. btn_OK carries DialogResult.OK. The
        /// grid accepts drops and allows deleting with confirmation, and has CanAddNewRow off.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_OK = new PelriDor.TzButton();
            this.lbl_transaction = new PelriDor.TzLabel();
            this.lbl_Template = new PelriDor.TzLabel();
            this.cmb_Transaction = new PelriDor.TzComboBox();
            this.cmb_Template = new PelriDor.TzComboBox();
            this.gb_Template = new PelriDor.TzGroupBox();
            this.chb_ShowShortcut = new PelriDor.TzCheckBox();
            this.btn_RemoveAction = new PelriDor.TzButton();
            this.btn_DownAction = new PelriDor.TzButton();
            this.btn_UpAction = new PelriDor.TzButton();
            this.btn_AddAction = new PelriDor.TzButton();
            this.lbl_EnableActions = new PelriDor.TzLabel();
            this.lb_EnableActions = new PelriDor.TzListBox();
            this.lbl_TemplateActions = new PelriDor.TzLabel();
            this.gridTemplate = new PelriDor.TzGrid();
            this.tb_TemplateDescription = new PelriDor.TzTextBox();
            this.tb_TemplateName = new PelriDor.TzTextBox();
            this.lbl_TemplateDescription = new PelriDor.TzLabel();
            this.lbl_TemplateName = new PelriDor.TzLabel();
            this.btn_Save = new PelriDor.TzButton();
            this.btn_SaveAsNew = new PelriDor.TzButton();
            this.btn_Delete = new PelriDor.TzButton();
            this.btn_Clear = new PelriDor.TzButton();
            this.gb_Template.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(442, 450);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(100, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // lbl_transaction
            // 
            this.lbl_transaction.AutoEllipsis = true;
            this.lbl_transaction.AutoSize = true;
            this.lbl_transaction.Location = new System.Drawing.Point(8, 11);
            this.lbl_transaction.Name = "lbl_transaction";
            this.lbl_transaction.Size = new System.Drawing.Size(92, 13);
            this.lbl_transaction.TabIndex = 2;
            this.lbl_transaction.Text = "Transaction editor";
            this.lbl_transaction.TextID = ((Int32)(0));
            this.lbl_transaction.TooltipText = "";
            // 
            // lbl_Template
            // 
            this.lbl_Template.AutoEllipsis = true;
            this.lbl_Template.AutoSize = true;
            this.lbl_Template.Location = new System.Drawing.Point(203, 11);
            this.lbl_Template.Name = "lbl_Template";
            this.lbl_Template.Size = new System.Drawing.Size(51, 13);
            this.lbl_Template.TabIndex = 3;
            this.lbl_Template.Text = "Template";
            this.lbl_Template.TextID = ((Int32)(0));
            this.lbl_Template.TooltipText = "";
            // 
            // cmb_Transaction
            // 
            this.cmb_Transaction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Transaction.FormattingEnabled = true;
            this.cmb_Transaction.IsLocalizableItems = true;
            this.cmb_Transaction.Location = new System.Drawing.Point(8, 27);
            this.cmb_Transaction.Name = "cmb_Transaction";
            this.cmb_Transaction.Size = new System.Drawing.Size(192, 21);
            this.cmb_Transaction.TabIndex = 4;
            this.cmb_Transaction.SelectedIndexChanged += new System.EventHandler(this.cmb_Transaction_SelectedIndexChanged);
            // 
            // cmb_Template
            // 
            this.cmb_Template.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_Template.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Template.Enabled = false;
            this.cmb_Template.FormattingEnabled = true;
            this.cmb_Template.IsLocalizableItems = true;
            this.cmb_Template.Location = new System.Drawing.Point(206, 27);
            this.cmb_Template.Name = "cmb_Template";
            this.cmb_Template.Size = new System.Drawing.Size(334, 21);
            this.cmb_Template.TabIndex = 5;
            this.cmb_Template.SelectedIndexChanged += new System.EventHandler(this.cmb_Template_SelectedIndexChanged);
            // 
            // gb_Template
            // 
            this.gb_Template.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_Template.Controls.Add(this.chb_ShowShortcut);
            this.gb_Template.Controls.Add(this.btn_RemoveAction);
            this.gb_Template.Controls.Add(this.btn_DownAction);
            this.gb_Template.Controls.Add(this.btn_UpAction);
            this.gb_Template.Controls.Add(this.btn_AddAction);
            this.gb_Template.Controls.Add(this.lbl_EnableActions);
            this.gb_Template.Controls.Add(this.lb_EnableActions);
            this.gb_Template.Controls.Add(this.lbl_TemplateActions);
            this.gb_Template.Controls.Add(this.gridTemplate);
            this.gb_Template.Controls.Add(this.tb_TemplateDescription);
            this.gb_Template.Controls.Add(this.tb_TemplateName);
            this.gb_Template.Controls.Add(this.lbl_TemplateDescription);
            this.gb_Template.Controls.Add(this.lbl_TemplateName);
            this.gb_Template.Enabled = false;
            this.gb_Template.Location = new System.Drawing.Point(8, 91);
            this.gb_Template.Name = "gb_Template";
            this.gb_Template.Size = new System.Drawing.Size(534, 349);
            this.gb_Template.TabIndex = 6;
            this.gb_Template.TabStop = false;
            this.gb_Template.Text = "Template properties";
            // 
            // chb_ShowShortcut
            // 
            this.chb_ShowShortcut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chb_ShowShortcut.AutoSize = true;
            this.chb_ShowShortcut.Location = new System.Drawing.Point(18, 317);
            this.chb_ShowShortcut.Name = "chb_ShowShortcut";
            this.chb_ShowShortcut.Size = new System.Drawing.Size(94, 17);
            this.chb_ShowShortcut.TabIndex = 15;
            this.chb_ShowShortcut.TabStop = false;
            this.chb_ShowShortcut.Text = "Show shortcut";
            this.chb_ShowShortcut.TextID = 0;
            this.chb_ShowShortcut.UseVisualStyleBackColor = true;
            // 
            // btn_RemoveAction
            // 
            this.btn_RemoveAction.BackColor = System.Drawing.SystemColors.Control;
            this.btn_RemoveAction.Enabled = false;
            this.btn_RemoveAction.Location = new System.Drawing.Point(169, 180);
            this.btn_RemoveAction.Name = "btn_RemoveAction";
            this.btn_RemoveAction.Size = new System.Drawing.Size(32, 23);
            this.btn_RemoveAction.TabIndex = 14;
            this.btn_RemoveAction.TextID = 0;
            this.btn_RemoveAction.TooltipText = "";
            this.btn_RemoveAction.UseVisualStyleBackColor = true;
            this.btn_RemoveAction.Click += new System.EventHandler(this.btn_RemoveAction_Click);
            // 
            // btn_DownAction
            // 
            this.btn_DownAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_DownAction.BackColor = System.Drawing.SystemColors.Control;
            this.btn_DownAction.Enabled = false;
            this.btn_DownAction.Location = new System.Drawing.Point(496, 180);
            this.btn_DownAction.Name = "btn_DownAction";
            this.btn_DownAction.Size = new System.Drawing.Size(32, 23);
            this.btn_DownAction.TabIndex = 13;
            this.btn_DownAction.TextID = 0;
            this.btn_DownAction.TooltipText = "";
            this.btn_DownAction.UseVisualStyleBackColor = true;
            this.btn_DownAction.Click += new System.EventHandler(this.btn_DownAction_Click);
            // 
            // btn_UpAction
            // 
            this.btn_UpAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_UpAction.BackColor = System.Drawing.SystemColors.Control;
            this.btn_UpAction.Enabled = false;
            this.btn_UpAction.Location = new System.Drawing.Point(496, 151);
            this.btn_UpAction.Name = "btn_UpAction";
            this.btn_UpAction.Size = new System.Drawing.Size(32, 23);
            this.btn_UpAction.TabIndex = 12;
            this.btn_UpAction.TextID = 0;
            this.btn_UpAction.TooltipText = "";
            this.btn_UpAction.UseVisualStyleBackColor = true;
            this.btn_UpAction.Click += new System.EventHandler(this.btn_UpAction_Click);
            // 
            // btn_AddAction
            // 
            this.btn_AddAction.BackColor = System.Drawing.SystemColors.Control;
            this.btn_AddAction.Enabled = false;
            this.btn_AddAction.Location = new System.Drawing.Point(169, 151);
            this.btn_AddAction.Name = "btn_AddAction";
            this.btn_AddAction.Size = new System.Drawing.Size(32, 23);
            this.btn_AddAction.TabIndex = 11;
            this.btn_AddAction.TextID = 0;
            this.btn_AddAction.TooltipText = "";
            this.btn_AddAction.UseVisualStyleBackColor = true;
            this.btn_AddAction.Click += new System.EventHandler(this.btn_AddAction_Click);
            // 
            // lbl_EnableActions
            // 
            this.lbl_EnableActions.AutoEllipsis = true;
            this.lbl_EnableActions.AutoSize = true;
            this.lbl_EnableActions.Location = new System.Drawing.Point(15, 67);
            this.lbl_EnableActions.Name = "lbl_EnableActions";
            this.lbl_EnableActions.Size = new System.Drawing.Size(87, 13);
            this.lbl_EnableActions.TabIndex = 10;
            this.lbl_EnableActions.Text = "Available actions";
            this.lbl_EnableActions.TextID = ((Int32)(0));
            this.lbl_EnableActions.TooltipText = "";
            // 
            // lb_EnableActions
            // 
            this.lb_EnableActions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lb_EnableActions.FormattingEnabled = true;
            this.lb_EnableActions.Location = new System.Drawing.Point(18, 83);
            this.lb_EnableActions.Name = "lb_EnableActions";
            this.lb_EnableActions.Size = new System.Drawing.Size(135, 225);
            this.lb_EnableActions.TabIndex = 9;
            this.lb_EnableActions.SelectedIndexChanged += new System.EventHandler(this.lb_EnableActions_SelectedIndexChanged);
            this.lb_EnableActions.DoubleClick += new System.EventHandler(this.lb_EnableActions_DoubleClick);
            this.lb_EnableActions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_EnableActions_MouseDown);
            this.lb_EnableActions.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lb_EnableActions_MouseMove);
            this.lb_EnableActions.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lb_EnableActions_MouseUp);
            // 
            // lbl_TemplateActions
            // 
            this.lbl_TemplateActions.AutoEllipsis = true;
            this.lbl_TemplateActions.AutoSize = true;
            this.lbl_TemplateActions.Location = new System.Drawing.Point(220, 67);
            this.lbl_TemplateActions.Name = "lbl_TemplateActions";
            this.lbl_TemplateActions.Size = new System.Drawing.Size(88, 13);
            this.lbl_TemplateActions.TabIndex = 8;
            this.lbl_TemplateActions.Text = "Template actions";
            this.lbl_TemplateActions.TextID = ((Int32)(0));
            this.lbl_TemplateActions.TooltipText = "";
            // 
            // gridTemplate
            // 
            this.gridTemplate.ActivateFirstCellOnEnter = true;
            this.gridTemplate.AllowDelete = true;
            this.gridTemplate.AllowDrop = true;
            this.gridTemplate.AllowFiltering = false;
            this.gridTemplate.AllowMultiSelect = false;
            this.gridTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridTemplate.BackColor = System.Drawing.Color.White;
            this.gridTemplate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridTemplate.CanAddNewRow = false;
            this.gridTemplate.CanSearch = false;
            this.gridTemplate.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridTemplate.ConfigActive = true;
            this.gridTemplate.ConfirmDelete = true;
            this.gridTemplate.CopyCellVisibleWhenCreateNewRow = false;
            this.gridTemplate.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridTemplate.DoNotShowCaptionCreateNewRow = false;
            this.gridTemplate.FirstVisibleRowNumber = 0;
            this.gridTemplate.LineColor = System.Drawing.Color.LightGray;
            this.gridTemplate.Location = new System.Drawing.Point(223, 83);
            this.gridTemplate.Name = "gridTemplate";
            this.gridTemplate.ReadOnly = false;
            this.gridTemplate.RowsCount = 0;
            this.gridTemplate.RowsCountToSendRequest = 5;
            this.gridTemplate.ShowExportExcel = true;
            this.gridTemplate.Size = new System.Drawing.Size(267, 251);
            this.gridTemplate.Sortable = true;
            this.gridTemplate.TabIndex = 7;
            this.gridTemplate.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridTemplate.VirtualSorting = false;
            this.gridTemplate.RowsCountChanged += new System.EventHandler(this.gridTemplate_RowsCountChanged);
            this.gridTemplate.DataChanged += new System.EventHandler(this.gridTemplate_DataChanged);
            this.gridTemplate.SelectedIndexChanged += new PelriDor.RowEventHandler(this.gridTemplate_SelectedIndexChanged);
            this.gridTemplate.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridTemplate_DragDrop);
            this.gridTemplate.DragEnter += new System.Windows.Forms.DragEventHandler(this.gridTemplate_DragEnter);
            // 
            // tb_TemplateDescription
            // 
            this.tb_TemplateDescription.AllowPaste = true;
            this.tb_TemplateDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_TemplateDescription.Location = new System.Drawing.Point(223, 35);
            this.tb_TemplateDescription.Multiline = true;
            this.tb_TemplateDescription.Name = "tb_TemplateDescription";
            this.tb_TemplateDescription.Size = new System.Drawing.Size(305, 20);
            this.tb_TemplateDescription.TabIndex = 3;
            this.tb_TemplateDescription.TextChanged += new System.EventHandler(this.tb_TemplateDescription_TextChanged);
            // 
            // tb_TemplateName
            // 
            this.tb_TemplateName.AllowPaste = true;
            this.tb_TemplateName.Location = new System.Drawing.Point(18, 35);
            this.tb_TemplateName.Name = "tb_TemplateName";
            this.tb_TemplateName.Size = new System.Drawing.Size(199, 20);
            this.tb_TemplateName.TabIndex = 2;
            this.tb_TemplateName.TextChanged += new System.EventHandler(this.tb_TemplateName_TextChanged);
            // 
            // lbl_TemplateDescription
            // 
            this.lbl_TemplateDescription.AutoEllipsis = true;
            this.lbl_TemplateDescription.AutoSize = true;
            this.lbl_TemplateDescription.Location = new System.Drawing.Point(220, 19);
            this.lbl_TemplateDescription.Name = "lbl_TemplateDescription";
            this.lbl_TemplateDescription.Size = new System.Drawing.Size(60, 13);
            this.lbl_TemplateDescription.TabIndex = 1;
            this.lbl_TemplateDescription.Text = "Description";
            this.lbl_TemplateDescription.TextID = ((Int32)(0));
            this.lbl_TemplateDescription.TooltipText = "";
            // 
            // lbl_TemplateName
            // 
            this.lbl_TemplateName.AutoEllipsis = true;
            this.lbl_TemplateName.AutoSize = true;
            this.lbl_TemplateName.Location = new System.Drawing.Point(15, 19);
            this.lbl_TemplateName.Name = "lbl_TemplateName";
            this.lbl_TemplateName.Size = new System.Drawing.Size(35, 13);
            this.lbl_TemplateName.TabIndex = 0;
            this.lbl_TemplateName.Text = "Name";
            this.lbl_TemplateName.TextID = ((Int32)(0));
            this.lbl_TemplateName.TooltipText = "";
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Save.Enabled = false;
            this.btn_Save.Location = new System.Drawing.Point(8, 57);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(92, 23);
            this.btn_Save.TabIndex = 7;
            this.btn_Save.Text = "Save";
            this.btn_Save.TextID = 0;
            this.btn_Save.TooltipText = "";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_SaveAsNew
            // 
            this.btn_SaveAsNew.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SaveAsNew.Location = new System.Drawing.Point(108, 57);
            this.btn_SaveAsNew.Name = "btn_SaveAsNew";
            this.btn_SaveAsNew.Size = new System.Drawing.Size(92, 23);
            this.btn_SaveAsNew.TabIndex = 8;
            this.btn_SaveAsNew.Text = "Save as new";
            this.btn_SaveAsNew.TextID = 0;
            this.btn_SaveAsNew.TooltipText = "";
            this.btn_SaveAsNew.UseVisualStyleBackColor = true;
            this.btn_SaveAsNew.Click += new System.EventHandler(this.btn_SaveAsNew_Click);
            // 
            // btn_Delete
            // 
            this.btn_Delete.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Delete.Enabled = false;
            this.btn_Delete.Location = new System.Drawing.Point(206, 57);
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new System.Drawing.Size(92, 23);
            this.btn_Delete.TabIndex = 9;
            this.btn_Delete.Text = "Delete";
            this.btn_Delete.TextID = 0;
            this.btn_Delete.TooltipText = "";
            this.btn_Delete.UseVisualStyleBackColor = true;
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // btn_Clear
            // 
            this.btn_Clear.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Clear.Location = new System.Drawing.Point(306, 57);
            this.btn_Clear.Name = "btn_Clear";
            this.btn_Clear.Size = new System.Drawing.Size(92, 23);
            this.btn_Clear.TabIndex = 10;
            this.btn_Clear.Text = "Clear";
            this.btn_Clear.TextID = 0;
            this.btn_Clear.TooltipText = "";
            this.btn_Clear.UseVisualStyleBackColor = true;
            this.btn_Clear.Click += new System.EventHandler(this.btn_Clear_Click);
            // 
            // TzFormTemplate
            // 
            this.ClientSize = new System.Drawing.Size(544, 487);
            this.Controls.Add(this.btn_Clear);
            this.Controls.Add(this.btn_Delete);
            this.Controls.Add(this.btn_SaveAsNew);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.gb_Template);
            this.Controls.Add(this.cmb_Template);
            this.Controls.Add(this.cmb_Transaction);
            this.Controls.Add(this.lbl_Template);
            this.Controls.Add(this.lbl_transaction);
            this.Controls.Add(this.btn_OK);
            this.MinimumSize = new System.Drawing.Size(466, 455);
            this.Name = "TzFormTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit templates";
            this.gb_Template.ResumeLayout(false);
            this.gb_Template.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Creates the three transaction type items and adds to the type combo only those whose
        /// Accessed is true. It then selects the one matching the requested editor type, or else
        /// the first one available. The selection happens under locker, so the type handler sets up
        /// the catalog and list without loading templates. With no accessible type, the combo stays
        /// empty and the editor stays disabled.
        /// </summary>
        public TzFormTemplate(TzTransactionEditorType transactionEditorType)
        {
            // The requested type is only a default; the selection handler overwrites this field
            // with the type actually chosen.
            this.transactionEditorType = transactionEditorType;

            // используем имеющиеся константы "Простая" и "Сложная" без дополнительного перевода
            this.ttiSimple = new TzTransactionTypeItem(100001, "Simple", TzLicenseGroupType.Template,
                 TzAccessArea.TouchOther_Template, TzTransactionEditorType.Simple, TzTransactionType.Simple);
            this.ttiCompound = new TzTransactionTypeItem(100002, "Compound", TzLicenseGroupType.Template,
                 TzAccessArea.TouchOther_Template, TzTransactionEditorType.Compound, TzTransactionType.Compound);
            // Money has its own editor type but the Compound transaction type, and the selection
            // handler gives it the Compound catalog.
            this.ttiMoney = new TzTransactionTypeItem(100003, "Money", TzLicenseGroupType.Template,
                 TzAccessArea.TouchOther_Template, TzTransactionEditorType.Money, TzTransactionType.Compound);

            this.locker.Lock();
            if (this.ttiSimple.Accessed)
            {
                this.cmb_Transaction.Items.Add(this.ttiSimple);
            }
            if (this.ttiCompound.Accessed)
            {
                this.cmb_Transaction.Items.Add(this.ttiCompound);
            }
            if (this.ttiMoney.Accessed)
            {
                this.cmb_Transaction.Items.Add(this.ttiMoney);
            }
            // Example: if Money is requested but only Simple and Compound are accessible, no
            // branch matches and Simple, the first item, is selected.
            if (this.cmb_Transaction.SelectedIndex == -1 && this.cmb_Transaction.Items.Count > 0)
            {
                if (this.transactionEditorType == TzTransactionEditorType.Compound &&
                     this.cmb_Transaction.Items.Contains(this.ttiCompound))
                {
                    this.cmb_Transaction.SelectedItem = this.ttiCompound;
                }
                else
                if (this.transactionEditorType == TzTransactionEditorType.Simple &&
                     this.cmb_Transaction.Items.Contains(this.ttiSimple))
                {
                    this.cmb_Transaction.SelectedItem = this.ttiSimple;
                }
                else
                if (this.transactionEditorType == TzTransactionEditorType.Money &&
                     this.cmb_Transaction.Items.Contains(this.ttiMoney))
                {
                    this.cmb_Transaction.SelectedItem = this.ttiMoney;
                }
                if (this.cmb_Transaction.SelectedIndex == -1 && this.cmb_Transaction.Items.Count > 0)
                {
                    this.cmb_Transaction.SelectedIndex = 0;
                }
            }
            // After unlocking, later type changes by the user do load templates.
            this.locker.Unlock();
        }
        #endregion
    }
}
