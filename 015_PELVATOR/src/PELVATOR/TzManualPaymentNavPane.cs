/*
 * Shows manual payments as a navigation pane for either receivables or payables, depending on the
 * data view enum given to the constructor. That enum decides the mode action, the toolbar text
 * IDs, which data view manager class is created, which speed links are offered and which
 * transaction editor opens. Three radio buttons (none, last period, all) are saved as
 * configuration items and drive RBMethod, which creates, refreshes or disposes the data view
 * manager. InitMode and DoneMode add and remove a toolbar with a new-payment button, while
 * InitDVManager and DoneDVManager put the grid into the parent's data area and take it out again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzManualPaymentNavPane : TzTransactionNavPane
    {
        private TzToolStrip toolbar;
        private TzToolStripButton tb_ManualPayment;
        /// <summary>
        /// Set once in the constructor and switched on by almost every method; the switches in
        /// InitMode, InitDVManager, DoneDVManager, GetLinks and NewPayment throw "Wrong enum" for
        /// any value other than the two manual payment data views.
        /// </summary>
        private TzDataViewEnum enumItem;
        /// <summary>
        /// The three sub-mode links are assigned only inside GetLinks, and RBMethod hands them to
        /// Parent.SelectedLink, so they stay null until GetLinks has run.
        /// </summary>
        private UIPaneItemSubMode noPayments;
        private UIPaneItemSubMode lastPayments;
        private UIPaneItemSubMode allPayments;

        public TzManualPaymentNavPane(UI ui, TzDataViewEnum enumItem, TzLicenseItemType licenseItemType, TzAccessArea accessArea, TzHelpTopic helpID)
            : base(false, ui, licenseItemType, accessArea, helpID)
        {
            this.Name = "TzManualPaymentNavPane";

            // Der Geschäftsfalltyp sowie das Enum aus der DataView müssen spezifiziert werden:
            this.enumItem = enumItem;
            // This switch has no default branch, so for any other enum value actionEnum keeps
            // whatever the base constructor left in it and nothing throws here.
            switch (enumItem)
            {
                case TzDataViewEnum.ReceivablesManualPaymentDataView:
                    actionEnum = ModeActionEnum.ReceivablesManualPaymentMode;
                    break;
                case TzDataViewEnum.PayablesManualPaymentDataView:
                    actionEnum = ModeActionEnum.PayablesManualPaymentMode;
                    break;
            }

            // Runs after enumItem and actionEnum are set, so that initialization can already
            // depend on them.
            InitControl();
        }

        // Die Einstellungen werden in der Konfigurationsdatei gespeichert.
        public override bool SaveConfigState
        {
            get
            {
                return true;
            }
        }

        #region Konfiguration

        /// <summary>
        /// Reads and writes rb_No directly, so restoring this value from the configuration checks
        /// the radio button itself.
        /// </summary>
        [TzConfigItem()] // nur so können die Werte in der Konfigurationsdatei gespeichert werden
        public bool NoSelection
        {
            get
            {
                return rb_No.Checked;
            }
            set
            {
                rb_No.Checked = value;
            }
        }

        [TzConfigItem()] // nur so können die Werte in der Konfigurationsdatei gespeichert werden
        public bool LastSelection
        {
            get
            {
                return rb_Last.Checked;
            }
            set
            {
                rb_Last.Checked = value;
            }
        }

        /// <summary>
        /// Maps to rb_Standart, the radio button for the all-payments sub-mode.
        /// </summary>
        [TzConfigItem()] // nur so können die Werte in der Konfigurationsdatei gespeichert werden
        public bool AllSelection
        {
            get
            {
                return rb_Standart.Checked;
            }
            set
            {
                rb_Standart.Checked = value;
            }
        }
        #endregion

        protected override void InitControl()
        {
            base.InitControl();
            this.InitializeComponent();
        }

        protected override void Localization()
        {
            base.Localization();
            // Only rb_No gets a literal text as well as a TextID; the other two radio buttons get
            // only text IDs.
            this.rb_No.Text = "No Payments";
            this.rb_No.TextID = 46012;
            this.rb_Last.TextID = 62150;
            this.rb_Standart.TextID = 62151;
        }


        // Funktionen, die genau einmal beim Betreten dieses Modes aufgerufen werden.
        protected override void InitMode()
        {
            base.InitMode();
            // The two branches build the same toolbar and button and differ only in their TextIDs.
            switch (enumItem)
            {
                case TzDataViewEnum.ReceivablesManualPaymentDataView:
                    this.toolbar = new TzToolStrip("Payment");
                    this.toolbar.TextID = 46900;
                    this.tb_ManualPayment = new TzToolStripButton("New Manual Payment");
                    this.tb_ManualPayment.TextID = 46901;
                    break;
                case TzDataViewEnum.PayablesManualPaymentDataView:
                    this.toolbar = new TzToolStrip("Payment");
                    this.toolbar.TextID = 58900;
                    this.tb_ManualPayment = new TzToolStripButton("New Manual Payment");
                    this.tb_ManualPayment.TextID = 58901;
                    break;
                default:
                    throw new Exception("Wrong enum");
            }
            // The toolbar button leads to NewPayment, the same method the fourth speed link from
            // GetLinks calls.
            tb_ManualPayment.Click += new EventHandler(this.tb_NewPayment_OnClick); //hat auch der NewPayment Button drin.
            toolbar.Items.Add(this.tb_ManualPayment);
            Parent.AddBar(toolbar);
        }
        protected override void DoneMode()
        {
            // The null check lets DoneMode run when InitMode never built a toolbar, and setting
            // the field to null stops a second call from removing or disposing it twice.
            if (toolbar != null)
            {
                Parent.RemoveBar(toolbar);
                toolbar.Dispose();
                toolbar = null;
            }
            // The base cleanup runs only after this pane's toolbar has been removed from the
            // parent.
            base.DoneMode();
        }

        // Funktionen, die beim Betreten/Verlassen eines SubModes aufgerufen werden.
        protected override void InitDVManager(TzDVStateEnum initState)
        {
            switch (enumItem)
            {
                case TzDataViewEnum.ReceivablesManualPaymentDataView:
                    dataViewManager = new TzReceivablesManualPaymentDVManager(ui, TzDataViewMode.NavPane, initState);
                    break;
                case TzDataViewEnum.PayablesManualPaymentDataView:
                    dataViewManager = new TzPayablesManualPaymentDVManager(ui, TzDataViewMode.NavPane, initState);
                    break;
                default:
                    throw new Exception("Wrong enum");
            }
            // DoneDVManager unsubscribes with a new delegate for the same method and instance,
            // which matches this subscription, so the handler is removed.
            dataViewManager.DataViewChanged += new EventHandler(OnDV_DataViewChanged);
            dataViewManager.GridPane.Location = new Point(0, 0);
            // The grid fills the parent's data area; the size is taken from Parent.DataPaneSize
            // before docking is set.
            dataViewManager.GridPane.Size = Parent.DataPaneSize;
            dataViewManager.GridPane.Dock = DockStyle.Fill;

            Parent.DataControlAdd(dataViewManager.GridPane);
        }
        protected override void DoneDVManager()
        {
            if (dataViewManager != null)
            {
                // Both valid enums remove the grid the same way, so this switch only rejects other
                // values.
                switch (enumItem)
                {
                    case TzDataViewEnum.ReceivablesManualPaymentDataView:
                    case TzDataViewEnum.PayablesManualPaymentDataView:
                        Parent.DataControlRemove(dataViewManager.GridPane, false);
                        break;
                    default:
                        throw new Exception("Wrong enum");
                }

                dataViewManager.DataViewChanged -= new EventHandler(OnDV_DataViewChanged);
                dataViewManager.Dispose();
                dataViewManager = null;
            }
        }

        protected override void RBMethod()
        {
            // Selecting "none" sets the matching link and disposes any existing manager, which
            // also removes the grid from the parent.
            if (rb_No.Checked)
            {
                Parent.SelectedLink = noPayments;
                if (dataViewManager != null)
                {
                    DoneDVManager();
                }
            }
            else if (rb_Last.Checked)
            {
                Parent.SelectedLink = lastPayments;
                // With no manager yet, a new one is created that starts in the last-period state.
                if (dataViewManager == null)
                {
                    InitDVManager(TzDVStateEnum.ItemsByLastPeriod);
                }
                else
                {
                    // An existing manager in the last-period state gets its posting-date criteria
                    // replaced, with the single value cleared and first and last values set to
                    // fixed strings. Then it either reloads through GetDataView(false) when
                    // afterClientChanged is set, or calls SaveDataViewByState with AllItems. In
                    // any other state the method returns without changes.
                    if (dataViewManager.DataView.State == TzDataViewState.ItemsByLastPeriod)
                    {
                        TzDataViewItem dvi;
                        // The posting-date item is found through the column key of the view class
                        // that matches enumItem.
                        if (enumItem == TzDataViewEnum.ReceivablesManualPaymentDataView)
                            dvi = dataViewManager.DataView[TzReceivablesManualPaymentDataView.PostingDate];
                        else
                            dvi = dataViewManager.DataView[TzPayablesManualPaymentDataView.PostingDate];
                        dvi.CriteriaField.SingleValue = null;
                        dvi.CriteriaField.FirstValue = "</</<";
                        dvi.CriteriaField.LastValue = ">/>/>";
                        if (afterClientChanged)
                            dataViewManager.GetDataView(false);
                        else
                            dataViewManager.SaveDataViewByState(TzDataViewState.AllItems);
                    }
                    else
                        return;
                }
            }
            else if (rb_Standart.Checked)
            {
                Parent.SelectedLink = allPayments;

                // Mirrors the last-period branch: create a manager in the AllItems state, or, if
                // the existing one is already in AllItems, reset the posting-date criteria.
                if (dataViewManager == null)
                {
                    InitDVManager(TzDVStateEnum.AllItems);
                }
                else
                {
                    if (dataViewManager.DataView.State == TzDataViewState.AllItems)
                    {
                        TzDataViewItem dvi;
                        if (enumItem == TzDataViewEnum.ReceivablesManualPaymentDataView)
                            dvi = dataViewManager.DataView[TzReceivablesManualPaymentDataView.PostingDate];
                        else
                            dvi = dataViewManager.DataView[TzPayablesManualPaymentDataView.PostingDate];
                        dvi.CriteriaField.SingleValue = null;
                        dvi.CriteriaField.FirstValue = "</</<";
                        dvi.CriteriaField.LastValue = ">/>/>";
                        // As in the other branch, afterClientChanged picks a reload; otherwise
                        // SaveDataViewByState is called, here with ItemsByLastPeriod.
                        if (afterClientChanged)
                            dataViewManager.GetDataView(false);
                        else
                            dataViewManager.SaveDataViewByState(TzDataViewState.ItemsByLastPeriod);
                    }
                }
            }
        }

        // Liefert die Express-Liste mit den einzelnen Modes.
        protected override List<ISpeedLink> GetLinks()
        {
            // Always builds four links in a fixed order: none, last, all, new; only the first
            // three are kept in fields.
            List<ISpeedLink> speedLinks = new List<ISpeedLink>();

            switch (enumItem)
            {
                case TzDataViewEnum.ReceivablesManualPaymentDataView:
                    speedLinks.Add(noPayments = new UIPaneItemSubMode(this, ModeActionEnum.NoReceivablesManualPayments));
                    speedLinks.Add(lastPayments = new UIPaneItemSubMode(this, ModeActionEnum.LastReceivablesManualPayments));
                    speedLinks.Add(allPayments= new UIPaneItemSubMode(this, ModeActionEnum.AllReceivablesManualPayments));
                    // The new-payment link gets a handler that calls NewPayment instead of being
                    // tracked as a sub-mode.
                    speedLinks.Add(new UIPaneItemSubMode(this, ModeActionEnum.NewReceivablesManualPayment, new NullEventHandler(NewPayment)));
                    break;
                case TzDataViewEnum.PayablesManualPaymentDataView:
                    speedLinks.Add(noPayments = new UIPaneItemSubMode(this, ModeActionEnum.NoPayablesManualPayments));
                    speedLinks.Add(lastPayments = new UIPaneItemSubMode(this, ModeActionEnum.LastPayablesManualPayments));
                    speedLinks.Add(allPayments = new UIPaneItemSubMode(this, ModeActionEnum.AllPayablesManualPayments));
                    speedLinks.Add(new UIPaneItemSubMode(this, ModeActionEnum.NewPayablesManualPayment, new NullEventHandler(NewPayment)));
                    break;
                default:
                    throw new Exception("Wrong enum");
            }

            return speedLinks;
        }

        // Reagiert auf Mode-Wennsel (z.B. durch Links beim Navigieren oder Starten einer Transaktion):
        public override bool GoToMode(UIPaneItemSubMode subMode)
        {
            // Runs only when the base class accepts the sub-mode. The receivables and payables
            // variants of each action check the same radio button, and any other action value
            // leaves the radio buttons as they are but still returns true.
            if (base.GoToMode(subMode))
            {
                switch ((ModeActionEnum)subMode.ActionEnum)
                {
                    case ModeActionEnum.NoReceivablesManualPayments:
                    case ModeActionEnum.NoPayablesManualPayments:
                        rb_No.Checked = true;
                        break;
                    case ModeActionEnum.LastReceivablesManualPayments:
                    case ModeActionEnum.LastPayablesManualPayments:
                        rb_Last.Checked = true;
                        break;
                    case ModeActionEnum.AllReceivablesManualPayments:
                    case ModeActionEnum.AllPayablesManualPayments:
                        rb_Standart.Checked = true;
                        break;
                }
                return true;
            }
            else
                return false;
        }

        public void NewPayment()
        {
            // Default is only a starting value; each path either replaces it or throws before it
            // is used.
            TzTransactionEditorType editorType = TzTransactionEditorType.Default;
            switch (enumItem)
            {
                case TzDataViewEnum.ReceivablesManualPaymentDataView:
                    editorType = TzTransactionEditorType.ReceivablesManualPayment;
                    break;
                case TzDataViewEnum.PayablesManualPaymentDataView:
                    editorType = TzTransactionEditorType.PayablesManualPayment;
                    break;
                default:
                    throw new Exception("Wrong enum");
            }

            // Both sides open their own editor type but use the same GenericPayment transaction
            // type.
            client.FormTransaction.NewTransaction(editorType, TzTransactionType.GenericPayment);
        }
        private void tb_NewPayment_OnClick(object sender, EventArgs e)
        {
            // The toolbar button forwards to NewPayment, so the button and the speed link start a
            // payment the same way.
            NewPayment();
        }

        private void InitializeComponent()
        {
        }
    }
}
