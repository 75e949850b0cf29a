/*
 * Base pane for transaction modes, with three radio buttons: none, last and all. RBMethod disposes
 * the data view manager for none. For last and all it creates the manager with the DATE or ALLDATA
 * state, or switches an existing one between the confirmed-read and DVE_READ350400 states.
 * InitDVManager is empty here, so a derived pane has to create the manager. While the mode is
 * active, the pane listens to the static TransactionSaved event.
 */
namespace PelvaTor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using PelriDor;
    using IxtaVik;

    public class TzTransactionNavPane : TzNavPane
    {
        protected IContainer components;
        protected TzRadioButton rb_No;
        protected TzRadioButton rb_Last;
        protected TzRadioButton rb_Standart;
        protected TzTransactionForm form;

        /// <summary>
        /// Parameterless constructor, only reachable from derived classes.
        /// </summary>
        protected TzTransactionNavPane() { }

        public TzTransactionNavPane(UI ui, ModeActionEnum actionEnum, TzLicenseItemType licenseItemType, TzAccessArea accessArea, TzHelpTopic helpID) : base(ui, actionEnum, licenseItemType, accessArea, helpID) { }

        public TzTransactionNavPane(bool autoInit, UI ui, TzLicenseItemType licenseItemType, TzAccessArea accessArea, TzHelpTopic helpID) : base(autoInit, ui, licenseItemType, accessArea, helpID) { }
        
        protected override void InitControl()
        {
            base.InitControl();
            this.InitializeComponent();
            rbuttons.Clear();
            rbuttons.AddRange(new TzRadioButton[] { this.rb_No, this.rb_Last, this.rb_Standart });
        }

        protected override void DoneControl()
        {
            rbuttons.Clear();
            base.DoneControl();
        }
        
        protected override void InitMode()
        {
            base.InitMode();

            // A null rb_No skips the default. Otherwise, when no button is checked, such as after
            // DoneMode, the pane falls back to last.
            if (this.rb_No != null && !this.rb_No.Checked && !this.rb_Last.Checked && !this.rb_Standart.Checked)
            {
                this.rb_Last.Checked = true;
                this.rb_Last.Focus();
            }
            // The event is static and would keep this pane alive, so DoneMode removes the handler.
            // Removal works with a new delegate because delegates with the same target and method
            // compare equal.
            TzTransactionForm.TransactionSaved += new QueryEventHandler(this.TransactionForm_TransactionSaved);
        }

        protected override void DoneMode()
        {
            TzTransactionForm.TransactionSaved -= new QueryEventHandler(this.TransactionForm_TransactionSaved);

            this.DoneDVManager();
            base.DoneMode();
            // Checking rb_No clears its group siblings, and unchecking it then leaves all three
            // unchecked, so the next InitMode picks last.
            this.rb_No.Checked = true;
            this.rb_No.Checked = false;
        }

        protected override void OnClientChanged()
        {
            if (rb_No.Checked)
            {
                rb_No.Focus();
            }
            if (rb_Last.Checked)
            {
                rb_Last.Focus();
            }
            if (rb_Standart.Checked)
            {
                rb_Standart.Focus();
            }
            base.OnClientChanged();
        }
        
        protected override void InitDVManager(TzDVStateEnum initState)
        {}
        
        /// <summary>
        /// None disposes the manager. For last and all an existing manager is re-read after a
        /// client change, or switched state otherwise, only when it is not already in the wanted
        /// state.
        /// </summary>
        protected override void RBMethod()
        {
            base.RBMethod();

            if (this.rb_No.Checked)
            {
                if (this.dataViewManager != null)
                    DoneDVManager();
            }
            else if (this.rb_Last.Checked)
            {
                if (this.dataViewManager == null)
                {
                    this.InitDVManager(TzDVStateEnum.DATE);
                }
                else if (this.dataViewManager.DataView.State != TzDataViewState.DVE_READ_CONFIRMED)
                {
                    if (this.afterClientChanged)
                        this.dataViewManager.GetDataView(false);
                    else
                        this.dataViewManager.SaveDataViewByState(TzDataViewState.DVE_READ_CONFIRMED);
                }
            }
            else if (this.rb_Standart.Checked)
            {
                if (this.dataViewManager == null)
                    this.InitDVManager(TzDVStateEnum.ALLDATA);
                else if (this.dataViewManager.DataView.State == TzDataViewState.DVE_READ_CONFIRMED)
                {
                    if (this.afterClientChanged)
                        this.dataViewManager.GetDataView(false);
                    else
                        this.dataViewManager.SaveDataViewByState(TzDataViewState.DVE_READ350400);
                }
            }
        }

        /// <summary>
        /// Not wired up here, so a derived pane that builds the manager has to subscribe it.
        /// </summary>
        protected virtual void OnDV_DataViewChanged(object sender, EventArgs e)
        {
            if (dataViewManager.DataView.State == TzDataViewState.DVE_READ_CONFIRMED)
                rb_Last.Checked = true;
            else
                rb_Standart.Checked = true;
        }
        
        /// <summary>
        /// A saved transaction moves the pane off none to last. If another button is checked,
        /// nothing changes.
        /// </summary>
        private void TransactionForm_TransactionSaved(TzQuery query)
        {
            if (this.rb_No.Checked)
                this.rb_Last.Checked = true;
        }

        /// <summary>
        /// As in other panes, the buttons dock to the top and are added in reverse, so none, last
        /// and all appear in that order from the top.
        /// </summary>
        private void InitializeComponent()
        {
            this.rb_Last = new TzRadioButton();
            this.rb_Standart = new TzRadioButton();
            this.rb_No = new TzRadioButton();
            this.m_Panel.SuspendLayout();
            this.rb_Last.AutoEllipsis = false;
            this.rb_Last.Dock = DockStyle.Top;
            this.rb_Last.Location = new Point(0, 20);
            this.rb_Last.Name = "rb_Last";
            this.rb_Last.Size = new Size(0xb9, 20);
            this.rb_Last.TabIndex = 1;
            this.rb_Last.Text = "Last";
            this.rb_Last.TextID = 0;
            this.rb_Standart.AutoEllipsis = false;
            this.rb_Standart.Dock = DockStyle.Top;
            this.rb_Standart.Location = new Point(0, 40);
            this.rb_Standart.Name = "rb_Standart";
            this.rb_Standart.Size = new Size(0xb9, 20);
            this.rb_Standart.TabIndex = 2;
            this.rb_Standart.Text = "All";
            this.rb_Standart.TextID = 0;
            this.rb_No.AutoEllipsis = false;
            this.rb_No.Dock = DockStyle.Top;
            this.rb_No.Location = new Point(0, 0);
            this.rb_No.Name = "rb_No";
            this.rb_No.Size = new Size(0xb9, 20);
            this.rb_No.TabIndex = 0;
            this.rb_No.Text = "None";
            this.rb_No.TextID = 0;
            this.m_Panel.Controls.Add(this.rb_Standart);
            this.m_Panel.Controls.Add(this.rb_Last);
            this.m_Panel.Controls.Add(this.rb_No);
            this.Name = "TzTransactionNavPane";
            this.Size = new Size(0xb9, 270);
            this.m_Panel.ResumeLayout(false);
        }
    }
}
