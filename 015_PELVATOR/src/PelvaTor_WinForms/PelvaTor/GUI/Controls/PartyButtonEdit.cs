/*
 * Provides a party picker backed by a table of parties that the server returns for the control's
 * person role, and opens a party form to create or edit a party. GetData sends a GetParties query
 * and can also keep the party and paymethod tables, which GetPaymethods filters by party, role,
 * currency and the entries in Values. ShowPartyEditForm and UpdatePartyValues check the chosen
 * party against the QR bill or biller data held in Values, and may open the party form.
 * InitControl subscribes to the shared client's QueryProcessed and DoneControl unsubscribes, so
 * add and edit commands refresh the table. The _selectNewData and _autoCloseForm flags carry state
 * from the form-opening methods to the query handler and to the form's close callback.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using IxtaVik;
using IxtaVik.Helpers;
using DradaVel;
using PelriDor;
using TordaVo.Parsers.QrBillData;
using TzPartyForm = PelvaTor.TzFormParty;

namespace PelvaTor {
    public class PartyButtonEdit: TableButtonEdit {
        #region Properties
        /// <summary>
        /// The role sets several things: which number column OnLoad keeps, the personRoleFID sent
        /// to the server, the paymethod role code (Debtor gives 2, any other role gives 3), and
        /// which add notification selects the new party.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TzPersonRole PersonRole { get; set; } = TzPersonRole.DebtorCreditor;
            /// <summary>
            /// When true, a confirmed ShowEditForm runs UpdatePartyValues. ShowPartyEditForm uses
            /// this value when its own argument is null.
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool WithUpdateParty { get; set; } = true;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<PartyValue, object> Values { get; set; } = new Dictionary<PartyValue, object>();
        /// <summary>
        /// Filled by client.CreateFormParty through ref. It is cleared in the form's close callback
        /// and disposed in DoneControl.
        /// </summary>
        private TzPartyForm _partyForm = null;
        private TzClient client;
        /// <summary>
        /// Set while ShowPartyForm has the party form open with an owner. Client_QueryProcessed
        /// selects a newly added party only while this is true.
        /// </summary>
        private bool _selectNewData = false;
        /// <summary>
        /// True only inside ShowPartyEditForm while the edit form is shown. The party form's close
        /// callback reads it to decide whether to close _form after an OK result.
        /// </summary>
        private bool _autoCloseForm = false;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool WithAddonTables {
            get; set;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable TableParties {
            get; set;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable TablePaymethods {
            get; set;
        }
        /// <summary>
        /// When true, PerformClick opens the party form for a new party instead of running the base
        /// click.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool OverrideClick {
            get; set;
        }
        #endregion

        protected override void InitControl() {
            base.InitControl();

            // Both number columns are added here, and OnLoad removes one of them according to the
            // free-number setting for the role.
            AddColumn("partyNum", TzLocalization.CreateText(107202, "Party #"), true, 20);
            AddColumn("freePartyNum", TzLocalization.CreateText(109239, "Free Party#"), true, 40);
            AddColumn("shortName", TzLocalization.CreateText(107203, "Short Name"), true, 50);
            AddColumn("name", TzLocalization.CreateText(107204, "Name"), true, 0);
            AddColumn("zip", TzLocalization.CreateText(26809, "ZIP Code"), true, 20);
            AddColumn("city", TzLocalization.CreateText(26810, "City"), true, 30);
            AddColumn("address1", TzLocalization.CreateText(26811, "Address"), true, 100);

            // OnLoad compares defColumnName with "partyNum". Any other value makes OnLoad only
            // sort by that column and keep both number columns.
            this.defColumnName = "partyNum";
            this.idColumnName = "partyID";
            this.IDColumnDef = "partyID";
            this.isRestoreSortColumn = true;

            // The client instance is shared, so the handler must be removed in DoneControl.
            // Otherwise the client keeps calling into a control that is gone.
            client = TzClient.Instance;
            if(client != null) {
                client.QueryProcessed += Client_QueryProcessed;
            }
         }

        /// <summary>
        /// Освобождает ресурсы, используемые одноэлементным управлением
        /// </summary>
        protected override void DoneControl() {
            // Any party form that is still open is disposed before the control detaches from the
            // client.
            if(_partyForm != null) {
                _partyForm.Dispose();
                _partyForm = null;
            }
            if(client != null) {
                client.QueryProcessed -= Client_QueryProcessed;
                client = null;
            }
            base.DoneControl();
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Only the two number columns take part in the free-number switch.
            if(defColumnName != "partyNum" && defColumnName != "freePartyNum") {
                ChangeSort(defColumnName);
                return;
            }
            if(client != null) {
                // The index is locked and the selected ID saved before sorting and removing a
                // column. The finally block restores the selection by ID, so the same party stays
                // selected even if its row moves.
                m_LockIndex.Lock();
                object partyID = SelectedID;
                try {
                    // Example: a Debtor control whose client has debtorUseFreeNumbers set sorts by
                    // freePartyNum and drops partyNum. A DebtorCreditor control matches neither
                    // condition, so it always keeps partyNum.
                    if((this.PersonRole == TzPersonRole.Debtor && client.Client[TzClientFrnFilter.debtorUseFreeNumbers].BooleanValue) || (this.PersonRole == TzPersonRole.Creditor && client.Client[TzClientFrnFilter.creditorUserFreeNumbers].BooleanValue)) {
                        DefaultColumn = "freePartyNum";
                        ChangeSort("freePartyNum");
                        Columns.Remove("partyNum");
                    } else {
                        DefaultColumn = "partyNum";
                        ChangeSort("partyNum");
                        Columns.Remove("freePartyNum");
                    }
                } finally {
                    if(partyID != null) {
                        SelectedID = partyID;
                    }
                    m_LockIndex.Unlock();
                }
            }
        }

        public override void PerformClick() {
            if(OverrideClick) {
                // -1 makes ShowPartyForm open the form for a new party.
                GetProperties(-1);
            }else {
                base.PerformClick();
            }
        }

        public override bool RefreshDataTable() {
            // GetData runs after the base refresh. OnRefreshDataTable also receives null when the
            // query fails, and the false return then stops Client_QueryProcessed from selecting.
            base.RefreshDataTable();
            var table = GetData(TzClient.Manager);
            OnRefreshDataTable(table);
            return table != null;
        }

        public override void NewData(bool isModal = true) {
            base.NewData(isModal);
            // The isModal flag from NewData is passed on, so the party form can open modeless.
            GetProperties(-1, isModal);
        }

        public override void GetProperties(int id, bool isModal = true) {
            ShowPartyForm(id, isModal);
        }

        /// <summary>Zeigt die gewählte Partei im Parteifenster (modal); ohne Auswahl nichts.</summary>
        public void ShowProperties() {
            // A SelectedDataID of zero or less counts as no selection.
            int partyID = this.SelectedDataID;
            if(partyID <= 0) {
                return;
            }
            GetProperties(partyID);
        }

        protected override string ComboItem(int index) {
            // Appends " - " and the row's name column to the text that the base class builds for
            // the item.
            return $"{base.ComboItem(index)} - {this.GetValue(index, "name")}";
        }

        public override DialogResult ShowEditForm(string text = null) {
            var result = base.ShowEditForm(text);
            // The result of UpdatePartyValues is ignored here, and the base dialog result is
            // returned unchanged.
            if(result == DialogResult.OK && WithUpdateParty) {
                UpdatePartyValues(true);
            }
            return result;
        }
        public DialogResult ShowPartyEditForm(string text = null, bool? withUpdateParty = null) {
            if(!withUpdateParty.HasValue) {
                withUpdateParty = this.WithUpdateParty;
            }
            // The flag is reset after the edit form returns. While it is set, an OK close of the
            // party form also closes the edit form, through GetPartyForm's callback.
            _autoCloseForm = withUpdateParty.HasTrue();
            DialogResult result = DialogResult.OK;
            bool toShowParentForm = true;
            // The QR bill's VAT number is used to find an existing party. A value that does not
            // parse leaves uid at 0 and skips this path. If the user confirms and the party form
            // returns OK, the edit form is not shown.
            if(this.Values.Count > 0 && this.Values.ContainsKey(PartyValue.qrBill)) {
                var vatID = ((QrBill)this.Values[PartyValue.qrBill])?.BillingInformation?.VatNumber;
                if(!string.IsNullOrEmpty(vatID)) {
                    int.TryParse(vatID, out var uid);
                    if(uid > 0 && client.FindPartyByUID(uid, out Party party, false) == TzCommandError.None && party.ID > 0) {
                        string caption = $"{TzLocalization.CreateText(520119, "Edit party")} '{party}'";
                        string message = TzLocalization.Localize("ID_PARTY_NOT_CONTAIN_IBAN_PAYMETHOD_DO_SAVE");
                        if(MessageBox.Show(this, message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
                            result = ShowPartyForm(party.ID, true);
                            // The found party becomes the selection whatever the form returned, so
                            // the UpdatePartyValues check below runs on that party.
                            this.SelectedDataID = party.ID;
                            if(result == DialogResult.OK) {
                                toShowParentForm = false;
                            }
                        }
                    }
                }
            }
            if(toShowParentForm) {
                result = base.ShowEditForm(text);
            }
            _autoCloseForm = false;
            // With updating enabled, an OK result turns into Cancel when UpdatePartyValues returns
            // false.
            if(result == DialogResult.OK && withUpdateParty.HasTrue()) {
                if(!this.UpdatePartyValues(true)) {
                    return DialogResult.Cancel;
                }
            }
            return result;
        }

        public DataTable GetData(TzClientManager manager) {
            using(var query = new TzQuery(TzCommand.GetParties)) {
                // The Settings table holds one row that carries the role and the paymethod flag
                // for the GetParties command.
                var table1 = query.DS.Tables.Add("Settings");
                table1.Columns.Add("personRoleFID", typeof(int));
                table1.Columns.Add("withPayMethods", typeof(bool));
                var r = table1.NewRow();
                r["personRoleFID"] = this.PersonRole;
                r["withPayMethods"] = this.WithAddonTables;
                table1.Rows.Add(r);
                using(var q = manager.ProcessQuery(query)) {
                    if(q.Result != TzCommandError.None) {
                        return null;
                    }
                    var table = q.DS.Tables["Party"];
                    // A DataTable can belong to only one DataSet. Detaching the tables lets them
                    // be returned and cached after q is disposed.
                    q.DS.Tables.Remove(table);
                    // Without WithAddonTables, TableParties and TablePaymethods keep their
                    // previous values.
                    if(this.WithAddonTables) {
                        this.TableParties = table;
                        TablePaymethods = q.DS.Tables["Paymethod"];
                        q.DS.Tables.Remove(TablePaymethods);
                    }
                    return table;
                }
            }
        }

        public DataRow[] GetPaymethods(int partyID = -1, bool autoRefresh = false, string currency = null) {
            try {
                // The role code is compared with each row's personRole column. For example, a
                // Creditor control keeps only rows with personRole 3.
                int personRoleType = this.PersonRole == TzPersonRole.Debtor ? 2 : 3;
                if(this.TablePaymethods == null) {
                    // Reloading fills TablePaymethods only when WithAddonTables is set. Otherwise
                    // the second check still returns null.
                    if(autoRefresh) {
                        this.RefreshDataTable();
                    }
                    if(this.TablePaymethods == null) {
                        return null;
                    }
                }
                if(this.PersonRole == TzPersonRole.Debtor && partyID == -1) {
                    return Array.Empty<DataRow>();
                }
                // A currency filter below is applied only when its code appears somewhere in this
                // set of non-empty currency codes, compared without case.
                var availableCurrencies = (this.TablePaymethods.AsEnumerable().Select(x => x["currencyCode"].ToString()).Where(x => !string.IsNullOrEmpty(x))).ToHashSet();
                // The later OrderByDescending sets the main order, so default paymethods come
                // first.
                EnumerableRowCollection<DataRow> paymethods = this.TablePaymethods.AsEnumerable().OrderBy(p => (int)p["partyFID"]).OrderByDescending(p => (int)p["isDefault"]);
                if(partyID != -1) {
                    paymethods = paymethods.Where(p => (int)p["partyFID"] == partyID && (int)p["personRole"] == personRoleType).OrderByDescending(p => (int)p["isDefault"]);
                }
                // The preferred currency narrows the list only when some rows match it. If none
                // match, every row for the party is kept.
                if(!string.IsNullOrEmpty(currency) && availableCurrencies.Contains(currency, StringComparer.OrdinalIgnoreCase)) {
                    var tPaymethods = paymethods.Where(p => DataRowHelper.GetSafeValue<string>(p, TzPayMethodFrnFilter.currencyCode, null) == currency).OrderByDescending(p => (int)p["isDefault"]);
                    if(tPaymethods.Any()) {
                        paymethods = tPaymethods;
                    }
                }
                // A QR bill returns its filtered rows directly, even when partyID is -1.
                if(this.Values.Count > 0) {
                    var qrBill = Values.ContainsKey(PartyValue.qrBill) ? (QrBill)Values[PartyValue.qrBill] : null;
                    if(qrBill != null) {
                        if(this.PersonRole == TzPersonRole.Creditor) {
                            // For a creditor, only role 3 rows with payTypeFID 11 are kept. When
                            // the bill has an account, only rows whose account number matches it
                            // without case are kept.
                            paymethods = paymethods.Where(p => (int)p["personRole"] == personRoleType && (int)p["payTypeFID"] == 11);
                            if(!string.IsNullOrEmpty(qrBill.Account)) {
                                paymethods = paymethods.Where(p => TzIxtaVikHelper.EqualNoCase(p["accountNum"].ToString(), qrBill.Account, true));
                            }
                        }
                        if(!string.IsNullOrEmpty(qrBill.Currency) && availableCurrencies.Contains(qrBill.Currency, StringComparer.OrdinalIgnoreCase)) {
                            paymethods = paymethods.Where(p => TzIxtaVikHelper.EqualNoCase(p["currencyCode"].ToString(), qrBill.Currency.Trim(), false));
                        }
                        return paymethods.ToArray();
                    }
                    // With a biller ID and party data, a creditor's rows are narrowed by pay type
                    // (only when it is zero or more) and by account number (only when it is not
                    // empty).
                    if(this.PersonRole == TzPersonRole.Creditor && Values.ContainsKey(PartyValue.creditorBillerID) && Values.ContainsKey(PartyValue.partyData)) {
                        var partyData = Values[PartyValue.partyData] as PartyData;
                        if(partyData.payTypeFID >= 0) {
                            paymethods = paymethods.Where(pm => DataRowHelper.GetSafeValue<int>(pm, "PayTypeFID", -1) == partyData.payTypeFID);
                        }
                        if(!string.IsNullOrEmpty(partyData.payMethodAccountNum)) {
                            paymethods = paymethods.Where(pm => DataRowHelper.GetSafeValue<string>(pm, "accountNum", string.Empty) == partyData.payMethodAccountNum);
                        }
                    }
                }
                // Without a party, the paths that do not use a QR bill return an empty array. Null
                // is used only for a missing table or an error.
                return partyID != -1 ? paymethods.ToArray() : Array.Empty<DataRow>();
            } catch(Exception exc) {
                // Errors are logged and give null, the same as a missing table.
                TzClient.LogException($"{nameof(PartyButtonEdit)}.{nameof(GetPaymethods)}", exc);
                return null;
            }
        }

        /// <summary>
        /// Обновляет tableParties исходя на параметры контрагента.
        /// </summary>
        /// <param name="returnIfNoMessage">Если ложь тогда будет выдоватся диалогове окно.</param>
        /// <returns>Возвращает истину если метод успешно обновил значения контрагента.</returns>
        public bool UpdatePartyValues(bool returnIfNoMessage = true) {
            // With no stored values and no selected row there is nothing to check.
            if(Values.Count == 0 && this.SelectedItem == null) {
                return false;
            }
            try {
                // The true argument loads the paymethod table when it is missing, so havePaymethod
                // reflects the server data.
                var paymethods = this.GetPaymethods(base.SelectedDataID, true);
                var havePaymethod = paymethods != null && paymethods.Length > 0;
                string caption = $"{TzLocalization.CreateText(520119, "Edit party")} '{base.SelectedID}'";
                string message = null;
                var creditorBillerID = Values.ContainsKey(PartyValue.creditorBillerID) ? (string)Values[PartyValue.creditorBillerID] : null;
                // If the party's free number differs from the invoice's biller ID, the user is
                // asked first. If they match but the party has no paymethod and there is party
                // data, the party form opens without asking.
                if(!string.IsNullOrEmpty(creditorBillerID)) {
                    if(this.SelectedItem[TzPartyFrnFilter.freePartyNum].StringTrimValue != creditorBillerID) {
                        message = TzLocalization.CreateToolTipText(520124, "The creditor BillerID of party you've chosen is not equal to BillerID of invoice. Do you want to assign free number to selected party?");
                    } else if(!havePaymethod) {
                        if(Values.ContainsKey(PartyValue.partyData)) {
                            return this.ShowPartyForm(this.SelectedDataID, true) == DialogResult.OK;
                        }
                    }
                }
                // A QR bill with an account and no paymethod replaces any biller message with the
                // IBAN prompt.
                var qrBill = Values.ContainsKey(PartyValue.qrBill) ? (QrBill)Values[PartyValue.qrBill] : null;
                if(qrBill != null) {
                    if(!string.IsNullOrEmpty(qrBill?.Account)) {
                        if(!havePaymethod) {
                            message = TzLocalization.Localize("ID_PARTY_NOT_CONTAIN_IBAN_PAYMETHOD_DO_SAVE");
                        }
                    }
                }
                var withMessage = !string.IsNullOrEmpty(message);
                // With no message, true returns whether a paymethod exists. False falls through to
                // return false.
                if(!withMessage && returnIfNoMessage) {
                    return havePaymethod;
                }
                // Answering No, or closing the box, returns false.
                if(withMessage && MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    return this.ShowPartyForm(this.SelectedDataID, true) == DialogResult.OK;
                }
            } catch(Exception ex) {
                TzClient.LogException($"{nameof(PartyButtonEdit)}.{nameof(UpdatePartyValues)}", ex);
            }
            return false;
        }        

        /// <summary>
        /// Возвращает экземпляр контрагента.
        /// </summary>
        /// <param name="initHandler">Слушатель события инцализации.</param>
        /// <param name="doneHandler">Слушатель события закрытия формы.</param>
        /// <returns>Экземпляр формы TzPartyForm.</returns>
        public TzPartyForm GetPartyForm(Action<TzPartyForm> initHandler = null, Action<TzPartyForm> doneHandler = null) {
            // The close callback reads DialogResult before doneHandler runs and before the field
            // is cleared. It then resets _selectNewData, closes _form when auto-close is set and
            // the result was OK, and brings the visible data form back to the front.
            this.client.CreateFormParty(ref _partyForm, this.ActiveForm, () => {
                initHandler?.Invoke(_partyForm);
            }, (sender, args) => {
                bool dialogResult = _partyForm.DialogResult == DialogResult.OK;
                doneHandler?.Invoke(_partyForm);
                _partyForm = null;
                this._selectNewData = false;
                if(_autoCloseForm && dialogResult) {
                    _form?.ToCloseForm(false);
                }
                if(dataForm != null) {
                    if(dataForm.Visible) {
                        dataForm.Activate();
                    }
                }
            }, false);
            // Callers show the form themselves, as ShowPartyForm does, after it gets the role,
            // Values and the cached paymethod table.
            _partyForm.AutoShow = false;
            _partyForm.formRole = this.PersonRole;
            _partyForm.SetValues(this.Values);
            _partyForm.TablePaymethods = this.TablePaymethods;
            return _partyForm;
        }

        public void AddValue(PartyValue name, object value) {
            // Null and empty strings are ignored, so they never overwrite or clear an existing
            // entry.
            if(value == null || ( value is string && string.IsNullOrEmpty((string)value))) {
                return;
            }
            if(this.Values.ContainsKey(name)) {
                this.Values[name] = value;
            } else {
                this.Values.Add(name, value);
            }
        }
        /// <summary>
        /// Отображает диалоговое окно редактирования параметром контрагента. 
        /// </summary>
        /// <param name="partyID">Идентификатор контрагента</param>
        /// <param name="isModal">Определяет является ли диалоговое окно модальной, по умолчанию true.</param>
        /// <returns></returns>
        private DialogResult ShowPartyForm(int partyID, bool isModal) {
            if(isModal) {
                // ModalResult is reset and OnBeforeModalDialog runs here. They are paired with
                // OnAfterModalDialog in the finally block.
                this.ModalResult = DialogResult.None;
                this.OnBeforeModalDialog();
            }
            var form = this.GetPartyForm();
            try {
                // Определение владельца окна
                var owner = this.FindForm();
                if(owner != null) {
                    // Сохранение значения свойства владельца родительской формы.
                    var parentOwner = owner.Owner;
                    // Определения слушателья события закрытия внешнего формы
                    FormClosingEventHandler closingHandler = null;
                    // The handler removes itself first, so it runs at most once for each form that
                    // is opened.
                    closingHandler = (s, e) => {
                        // Вызывает проблему закрытия диалоговой модели.
                        // Во избежания при закрытии внешнего формы или приложении отключаем
                        // это слушатель.
                        owner.FormClosing -= closingHandler;
                        // Отменяем выбоор нового контрагента
                        this._selectNewData = false;
                        if(isModal) {
                            // Закрытие дочерней формы если этого не сделали ранее,
                            form.DialogResult = DialogResult.Cancel;
                            // Устанавливает фокус на родителиской форме. 
                            // Этот параметр используется для определения срабатывания логики 
                            // виджета контрагента когда PelriDor.TableButtonEdit не привязан к сетке.
                            parentOwner?.Activate();
                        }
                    };
                    // Подписка на событие закрытия внешнего формы
                    owner.FormClosing += closingHandler;
                    // Активация загрузки нового контрагента, этот параметр используется для выбора 
                    // контрагента на входе.
                    this._selectNewData = true;
                    // A modal form may re-enable the owner window. A modeless form is given the
                    // owner's own owner when there is one.
                    if(isModal) {
                        if(this.IsEnableOwnerWindow) {
                            FormHelper.EnableWindow(owner, true);
                        }
                    } else if(parentOwner != null) {
                        owner = parentOwner;
                    }
                }
                // Если передан -1, то отображает форму с новыми полями.
                // Иначе с определённым партнёром
                if(partyID == -1) {
                    form.NewParty();
                } else {
                    form.GetParty(partyID);
                }
                // The modal path stores the dialog result in ModalResult. The modeless path
                // returns None at once.
                if(isModal) {
                    this.ModalResult = form.ShowDialog(owner);
                    return this.ModalResult;
                }
                form.SetOwner(owner);
                form.Show();
                return DialogResult.None;
            } finally {
                // Only modal forms are disposed here. A modeless form stays in _partyForm until
                // its close callback clears it or DoneControl disposes it.
                if(isModal) {
                    form?.Dispose();
                    this.OnAfterModalDialog();
                }
            }
        }

        /// <summary>
        /// Обновляет источник данных и выбирает партнёра. 
        /// </summary>
        /// <param name="partyID">Индентификатор партнёра, -1 не выбирать новый партнёр.</param>
        private void RefreshGridAndSelectParty(int partyID = -1) {
            // Without a data form there is no grid to refresh, so the new party is selected by
            // finding its index in the control's own data.
            if(dataForm != null) {
                this.dataForm.RefreshGrid();
                if(partyID != -1) {
                    this.dataForm.SelectRow(partyID);
                }
            } else {
                if(partyID != -1) {
                    this.SelectedIndex = this.FindID(partyID, "partyID");
                }
            }
        }

        /// <summary>
        /// Обрабатывает событие обратного вызова запроса, и обновляет источник данных.
        /// </summary>
        /// <param name="query">Выполненного запроса сервера.</param>
        private void Client_QueryProcessed(TzQuery query) {
            // Failed queries change nothing.
            if(query.Result != TzCommandError.None) {
                return;
            }
            if(query.Cmd == TzCommand.AddParty) {
                if(!RefreshDataTable()) {
                    return;
                }
                // Example: a Creditor control that receives AddParty refreshes its grid but passes
                // -1, so nothing is selected. Only a DebtorCreditor control with an open party
                // form selects the first Party row.
                var newPartyID = PersonRole == TzPersonRole.DebtorCreditor && _selectNewData ? new TzDataTable(TzTable.Party, query.DS).Rows[0].ID : -1;
                RefreshGridAndSelectParty(newPartyID);
            } else if(query.Cmd == TzCommand.AddCreditor) {
                if(!RefreshDataTable()) {
                    return;
                }
                if(PersonRole == TzPersonRole.Creditor) {
                    // When the role does not match, the table is refreshed but the grid is neither
                    // refreshed nor changed in its selection.
                    int newPartyID = _selectNewData ? (int)query.DS.Tables["Creditor"].Rows[0]["partyFID"] : -1;
                    RefreshGridAndSelectParty(newPartyID);
                }
            } else if(query.Cmd == TzCommand.AddDebtor) {
                if(!RefreshDataTable()) {
                    return;
                }
                if(PersonRole == TzPersonRole.Debtor) {
                    int newPartyID = _selectNewData ? (int)query.DS.Tables["Debtor"].Rows[0]["partyFID"] : -1;
                    RefreshGridAndSelectParty(newPartyID);
                }
            } else if(query.Cmd == TzCommand.EditParty || query.Cmd == TzCommand.EditCreditor || query.Cmd == TzCommand.EditDebtor) {
                // Edits only reload the data. The selection is left as it is.
                RefreshDataTable();
            } else if(query.Cmd == TzCommand.GetPartyCardData) {
                RefreshDataTable();
            }
        }
    }
}
