/*
 * Implements the reminder navigation pane: four radio buttons (not confirmed, confirmed, maximum
 * level, all) filter a reminder grid managed by a TzReminderDVManager. InitMode adds a toolbar and
 * builds the data view manager, and DoneMode takes both down again. RBMethod turns the checked
 * button into criteria on the view's reported, maximum-level and reference-number fields, then
 * re-reads or switches the view state. The DataViewChanged handler maps the view's state back onto
 * the buttons. Sub-mode links from GetLinks let outside navigation pick a button through GoToMode,
 * and a fifth link and the toolbar button both create a new reminder.
 */
namespace PelvaTor
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using PelriDor;
    using IxtaVik;

    public class TzReminderNavPane : TzNavPane
    {
        private TzRadioButton rb_NotPrinted;
        private TzRadioButton rb_Printed;
        private TzRadioButton rb_MaxReminderLevel;
        private TzRadioButton rb_All;
        private TzToolStrip toolbar;
        private TzToolStripButton tb_NewReminder;
        /// <summary>
        /// Link fields are filled only by GetLinks, so RBMethod assigns null to Parent.SelectedLink
        /// if it runs before GetLinks.
        /// </summary>
        private UIPaneItemSubMode notConfirmedReminders;
        private UIPaneItemSubMode confirmedReminders;
        private UIPaneItemSubMode maxReminders;
        private UIPaneItemSubMode allReminders;

        public TzReminderNavPane(UI ui) : base(ui, ModeActionEnum.ReminderMode, TzLicenseItemType.Reminders, TzAccessArea.Debtors, TzHelpTopic.pgwo5tf0bv6u7ehfx5u52z6yajsvpl0t) { }
        /// <summary>
        /// The radio buttons are created inside InitializeComponent, so rbuttons can only be
        /// refilled after it runs.
        /// </summary>
        protected override void InitControl()
        {
            base.InitControl();
            this.InitializeComponent();
            rbuttons.Clear();
            rbuttons.AddRange(new TzRadioButton[] {this.rb_NotPrinted, this.rb_Printed, this.rb_MaxReminderLevel, this.rb_All});
        }

        protected override void Localization()
        {
            base.Localization();
            // These ids replace the TextID of 0 set in InitializeComponent.
            this.rb_All.TextID = 53150;
            this.rb_NotPrinted.TextID = 53153;
            this.rb_Printed.TextID = 53154;
            this.rb_MaxReminderLevel.TextID = 53155;
        }

        /// <summary>
        /// The handler is subscribed and then called once by hand, so the radio buttons match the
        /// manager's starting state before the grid is added to the parent.
        /// </summary>
        protected override void InitDVManager(TzDVStateEnum initState)
        {
            this.dataViewManager = new TzReminderDVManager(this.ui, TzDataViewMode.EDIT);
            this.dataViewManager.GridPane.Location = new Point(0, 0);
            this.dataViewManager.GridPane.Size = this.Parent.DataPaneSize;
            this.dataViewManager.GridPane.Dock = DockStyle.Fill;
            this.dataViewManager.DataViewChanged += new EventHandler(this.dvmReminder_DataViewChanged);
            this.dvmReminder_DataViewChanged(this.dataViewManager, EventArgs.Empty);
            this.Parent.DataControlAdd(this.dataViewManager.GridPane);
            base.InitDVManager(initState);
        }

        protected override void InitMode()
        {
            base.InitMode();
            // The toolbar button and the NewReminders link both call NewReminders.
            this.tb_NewReminder = new TzToolStripButton("New Reminder", mi_NewReminder_OnClick);
            this.tb_NewReminder.TextID = 51201;
            this.toolbar      = new TzToolStrip("Reminder");
            this.toolbar.TextID = 51200;
            this.toolbar.Items.Add(this.tb_NewReminder);
            this.Parent.AddBar(this.toolbar);
            this.InitDVManager(TzDVStateEnum.NONE);
            // Checking this button sets the first filter to not confirmed reminders, after the
            // manager exists.
            this.rb_NotPrinted.Checked = true;
            this.rb_NotPrinted.Focus();
        }

        protected override void DoneMode()
        {
            // The toolbar and grid are removed only when a manager exists, so calling this twice
            // does no harm.
            if (this.dataViewManager != null)
            {
                this.Parent.RemoveBar(this.toolbar);
                this.Parent.DataControlRemove(this.dataViewManager.GridPane, false);
                this.dataViewManager.Dispose();
                this.dataViewManager = null;
            }
            base.DoneMode();
        }

        /// <summary>
        /// Four links are kept in fields so RBMethod can mark the active one; the fifth carries the
        /// NewReminders callback and is not kept.
        /// </summary>
        protected override List<ISpeedLink> GetLinks()
        {
            return new List<ISpeedLink>
                {
                    (this.notConfirmedReminders = new UIPaneItemSubMode(this, ModeActionEnum.NotConfirmedReminders)),
                    (this.confirmedReminders    = new UIPaneItemSubMode(this, ModeActionEnum.ConfirmedReminders)),
                    (this.maxReminders          = new UIPaneItemSubMode(this, ModeActionEnum.MaxReminders)),
                    (this.allReminders          = new UIPaneItemSubMode(this, ModeActionEnum.AllReminders)),
                    new UIPaneItemSubMode(this, ModeActionEnum.NewReminders, this.NewReminders)
                };
        }

        protected override void RBMethod()
        {
            base.RBMethod();
            
            // The reported and maximum-level criteria are reset here, so each button starts from a
            // blank filter. The reference-number range is not reset here, so every branch sets it
            // itself.
            TzDataViewItem refReportedItem = this.dataViewManager.DataView[TzReminderDataView.ReminderReported];
            refReportedItem.CriteriaField.FirstValue = null;
            refReportedItem.CriteriaField.LastValue = null;
            refReportedItem.CriteriaField.SingleValue = null;

            TzDataViewItem maxReminderLevelItem = this.dataViewManager.DataView[TzReminderDataView.ReminderLevelMax];
            TzDataViewItem refNumberItem = this.dataViewManager.DataView[TzReminderDataView.ReferenceNumber];
            
            maxReminderLevelItem.CriteriaField.FirstValue = null;
            maxReminderLevelItem.CriteriaField.LastValue = null;
            maxReminderLevelItem.CriteriaField.SingleValue = null;
            
            if (rb_NotPrinted.Checked)
            {
                this.Parent.SelectedLink = this.notConfirmedReminders;
                refReportedItem.CriteriaField.SingleValue = false;
                refNumberItem.CriteriaField.FirstValue = null;
                refNumberItem.CriteriaField.LastValue = null;
                
                // After a client change the view is re-read with the new criteria and left in its
                // current state.
                if (this.afterClientChanged)
                {
                    this.dataViewManager.GetDataView(false);
                    return;
                }
                
                this.dataViewManager.SaveDataViewByState(TzDataViewState.DVE_READ_CONFIRMED);
            }
            else if (rb_Printed.Checked)
            {
                this.Parent.SelectedLink = this.confirmedReminders;
                refReportedItem.CriteriaField.SingleValue = true;
                // This range is set only for confirmed reminders and cleared in every other
                // branch.
                refNumberItem.CriteriaField.FirstValue = "<.<.<";
                refNumberItem.CriteriaField.LastValue = ">.>.>";
                
                if (afterClientChanged)
                {
                    dataViewManager.GetDataView(false);
                }
                else
                {
                    // From the confirmed-read or masterbase state the view switches to
                    // DVE_READ350400; from any other state it is saved with its current state and
                    // the new criteria.
                    if (dataViewManager.DataView.State == TzDataViewState.DVE_READ_CONFIRMED)
                        dataViewManager.SaveDataViewByState(TzDataViewState.DVE_READ350400);
                    else if (dataViewManager.DataView.State != TzDataViewState.DVE_READ_MASTERBASE)
                        dataViewManager.SaveDataView();
                    else
                        dataViewManager.SaveDataViewByState(TzDataViewState.DVE_READ350400);
                }
            }
            else if (rb_MaxReminderLevel.Checked)
            {
                this.Parent.SelectedLink = this.maxReminders;
                // The reported criterion stays null here, so only the maximum-level flag filters.
                maxReminderLevelItem.CriteriaField.SingleValue = true;
                refNumberItem.CriteriaField.FirstValue = null;
                refNumberItem.CriteriaField.LastValue = null;
                
                if (afterClientChanged)
                {
                    dataViewManager.GetDataView(false);
                }
                else
                {
                    if (dataViewManager.DataView.State == TzDataViewState.DVE_READ_CONFIRMED)
                        dataViewManager.SaveDataViewByState(TzDataViewState.DVE_READ350400);
                    else if (dataViewManager.DataView.State != TzDataViewState.DVE_READ_MASTERBASE)
                        dataViewManager.SaveDataView();
                    else
                        dataViewManager.SaveDataViewByState(TzDataViewState.DVE_READ350400);
                }
            }
            else if (rb_All.Checked)
            {
                this.Parent.SelectedLink = this.allReminders;
                refReportedItem.CriteriaField.SingleValue = null;
                refNumberItem.CriteriaField.FirstValue = null;
                refNumberItem.CriteriaField.LastValue = null;
                
                if (afterClientChanged)
                {
                    dataViewManager.GetDataView(false);
                }
                else
                {
                    // Unlike the confirmed and maximum branches, the confirmed-read state goes to
                    // DVE_READ_MASTERBASE here rather than DVE_READ350400.
                    if (dataViewManager.DataView.State == TzDataViewState.DVE_READ_CONFIRMED)
                        dataViewManager.SaveDataViewByState(TzDataViewState.DVE_READ_MASTERBASE);
                    else
                        dataViewManager.SaveDataView();
                }
            }
        }

        public override bool GoToMode(UIPaneItemSubMode subMode)
        {
            if (!base.GoToMode(subMode))
                return false;
            
            // Action values with no case here, such as NewReminders, leave the buttons as they are
            // and still return true.
            switch ((ModeActionEnum) subMode.ActionEnum)
            {
                case ModeActionEnum.NotConfirmedReminders:
                    this.rb_NotPrinted.Checked = true;
                    break;
                case ModeActionEnum.ConfirmedReminders:
                    this.rb_Printed.Checked = true;
                    break;
                case ModeActionEnum.MaxReminders:
                    this.rb_MaxReminderLevel.Checked = true;
                    break;
                case ModeActionEnum.AllReminders:
                    this.rb_All.Checked = true;
                    break;
            }
            return true;
        }

        public void NewReminders()
        {
            // The request carries one "Reminder" row whose reminderID is Guid.Empty. Both queries
            // are disposed by their using blocks.
            using (TzQuery query = new TzQuery(this, TzCommand.AssignReminder))
            {
                DataTable tb = query.DS.Tables.Add("Reminder");
                tb.Columns.Add("reminderID", typeof (Guid));
                DataRow row = tb.NewRow();
                row["reminderID"] = Guid.Empty;
                tb.Rows.Add(row);

                using (TzQuery newQuery = TzClient.Manager.ProcessQuery(query, false))
                {
                    if (newQuery.Result == TzCommandError.NONE)
                    {
                        // The reminder form comes from TzClient.Instance and is filled with the
                        // reply data set. A visible form is activated, and a hidden one is shown.
                        TzFormReminder newForm         = TzClient.Instance.ReminderForm;
                        newForm.FillTransaction(newQuery.DS);
                        if (newForm.Visible)
                        {
                            newForm.Activate();
                        }
                        else
                        {
                            newForm.Show();
                        }
                    }
                    else
                        newQuery.ShowMessage();
                }
            }
        }

        private void mi_NewReminder_OnClick(object sender, EventArgs e)
        {
            NewReminders();
        }

        private void dvmReminder_DataViewChanged(object sender, EventArgs e)
        {
            // The confirmed-read state always maps to not confirmed, whatever the criteria hold.
            if (dataViewManager.DataView.State == TzDataViewState.DVE_READ_CONFIRMED)
            {
                rb_NotPrinted.Checked = true;
                return;
            }
            
            object refReported = dataViewManager.DataView[TzReminderDataView.ReminderReported].CriteriaField.SingleValue;
            object isMaxLevel = dataViewManager.DataView[TzReminderDataView.ReminderLevelMax].CriteriaField.SingleValue;
            
            // The reported flag wins over the maximum-level flag. For example, reported null with
            // maximum level true checks rb_MaxReminderLevel. Reported false checks rb_NotPrinted
            // whatever the level flag holds.
            if (refReported != null && (bool) refReported)
                rb_Printed.Checked = true;
            else if (refReported != null && !(bool) refReported)
                rb_NotPrinted.Checked = true;
            else if (isMaxLevel != null && (bool) isMaxLevel)
                rb_MaxReminderLevel.Checked = true;
            else
                rb_All.Checked = true;
        }

        /// <summary>
        /// All four buttons dock to the top and are added in reverse order. WinForms docks the
        /// last-added control first, so the pane shows not confirmed, confirmed, maximum and all
        /// from the top, matching the Y locations 0, 20, 40 and 60.
        /// </summary>
        private void InitializeComponent()
        {
            rb_NotPrinted = new TzRadioButton();
            rb_Printed = new TzRadioButton();
            rb_All = new TzRadioButton();
            rb_MaxReminderLevel = new TzRadioButton();
            m_Panel.SuspendLayout();
            base.SuspendLayout();
            m_Panel.Controls.Add(rb_All);
            m_Panel.Controls.Add(rb_MaxReminderLevel);
            m_Panel.Controls.Add(rb_Printed);
            m_Panel.Controls.Add(rb_NotPrinted);
            m_Panel.Size = new Size(167, 0x111);
            rb_NotPrinted.Checked = true;
            rb_NotPrinted.Dock = DockStyle.Top;
            rb_NotPrinted.Location = new Point(0, 0);
            rb_NotPrinted.Name = "rb_NotPrinted";
            rb_NotPrinted.Size = new Size(0xa7, 20);
            rb_NotPrinted.TabIndex = 0;
            rb_NotPrinted.Text = "Not confirmed";
            rb_NotPrinted.TextID = 0;
            rb_Printed.Dock = DockStyle.Top;
            rb_Printed.Location = new Point(0, 20);
            rb_Printed.Name = "rb_Printed";
            rb_Printed.Size = new Size(0xa7, 20);
            rb_Printed.TabIndex = 1;
            rb_Printed.Text = "Confirmed";
            rb_Printed.TextID = 0;
            rb_All.Dock = DockStyle.Top;
            rb_All.Location = new Point(0, 60);
            rb_All.Name = "rb_All";
            rb_All.Size = new Size(0xa7, 20);
            rb_All.TabIndex = 2;
            rb_All.Text = "All";
            rb_All.TextID = 0;
            rb_MaxReminderLevel.Dock = DockStyle.Top;
            rb_MaxReminderLevel.Location = new Point(0, 40);
            rb_MaxReminderLevel.Name = "rb_MaxReminderLevel";
            rb_MaxReminderLevel.Size = new Size(0xa7, 20);
            rb_MaxReminderLevel.TabIndex = 3;
            rb_MaxReminderLevel.Text = "Maximum reminder level";
            rb_MaxReminderLevel.TextID = 0;
            base.Name = "TzReminderNavPane";
            base.Size = new Size(0xab, 0x127);
            base.Controls.SetChildIndex(m_Panel, 0);
            m_Panel.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
