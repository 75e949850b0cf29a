/*
 * Builds and saves a reminder (dunning) run in a Windows Forms editor. It loads reminder fee day
 * offsets and a default amount threshold from a DataSet. It shows either the options for a new run
 * or the read-only header of an existing one. It fills two grids: a proposal grid and an
 * open-invoices grid read from the server. CreateProposal moves invoices from the open grid into
 * the proposal by comparing each invoice's due date or last reminder date, plus the day offset for
 * its next level, with the value date; the arrow buttons and double-clicks move single rows
 * between the grids. Every grid row keeps its TzReminderInvoiceInfo in Tag, which the filter, move
 * and save steps read, and SaveTransaction sends the header and the proposed invoice IDs to the
 * server.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    //-----------------------------------------------------------------------
    public class TzFormReminder : TzFormModify
    //-----------------------------------------------------------------------
    {
        #region Attributs

        /// <summary>
        /// Read only by CreateProposal: when checked, invoices flagged noReminders at invoice level
        /// may still be proposed.
        /// </summary>
        public TzCheckBox chb_WithoutReminder;
        /// <summary>
        /// Read only by CreateProposal: when checked, any invoice of a party that already has an
        /// overdue invoice counts as overdue.
        /// </summary>
        public TzCheckBox chb_AllOpenInvoices;

        /// <summary>
        /// Header data of an existing reminder, imported in FillTransaction; SaveTransaction reads
        /// its reminderID and FillModifyInfo its creator and creation time. For a new run no Import
        /// happens, so the freshly constructed row is what gets sent.
        /// </summary>
        private TzReminderDataRow ReminderInfo = new TzReminderDataRow();
        public Panel pnl_Grid_Up;
        private Panel pnl_Up;
        private Panel pnl_Grid_Down;

        /// <summary>
        /// Maps a reminder level (dayorder) to the number of days added to the base date before an
        /// invoice counts as due for that level. It is filled by FillTransaction and read by
        /// CreateProposal and CheckOverduedInvoicesOnParty. A level with no entry gets an offset of
        /// 0.
        /// </summary>
        private System.Collections.Hashtable reminderFees = new System.Collections.Hashtable();
        private Panel pnl_Grids;
        private TzLabel lbl_Date;
        private TzDateTimePicker dtp_documentDate;
        private TzButton btn_Texts;
        private TzButton btn_CreateProposal;
        private TzLabel lbl_ValueDate;
        private TzDateTimePicker dtp_ValueDate;
        private Panel pnl_General;
        private Panel pnl_ShowData;
        private TzTextBox tb_Debtor;
        private TzTextBox tb_PartyNum;
        private TzLabel lbl_Debtor;
        private TzCheckBox chb_Printed;
        private TzButton btn_Print;
        /// <summary>
        /// Proposal grid: the invoices that SaveTransaction sends; its rows carry an editable
        /// "Down" arrow cell.
        /// </summary>
        private TzGrid dg_ReminderProposal;
        private TzLabel lbl_Proposal;
        /// <summary>
        /// Open-invoices grid: the open customer invoices not yet in the proposal; its rows carry
        /// an editable "Up" arrow cell.
        /// </summary>
        private TzGrid dg_ReminderOpenInvoices;
        private TzLabel lbl_Open;
        private TzButton btn_SaveReminder;
        private TzLabel lbl_ReminderAmount;
        private PelriDor.Line line2;
        /// <summary>
        /// Amount threshold used by CreateProposal: 0 disables it, any other value requires a
        /// balance strictly greater than it. The value is written back to the server as a default
        /// whenever the field loses focus.
        /// </summary>
        private TzTextBox de_ReminderAmount;
        private PelriDor.Line line1;
        private System.Windows.Forms.Splitter reminderSplitter;
        private TzLabel lbl_ConsideredUntil;
        private TzDateTimePicker dtp_ConsideredUntil;
        /// <summary>
        /// Arrow and editor controls below are created in InitForm, assigned to grid columns there,
        /// and disposed in DoneForm.
        /// </summary>
        private TzGridPictureButton pb_Up;
        private TzGridPictureButton pb_Down;
        private TzGridDatePicker dp_Up;
        private TzGridDatePicker dp_Down;
        private TzGridNumberEdit ne_UpBalance;
        private TzGridNumberEdit ne_UpTotal;
        private TzGridNumberEdit ne_DownBalance;
        private TzGridCheckBox chb_NoReminder;
        private TzGridNumberEdit ne_DownTotal;

        #endregion

        #region Contructors

        public TzFormReminder()
        {
        }

        #endregion

        #region Methods

        #region Internal Methods
        //-------------------------------------------------------------------
        private void SetupFocus()
        //-------------------------------------------------------------------
        {
            btn_CreateProposal.Focus();
        } // SetupFocus

        //----------------------------------------------------------------------
        public void FillTransaction(DataSet ds)
        //----------------------------------------------------------------------
        {
            // Init clears both grids and resets the dates first, so loading a second DataSet into
            // the same form starts from empty grids.
            Init();

            DataTable reminders_Fees = ds.Tables["ReminderFee"];
            // Cleared so that a repeated load does not hit Hashtable.Add with an existing key,
            // which throws.
            reminderFees.Clear();

            // The DataSet must contain a ReminderFee table; a dayorder that appears twice throws
            // from Hashtable.Add.
            foreach (DataRow r in reminders_Fees.Rows)
            {
                int dayorder = Convert.ToInt32(r["dayorder"]);
                int days = Convert.ToInt32(r["days"]);

                reminderFees.Add(dayorder, days);
            }

            DataTable isDefault = ds.Tables["isDefault"];
            // Only the first row is read, so the isDefault table must have at least one row.
            this.de_ReminderAmount.DecimalValue = Convert.ToDecimal(isDefault.Rows[0]["defNoReminderAmount"]);

            DataTable dt_Reminder = ds.Tables["Reminder"];

            // A missing Reminder table is what marks the run as new; an existing reminder supplies
            // its header in the first row.
            bool isNew = dt_Reminder == null;

            this.SetVisibleControls(isNew);

            // Es neu
            if( isNew )
            {
                // A new run has no stored creator, so FillModifyInfo gets no arguments, and the
                // payment cutoff defaults to today.
                this.FillModifyInfo();
                this.dtp_ConsideredUntil.Value = System.DateTime.Today;
            }
            else
            {
                DataTable dt_Detail = ds.Tables["ReminderDetail"];

                DataRow row = dt_Reminder.Rows[0];
                this.ReminderInfo.Import(row, false);

                this.chb_Printed.Checked = Convert.ToBoolean(row["isPrinted"]);
                this.dtp_documentDate.Value  = Convert.ToDateTime(row["reminderDate"  ]);
                this.dtp_ValueDate.Value     = Convert.ToDateTime(row["valueDate"     ]);
                // For an existing reminder the dates and debtor shown come from the stored header
                // instead of the defaults set in Init.
                this.dtp_ConsideredUntil.Value = Convert.ToDateTime(row["consideredDate"  ]);
                this.tb_Debtor.Text          = Convert.ToString  (row["partyShortName"]).Trim();
                this.tb_PartyNum.Text        = Convert.ToString  (row["partyNum"      ]).Trim();

                // Setze die "Übergeordnete" Daten "InvoiceFID" auf guid von "InvoiceID"
                if (!dt_Detail.Columns.Contains("invoiceFID"))
                {
                    // An expression column that mirrors invoiceID as a Guid, added only once
                    // because adding an existing column name to a DataTable throws.
                    dt_Detail.Columns.Add("invoiceFID", typeof(System.Guid), "invoiceID");
                }
                // The stored proposal rows go into the proposal grid before GetInvoices runs.
                this.FillProposalGrid(dt_Detail);
                this.FillModifyInfo(ReminderInfo[TzReminderFrnFilter.createEDI].StringValue, ReminderInfo[TzReminderFilter.createTime].DateTimeValue);
            }

            // Must follow FillProposalGrid: FillInvoiceGrid uses isInProposal to leave out
            // invoices already in the proposal, so each invoice appears in only one grid.
            this.GetInvoices();
            // Enables the save button only when the proposal grid holds at least one row.
            this.CheckCanSave();
        } // FillTransaction

        //-------------------------------------------------------------------
        private void SaveTransaction()
        //-------------------------------------------------------------------
        {
            // Builds a ProcessReminder request holding two tables: a one-row Reminder header and
            // one ReminderDetail row per proposed invoice.
            TzQuery clientQuery = new TzQuery(this, (IWin32Window)this, TzCommand.ProcessReminder);

            // Reminder column should be added
            DataTable dt_Reminder = clientQuery.DS.Tables.Add("Reminder");

            dt_Reminder.Columns.Add("isPrinted"    ,typeof(bool    ));
            dt_Reminder.Columns.Add("reminderID"   ,typeof(Guid    ));
            dt_Reminder.Columns.Add("reminderDate" ,typeof(DateTime));
            dt_Reminder.Columns.Add("valueDate"    ,typeof(DateTime));
            dt_Reminder.Columns.Add("consideredDate",typeof(DateTime));

            DataRow row = dt_Reminder.NewRow();

            // Visible is false while pnl_ShowData is hidden, which is the case for a new run, so
            // isPrinted is then sent as false regardless of the checkbox.
            row["isPrinted"]          = chb_Printed.Visible ? chb_Printed.Checked : false;
            // For an existing reminder this is the imported ID; the server gets it with the three
            // dates from the pickers.
            row["reminderID"]         = ReminderInfo["reminderID"].GuidValue;
            row["reminderDate"]       = dtp_documentDate.Value;
            row["valueDate"]          = dtp_ValueDate.Value;
            row["consideredDate"]     = dtp_ConsideredUntil.Value;

            dt_Reminder.Rows.Add(row);

            // ReminderDetail column should be added
            DataTable dt_Detail = clientQuery.DS.Tables.Add("ReminderDetail");

            // The detail carries only the invoice ID; everything else shown in the grid stays on
            // the client.
            dt_Detail.Columns.Add("invoiceFID"         ,typeof(Guid));

            // Every row of the proposal grid must have a TzReminderInvoiceInfo in Tag, which
            // FillRow and AddInvoice set.
            foreach (TzRow rowInfo in dg_ReminderProposal.Rows)
            {
                row = dt_Detail.NewRow();

                TzReminderInvoiceInfo reminderInfo = rowInfo.Tag as TzReminderInvoiceInfo;

                row["invoiceFID"] = reminderInfo["invoiceID"].GuidValue;

                dt_Detail.Rows.Add(row);
            }

            // Send new Row to the server and receive Ok or error from server
            bool closeOk = true;
            // ProcessQuery returns the query whose Result tells success; the local variable is
            // replaced by it.
            clientQuery = TzClient.Manager.ProcessQuery(clientQuery);

            // Any result other than NoError keeps the form open so the user can retry or change
            // the proposal.
            if( clientQuery.Result != TzCommandError.NoError )
            {
                closeOk = false;
            }

            // The query is disposed before Close, on both the success and the error path.
            clientQuery.Dispose();

            if( closeOk )
            {
                Close();
            }
        } // SaveTransaction

        //-------------------------------------------------------------------
        private void SetVisibleControls(bool isNew)
        //-------------------------------------------------------------------
        {
            // Wenn neu, zeige die normalen Oberflächenelemente
            if( isNew )
            {
                // Both panels sit at the same location, so exactly one is shown: the run options
                // for a new run, the read-only debtor data for an existing one.
                this.pnl_General.Visible = true;
                this.pnl_ShowData.Visible = false;
            }
            // Ansonsten zeige die Anzeigeelemente
            else
            {
                this.pnl_General.Visible = false;
                this.pnl_ShowData.Visible = true;
            }
        } // SetVisibleControls

        //-------------------------------------------------------------------
        private void Init()
        //-------------------------------------------------------------------
        {
            // Restores the form settings that OnClosing saves.
            TzClient.ClientConfig.ReminderFormSettings.Load(this);
            dg_ReminderOpenInvoices.Rows.Clear();
            dg_ReminderProposal.Rows.Clear();
            dtp_ValueDate.Value    = DateTime.Now;
            dtp_documentDate.Value = DateTime.Now;
            // Save stays disabled until CheckCanSave sees proposal rows.
            btn_SaveReminder.Enabled = false;
            pnl_Grid_Up.SizeChanged += new System.EventHandler(this.pnl_Grid_Up_SizeChanged);
        } // Init

        private void pnl_Grid_Up_SizeChanged(object sender, EventArgs e)
        {
            int height = pnl_Grid_Up.Height;
        }

        /// <summary>
        /// Keeps the save button's Enabled state equal to "proposal grid has rows".
        /// </summary>
        private void CheckCanSave()
        {
            ArrayList occupiedParties = new ArrayList();

            //Alle Firmen welche sich im Dunning-Vorschlag befinden ermitteln
            foreach (TzRow row in dg_ReminderProposal.Rows)
            {
                TzReminderInvoiceInfo reminderInfo = row.Tag as TzReminderInvoiceInfo;
                
                int partyFID = reminderInfo["partyFID"].IntValue;
                if (!occupiedParties.Contains(partyFID))
                {
                    occupiedParties.Add(partyFID);
                }
            }

            // Changes Enabled only when it differs from the wanted state; e.g. enabled with 0 rows
            // turns off, disabled with 3 rows turns on, and in all other cases it stays as it is.
            if (btn_SaveReminder.Enabled && dg_ReminderProposal.Rows.Count == 0)
            {
                btn_SaveReminder.Enabled = false;
            }
            else if(!btn_SaveReminder.Enabled && dg_ReminderProposal.Rows.Count > 0)
            {
                btn_SaveReminder.Enabled = true;
            }
        }

        /// <summary>
        /// Locks every cell of a row except the arrow cell that moves it to the other grid, and
        /// colours the amount cells. Pass true for a row of the open-invoices grid ("Up") and false
        /// for the proposal grid ("Down").
        /// </summary>
        private void RowProcessing(TzRow row, bool upOrDown)
        {
            foreach (TzCell cell in row.Cells)
            {
                cell.Editable = false;
            }

            string goal = (upOrDown)?"Up":"Down";

            // The row's grid must have the chosen column; only the open-invoices grid has "Up" and
            // only the proposal grid has "Down".
            row[goal].Editable = true;

            //Faben aller Beträge welche negativ sind rot einfärben
            TzReminderInvoiceInfo reminderInfo = row.Tag as TzReminderInvoiceInfo;
            // Zero and positive amounts are black and negative ones red; the colour follows the
            // stored foreign-currency values, not the cell text.
            row["Total"].ForeColor   = (reminderInfo["totalAmountFC"].DecimalValue >= 0 ? Color.Black : Color.Red);
            row["Balance"].ForeColor = (reminderInfo["balanceFC"    ].DecimalValue >= 0 ? Color.Black : Color.Red);
        }

        /// <summary>
        /// Linear scan over the proposal rows comparing the invoiceID in each Tag, so
        /// FillInvoiceGrid costs open invoices times proposal rows.
        /// </summary>
        private bool isInProposal(Guid invoiceID)
        {
            foreach (TzRow Row in dg_ReminderProposal.Rows)
            {
                TzReminderInvoiceInfo reminderInfo = Row.Tag as TzReminderInvoiceInfo;

                if (invoiceID == reminderInfo["invoiceID"].GuidValue)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the invoice fields into cells by column name, which is why both grids use the
        /// same column names, and keeps the info object in Tag for the later steps.
        /// </summary>
        private void FillRow(TzRow row, TzReminderInvoiceInfo info)
        {
            row["InvNo"].Value            = info["invoiceNum"     ].IntValue;
            row["freeInvoiceNum"].Value   = info["freeInvoiceNum" ].StringTrimValue;
            row["partyNum"].Value         = info["partyNum"       ].IntValue;
            row["freePartyNum"].Value     = info["freePartyNum"   ].StringTrimValue;
            row["ShortName"].Value        = info["partyShortName" ].StringValue;
            row["PartyName"].Value        = info["partyName"      ].StringValue;
            row["Text"].Value             = info["text"           ].StringTrimValue;
            row["DueDate"].Value          = info["dueDate"        ].DateTimeValue;
            row["Total"].Value            = info["totalAmountFC"  ].DecimalValue;
            row["Balance"].Value          = info["balanceFC"      ].DecimalValue;
            row["Currency"].Value         = info["currencyCode"   ].StringTrimValue;
            row["Level"].Value            = info["currentReminder"].StringTrimValue;
            // The grid checkbox is set when either the invoice or its debtor is flagged
            // noReminders.
            row["noReminders"].Value      = info["noReminders"    ].BooleanValue
                                         || info["debtorNoReminders"].BooleanValue;
            row.Tag = info;
        }

        /// <summary>
        /// Die übergebene Tabelle mit Rechnungs-Informationen in dem
        /// Vorschlag Grid declarieren
        /// </summary>
        /// <param name="dt"></param>
        private void FillProposalGrid(DataTable dt)
        {
            Dictionary<int, List<TzReminderInvoiceInfo>> party_InvList = new Dictionary<int, List<TzReminderInvoiceInfo>>();

            // The Begin/End pairs batch redrawing while rows are built and added with one AddRange
            // call.
            dg_ReminderProposal.BeginUpdate();
            dg_ReminderProposal.BeginRefresh();

            List<TzRow> invoiceProposalsRows = new List<TzRow>(dt.Rows.Count);

            foreach (DataRow row in dt.Rows)
            {
                TzReminderInvoiceInfo invoiceProposalInfo = new TzReminderInvoiceInfo();

                // Each detail row becomes its own info object, imported with the table's schema.
                invoiceProposalInfo.Import(dt, row);

                TzRow invoiceProposalRow = dg_ReminderProposal.NewRow();
                this.FillRow(invoiceProposalRow, invoiceProposalInfo);

                // false makes the "Down" arrow the editable cell, matching the proposal grid's
                // columns.
                this.RowProcessing(invoiceProposalRow, false);

                invoiceProposalsRows.Add(invoiceProposalRow);
            }

            dg_ReminderProposal.Rows.AddRange(invoiceProposalsRows);

            dg_ReminderProposal.EndRefresh();
            dg_ReminderProposal.EndUpdate();
        }

        /// <summary>
        /// Die übergebene Tabelle mit Rechnungs-Informationen in dem
        /// "Open Invoices Grid" visualisieren
        /// </summary>
        /// <param name="dt"></param>
        private void FillInvoiceGrid(DataTable dt)
        {
            Dictionary<int, List<TzReminderInvoiceInfo>> party_InvList = new Dictionary<int, List<TzReminderInvoiceInfo>>();

            dg_ReminderOpenInvoices.BeginUpdate();
            dg_ReminderOpenInvoices.BeginRefresh();

            List<TzRow> invoiceRows = new List<TzRow>(dt.Rows.Count);

            foreach (DataRow row in dt.Rows)
            {
                TzReminderInvoiceInfo invoiceInfo = new TzReminderInvoiceInfo();

                invoiceInfo.Import(dt, row);

                //Rechungsinformationen NUR hinzufügen, wenn noch nicht im Vorschlag
                if (!this.isInProposal(invoiceInfo["invoiceID"].GuidValue))
                {
                    TzRow invoiceRow = dg_ReminderOpenInvoices.NewRow();

                    this.FillRow(invoiceRow, invoiceInfo);

                    // true makes the "Up" arrow the editable cell, matching the open-invoices
                    // grid's columns.
                    this.RowProcessing(invoiceRow, true);

                    invoiceRows.Add(invoiceRow);
                }
                
                int partyFID = invoiceInfo["partyFID"].IntValue;
                if (!party_InvList.ContainsKey(partyFID))
                {
                   party_InvList.Add(partyFID, new List<TzReminderInvoiceInfo>());
                }

                party_InvList[partyFID].Add(invoiceInfo);
            }

            dg_ReminderOpenInvoices.Rows.AddRange(invoiceRows);

            dg_ReminderOpenInvoices.EndRefresh();
            dg_ReminderOpenInvoices.EndUpdate();
        }

        private void GetInvoices()
        {
            // Asks the server for the invoice list with a one-row InvoiceFilter holding an
            // openStatus value and the customer person role.
            TzQuery clientQuery = new TzQuery(this, TzCommand.ReadInvoiceList);

            DataTable dt_InvoiceFilter = clientQuery.DS.Tables.Add("InvoiceFilter");

            dt_InvoiceFilter.Columns.Add("openStatus"   ,typeof(int));
            dt_InvoiceFilter.Columns.Add("personRoleFID",typeof(int));

            DataRow row = dt_InvoiceFilter.NewRow();

            row["openStatus"]    = 1;
            row["personRoleFID"] = TzPersonRole.Customer;

            dt_InvoiceFilter.Rows.Add(row);

            // The reply is a separate query object; both it and the request are disposed at the
            // end.
            TzQuery reminderQuery = TzClient.Manager.ProcessQuery(clientQuery, false);

            // On any error the open-invoices grid stays as Init left it, empty.
            if (reminderQuery.Result == TzCommandError.NoError)
            {
                // The variable is reused for the reply's Invoice table, which FillInvoiceGrid then
                // shows.
                dt_InvoiceFilter = reminderQuery.DS.Tables["Invoice"];

                this.FillInvoiceGrid(dt_InvoiceFilter);
            }

            reminderQuery.Dispose();
            clientQuery.Dispose();
        }

        /// <summary>
        /// Moves one row between the grids. It creates a row in the target grid, copies every cell
        /// value except the arrow columns, and shares the Tag. It then removes the source row. The
        /// source row must not be null.
        /// </summary>
        private void AddInvoice(TzRow row, TzGrid gridFrom, TzGrid gridTo)
        {
            TzRow newRow = gridTo.NewRow();

            foreach (TzColumn col in gridFrom.Columns)
            {
                // The arrow columns are left out because "Up" exists only in the open-invoices
                // grid and "Down" only in the proposal grid; every other source column name must
                // exist in the target.
                if (col.Name != "Up" && col.Name != "Down")
                {
                    newRow[col.Name].Value = row[col.Name].Value;
                }
            }

            newRow.Tag = row.Tag;

            // Only the open-invoices grid has an "Up" column, so this picks the arrow that fits
            // the target grid.
            this.RowProcessing(newRow, gridTo.Columns.Contains("Up"));

            gridTo.Rows.Add(newRow);
            // Removal shifts later rows of the source grid down by one, which CreateProposal's
            // second loop relies on.
            row.Remove();
        }

        /// <summary>
        /// Moves every open invoice that is due for its next reminder level into the proposal. The
        /// first pass chooses candidates and sums their balances per party. The second pass moves
        /// the candidates of each party whose total is not negative.
        /// </summary>
        private void CreateProposal()
        {
            int i = 0;
            // Holds the picker value here, but inside the loop the variable is reused as each
            // invoice's computed date.
            DateTime valueDate    = dtp_ValueDate.Value;
            // The reference date without time of day; each invoice's comparison date is also cut
            // to its date part.
            DateTime valueDateNow = valueDate.Date;
            bool isWithoutReminder      = chb_WithoutReminder.Checked;
            bool isAllOpenInvoices      = chb_AllOpenInvoices.Checked;
            decimal reminderAmount      = this.de_ReminderAmount.DecimalValue;

            ArrayList overdued_Parties = new ArrayList();

            //Alle Firmen welche offene Rechnungen haben ermitteln, für welche gemahnt werden kann
            this.CheckOverduedInvoicesOnParty(ref overdued_Parties, dg_ReminderProposal,     valueDateNow);
            // Collects each party with at least one overdue invoice in either grid, for the "all
            // open invoices" rule below.
            this.CheckOverduedInvoicesOnParty(ref overdued_Parties, dg_ReminderOpenInvoices, valueDateNow);

            this.dg_ReminderOpenInvoices.BeginUpdate();
            this.dg_ReminderProposal.BeginUpdate();
            this.dg_ReminderOpenInvoices.BeginRefresh();
            this.dg_ReminderProposal.BeginRefresh();


            //Alle offenen Rechnungen welche fällig sind für dund Vorschlag ermitteln
            List<TzRow> convertible_Rows = new List<TzRow>();
            // Sum of balance per party over the chosen invoices only, used to hold back parties
            // whose net balance is negative.
            Dictionary<int, decimal> balancePerParty = new Dictionary<int, decimal>();

            // Rows are only collected here; moving them inside this loop would shift the indexes
            // it walks.
            for (; i < dg_ReminderOpenInvoices.Rows.Count; i++)
            {
                TzReminderInvoiceInfo invoiceInfo = dg_ReminderOpenInvoices.Rows[i].Tag as TzReminderInvoiceInfo;
                
                // A debtor-level block always excludes the invoice; an invoice-level block
                // excludes it only when chb_WithoutReminder is unchecked.
                bool isWithoutReminderCondition = !invoiceInfo["debtorNoReminders"].BooleanValue
                                                && (!invoiceInfo["noReminders"].BooleanValue || isWithoutReminder);
                decimal balance                 = invoiceInfo["balance"].DecimalValue;
                // A threshold of 0 lets every balance pass; with 10, a balance of 10 fails and
                // 10.01 passes.
                bool belowReminderAmountValue   = (reminderAmount == 0 || reminderAmount < balance);
                
                //#20841 Ermittle det. Zahlungsvereinbarung
                int reminderLevelOld            = invoiceInfo["currentReminder"].IntValue;
                // Next level is current + 1. Levels 0 and 1 count from dueDate and higher levels
                // from lastReminderDate, each plus reminderFees[level] days. Example: current 0,
                // due 1 March, reminderFees[1] = 10 gives 11 March, which is not overdue on a
                // value date of 10 March.
                int reminderLevelNew            = reminderLevelOld + 1;
                bool isFirstOrSecondReminder    = (reminderLevelNew == 0) || (reminderLevelNew == 1);
                int day_Offset                  = (this.reminderFees.Contains(reminderLevelNew) 
                                                ? ((int)this.reminderFees[reminderLevelNew]) 
                                                : 0);
                DateTime compareDate;

                if (!isFirstOrSecondReminder)
                {
                    valueDate     = invoiceInfo["lastReminderDate"].DateTimeValue;
                    valueDate     = valueDate.AddDays(day_Offset);
                    compareDate   = valueDate.Date;
                }
                else
                {
                    //#20841: 1. Mahnung
                    valueDate     = invoiceInfo["dueDate"].DateTimeValue;
                    valueDate = valueDate.AddDays(day_Offset);
                    compareDate   = valueDate.Date;
                }

                // Overdue when the comparison date is on or before the value date, or when
                // chb_AllOpenInvoices is checked and the party has another overdue invoice.
                bool overdued_Condition = (compareDate <= valueDateNow)       //#20841 Ggfs. Tage Offset hinzurechnen
                                        || (isAllOpenInvoices && overdued_Parties.Contains(invoiceInfo["partyFID"].IntValue));

                //#20841: Jeder aktuellen Mahnstufe zugehörig?                
                if ((reminderLevelNew > 1) 
                &&  (invoiceInfo["dueDate"].DateTimeValue > valueDateNow)) 
                {
                    //#17534 Ermöglicht Rückstellung von Mahnstufen
                    overdued_Condition  = false; //Vorerst vollständig aussetzen
                }


                int partyFID = invoiceInfo["partyFID"].IntValue;
                // Rows where balanceFC is 0 while balance is not 0 are excluded by the test below;
                // rows with balance 0 are not excluded here.
                bool isFirstReminder  = invoiceInfo["balance"].DecimalValue == 0;
                bool isSecondReminder = invoiceInfo["balanceFC"].DecimalValue == 0 && !isFirstReminder;

                if (isWithoutReminderCondition && 
                    overdued_Condition &&
                    belowReminderAmountValue &&
                    !isSecondReminder)
            {
                    if (!balancePerParty.ContainsKey(partyFID))
                    {
                        balancePerParty.Add(partyFID, 0);
                    }
                    // Summed in balance, while the grid shows balanceFC; negative balances, such
                    // as credit notes, lower the party total.
                    balancePerParty[partyFID] += invoiceInfo["balance"].DecimalValue;

                    convertible_Rows.Add(dg_ReminderOpenInvoices.Rows[i]);
                }
            }

            // The index advances only when a row stays; after AddInvoice removes a row, the next
            // one moves into slot i.
            for(i = 0; i < dg_ReminderOpenInvoices.Rows.Count; )
            {
                TzRow row = dg_ReminderOpenInvoices.Rows[i];

                int partyFID = (row.Tag as TzReminderInvoiceInfo)["partyFID"].IntValue;
                
                //Foldout für alle bereits hinzugefügten Rechnungen der ermittelten Firmen
                if (convertible_Rows.Contains(row) && balancePerParty[partyFID] >= 0)
                {
                    this.AddInvoice(row, dg_ReminderOpenInvoices, dg_ReminderProposal);
                    continue;
                }

                i++;
            }

            dg_ReminderOpenInvoices.EndRefresh();
            dg_ReminderProposal.EndRefresh();

            dg_ReminderOpenInvoices.EndUpdate();
            dg_ReminderProposal.EndUpdate();

            // Rows may have moved, so the save button state is recomputed.
            this.CheckCanSave();
        }

        #endregion

        #region Component Designer generated code

        //------------------------------------------------------------------
        protected override void InitForm()
        //------------------------------------------------------------------
        {
            // The base setup and the designer controls come first; the grid columns below are
            // added to grids that InitializeComponent creates.
            base.InitForm();
            InitializeComponent();
            //
            // pb_Up
            //
            pb_Up = new TzGridPictureButton();
            // The arrow buttons move the selected row of their grid; pb_Up sits in the
            // open-invoices grid and pb_Down in the proposal grid.
            pb_Up.Click += new System.EventHandler(pb_Up_Click);

            // The images load from resources embedded in the executing assembly.
            this.pb_Up.Image = new Bitmap(Assembly.GetExecutingAssembly(). 
                             GetManifestResourceStream("PelvaTor.Resources.Icons." +
                             "upArrow.jpg"));
            //
            // pb_Down
            //
            pb_Down = new TzGridPictureButton();
            pb_Down.Click += new System.EventHandler(pb_Down_Click);

            this.pb_Down.Image = new Bitmap(Assembly.GetExecutingAssembly().
                               GetManifestResourceStream("PelvaTor.Resources.Icons." +
                               "downArrow.jpg"));
            //
            // dp_Down
            //
            dp_Down = new TzGridDatePicker();
            //
            // dp_Up
            //
            dp_Up = new TzGridDatePicker();
            //
            // ne_UpBalance
            //
            ne_UpBalance = new TzGridNumberEdit();
            ne_UpBalance.InputType = TzInputType.Decimal;
            //
            // ne_UpTotal
            //
            ne_UpTotal = new TzGridNumberEdit();
            ne_UpTotal.InputType = TzInputType.Decimal;
            //
            // ne_DownBalance
            //
            ne_DownBalance = new TzGridNumberEdit();
            ne_DownBalance.InputType = TzInputType.Decimal;
            //
            // ne_DownTotal
            //
            ne_DownTotal = new TzGridNumberEdit();
            ne_DownTotal.InputType = TzInputType.Decimal;
            //
            // chb_NoReminder
            //
            chb_NoReminder = new TzGridCheckBox();
            //
            TzGridNumberEdit ne  = new TzGridNumberEdit();
            ne.InputType         = TzInputType.Integer;

            // Proposal columns are all read-only except the arrow column; their names must match
            // the keys FillRow writes and AddInvoice copies.
            TzColumn col     = new TzColumn("InvNo", "Inv.#");
            col.Width        = 40;
            col.AllowEdit    = false;
            col.EditControl  = ne;

            dg_ReminderProposal.Columns.Add(col, -1);

            col              = new TzColumn("freeInvoiceNum", "Free Inv.#");
            col.Width        = 35;
            col.AllowEdit    = false;
            col.CaptionID    = 109237;
            // Hidden in both grids but still filled by FillRow and copied by AddInvoice.
            col.Visible      = false;

            dg_ReminderProposal.Columns.Add(col, -1);

            col              = new TzColumn("partyNum", "Deb.#");
            col.Width        = 40;
            col.AllowEdit    = false;
            col.EditControl  = ne;

            dg_ReminderProposal.Columns.Add(col, -1);

            col              = new TzColumn("freePartyNum", "Free #");
            col.Width        = 40;
            col.AllowEdit    = false;

            dg_ReminderProposal.Columns.Add(col, -1);

            col              = new TzColumn("ShortName", "Short Name");
            col.Width        = 70;
            col.AllowEdit    = false;

            dg_ReminderProposal.Columns.Add(col, -1);

            col              = new TzColumn("PartyName", "Name");
            col.Width        = 70;
            col.AllowEdit    = false;

            dg_ReminderProposal.Columns.Add(col, -1);

            col              = new TzColumn("DueDate", "Due Date");
            col.Width        = 60;
            col.AllowEdit    = false;
            col.EditControl  = dp_Up;

            dg_ReminderProposal.Columns.Add(col, -1);

            col              = new TzColumn("Text", "Text");
            col.AllowEdit    = false;
            col.Width        = 80;

            dg_ReminderProposal.Columns.Add(col, -1);

            col               = new TzColumn("Total", "Total");
            col.Width         = 60;
            col.EditControl   = ne_DownTotal;
            col.AllowEdit     = false;
            col.TextAlign     = HorizontalAlignment.Right;

            dg_ReminderProposal.Columns.Add(col, -1);

            col               = new TzColumn("Balance", "Balance");
            col.Width         = 60;
            col.TextAlign     = HorizontalAlignment.Right;
            col.EditControl   = ne_UpBalance;
            col.AllowEdit     = false;

            dg_ReminderProposal.Columns.Add(col, -1);

            col               = new TzColumn("Currency", "Cur.");
            col.Width         = 40;
            col.AllowEdit     = false;

            dg_ReminderProposal.Columns.Add(col, -1);

            col               = new TzColumn("Level", "Curr. Reminder");
            col.Width         = 80;
            col.TextAlign     = HorizontalAlignment.Right;
            col.AllowEdit     = false;
            col.EditControl   = ne;

            dg_ReminderProposal.Columns.Add(col, -1);

            col               = new TzColumn("noReminders", "NoReminders");
            col.Width         = 55;
            col.EditControl   = chb_NoReminder;
            col.AllowResize   = true;
            col.AllowEdit     = false;

            dg_ReminderProposal.Columns.Add(col, -1);

            // The "Down" column exists only in this grid; RowProcessing makes it the one editable
            // cell of each proposal row.
            col               = new TzColumn("Down", "");
            col.Width         = 20;
            col.EditControl   = pb_Down;
            col.AllowResize   = false;

            dg_ReminderProposal.Columns.Add(col, -1);
            //
            // dg_ReminderOpenInvoices
            //
            col               = new TzColumn("InvNo", "Inv.#");
            col.Width         = 40;
            col.EditControl   = ne;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col               = new TzColumn("freeInvoiceNum", "Free Inv.#");
            col.Width         = 35;
            col.CaptionID     = 109237;
            col.Visible       = false;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col               = new TzColumn("partyNum", "Deb.#");
            col.Width         = 40;
            col.EditControl   = ne;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col               = new TzColumn("freePartyNum", "Free #");
            col.Width         = 40;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col               = new TzColumn("ShortName", "Short Name");
            col.Width         = 70;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col               = new TzColumn("PartyName", "Name");
            col.Width         = 70;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col               = new TzColumn("DueDate", "Due Date");
            col.Width         = 60;
            col.EditControl   = dp_Down;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col               = new TzColumn("Text", "Text");
            col.Width         = 80;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col               = new TzColumn("Total", "Total");
            col.Width         = 60;
            col.EditControl   = ne_DownTotal;
            col.TextAlign     = HorizontalAlignment.Right;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col                     = new TzColumn("Balance", "Balance");
            col.Width               = 60;
            col.TextAlign           = HorizontalAlignment.Right;
            col.EditControl         = ne_DownBalance;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col                     = new TzColumn("Currency", "Cur.");
            col.Width               = 40;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col                     = new TzColumn("Level", "Curr. Reminder");
            col.Width               = 80;
            col.TextAlign           = HorizontalAlignment.Right;
            col.EditControl         = ne;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            col                     = new TzColumn("noReminders", "NoReminders");
            col.Width               = 55;
            col.EditControl         = chb_NoReminder;
            col.AllowResize         = true;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            // "Up" exists only in this grid, which is how AddInvoice tells the two grids apart.
            col                     = new TzColumn("Up", "");
            col.Width               = 20;
            col.EditControl         = pb_Up;
            col.AllowResize         = false;

            dg_ReminderOpenInvoices.Columns.Add(col, -1);

            // The arrow cell of the search row is hidden and locked, since it has no invoice to
            // move.
            dg_ReminderOpenInvoices.RowSearch["Up"].Editable = false;
            dg_ReminderOpenInvoices.RowSearch["Up"].Visible  = false;

            // Runs after all columns exist; it pairs with the SaveConfig calls in OnClosing.
            dg_ReminderOpenInvoices.LoadConfig(false);
            dg_ReminderProposal.LoadConfig(false);
        }

        //------------------------------------------------------------------
        protected override void DoneForm()
        //------------------------------------------------------------------
        {
            // Each grid and editor created in InitForm is disposed and set to null, and the null
            // checks make a second call skip them.
            base.DoneForm();

            if( dg_ReminderOpenInvoices != null )
            {
                dg_ReminderOpenInvoices.Dispose();
                dg_ReminderOpenInvoices = null;
            }

            if( dg_ReminderProposal != null )
            {
                dg_ReminderProposal.Dispose();
                dg_ReminderProposal = null;
            }

            if( pb_Up != null )
            {
                pb_Up.Dispose();
                pb_Up = null;
            }

            if( pb_Down != null )
            {
                pb_Down.Dispose();
                pb_Down = null;
            }

            if( dp_Down != null )
            {
                dp_Down.Dispose();
                dp_Down = null;
            }

            if( dp_Up != null )
            {
                dp_Up.Dispose();
                dp_Up = null;
            }

            if( ne_UpBalance != null )
            {
                ne_UpBalance.Dispose();
                ne_UpBalance = null;
            }

            if( ne_UpTotal != null )
            {
                ne_UpTotal.Dispose();
                ne_UpTotal = null;
            }

            if( ne_DownBalance != null )
            {
                ne_DownBalance.Dispose();
                ne_DownBalance = null;
            }

            if( ne_DownTotal != null )
            {
                ne_DownTotal.Dispose();
                ne_DownTotal = null;
            }

            if( chb_NoReminder != null )
            {
                chb_NoReminder.Dispose();
                chb_NoReminder = null;
            }
        }

        //------------------------------------------------------------------
        protected override void Localization()
        //------------------------------------------------------------------
        {
            base.Localization();

            // Captions come from text IDs; the column lookups below use the names added in
            // InitForm.
            TextID = 51416;

            lbl_Proposal.TextID = 51400;
            lbl_Open.TextID = 51401;
            btn_CreateProposal.TextID = 51402;
            lbl_ValueDate.TextID = 51403;
            chb_WithoutReminder.TextID = 51406;
            chb_AllOpenInvoices.TextID = 51408;
            btn_Print.TextID = 52022;
            chb_Printed.TextID = 52023;
            lbl_Debtor.TextID = 51415;
            btn_Texts.TextID = 51417;
            lbl_ReminderAmount.TextID = 51418;
            btn_SaveReminder.TextID = 51419;
            lbl_Date.TextID = 51420;

            dg_ReminderProposal.Columns["InvNo"          ].CaptionID = 51422;
            dg_ReminderProposal.Columns["partyNum"       ].CaptionID = 51421;
            dg_ReminderProposal.Columns["freePartyNum"   ].CaptionID = 51433;
            dg_ReminderProposal.Columns["ShortName"      ].CaptionID = 51423;
            dg_ReminderProposal.Columns["PartyName"      ].CaptionID = 51434;
            dg_ReminderProposal.Columns["DueDate"        ].CaptionID = 51426;
            dg_ReminderProposal.Columns["Currency"       ].CaptionID = 51424;
            dg_ReminderProposal.Columns["Total"          ].CaptionID = 51425;
            dg_ReminderProposal.Columns["Balance"        ].CaptionID = 51427;
            dg_ReminderProposal.Columns["Text"           ].CaptionID = 51428;
            dg_ReminderProposal.Columns["Level"          ].CaptionID = 51429;
            dg_ReminderProposal.Columns["Down"           ].CaptionID = 51432;
            dg_ReminderProposal.Columns["noReminders"    ].CaptionID = 51430;

            // Immer der gleiche Text ist in 2 verschiedenen Grids
            dg_ReminderOpenInvoices.Columns["noReminders"    ].CaptionID = 51430;
            dg_ReminderOpenInvoices.Columns["InvNo"          ].CaptionID = 51422;
            dg_ReminderOpenInvoices.Columns["partyNum"       ].CaptionID = 51421;
            dg_ReminderOpenInvoices.Columns["freePartyNum"   ].CaptionID = 51433;
            dg_ReminderOpenInvoices.Columns["ShortName"      ].CaptionID = 51423;
            dg_ReminderOpenInvoices.Columns["PartyName"      ].CaptionID = 51434;
            dg_ReminderOpenInvoices.Columns["DueDate"        ].CaptionID = 51426;
            dg_ReminderOpenInvoices.Columns["Currency"       ].CaptionID = 51424;
            dg_ReminderOpenInvoices.Columns["Total"          ].CaptionID = 51425;
            dg_ReminderOpenInvoices.Columns["Balance"        ].CaptionID = 51427;
            dg_ReminderOpenInvoices.Columns["Text"           ].CaptionID = 51428;
            dg_ReminderOpenInvoices.Columns["Level"          ].CaptionID = 51429;

            dg_ReminderOpenInvoices.Columns["Up"             ].CaptionID = 51431;
            lbl_ConsideredUntil.TextID = 52021;
        }

        //------------------------------------------------------------------
        protected override void OnClosing(CancelEventArgs e)
        //------------------------------------------------------------------
        {
            // Counterpart of the settings Load in Init and the LoadConfig calls in InitForm, run
            // on every close path.
            TzClient.ClientConfig.ReminderFormSettings.Save(this);
            dg_ReminderOpenInvoices.SaveConfig(false);
            dg_ReminderProposal.SaveConfig(false);
            base.OnClosing(e);
        }

        //------------------------------------------------------------------
        protected override bool ProcessCmdKey(ref Message msg,
                                              Keys keyData)
        //------------------------------------------------------------------
        {
            // Escape closes the form without saving the proposal.
            if( keyData == Keys.Escape )
            {
                this.Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }//ProcessCmdKey

        //------------------------------------------------------------------
        #endregion Component Designer generated code

        #region GUI Events

        private void pb_Up_Click(object sender, EventArgs e)
        {
            // Moves the selected open invoice into the proposal, then refreshes the save button.
            this.AddInvoice(dg_ReminderOpenInvoices.SelectedRow, dg_ReminderOpenInvoices, dg_ReminderProposal);
            CheckCanSave();
        }

        private void pb_Down_Click(object sender, EventArgs e)
        {
            // Moves the selected proposal row back to the open invoices, then refreshes the save
            // button.
            AddInvoice(dg_ReminderProposal.SelectedRow, dg_ReminderProposal, dg_ReminderOpenInvoices);

            CheckCanSave();
        }
        
        /// <summary>
        /// Adds each party that has at least one invoice whose next-level comparison date is on or
        /// before valueDateNow. It uses the same date rule as CreateProposal, but without that
        /// method's other filters or its not-yet-due rule.
        /// </summary>
        private void CheckOverduedInvoicesOnParty(ref ArrayList parties, TzGrid grid, DateTime valueDateNow)
        {
            foreach (TzRow row in grid.Rows)
            {
                TzReminderInvoiceInfo invoiceInfo = row.Tag as TzReminderInvoiceInfo;
                
                //Wehn Firme nocht nicht bereits in Liste zu finden, prüfe OpenInvoices
                int partyFID = invoiceInfo["partyFID"].IntValue;
                // A party already listed is skipped, so the list holds no duplicates and later
                // invoices of it are not checked.
                if (!parties.Contains(partyFID))
                {
                    //#20841 Ggfs. Zeitliches Offset berücksichtigen
                    int reminderLevel   = invoiceInfo["currentReminder"].IntValue + 1;
                    bool isFirstOrSecondReminder = reminderLevel == 0 || reminderLevel == 1;
                    int day_Offset = this.reminderFees.Contains(reminderLevel) ? (int)this.reminderFees[reminderLevel] : 0;
                    DateTime compareDate;

                    if (!isFirstOrSecondReminder) //Erste 2 Mahnungen gehören zur Rechnung
                    {
                        compareDate = invoiceInfo["lastReminderDate"].DateTimeValue;
                        compareDate = compareDate.AddDays(day_Offset);
                        compareDate = compareDate.Date;
                    }
                    else
                    {
                        //#20841 1. Mahnung
                        compareDate  = invoiceInfo["dueDate"].DateTimeValue;
                        compareDate = compareDate.AddDays(day_Offset);
                        compareDate = compareDate.Date;
                    }


                    // Example: lastReminderDate 1 March with a 14-day offset gives 15 March, which
                    // counts on a value date of 15 March or later.
                    if (compareDate <= valueDateNow)
                    {
                        parties.Add(partyFID);
                    }
                }
            }
        }
        /// <summary>
        /// Click handlers wired in InitializeComponent forward to the methods above.
        /// </summary>
        private void btn_CreateProposal_Click(object sender, EventArgs e)
        {
            this.CreateProposal();
        }

        private void btn_SaveTransaction_Click(object sender, System.EventArgs e)
        {
            this.SaveTransaction();
        }

        private void btn_Print_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes the current threshold back to the server as a default each time the field loses
        /// focus. defEnum and defTable are fixed numbers naming the setting.
        /// </summary>
        private void de_ReminderAmount_Leave(object sender, EventArgs e)
        {
            //Setze neuen DefaultValue für NoReminderAmount
            TzQuery query = new TzQuery(this, TzCommand.ProcessIsDefault);

            DataTable dt_IsDefault = query.DS.Tables.Add("IsDefault");

            dt_IsDefault.Columns.Add("defEnum"   ,typeof(int    ));
            dt_IsDefault.Columns.Add("defTable"  ,typeof(int    ));
            dt_IsDefault.Columns.Add("defValue"  ,typeof(decimal));

            DataRow row = dt_IsDefault.NewRow();
            row["defEnum"]   = 19;
            row["defTable"]  = 47;
            row["defValue"]  = de_ReminderAmount.DecimalValue;

            dt_IsDefault.Rows.Add(row);
            TzClient.Manager.ProcessQuery(query);
        }

        private void dg_Proposal_MouseDoubleClicked(object sender, EventArgs e)
        {
            // The null check keeps a double-click on an empty area from moving anything.
            if( dg_ReminderProposal.SelectedRow != null )
            {
                pb_Down_Click(null, e);
            }
        }

        /// <summary>
        /// Deleted proposal rows are not returned to the open-invoices grid; only the save state is
        /// recomputed.
        /// </summary>
        private void dg_ReminderProposal_AfterRowsDeleted(TzRow[] rows)
        {
            this.CheckCanSave();
        }

        /// <summary>
        /// The null check keeps a double-click on an empty area from moving anything.
        /// </summary>
        private void dg_openInvoices_MouseDoubleClicked(object sender, EventArgs e)
        {
            if( dg_ReminderOpenInvoices.SelectedRow != null )
            {
                pb_Up_Click(null, e);
            }
        }

        /// <summary>
        /// Reads the reminder levels and, on success, opens the texts dialog modally on that
        /// DataSet; the reply query is disposed on both paths.
        /// </summary>
        private void btn_Texts_Click(object sender, EventArgs e)
        {
            TzQuery tempQuery = new TzQuery(this, (IWin32Window)this, TzCommand.ReadReminderLevels);

            TzQuery clientQuery = TzClient.Manager.ProcessQuery(tempQuery, false);

            if (clientQuery.Result == TzCommandError.NoError)
            {
                TzFormReminderTexts frmTexts = new TzFormReminderTexts(clientQuery.DS, true, null);

                frmTexts.ShowDialog(this);

                frmTexts.Dispose();
            }

            clientQuery.Dispose();
        }
        //------------------------------------------------------------------
        #endregion GUI Events

        #region InitializeComponent

        private void InitializeComponent()
        {
            this.pnl_Up = new System.Windows.Forms.Panel();
            this.pnl_ShowData = new System.Windows.Forms.Panel();
            this.tb_Debtor = new PelriDor.TzTextBox();
            this.tb_PartyNum = new PelriDor.TzTextBox();
            this.lbl_Debtor = new PelriDor.TzLabel();
            this.chb_Printed = new PelriDor.TzCheckBox();
            this.pnl_General = new System.Windows.Forms.Panel();
            this.de_ReminderAmount = new PelriDor.TzTextBox();
            this.lbl_ReminderAmount = new PelriDor.TzLabel();
            this.chb_WithoutReminder = new PelriDor.TzCheckBox();
            this.chb_AllOpenInvoices = new PelriDor.TzCheckBox();
            this.lbl_ConsideredUntil = new PelriDor.TzLabel();
            this.dtp_ConsideredUntil = new PelriDor.TzDateTimePicker();
            this.line1 = new PelriDor.Line();
            this.line2 = new PelriDor.Line();
            this.btn_Print = new PelriDor.TzButton();
            this.btn_SaveReminder = new PelriDor.TzButton();
            this.lbl_Date = new PelriDor.TzLabel();
            this.dtp_documentDate = new PelriDor.TzDateTimePicker();
            this.btn_Texts = new PelriDor.TzButton();
            this.btn_CreateProposal = new PelriDor.TzButton();
            this.lbl_ValueDate = new PelriDor.TzLabel();
            this.dtp_ValueDate = new PelriDor.TzDateTimePicker();
            this.pnl_Grid_Up = new System.Windows.Forms.Panel();
            this.dg_ReminderProposal = new PelriDor.TzGrid();
            this.lbl_Proposal = new PelriDor.TzLabel();
            this.pnl_Grid_Down = new System.Windows.Forms.Panel();
            this.dg_ReminderOpenInvoices = new PelriDor.TzGrid();
            this.lbl_Open = new PelriDor.TzLabel();
            this.pnl_Grids = new System.Windows.Forms.Panel();
            this.reminderSplitter = new System.Windows.Forms.Splitter();

            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panel_Editor.SuspendLayout();
            this.pnl_Up.SuspendLayout();
            this.pnl_ShowData.SuspendLayout();
            this.pnl_General.SuspendLayout();
            this.pnl_Grid_Up.SuspendLayout();
            this.pnl_Grid_Down.SuspendLayout();
            this.pnl_Grids.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(643, 363);
            this.toolStripContainer.Size             = new System.Drawing.Size(643, 411);
            this.toolStripContainer.BottomToolStripPanelVisible = true;
            this.toolStripContainer.LeftToolStripPanelVisible = true;
            this.toolStripContainer.RightToolStripPanelVisible = true;
            this.toolStripContainer.TabIndex = 0;
            this.toolStripContainer.TopToolStripPanelVisible = true;
            // 
            // panel_Editor
            // 
            this.panel_Editor.Controls.Add(this.pnl_Grids);
            this.panel_Editor.Controls.Add(this.pnl_Up);
            this.panel_Editor.Size = new System.Drawing.Size(643, 363);
            // 
            // pnl_Up
            // 
            this.pnl_Up.Controls.Add(this.pnl_ShowData);
            this.pnl_Up.Controls.Add(this.pnl_General);
            this.pnl_Up.Controls.Add(this.lbl_ConsideredUntil);
            this.pnl_Up.Controls.Add(this.dtp_ConsideredUntil);
            this.pnl_Up.Controls.Add(this.line1);
            this.pnl_Up.Controls.Add(this.line2);
            this.pnl_Up.Controls.Add(this.btn_Print);
            this.pnl_Up.Controls.Add(this.btn_SaveReminder);
            this.pnl_Up.Controls.Add(this.lbl_Date);
            this.pnl_Up.Controls.Add(this.dtp_documentDate);
            this.pnl_Up.Controls.Add(this.btn_Texts);
            this.pnl_Up.Controls.Add(this.btn_CreateProposal);
            this.pnl_Up.Controls.Add(this.lbl_ValueDate);
            this.pnl_Up.Controls.Add(this.dtp_ValueDate);
            this.pnl_Up.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Up.Location = new System.Drawing.Point(0, 0);
            this.pnl_Up.Name = "pnl_Up";
            this.pnl_Up.Size = new System.Drawing.Size(643, 123);
            this.pnl_Up.TabIndex = 0;
            // 
            // pnl_ShowData
            // 
            this.pnl_ShowData.Controls.Add(this.tb_Debtor);
            this.pnl_ShowData.Controls.Add(this.tb_PartyNum);
            this.pnl_ShowData.Controls.Add(this.lbl_Debtor);
            this.pnl_ShowData.Controls.Add(this.chb_Printed);
            this.pnl_ShowData.Location = new System.Drawing.Point(249, 0);
            this.pnl_ShowData.Name = "pnl_ShowData";
            this.pnl_ShowData.Size = new System.Drawing.Size(204, 90);
            this.pnl_ShowData.TabIndex = 8;
            // 
            // tb_Debtor
            // 
            this.tb_Debtor.AllowPaste = true;
            this.tb_Debtor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Debtor.Location = new System.Drawing.Point(6, 41);
            this.tb_Debtor.Name = "tb_Debtor";
            this.tb_Debtor.ReadOnly = true;
            this.tb_Debtor.Size = new System.Drawing.Size(186, 20);
            this.tb_Debtor.TabIndex = 2;
            this.tb_Debtor.TabStop = false;
            // 
            // tb_PartyNum
            // 
            this.tb_PartyNum.AllowPaste = true;
            this.tb_PartyNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_PartyNum.Location = new System.Drawing.Point(115, 12);
            this.tb_PartyNum.Name = "tb_PartyNum";
            this.tb_PartyNum.ReadOnly = true;
            this.tb_PartyNum.Size = new System.Drawing.Size(77, 20);
            this.tb_PartyNum.TabIndex = 1;
            this.tb_PartyNum.TabStop = false;
            this.tb_PartyNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbl_Debtor
            // 
            this.lbl_Debtor.AutoEllipsis = false;
            this.lbl_Debtor.Location = new System.Drawing.Point(5, 10);
            this.lbl_Debtor.Name = "lbl_Debtor";
            this.lbl_Debtor.Size = new System.Drawing.Size(104, 23);
            this.lbl_Debtor.TabIndex = 0;
            this.lbl_Debtor.Text = "Debtor";
            this.lbl_Debtor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Debtor.TextID = 0;
            this.lbl_Debtor.TooltipText = "";
            // 
            // chb_Printed
            // 
            this.chb_Printed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_Printed.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_Printed.Location = new System.Drawing.Point(10, 71);
            this.chb_Printed.Name = "chb_Printed";
            this.chb_Printed.Size = new System.Drawing.Size(182, 18);
            this.chb_Printed.TabIndex = 3;
            this.chb_Printed.TabStop = false;
            this.chb_Printed.Text = "Confirmed";
            this.chb_Printed.TextID = 0;
            // 
            // pnl_General
            // 
            this.pnl_General.Controls.Add(this.de_ReminderAmount);
            this.pnl_General.Controls.Add(this.lbl_ReminderAmount);
            this.pnl_General.Controls.Add(this.chb_WithoutReminder);
            this.pnl_General.Controls.Add(this.chb_AllOpenInvoices);
            this.pnl_General.Location = new System.Drawing.Point(249, 0);
            this.pnl_General.Name = "pnl_General";
            this.pnl_General.Size = new System.Drawing.Size(203, 90);
            this.pnl_General.TabIndex = 9;
            // 
            // de_ReminderAmount
            // 
            this.de_ReminderAmount.AllowPaste = true;
            this.de_ReminderAmount.InputType = PelriDor.TzInputType.Decimal;
            this.de_ReminderAmount.Location = new System.Drawing.Point(126, 69);
            this.de_ReminderAmount.Name = "de_ReminderAmount";
            this.de_ReminderAmount.Size = new System.Drawing.Size(75, 20);
            this.de_ReminderAmount.TabIndex = 3;
            this.de_ReminderAmount.Text = "0,00";
            this.de_ReminderAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.de_ReminderAmount.Visible = false;
            this.de_ReminderAmount.Leave += new System.EventHandler(this.de_ReminderAmount_Leave);
            // 
            // lbl_ReminderAmount
            // 
            this.lbl_ReminderAmount.AutoEllipsis = false;
            this.lbl_ReminderAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_ReminderAmount.Location = new System.Drawing.Point(5, 70);
            this.lbl_ReminderAmount.Name = "lbl_ReminderAmount";
            this.lbl_ReminderAmount.Size = new System.Drawing.Size(115, 18);
            this.lbl_ReminderAmount.TabIndex = 2;
            this.lbl_ReminderAmount.Text = "Reminder Amount";
            this.lbl_ReminderAmount.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lbl_ReminderAmount.TextID = 0;
            this.lbl_ReminderAmount.TooltipText = "";
            this.lbl_ReminderAmount.Visible = false;
            // 
            // chb_WithoutReminder
            // 
            this.chb_WithoutReminder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_WithoutReminder.Checked = true;
            this.chb_WithoutReminder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_WithoutReminder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_WithoutReminder.Location = new System.Drawing.Point(8, 9);
            this.chb_WithoutReminder.Name = "chb_WithoutReminder";
            this.chb_WithoutReminder.Size = new System.Drawing.Size(183, 24);
            this.chb_WithoutReminder.TabIndex = 0;
            this.chb_WithoutReminder.TabStop = false;
            this.chb_WithoutReminder.Text = "Incl. no reminder Invoices";
            this.chb_WithoutReminder.TextID = 0;
            // 
            // chb_AllOpenInvoices
            // 
            this.chb_AllOpenInvoices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_AllOpenInvoices.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AllOpenInvoices.Location = new System.Drawing.Point(8, 38);
            this.chb_AllOpenInvoices.Name = "chb_AllOpenInvoices";
            this.chb_AllOpenInvoices.Size = new System.Drawing.Size(183, 24);
            this.chb_AllOpenInvoices.TabIndex = 1;
            this.chb_AllOpenInvoices.TabStop = false;
            this.chb_AllOpenInvoices.Text = "All Open Invoices";
            this.chb_AllOpenInvoices.TextID = 0;
            // 
            // lbl_ConsideredUntil
            // 
            this.lbl_ConsideredUntil.AutoEllipsis = false;
            this.lbl_ConsideredUntil.Location = new System.Drawing.Point(3, 67);
            this.lbl_ConsideredUntil.Name = "lbl_ConsideredUntil";
            this.lbl_ConsideredUntil.Size = new System.Drawing.Size(132, 23);
            this.lbl_ConsideredUntil.TabIndex = 4;
            this.lbl_ConsideredUntil.Text = "Payments consid. until";
            this.lbl_ConsideredUntil.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ConsideredUntil.TextID = 0;
            this.lbl_ConsideredUntil.TooltipText = "";
            // 
            // dtp_ConsideredUntil
            // 
            this.dtp_ConsideredUntil.Location = new System.Drawing.Point(139, 69);
            this.dtp_ConsideredUntil.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_ConsideredUntil.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_ConsideredUntil.Name = "dtp_ConsideredUntil";
            this.dtp_ConsideredUntil.ReadOnly = false;
            this.dtp_ConsideredUntil.Size = new System.Drawing.Size(96, 21);
            this.dtp_ConsideredUntil.TabIndex = 5;
            this.dtp_ConsideredUntil.Value = new System.DateTime(2004, 12, 8, 0, 0, 0, 0);
            // 
            // line1
            // 
            this.line1.Caption = "";
            this.line1.LineColor = System.Drawing.Color.Black;
            this.line1.LineOrientation = PelriDor.LineOrientation.Vertical;
            this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line1.LineWidth = 1;
            this.line1.Location = new System.Drawing.Point(459, 9);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(8, 81);
            this.line1.TabIndex = 10;
            this.line1.TextID = 0;
            // 
            // line2
            // 
            this.line2.Caption = "";
            this.line2.LineColor = System.Drawing.Color.Black;
            this.line2.LineOrientation = PelriDor.LineOrientation.Vertical;
            this.line2.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line2.LineWidth = 1;
            this.line2.Location = new System.Drawing.Point(237, 7);
            this.line2.Name = "line2";
            this.line2.Size = new System.Drawing.Size(8, 83);
            this.line2.TabIndex = 7;
            this.line2.TextID = 0;
            // 
            // btn_Print
            // 
            this.btn_Print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Print.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Print.Location = new System.Drawing.Point(487, 67);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new System.Drawing.Size(144, 23);
            this.btn_Print.TabIndex = 13;
            this.btn_Print.Text = "Print";
            this.btn_Print.TextID = 0;
            this.btn_Print.TooltipText = "";
            this.btn_Print.UseVisualStyleBackColor = false;
            this.btn_Print.Visible = false;
            this.btn_Print.Click += new System.EventHandler(this.btn_Print_Click);
            // 
            // btn_SaveReminder
            // 
            this.btn_SaveReminder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SaveReminder.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SaveReminder.Location = new System.Drawing.Point(487, 9);
            this.btn_SaveReminder.Name = "btn_SaveReminder";
            this.btn_SaveReminder.Size = new System.Drawing.Size(144, 23);
            this.btn_SaveReminder.TabIndex = 11;
            this.btn_SaveReminder.Text = "Save";
            this.btn_SaveReminder.TextID = 0;
            this.btn_SaveReminder.TooltipText = "";
            this.btn_SaveReminder.UseVisualStyleBackColor = false;
            this.btn_SaveReminder.Click += new System.EventHandler(this.btn_SaveTransaction_Click);
            // 
            // lbl_Date
            // 
            this.lbl_Date.AutoEllipsis = false;
            this.lbl_Date.Location = new System.Drawing.Point(3, 9);
            this.lbl_Date.Name = "lbl_Date";
            this.lbl_Date.Size = new System.Drawing.Size(132, 23);
            this.lbl_Date.TabIndex = 0;
            this.lbl_Date.Text = "Date";
            this.lbl_Date.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Date.TextID = 0;
            this.lbl_Date.TooltipText = "";
            // 
            // dtp_documentDate
            // 
            this.dtp_documentDate.Location = new System.Drawing.Point(139, 9);
            this.dtp_documentDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_documentDate.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_documentDate.Name = "dtp_documentDate";
            this.dtp_documentDate.ReadOnly = false;
            this.dtp_documentDate.Size = new System.Drawing.Size(96, 21);
            this.dtp_documentDate.TabIndex = 1;
            this.dtp_documentDate.Value = new System.DateTime(2004, 12, 8, 0, 0, 0, 0);
            // 
            // btn_Texts
            // 
            this.btn_Texts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Texts.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Texts.Location = new System.Drawing.Point(487, 38);
            this.btn_Texts.Name = "btn_Texts";
            this.btn_Texts.Size = new System.Drawing.Size(144, 23);
            this.btn_Texts.TabIndex = 12;
            this.btn_Texts.Text = "Set Texts";
            this.btn_Texts.TextID = 0;
            this.btn_Texts.TooltipText = "";
            this.btn_Texts.UseVisualStyleBackColor = false;
            this.btn_Texts.Click += new System.EventHandler(this.btn_Texts_Click);
            // 
            // btn_CreateProposal
            // 
            this.btn_CreateProposal.BackColor = System.Drawing.SystemColors.Control;
            this.btn_CreateProposal.Location = new System.Drawing.Point(6, 94);
            this.btn_CreateProposal.Name = "btn_CreateProposal";
            this.btn_CreateProposal.Size = new System.Drawing.Size(229, 23);
            this.btn_CreateProposal.TabIndex = 6;
            this.btn_CreateProposal.Text = "Create Proposal";
            this.btn_CreateProposal.TextID = 0;
            this.btn_CreateProposal.TooltipText = "";
            this.btn_CreateProposal.UseVisualStyleBackColor = false;
            this.btn_CreateProposal.Click += new System.EventHandler(this.btn_CreateProposal_Click);
            // 
            // lbl_ValueDate
            // 
            this.lbl_ValueDate.AutoEllipsis = false;
            this.lbl_ValueDate.Location = new System.Drawing.Point(3, 38);
            this.lbl_ValueDate.Name = "lbl_ValueDate";
            this.lbl_ValueDate.Size = new System.Drawing.Size(132, 23);
            this.lbl_ValueDate.TabIndex = 2;
            this.lbl_ValueDate.Text = "Value Date";
            this.lbl_ValueDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ValueDate.TextID = 0;
            this.lbl_ValueDate.TooltipText = "";
            // 
            // dtp_ValueDate
            // 
            this.dtp_ValueDate.Location = new System.Drawing.Point(139, 38);
            this.dtp_ValueDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_ValueDate.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_ValueDate.Name = "dtp_ValueDate";
            this.dtp_ValueDate.ReadOnly = false;
            this.dtp_ValueDate.Size = new System.Drawing.Size(96, 21);
            this.dtp_ValueDate.TabIndex = 3;
            this.dtp_ValueDate.Value = new System.DateTime(2004, 12, 8, 0, 0, 0, 0);
            // 
            // pnl_Grid_Up
            // 
            this.pnl_Grid_Up.Controls.Add(this.dg_ReminderProposal);
            this.pnl_Grid_Up.Controls.Add(this.lbl_Proposal);
            this.pnl_Grid_Up.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Grid_Up.Location = new System.Drawing.Point(0, 0);
            this.pnl_Grid_Up.Name = "pnl_Grid_Up";
            this.pnl_Grid_Up.Size = new System.Drawing.Size(643, 123);
            this.pnl_Grid_Up.TabIndex = 1;
            // 
            // dg_ReminderProposal
            // 
            this.dg_ReminderProposal.ActivateFirstCellOnEnter = true;
            this.dg_ReminderProposal.AllowDelete = true;
            this.dg_ReminderProposal.AllowDrop = true;
            this.dg_ReminderProposal.AllowFiltering = true;
            this.dg_ReminderProposal.AllowMultiSelect = true;
            this.dg_ReminderProposal.BackColor = System.Drawing.Color.White;
            this.dg_ReminderProposal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dg_ReminderProposal.CanAddNewRow = false;
            this.dg_ReminderProposal.CanSearch = false;
            this.dg_ReminderProposal.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_ReminderProposal.ConfigActive = false;
            this.dg_ReminderProposal.ConfirmDelete = true;
            this.dg_ReminderProposal.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_ReminderProposal.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_ReminderProposal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_ReminderProposal.DoNotShowCaptionCreateNewRow = false;
            this.dg_ReminderProposal.FirstVisibleRowNumber = 0;
            this.dg_ReminderProposal.LineColor = System.Drawing.Color.LightGray;
            this.dg_ReminderProposal.Location = new System.Drawing.Point(0, 23);
            this.dg_ReminderProposal.Name = "dg_ReminderProposal";
            this.dg_ReminderProposal.ReadOnly = false;
            this.dg_ReminderProposal.RowsCount = 0;
            this.dg_ReminderProposal.RowsCountToSendRequest = 5;
            this.dg_ReminderProposal.ShowExportExcel = true;
            this.dg_ReminderProposal.Size = new System.Drawing.Size(643, 100);
            this.dg_ReminderProposal.Sortable = true;
            this.dg_ReminderProposal.TabIndex = 1;
            this.dg_ReminderProposal.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_ReminderProposal.VirtualSorting = false;
            this.dg_ReminderProposal.AfterRowsDeleted += new PelriDor.RowsEventHandler(this.dg_ReminderProposal_AfterRowsDeleted);
            this.dg_ReminderProposal.MouseDoubleClicked += new System.EventHandler(this.dg_Proposal_MouseDoubleClicked);
            // 
            // lbl_Proposal
            // 
            this.lbl_Proposal.AutoEllipsis = false;
            this.lbl_Proposal.BackColor = System.Drawing.Color.White;
            this.lbl_Proposal.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Proposal.Location = new System.Drawing.Point(0, 0);
            this.lbl_Proposal.Name = "lbl_Proposal";
            this.lbl_Proposal.Size = new System.Drawing.Size(643, 23);
            this.lbl_Proposal.TabIndex = 0;
            this.lbl_Proposal.Text = "Proposed Invoices";
            this.lbl_Proposal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Proposal.TextID = 0;
            this.lbl_Proposal.TooltipText = "";
            // 
            // pnl_Grid_Down
            // 
            this.pnl_Grid_Down.Controls.Add(this.dg_ReminderOpenInvoices);
            this.pnl_Grid_Down.Controls.Add(this.lbl_Open);
            this.pnl_Grid_Down.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Grid_Down.Location = new System.Drawing.Point(0, 123);
            this.pnl_Grid_Down.Name = "pnl_Grid_Down";
            this.pnl_Grid_Down.Size = new System.Drawing.Size(643, 117);
            this.pnl_Grid_Down.TabIndex = 2;
            // 
            // dg_ReminderOpenInvoices
            // 
            this.dg_ReminderOpenInvoices.ActivateFirstCellOnEnter = true;
            this.dg_ReminderOpenInvoices.AllowDelete = true;
            this.dg_ReminderOpenInvoices.AllowDrop = true;
            this.dg_ReminderOpenInvoices.AllowFiltering = true;
            this.dg_ReminderOpenInvoices.AllowMultiSelect = true;
            this.dg_ReminderOpenInvoices.BackColor = System.Drawing.Color.White;
            this.dg_ReminderOpenInvoices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dg_ReminderOpenInvoices.CanAddNewRow = false;
            this.dg_ReminderOpenInvoices.CanSearch = true;
            this.dg_ReminderOpenInvoices.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_ReminderOpenInvoices.ConfigActive = false;
            this.dg_ReminderOpenInvoices.ConfirmDelete = true;
            this.dg_ReminderOpenInvoices.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_ReminderOpenInvoices.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_ReminderOpenInvoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_ReminderOpenInvoices.DoNotShowCaptionCreateNewRow = false;
            this.dg_ReminderOpenInvoices.FirstVisibleRowNumber = 0;
            this.dg_ReminderOpenInvoices.LineColor = System.Drawing.Color.LightGray;
            this.dg_ReminderOpenInvoices.Location = new System.Drawing.Point(0, 23);
            this.dg_ReminderOpenInvoices.Name = "dg_ReminderOpenInvoices";
            this.dg_ReminderOpenInvoices.ReadOnly = false;
            this.dg_ReminderOpenInvoices.RowsCount = 0;
            this.dg_ReminderOpenInvoices.RowsCountToSendRequest = 5;
            this.dg_ReminderOpenInvoices.ShowExportExcel = true;
            this.dg_ReminderOpenInvoices.Size = new System.Drawing.Size(643, 94);
            this.dg_ReminderOpenInvoices.Sortable = true;
            this.dg_ReminderOpenInvoices.TabIndex = 1;
            this.dg_ReminderOpenInvoices.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_ReminderOpenInvoices.VirtualSorting = false;
            this.dg_ReminderOpenInvoices.MouseDoubleClicked += new System.EventHandler(this.dg_openInvoices_MouseDoubleClicked);
            // 
            // lbl_Open
            // 
            this.lbl_Open.AutoEllipsis = false;
            this.lbl_Open.BackColor = System.Drawing.Color.White;
            this.lbl_Open.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Open.Location = new System.Drawing.Point(0, 0);
            this.lbl_Open.Name = "lbl_Open";
            this.lbl_Open.Size = new System.Drawing.Size(643, 23);
            this.lbl_Open.TabIndex = 0;
            this.lbl_Open.Text = "Open Invoices";
            this.lbl_Open.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Open.TextID = 0;
            this.lbl_Open.TooltipText = "";
            // 
            // pnl_Grids
            // 
            this.pnl_Grids.Controls.Add(this.reminderSplitter);
            this.pnl_Grids.Controls.Add(this.pnl_Grid_Down);
            this.pnl_Grids.Controls.Add(this.pnl_Grid_Up);
            this.pnl_Grids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Grids.Location = new System.Drawing.Point(0, 123);
            this.pnl_Grids.Name = "pnl_Grids";
            this.pnl_Grids.Size = new System.Drawing.Size(643, 240);
            this.pnl_Grids.TabIndex = 3;
            // 
            // reminderSplitter
            // 
            this.reminderSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.reminderSplitter.Location = new System.Drawing.Point(0, 123);
            this.reminderSplitter.Name = "reminderSplitter";
            this.reminderSplitter.Size = new System.Drawing.Size(643, 3);
            this.reminderSplitter.TabIndex = 0;
            this.reminderSplitter.TabStop = false;
            // 
            // TzFormReminder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(643, 411);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(650, 400);
            this.Name = "TzFormReminder";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Reminder";
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panel_Editor.ResumeLayout(false);
            this.pnl_Up.ResumeLayout(false);
            this.pnl_ShowData.ResumeLayout(false);
            this.pnl_ShowData.PerformLayout();
            this.pnl_General.ResumeLayout(false);
            this.pnl_General.PerformLayout();
            this.pnl_Grid_Up.ResumeLayout(false);
            this.pnl_Grid_Down.ResumeLayout(false);
            this.pnl_Grids.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion InitializeComponent

        #endregion Methods
    } // TzFormReminder
}
