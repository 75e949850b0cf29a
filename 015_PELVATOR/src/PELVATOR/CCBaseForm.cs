using System;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Wird beim Speichern einer Kostenstelle aufgerufen;
    /// isSavePress: OK gedrückt (sonst Übernehmen)
    /// </summary>
    public delegate void CCFormSaveHandler(CCBaseForm form, bool isSavePress);

    /// <summary>
    /// Basisformular zum Anzeigen und Bearbeiten eines Knotens der Kostenstellen-Ansicht
    /// (CCTreeView): Code, Name und Beschreibung; Nachfahren sind CCElementForm und CCGroupForm
    /// </summary>
    public class CCBaseForm : TzForm
    {
        #region fields
        /// <summary>
        /// Die Kostenstellen-Ansicht, die das Formular geöffnet hat
        /// </summary>
        protected CCTreeView tree;

        /// <summary>
        /// Der bearbeitete Knoten
        /// </summary>
        protected CCTreeItem item;

        /// <summary>
        /// Ist der rechte Teil (Panel2 von splitContainerMain) offen?
        /// </summary>
        protected bool isPanel2Opened;

        /// <summary>
        /// Alle Kostenstellen (für die Verteilung einer Methode)
        /// </summary>
        public TzDataTable table_CostCenters;

        /// <summary>
        /// Die Verteilung (Methoden-Zeilen) des Knotens
        /// </summary>
        public TzDataTable table_CostCenterMethods;

        /// <summary>
        /// Neuerfassung: nach OK wird gleich ein neuer Knoten derselben Art angeboten
        /// </summary>
        public bool isNewMode = true;

        /// <summary>
        /// Speichern des Knotens (macht die Ansicht über den Server)
        /// </summary>
        public CCFormSaveHandler OnSave;

        protected TzTabControl tabControl;
        protected TzTabPage tabProperties;
        protected Panel panel;
        protected SplitContainer splitContainerMain;
        protected ToolStripContainer toolStripContainer;
        protected Panel panel_Editor;
        protected TzLabel lbl_Code;
        protected TzLabel lbl_Name;
        protected TzLabel lbl_Description;
        protected TzTextBox tb_Code;
        protected TzTextBox tb_Name;
        protected TzTextBox tb_Description;
        protected TzButton btn_OK;
        protected TzButton btn_Cancel;
        protected TzButton btn_Apply;
        protected TzButton btn_Panel2;
        #endregion //fields
        #region properties

        /// <summary>
        /// Der bearbeitete Knoten; beim Lesen werden Code, Name und Beschreibung
        /// aus den Feldern in seine Zeile übernommen
        /// </summary>
        public virtual CCTreeItem Item
        {
            get
            {
                item.Row[TzCostCenterFilter.code].Value = tb_Code.Text.Trim();
                item.Row[TzCostCenterFilter.name].Value = tb_Name.Text.Trim();
                item.Row[TzCostCenterFilter.comment].Value = tb_Description.Text.Trim();
                return item;
            }
            set
            {
                item = value;
                ShowItem();
            }
        }
        #endregion //properties
        #region Constructor

        /// <summary>
        /// Erzeugt das Formular; InitForm wird gleich aufgerufen
        /// </summary>
        public CCBaseForm() : base()
        { }

        /// <summary>
        /// Erzeugt das Formular; initForm=false: der Nachfahre ruft InitForm selbst
        /// </summary>
        public CCBaseForm(bool initForm, bool localize) : base(initForm, localize)
        { }

        /// <summary>
        /// Erzeugt das passende Formular zum Knoten: Gruppe oder Element
        /// (Kostenstelle, Methode; Projekt als Kostenträger)
        /// </summary>
        public static CCBaseForm CreateForm(CCTreeView tree, CCTreeItem item)
        {
            CCBaseForm form;
            if (item.IsGroup)
                form = new CCGroupForm();
            else
                form = new CCElementForm(!item.IsProject);

            form.tree = tree;
            form.Item = item;
            return form;
        }
        #endregion //Constructor
        #region methods

        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();

            btn_OK.Click += new EventHandler(btn_OK_Click);
            btn_Apply.Click += new EventHandler(btn_Apply_Click);
            btn_Cancel.Click += new EventHandler(btn_Cancel_Click);
            btn_Panel2.Click += new EventHandler(btn_Panel2_Click);
        }

        /// <summary>
        /// Vor dem Speichern: Nachfahren übernehmen hier ihre eigenen Felder
        /// </summary>
        protected virtual void OnBeforeSave()
        {
        }

        /// <summary>
        /// Zeigt die Daten des Knotens neu an
        /// </summary>
        public virtual void RefreshData()
        {
            ShowItem();
        }

        /// <summary>
        /// Öffnet oder schliesst den rechten Teil des Formulars
        /// </summary>
        protected void Panel2Method()
        {
            isPanel2Opened = !isPanel2Opened;
            splitContainerMain.Panel2Collapsed = !isPanel2Opened;
            btn_Panel2.Text = isPanel2Opened ? "<<" : ">>";
        }

        /// <summary>
        /// Code, Name und Beschreibung des Knotens in die Felder
        /// </summary>
        private void ShowItem()
        {
            if (item == null)
                return;

            tb_Code.Text = item.Row[TzCostCenterFilter.code].StringValue;
            tb_Name.Text = item.Row[TzCostCenterFilter.name].StringValue;
            tb_Description.Text = item.Row[TzCostCenterFilter.comment].StringValue;
        }

        /// <summary>
        /// Speichert den Knoten über OnSave
        /// </summary>
        private void Save(bool isSavePress)
        {
            OnBeforeSave();
            if (OnSave != null)
                OnSave(this, isSavePress);
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            Save(true);
        }

        private void btn_Apply_Click(object sender, EventArgs e)
        {
            Save(false);
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_Panel2_Click(object sender, EventArgs e)
        {
            Panel2Method();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.panel_Editor = new System.Windows.Forms.Panel();
            this.tabControl = new PelriDor.TzTabControl();
            this.tabProperties = new PelriDor.TzTabPage();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.lbl_Code = new PelriDor.TzLabel();
            this.tb_Code = new PelriDor.TzTextBox();
            this.lbl_Name = new PelriDor.TzLabel();
            this.tb_Name = new PelriDor.TzTextBox();
            this.lbl_Description = new PelriDor.TzLabel();
            this.tb_Description = new PelriDor.TzTextBox();
            this.btn_Panel2 = new PelriDor.TzButton();
            this.panel = new System.Windows.Forms.Panel();
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_Apply = new PelriDor.TzButton();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panel_Editor.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabProperties.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.panel_Editor);
            this.toolStripContainer.ContentPanel.Controls.Add(this.panel);
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(584, 262);
            this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.Size = new System.Drawing.Size(584, 262);
            this.toolStripContainer.TabIndex = 0;
            // 
            // panel_Editor
            // 
            this.panel_Editor.Controls.Add(this.tabControl);
            this.panel_Editor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Editor.Location = new System.Drawing.Point(0, 0);
            this.panel_Editor.Name = "panel_Editor";
            this.panel_Editor.Padding = new System.Windows.Forms.Padding(4);
            this.panel_Editor.Size = new System.Drawing.Size(584, 226);
            this.panel_Editor.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabProperties);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(4, 4);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(576, 218);
            this.tabControl.TabIndex = 0;
            // 
            // tabProperties
            // 
            this.tabProperties.BackColor = System.Drawing.Color.Transparent;
            this.tabProperties.Controls.Add(this.splitContainerMain);
            this.tabProperties.Location = new System.Drawing.Point(4, 24);
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.Size = new System.Drawing.Size(568, 190);
            this.tabProperties.TabIndex = 0;
            this.tabProperties.Text = "Properties";
            this.tabProperties.UseVisualStyleBackColor = true;
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.lbl_Code);
            this.splitContainerMain.Panel1.Controls.Add(this.tb_Code);
            this.splitContainerMain.Panel1.Controls.Add(this.lbl_Name);
            this.splitContainerMain.Panel1.Controls.Add(this.tb_Name);
            this.splitContainerMain.Panel1.Controls.Add(this.lbl_Description);
            this.splitContainerMain.Panel1.Controls.Add(this.tb_Description);
            this.splitContainerMain.Panel1.Controls.Add(this.btn_Panel2);
            this.splitContainerMain.Panel2Collapsed = true;
            this.splitContainerMain.Size = new System.Drawing.Size(568, 190);
            this.splitContainerMain.SplitterDistance = 279;
            this.splitContainerMain.TabIndex = 0;
            // 
            // lbl_Code
            // 
            this.lbl_Code.Location = new System.Drawing.Point(6, 10);
            this.lbl_Code.Name = "lbl_Code";
            this.lbl_Code.Size = new System.Drawing.Size(60, 18);
            this.lbl_Code.TabIndex = 0;
            this.lbl_Code.Text = "Code";
            // 
            // tb_Code
            // 
            this.tb_Code.Location = new System.Drawing.Point(72, 8);
            this.tb_Code.MaxLength = 16;
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(120, 20);
            this.tb_Code.TabIndex = 1;
            // 
            // lbl_Name
            // 
            this.lbl_Name.Location = new System.Drawing.Point(6, 36);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(60, 18);
            this.lbl_Name.TabIndex = 2;
            this.lbl_Name.Text = "Name";
            // 
            // tb_Name
            // 
            this.tb_Name.Location = new System.Drawing.Point(72, 34);
            this.tb_Name.MaxLength = 64;
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(200, 20);
            this.tb_Name.TabIndex = 3;
            // 
            // lbl_Description
            // 
            this.lbl_Description.Location = new System.Drawing.Point(6, 62);
            this.lbl_Description.Name = "lbl_Description";
            this.lbl_Description.Size = new System.Drawing.Size(60, 18);
            this.lbl_Description.TabIndex = 4;
            this.lbl_Description.Text = "Description";
            // 
            // tb_Description
            // 
            this.tb_Description.Location = new System.Drawing.Point(72, 60);
            this.tb_Description.MaxLength = 128;
            this.tb_Description.Multiline = true;
            this.tb_Description.Name = "tb_Description";
            this.tb_Description.Size = new System.Drawing.Size(200, 108);
            this.tb_Description.TabIndex = 5;
            // 
            // btn_Panel2
            // 
            this.btn_Panel2.Location = new System.Drawing.Point(246, 4);
            this.btn_Panel2.Name = "btn_Panel2";
            this.btn_Panel2.Size = new System.Drawing.Size(28, 22);
            this.btn_Panel2.TabIndex = 6;
            this.btn_Panel2.TabStop = false;
            this.btn_Panel2.Text = ">>";
            this.btn_Panel2.Visible = false;
            // 
            // panel
            // 
            this.panel.Controls.Add(this.btn_OK);
            this.panel.Controls.Add(this.btn_Cancel);
            this.panel.Controls.Add(this.btn_Apply);
            this.panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel.Location = new System.Drawing.Point(0, 226);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(584, 36);
            this.panel.TabIndex = 1;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.Location = new System.Drawing.Point(332, 6);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(413, 6);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            // 
            // btn_Apply
            // 
            this.btn_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Apply.Location = new System.Drawing.Point(494, 6);
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Size = new System.Drawing.Size(75, 23);
            this.btn_Apply.TabIndex = 2;
            this.btn_Apply.Text = "Apply";
            // 
            // CCBaseForm
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(584, 262);
            this.Controls.Add(this.toolStripContainer);
            this.Name = "CCBaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panel_Editor.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabProperties.ResumeLayout(false);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel1.PerformLayout();
            this.splitContainerMain.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion //Windows Form Designer generated code
        #endregion //methods
    }
}
