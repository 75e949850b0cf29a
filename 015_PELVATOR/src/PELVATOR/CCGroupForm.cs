/*
 * Adapts the shared cost-center form for groups: Item is passed straight to the base class,
 * InitForm relabels the inherited labels, buttons and window through text IDs, and a fixed help
 * topic is reported.
 */
using System.Windows.Forms;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Form for displaying and editing cost center group data
    /// </summary>
    public class CCGroupForm : CCBaseForm
    {
        #region properties
        /// <summary>
        /// Adds no behaviour, since both accessors hand the value straight to the base
        /// implementation.
        /// </summary>
        public override CCTreeItem Item
        {
            get
            {
                return base.Item;
            }
            set
            {
                base.Item = value;
            }
        }
        #endregion //properties
        #region Constructor

        /// <summary>
        /// Create empty instance - must not use
        /// This constructor is used by Interface
        /// </summary>
        public CCGroupForm() : base()
        { }

        /// <summary>
        /// Base setup runs first, and InitializeComponent then only changes settings of inherited
        /// controls, such as text IDs and sizes.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
        }
        #endregion //Constructor
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl.SuspendLayout();
            this.tabProperties.SuspendLayout();
            this.panel.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panel_Editor.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_Code
            // 
            this.lbl_Code.TextID = 24507;
            // 
            // lbl_Name
            // 
            this.lbl_Name.TextID = 24508;
            // 
            // lbl_Description
            // 
            this.lbl_Description.TextID = 24509;
            // 
            // btn_OK
            // 
            this.btn_OK.TextID = 520005;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.TextID = 520001;
            // 
            // btn_Apply
            // 
            this.btn_Apply.TextID = 520006;
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(584, 262);
            // 
            // CCGroupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(584, 262);
            this.Name = "CCGroupForm";
            this.TextID = 24506;
            this.tabControl.ResumeLayout(false);
            this.tabProperties.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel1.PerformLayout();
            this.splitContainerMain.ResumeLayout(false);
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panel_Editor.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion //Windows Form Designer generated code

        /// <summary>
        /// The topic is fixed and does not depend on the item shown.
        /// </summary>
        public override TzHelpTopic HelpTopic
        {
            get
            {
                return TzHelpTopic.SCREEN_OBBENIX_CCGROUP;
            }
        }
    }
}
