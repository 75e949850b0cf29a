/*
 * Shows a button-edit control's data in a dialog with a full grid, its own toolbar and OK/Cancel
 * buttons. InitForm builds the New and Properties toolbar items, but the data view manager is
 * created only when the form is first shown. OnShown shows a loading label, lets the subclass
 * create the manager through CreateDataViewManager, and appends the extra items to the manager's
 * toolbar. It then places the grid pane in panelControls and selects the row whose ID matches the
 * parent's selected item. SelectedRow and OnPropertiesClick read the manager, so they need it to
 * exist. DoneForm detaches everything again and disposes the manager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ObbenixEnums;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
    /// <summary>
    /// Represents a <see cref="TzButtonEditForm"/> form with NEW, PROPERTY, etc. buttons.
    /// </summary>
    public abstract class TzButtonEditExtForm : TzButtonEditForm
    {
        #region Members
        /// <summary>
        /// Null until OnShown calls CreateDataViewManager, and set back to null by DoneForm after
        /// it is disposed.
        /// </summary>
        protected TzDataViewManager manager;

        // controls
        protected TzStatusStrip statusStrip;
        /// <summary>
        /// Created in InitForm rather than in InitializeComponent, and added to the manager's
        /// toolbar only in OnShown.
        /// </summary>
        protected TzToolStripButton tbtn_New;
        protected TzToolStripButton tbtn_Properties;
        /// <summary>
        /// Two separate separators, because one ToolStripItem can sit only once on a strip: one
        /// goes before New and one between New and Properties.
        /// </summary>
        protected ToolStripSeparator tbtn_Separator;
        protected ToolStripSeparator tbtn_Separator2;
        protected Panel panelOkCancel;
        protected TzButton btn_OK;
        protected TzButton btn_Cancel;
        /// <summary>
        /// Docked to fill panelControls and visible only while CreateDataViewManager runs in
        /// OnShown.
        /// </summary>
        protected TzLabel lbl_Loading;
        protected Panel panelControls;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="TzButtonEditExtForm"/> class.
        /// </summary>
        public TzButtonEditExtForm()
        {
            // Builds only the designer layout; the toolbar items are made in InitForm.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="TzButtonEditExtForm"/> class.
        /// </summary>
        /// <param name="parent">The parent <see cref="TzButtonEdit"/></param>
        public TzButtonEditExtForm(TzButtonEdit parent)
        {
            // OnShown later reads m_Parent.SelectedItem to preselect the matching row.
            Init(parent);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Inits the extended form.
        /// </summary>
        protected override void InitForm()
        {
            // Assigned before base.InitForm so the base initialization already sees the value.
            isUsualForm = false;
            base.InitForm();

            InitializeComponent();

            // Each button gets a Click handler that forwards to a virtual method, so subclasses
            // change behavior by overriding OnNewClick or OnPropertiesClick.
            tbtn_New = new TzToolStripButton();
            tbtn_New.Name = "tbtn_New";
            tbtn_New.Size = new Size(32, 22);
            tbtn_New.Text = "New";
            tbtn_New.Click += new EventHandler(this.tbtn_New_Click);

            tbtn_Properties = new TzToolStripButton();
            tbtn_Properties.Name = "tbtn_Properties";
            tbtn_Properties.Size = new Size(32, 22);
            tbtn_Properties.Text = "Properties";
            tbtn_Properties.Click += new EventHandler(this.tbtn_Properties_Click);

            tbtn_Separator = new ToolStripSeparator();
            tbtn_Separator2 = new ToolStripSeparator();
        }

        /// <summary>
        /// Detaches in reverse of OnShown: toolbar items first, then the toolbar and grid pane,
        /// then disposes the manager.
        /// </summary>
        protected override void DoneForm()
        {
            // Skipped when the form closes before OnShown created the manager, or when DoneForm
            // already ran.
            if (manager != null)
            {
                // The four items belong to this form, so they are taken off the manager's toolbar
                // before the manager is disposed.
                manager.ToolBar.Items.Remove(tbtn_Separator);
                manager.ToolBar.Items.Remove(tbtn_New);
                manager.ToolBar.Items.Remove(tbtn_Separator2);
                manager.ToolBar.Items.Remove(tbtn_Properties);
                
                Controls.Remove(manager.ToolBar);
                Controls.Remove(manager.GridPane);

                manager.Dispose();
                // Reset to null so a repeated DoneForm does not remove or dispose twice.
                manager = null;
            }

            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();

            // Replaces the TextID of 0 set in InitializeComponent; tbtn_New and tbtn_Properties
            // must already exist from InitForm.
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001;
            tbtn_New.TextID = 520065;
            tbtn_Properties.TextID = 520070;
            lbl_Loading.TextID = 520066;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            lbl_Loading.Visible = true;
            // Lets the loading label paint before manager creation blocks the UI thread, and
            // repaints after it.
            Application.DoEvents();
            CreateDataViewManager();
            Application.DoEvents();
            lbl_Loading.Visible = false;

            // Layout stays suspended while print buttons are removed and the extra items are
            // appended, then ResumeLayout(true) lays the strip out once.
            manager.ToolBar.SuspendLayout();
            manager.ToolBar.RemovePrintButtons();
            manager.ToolBar.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[] {
                this.tbtn_Separator,
                this.tbtn_New,
                this.tbtn_Separator2,
                this.tbtn_Properties});
            manager.ToolBar.Dock = DockStyle.Top;
            manager.ToolBar.ResumeLayout(true);

            Controls.Add(manager.ToolBar);
            
            manager.Grid.BeginUpdate();
            // These bounds are only the starting values before Dock Fill takes over. For example,
            // with the status strip top at 390 and the toolbar bottom at 25, the height is 365.
            manager.GridPane.Location = new Point(0, manager.ToolBar.Bottom);
            manager.GridPane.Size = new Size(Width, statusStrip.Top - manager.ToolBar.Bottom);
            manager.GridPane.Dock = System.Windows.Forms.DockStyle.Fill;
            // A properties request from the grid accepts the dialog through
            // manager_PropertiesClicked.
            manager.PropertiesClicked += new BoolEventHandler(manager_PropertiesClicked);

            // Shares panelControls with lbl_Loading; both are docked to fill.
            this.panelControls.Controls.Add(manager.GridPane);

            // Set same row index like at the m_Parent -----------

            TzRow selectedItem = m_Parent.SelectedItem;
            // Scans the grid's rows for the parent's current record by ID and stops at the first
            // match. If there is no match, the grid keeps its own selection.
            if (selectedItem != null)
            {                                                                                                                                                         

                TzDataRow selectedRow = selectedItem.Tag as TzDataRow;
                foreach (TzRow row in manager.Grid.Rows)
                {
                    if ((row.Tag as TzDataRow).ID == selectedRow.ID)
                    {
                        manager.Grid.SelectedRow = row;
                        break;
                    }
                }
            }
            // Closes the BeginUpdate started before the grid pane was placed, so placement and
            // selection redraw once.
            manager.Grid.EndUpdate();
            // ----------------

            manager.Grid.Focus();
        }

        /// <summary>
        /// Does nothing here; subclasses override it to react to the New button.
        /// </summary>
        protected virtual void OnNewClick()
        {
        }

        /// <summary>
        /// The default Properties action is delegated to the manager.
        /// </summary>
        protected virtual void OnPropertiesClick()
        {
            manager.ShowProperties();
        }

        #endregion

        #region Private/protected methods
        /// <summary>
        /// Creates the data view manager.
        /// </summary>
        protected abstract void CreateDataViewManager();
        #endregion

        #region Private events
        /// <summary>
        /// When the Properties button was clicked.
        /// </summary>
        private bool manager_PropertiesClicked()
        {
            // Setting DialogResult closes a form shown with ShowDialog and reports OK to the
            // caller.
            DialogResult = DialogResult.OK;
            return true;
        }

        /// <summary>
        /// Handles the Click event of the Tb_New control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void tbtn_New_Click(object sender, EventArgs e)
        {
            OnNewClick();
        }

        /// <summary>
        /// Handles the Click event of the Tb_Properties control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void tbtn_Properties_Click(object sender, EventArgs e)
        {
            OnPropertiesClick();
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusStrip = new PelriDor.TzStatusStrip();
            this.panelOkCancel = new System.Windows.Forms.Panel();
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_OK = new PelriDor.TzButton();
            this.panelControls = new System.Windows.Forms.Panel();
            this.lbl_Loading = new PelriDor.TzLabel();
            this.panelOkCancel.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new System.Drawing.Point(0, 390);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(454, 22);
            this.statusStrip.TabIndex = 0;
            this.statusStrip.Text = "statusStrip";
            this.statusStrip.TextID = -1;
            // 
            // panelOkCancel
            // 
            this.panelOkCancel.Controls.Add(this.btn_Cancel);
            this.panelOkCancel.Controls.Add(this.btn_OK);
            this.panelOkCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOkCancel.Location = new System.Drawing.Point(0, 356);
            this.panelOkCancel.Name = "panelOkCancel";
            this.panelOkCancel.Size = new System.Drawing.Size(454, 34);
            this.panelOkCancel.TabIndex = 2;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(255, 5);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(90, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(111, 5);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(89, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.lbl_Loading);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControls.Location = new System.Drawing.Point(0, 0);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(454, 356);
            this.panelControls.TabIndex = 3;
            // 
            // lbl_Loading
            // 
            this.lbl_Loading.AutoEllipsis = true;
            this.lbl_Loading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Loading.Location = new System.Drawing.Point(0, 0);
            this.lbl_Loading.Name = "lbl_Loading";
            this.lbl_Loading.Size = new System.Drawing.Size(454, 356);
            this.lbl_Loading.TabIndex = 0;
            this.lbl_Loading.Text = "Loading...";
            this.lbl_Loading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_Loading.TextID = 0;
            this.lbl_Loading.TooltipText = "";
            // 
            // TzButtonEditExtForm
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(454, 412);
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.panelOkCancel);
            this.Controls.Add(this.statusStrip);
            this.Name = "TzButtonEditExtForm";
            this.Text = "";
            this.panelOkCancel.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Overriden properties
        /// <summary>
        /// Selecteds the row.
        /// </summary>
        public override TzDataRow SelectedRow
        {
            // Returns the TzDataRow in the Tag of the grid's selected row, or null when nothing is
            // selected; the manager must already exist.
            get
            {
                TzRow row = manager.GridPane.Grid.SelectedRow;
                if (row != null)
                    return (row.Tag as TzDataRow);
                return null;
            }
        }
        #endregion
    }
}
