/*
 * Lists parties with their invoice counts, turnover, balance and payment-day figures in a
 * read-only grid, and switches between a standard, debtor and creditor view with three radio
 * buttons. The default state passed to the constructor picks the pane's action and, in GetLinks,
 * which family of three sub-modes is built. InitMode builds the grid and goes to the sub-mode
 * matching that state. RBMethod reads the checked radio button, selects the matching sub-mode link
 * and sends a FetchPartyCourseOfBusiness query whose person role comes from that sub-mode. A
 * client change, a fiscal year change or F5 reloads the data, and a double-click or Open Party
 * opens the selected party's form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using System.Drawing;
using SortOrder = System.Windows.Forms.SortOrder;

namespace PelvaTor
{
    public class TzCourseOfBusinessNavPane : TzNavPane
    {
        private PelriDor.TzRadioButton rb_StandartView;
        private PelriDor.TzRadioButton rb_CreditorView;
        private PelriDor.TzRadioButton rb_DebtorView;

        /// <summary>
        /// Set once in the constructor; it picks the pane action, the sub-mode family built in
        /// GetLinks and the sub-mode InitMode starts in.
        /// </summary>
        private TzPartyViewDefaultState m_state;

        /// <summary>
        /// These three are assigned only in GetLinks. RBMethod and GetData compare by reference
        /// against these exact instances to pick the view and the person role.
        /// </summary>
        UIPaneItemSubMode partyMode;
        UIPaneItemSubMode debtorMode;
        UIPaneItemSubMode creditorMode;

        /// <summary>
        /// Created in InitGrid and released and set to null in DoneMode; the other methods use it
        /// between those two calls.
        /// </summary>
        TzGridReadOnly grid;

        private TzMenuItem mi_OpenParty;

        public TzCourseOfBusinessNavPane(UI ui, TzPartyViewDefaultState state, TzAccessArea area, TzHelpTopic helpTopic)
            : base(false, ui, TzLicenseItemType.Sales, area, helpTopic)
        {
            m_state = state;
            // Each default state maps to its own course-of-business action, e.g. Debtor gives
            // DebtorCourseOfBusinessMode.
            switch (state)
            {
                case TzPartyViewDefaultState.Party:
                    this.actionEnum = ModeActionEnum.PartyCourseOfBusinessMode;
                    break;
                case TzPartyViewDefaultState.Debtor:
                    this.actionEnum = ModeActionEnum.DebtorCourseOfBusinessMode;
                    break;
                case TzPartyViewDefaultState.Creditor:
                    this.actionEnum = ModeActionEnum.CreditorCourseOfBusinessMode;
                    break;
            }

            // Runs after m_state is stored.
            InitControl();
        }

        protected override void InitControl()
        {
            base.InitControl();
            InitializeComponent();

            // The base list is cleared and refilled so it holds exactly these three buttons, in
            // the order standard, debtor, creditor.
            rbuttons.Clear();
            rbuttons.AddRange(new TzRadioButton[] { rb_StandartView, rb_DebtorView, rb_CreditorView });
        }

        protected override void Localization()
        {
            base.Localization();
            // These IDs take the place of the TextID 0 that InitializeComponent sets, so the
            // captions come from localized text.
            this.rb_StandartView.TextID = 26001;// Standart View
            this.rb_DebtorView.TextID = 26002;// Debtor View
            this.rb_CreditorView.TextID = 26003; // Creditor View
        }

        protected override void InitMode()
        {
            base.InitMode();
            // The grid is built first, so it exists before any data for the chosen sub-mode is
            // filled into it.
            InitGrid();
            // Example: state Debtor goes to debtorMode; any state other than Party or Debtor goes
            // to creditorMode.
            this.GoToMode(m_state == TzPartyViewDefaultState.Party ? partyMode : (m_state == TzPartyViewDefaultState.Debtor ? debtorMode : creditorMode));
        }

        protected override void DoneMode()
        {
            // The null check lets DoneMode run when InitMode never built a grid, or a second time
            // after the grid is gone.
            if (grid != null)
            {
                // The grid is removed from the parent and its handlers are detached before
                // Dispose. The parent then holds no disposed control, and grid events no longer
                // reach this pane.
                Parent.DataControlRemove(grid, false);
                grid.PreviewKeyDown -= grid_PreviewKeyDown;
                grid.MouseDoubleClicked -= grid_MouseDoubleClicked;
                grid.DrawRowEvent -= grid_DrawRowEvent;
                grid.Dispose();
                grid = null;
            }
            base.DoneMode();
        }

        protected override List<ISpeedLink> GetLinks()
        {
            List<ISpeedLink> links = base.GetLinks();
            // Every state builds the same three sub-modes in the order party, debtor, creditor,
            // each with an action from its own family. Example: Creditor yields
            // CreditorCourseOfBusinessPartyMode, CreditorCourseOfBusinessDebtorMode and
            // CreditorCourseOfBusinessCreditorMode. Assigning the fields here is what makes them
            // usable elsewhere.
            switch (m_state)
            {
                case TzPartyViewDefaultState.Party:
                    links.Add(partyMode = new UIPaneItemSubMode(this, ModeActionEnum.PartyCourseOfBusinessPartyMode));
                    links.Add(debtorMode = new UIPaneItemSubMode(this, ModeActionEnum.PartyCourseOfBusinessDebtorMode));
                    links.Add(creditorMode = new UIPaneItemSubMode(this, ModeActionEnum.PartyCourseOfBusinessCreditorMode));
                    break;
                case TzPartyViewDefaultState.Debtor:
                    links.Add(partyMode = new UIPaneItemSubMode(this, ModeActionEnum.DebtorCourseOfBusinessPartyMode));
                    links.Add(debtorMode = new UIPaneItemSubMode(this, ModeActionEnum.DebtorCourseOfBusinessDebtorMode));
                    links.Add(creditorMode = new UIPaneItemSubMode(this, ModeActionEnum.DebtorCourseOfBusinessCreditorMode));
                    break;
                case TzPartyViewDefaultState.Creditor:
                    links.Add(partyMode = new UIPaneItemSubMode(this, ModeActionEnum.CreditorCourseOfBusinessPartyMode));
                    links.Add(debtorMode = new UIPaneItemSubMode(this, ModeActionEnum.CreditorCourseOfBusinessDebtorMode));
                    links.Add(creditorMode = new UIPaneItemSubMode(this, ModeActionEnum.CreditorCourseOfBusinessCreditorMode));
                    break;
            }
            return links;
        }

        protected override void RBMethod()
        {
            base.RBMethod();
            // If no button is checked, mode is null. SelectedLink is then set to null, and
            // GetData(null) fetches with role None.
            UIPaneItemSubMode mode = this.rb_StandartView.Checked ? partyMode : (this.rb_DebtorView.Checked ? debtorMode : (this.rb_CreditorView.Checked ? creditorMode : null));
            this.Parent.SelectedLink = mode;
            GetData(mode);
        }

        public override bool GoToMode(UIPaneItemSubMode subMode)
        {
            // When the base rejects the sub-mode, the radio buttons stay as they are.
            if (!base.GoToMode(subMode))
                return false;

            // All three families map onto the same three buttons. Example:
            // DebtorCourseOfBusinessCreditorMode and PartyCourseOfBusinessCreditorMode both check
            // the creditor view.
            switch ((ModeActionEnum)subMode.ActionEnum)
            {
                case ModeActionEnum.PartyCourseOfBusinessPartyMode:
                case ModeActionEnum.DebtorCourseOfBusinessPartyMode:
                case ModeActionEnum.CreditorCourseOfBusinessPartyMode:
                    this.rb_StandartView.Checked = true;
                    break;

                case ModeActionEnum.PartyCourseOfBusinessDebtorMode:
                case ModeActionEnum.DebtorCourseOfBusinessDebtorMode:
                case ModeActionEnum.CreditorCourseOfBusinessDebtorMode:
                    this.rb_DebtorView.Checked = true;
                    break;

                case ModeActionEnum.PartyCourseOfBusinessCreditorMode:
                case ModeActionEnum.DebtorCourseOfBusinessCreditorMode:
                case ModeActionEnum.CreditorCourseOfBusinessCreditorMode:
                    this.rb_CreditorView.Checked = true;
                    break;
            }

            return true;
        }

        private void InitGrid()
        {
            // Columns are added in display order. Each CaptionID gives the localized header, and
            // the string passed to the constructor names the data column.
            grid = new TzGridReadOnly();
            grid.Dock = DockStyle.Fill;
            grid.PreviewKeyDown += grid_PreviewKeyDown;
            grid.MouseDoubleClicked += grid_MouseDoubleClicked;
            grid.DrawRowEvent += grid_DrawRowEvent;

            grid.CanSearch = true;

            TzColumnReadOnly tsdc = new TzColumnReadOnly("partyNum","Party#");
            tsdc.Width = 35;
            tsdc.CaptionID = 26800;

            grid.Columns.Add(tsdc);
            tsdc = new TzColumnReadOnly("freePartyNum", "Free#");
            tsdc.Width = 35;
            tsdc.CaptionID = 26840;

            grid.Columns.Add(tsdc);
            tsdc = new TzColumnReadOnly("shortName","Short Name");
            tsdc.Width = 65;
            tsdc.CaptionID = 26801;

            grid.Columns.Add(tsdc);
            tsdc = new TzColumnReadOnly("name","Name");
            tsdc.Width = 198;
            tsdc.CaptionID = 26802;

            grid.Columns.Add(tsdc);
            tsdc = new TzColumnReadOnly("address1","Address 1");
            tsdc.Width = 132;
            tsdc.CaptionID = 26811;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("country","Country");
            tsdc.Width = 30;
            tsdc.CaptionID = 26808;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("zip","Zip");
            tsdc.Width = 50;
            tsdc.CaptionID = 26809;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("city","City");
            tsdc.Width = 115;
            tsdc.CaptionID = 26810;
            grid.Columns.Add(tsdc);

            // One decimal number edit is shared by the four turnover columns and the balance
            // column. The count and payment-day columns are right-aligned without it.
            TzGridNumberEdit tgnEdit = new TzGridNumberEdit();
            tgnEdit.InputType = TzInputType.DecimalNumber;

            tsdc = new TzColumnReadOnly("invoiceCountCY", "Invoice Count Current Year");
            tsdc.Width = 40;
            tsdc.CaptionID = 29704;
            tsdc.TextAlign = HorizontalAlignment.Right;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("turnoverCY", "Turnover Current Year");
            tsdc.Width = 80;
            tsdc.CaptionID = 29705;
            tsdc.TextAlign = HorizontalAlignment.Right;
            tsdc.EditControl = tgnEdit;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("invoiceCountPY", "Invoice Count Previous Year");
            tsdc.Width = 40;
            tsdc.CaptionID = 29706;
            tsdc.TextAlign = HorizontalAlignment.Right;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("turnoverPY", "Turnover Previous Year");
            tsdc.Width = 80;
            tsdc.CaptionID = 29707;
            tsdc.TextAlign = HorizontalAlignment.Right;
            tsdc.EditControl = tgnEdit;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("invoiceCountPPY", "Invoice Count Pre-Previous Year");
            tsdc.Width = 40;
            tsdc.CaptionID = 29708;
            tsdc.TextAlign = HorizontalAlignment.Right;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("turnoverPPY", "Turnover Pre-Previous Year");
            tsdc.Width = 80;
            tsdc.CaptionID = 29709;
            tsdc.TextAlign = HorizontalAlignment.Right;
            tsdc.EditControl = tgnEdit;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("invoiceCountAY", "Invoice Count All Years");
            tsdc.Width = 40;
            tsdc.CaptionID = 29710;
            tsdc.TextAlign = HorizontalAlignment.Right;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("turnoverAY", "Turnover All Years");
            tsdc.Width = 80;
            tsdc.CaptionID = 29711;
            tsdc.TextAlign = HorizontalAlignment.Right;
            tsdc.EditControl = tgnEdit;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("currentBalance", "Current Balance");
            tsdc.Width = 80;
            tsdc.CaptionID = 29712;
            tsdc.TextAlign = HorizontalAlignment.Right;
            tsdc.EditControl = tgnEdit;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("averagePaymentDaysCY", "Average payment Days for current year");
            tsdc.Width = 40;
            tsdc.CaptionID = 29713;
            tsdc.TextAlign = HorizontalAlignment.Right;
            grid.Columns.Add(tsdc);
            
            tsdc = new TzColumnReadOnly("closeInvoiceCountCY", "Close Incoice Count for current year");
            tsdc.Width = 40;
            tsdc.CaptionID = 29714;
            tsdc.TextAlign = HorizontalAlignment.Right;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("averagePaymentDaysAY", "Average payment Days for all years");
            tsdc.Width = 40;
            tsdc.CaptionID = 29715;
            tsdc.TextAlign = HorizontalAlignment.Right;
            grid.Columns.Add(tsdc);

            tsdc = new TzColumnReadOnly("closeInvoiceCountAY", "Close Incoice Count for all years");
            tsdc.Width = 40;
            tsdc.CaptionID = 29716;
            tsdc.TextAlign = HorizontalAlignment.Right;
            grid.Columns.Add(tsdc);

            // Ctrl+O opens the party. The item is enabled for a single selected row only, which
            // matches the one-row check in ShowProperties.
            this.mi_OpenParty = new TzMenuItem("Open Party", new EventHandler(mi_OpenParty_Click));
            this.mi_OpenParty.TextID = 29717;
            this.mi_OpenParty.ShortcutKeys = Keys.O | Keys.Control;
            grid.AddMenuItem(this.mi_OpenParty, TzContextMenuItemEnabled.SingleRow);

            // The grid goes into the parent's data area; DoneMode takes it out again.
            Parent.DataControlAdd(grid);
        }

        private void GetData(UIPaneItemSubMode subMode)
        {
            // The role comes from which sub-mode instance was passed in: debtorMode gives Debtor,
            // creditorMode gives Creditor, and partyMode or null gives None.
            TzPersonRole personRole = subMode == debtorMode ? TzPersonRole.Debtor : (subMode == creditorMode ? TzPersonRole.Creditor : TzPersonRole.None);

            using (TzQuery q = new TzQuery(this, TzCommand.FetchPartyCourseOfBusiness))
            {
                // The request carries a one-row "Invoice" table whose personRoleFID column holds
                // the role's integer value.
                var dtInvoice = q.DS.Tables.Add("Invoice");
                dtInvoice.Columns.Add("personRoleFID", typeof(int));
                dtInvoice.Rows.Add((int)personRole);

                // On any error result nothing is filled, so the grid keeps its previous rows. A
                // copy of the reply DataSet is filled because the reply query is disposed when
                // this using block ends.
                using (TzQuery r = ((TzBaseClientManager)TzClient.Manager).ProcessQuery(q))
                    if (r.Result == TzCommandError.None)
                        FillData(r.DS.Copy());
            }
        }

        private void FillData(DataSet ds)
        {
            // The reply must contain a "Party" table with a partyID key column. Rows are sorted by
            // name ascending after every load.
            DataTable partyTable = ds.Tables["Party"];
            grid.SetDataSource("partyID", partyTable);
            grid.Sort("name", SortOrder.Ascending);
        }

        void ShowProperties()
        {
            // Zero or several selected rows open nothing.
            if (grid.SelectedRowIndexes.Count != 1)
                return;

            // Selected indexes are positions in the grid's data view, so the row read here is the
            // one shown after sorting.
            DataRowView row = grid.DataSource[grid.SelectedRowIndexes[0]];
            int partyID = (int)row["partyID"];
            TzPersonRole personRole = TzPersonRole.None;
            // personRoleFID may be DBNull; the role then stays None, and the callback below leaves
            // the form's tab alone.
            if (!row.Row.IsNull("personRoleFID"))
            {
                int role = (int)row["personRoleFID"];
                personRole = (TzPersonRole)role;
            }

            // The callback runs with the party form once the party is loaded. Debtor calls
            // SelectStatisticsTab(true) and Creditor calls it with false.
            TzClient.Instance.GetPartyForm(null, false).GetParty(partyID, delegate(TzFormParty f)
            {
                if (personRole != TzPersonRole.None)
                {
                    bool statistics = personRole == TzPersonRole.Debtor;
                    f.SelectStatisticsTab(statistics);
                }
            });
        }

        protected override void OnAfterClientChanged()
        {
            base.OnAfterClientChanged();
            // The current radio button's view is refetched, so the grid follows the new client.
            RBMethod();
        }

        protected override void OnFiscalYearChanged()
        {
            base.OnFiscalYearChanged();
            // Refetches the current view so the grid's figures follow the new fiscal year.
            RBMethod();
        }

        private void grid_MouseDoubleClicked(object sender, EventArgs e)
        {
            ShowProperties();
        }

        private void mi_OpenParty_Click(object sender, EventArgs e)
		{
			ShowProperties();
		}

        private void grid_DrawRowEvent(TzRowReadOnly row)
        {
            // Only the money columns are coloured. Example: -12.50 is drawn red, while 0 and 40.00
            // are drawn blue, because the test is greater than or equal to zero.
            List<string> list = new List<string>(new[] {
                "turnoverCY",
                "turnoverPY",
                "turnoverPPY",
                "turnoverAY",
                "currentBalance"
            });
            foreach (var id in list)
            {
                row[id].ForeColor = Convert.ToDecimal(row[id].Value) >= 0 ? Color.Blue : Color.Red;
            }
        }

        void grid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // F5 refetches the currently selected view.
            if (e.KeyCode == Keys.F5)
                RBMethod();
        }

        #region Visual Studio generated code.
        /// <summary>
        /// Docks the three buttons at the top of m_Panel at y 0, 20 and 40, in tab order standard,
        /// debtor, creditor. TextID is 0 here, and Localization supplies the real IDs.
        /// </summary>
        private void InitializeComponent()
        {
            this.rb_StandartView = new PelriDor.TzRadioButton();
            this.rb_DebtorView = new PelriDor.TzRadioButton();
            this.rb_CreditorView = new PelriDor.TzRadioButton();

            this.m_Panel.SuspendLayout();
            this.SuspendLayout();

            this.m_Panel.Controls.Add(this.rb_CreditorView);
            this.m_Panel.Controls.Add(this.rb_DebtorView);
            this.m_Panel.Controls.Add(this.rb_StandartView);

            // 
            // rb_StandartView
            // 
            this.rb_StandartView.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_StandartView.Location = new System.Drawing.Point(0, 0);
            this.rb_StandartView.Name = "rb_StandartView";
            this.rb_StandartView.Size = new System.Drawing.Size(267, 20);
            this.rb_StandartView.TabIndex = 0;
            this.rb_StandartView.TabStop = true;
            this.rb_StandartView.Text = "Standart View";
            this.rb_StandartView.TextID = 0;
            this.rb_StandartView.UseVisualStyleBackColor = true;
            // 
            // rb_DebtorView
            // 
            this.rb_DebtorView.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_DebtorView.Location = new System.Drawing.Point(0, 20);
            this.rb_DebtorView.Name = "rb_DebtorView";
            this.rb_DebtorView.Size = new System.Drawing.Size(267, 20);
            this.rb_DebtorView.TabIndex = 1;
            this.rb_DebtorView.TabStop = true;
            this.rb_DebtorView.Text = "Debtor View";
            this.rb_DebtorView.TextID = 0;
            this.rb_DebtorView.UseVisualStyleBackColor = true;
            // 
            // rb_CreditorView
            // 
            this.rb_CreditorView.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_CreditorView.Location = new System.Drawing.Point(0, 40);
            this.rb_CreditorView.Name = "rb_CreditorView";
            this.rb_CreditorView.Size = new System.Drawing.Size(267, 20);
            this.rb_CreditorView.TabIndex = 2;
            this.rb_CreditorView.TabStop = true;
            this.rb_CreditorView.Text = "Creditor View";
            this.rb_CreditorView.TextID = 0;
            this.rb_CreditorView.UseVisualStyleBackColor = true;
            // 
            // TzCourseOfBusinessNavPane
            // 
            this.Name = "TzCourseOfBusinessNavPane";
            this.Controls.SetChildIndex(this.m_Panel, 0);

            this.m_Panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
