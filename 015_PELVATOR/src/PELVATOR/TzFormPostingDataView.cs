/*
 * A Windows Forms dialog derived from TzFormVirtualDataView that edits the settings of a posting
 * data view. InitializeComponent builds four extra tab pages of TzEnumGroupBox controls laid out
 * in flow panels. InitForm then binds each group box to a TzPostingDataView field constant and
 * rebuilds the tab order. The "select whole transaction" checkbox is loaded from
 * DataViewManager.DataView.UseImmediate in OnInitFields and written back in OnApplyChanges.
 */
namespace PelvaTor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using PelriDor;
    using IxtaVik;
    using DradeRia;

    public class TzFormPostingDataView : TzFormVirtualDataView
    {
        #region Controls

        private PelriDor.TzTabPage      tb_Auxiliary;
        private PelriDor.TzTabPage      tp_Text;
        private PelriDor.TzTabPage      tp_General;
        private PelriDor.TzTabPage      tp_Amount;
        private PelriDor.TzEnumGroupBox gb_Amount;
        private PelriDor.TzEnumGroupBox gb_grossAmount;
        private PelriDor.TzEnumGroupBox gb_grossFCAmount;
        private PelriDor.TzEnumGroupBox gb_fcAmount;
        private PelriDor.TzEnumGroupBox gb_VATAmount;
        private PelriDor.TzEnumGroupBox gb_VATfcAmount;
        private PelriDor.TzEnumGroupBox gb_Text;
        private PelriDor.TzEnumGroupBox gb_DocGroup;
        private PelriDor.TzEnumGroupBox gb_FreeCode;
        private PelriDor.TzGroupBox     gb_GroupAmounts;
        private PelriDor.TzGroupBox     gb_GroupGrossAmounts;
        /// <summary>
        /// Protected so subclasses can reach it; the designer places it inside the inherited
        /// gb_SelectionMode box, checked by default until OnInitFields overwrites it.
        /// </summary>
        protected PelriDor.TzCheckBox     chb_UseImmediate;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;
        private TzEnumGroupBox gb_isInvisible;
        private TzEnumGroupBox gb_CostCenter;
        private TzEnumGroupBox gb_LastModification;
        private TzEnumGroupBox gb_VAT;
        private TzEnumGroupBox gb_CAcc;
        private TzEnumGroupBox gb_Account;
        private TzEnumGroupBox gb_Date;
        private TzEnumGroupBox gb_DocNum;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private TzEnumGroupBox gb_personRole;
        private TzEnumGroupBox gb_invoiceNum;
        private TzEnumGroupBox gb_partyNum;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        #endregion

        /// <summary>
        /// Hands the manager to the base class, which exposes it through DataViewManager for the
        /// load and apply overrides below.
        /// </summary>
        public TzFormPostingDataView(TzPostingDVManager manager):base(manager)
        {
        }

        public TzFormPostingDataView()
        {
        }

        /// <summary>
        /// Order matters: base setup first, then this class's controls are created, and only then
        /// can the group boxes be given their Enum values.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            // The Enum assignments below would throw NullReferenceException if they ran before the
            // group boxes are created here.
            this.InitializeComponent();
            // Paired with ResumeLayout(true) at the end, which forces one layout pass after all
            // tab pages are moved.
            this.SuspendLayout();

            // init enum group boxes
            this.gb_DocNum.Enum      = TzPostingDataView.PST_DOCNUM;
            this.gb_Date.Enum        = TzPostingDataView.PST_DATE;
            this.gb_LastModification.Enum  = TzPostingDataView.PST_MODIFIED;
            this.gb_Account.Enum     = TzPostingDataView.PST_ACCOUNT;
            this.gb_CAcc.Enum        = TzPostingDataView.PST_C_ACC;

            this.gb_personRole.Enum  = TzPostingDataView.PST_PERSONROLE;
            this.gb_partyNum.Enum    = TzPostingDataView.PST_PERS;
            this.gb_invoiceNum.Enum  = TzPostingDataView.PST_AUSGNUM;

            this.gb_Amount.Enum              = TzPostingDataView.PST_BETRAG;
            this.gb_VATAmount.Enum           = TzPostingDataView.PST_MWSTBETRAG;
            this.gb_VATfcAmount.Enum         = TzPostingDataView.PST_F_MWSTBETRAG;
            this.gb_fcAmount.Enum            = TzPostingDataView.PST_F_BETRAG;
            this.gb_grossFCAmount.Enum       = TzPostingDataView.PST_GROSSFCAMOUNT;
            this.gb_grossAmount.Enum         = TzPostingDataView.PST_GROSSAMOUNT;

            this.gb_Text.Enum                = TzPostingDataView.PST_TEXT;
            this.gb_DocGroup.Enum            = TzPostingDataView.PST_BELEGGATTUNG;
            this.gb_FreeCode.Enum            = TzPostingDataView.PST_FREE_CODE1;
            this.gb_VAT.Enum                 = TzPostingDataView.PST_MWST;
            this.gb_CostCenter.Enum          = TzPostingDataView.PST_COST1;
            this.gb_isInvisible.Enum         = TzPostingDataView.PST_ISINVISIBLE;

            // remove and re-order tabpages.
            this.tb_Properties.TabPages.Remove(this.tp_General);

            // TabPages.Add appends, so each page is removed and re-added to give the order
            // General, Auxiliary, Amount, Text, Filters, Visible, Order; any page not removed
            // first would stay ahead of these.
            this.tb_Properties.TabPages.Remove(this.tb_Auxiliary);
            this.tb_Properties.TabPages.Remove(this.tp_Amount);
            this.tb_Properties.TabPages.Remove(this.tp_Text);
            this.tb_Properties.TabPages.Remove(this.tp_Visible);
            this.tb_Properties.TabPages.Remove(this.tp_Order);

            this.tb_Properties.TabPages.Remove(this.tp_Filters);

            this.tp_Filters.Text        = "Others";

            this.tb_Properties.TabPages.Add(this.tp_General);
            this.tb_Properties.TabPages.Add(this.tb_Auxiliary);
            this.tb_Properties.TabPages.Add(this.tp_Amount);
            this.tb_Properties.TabPages.Add(this.tp_Text);

            this.tb_Properties.TabPages.Add(this.tp_Filters);

            this.tb_Properties.TabPages.Add(this.tp_Visible);
            this.tb_Properties.TabPages.Add(this.tp_Order);
            this.ResumeLayout(true);


        }

        /// <summary>
        /// Runs the base captions first, then sets text IDs on the added tab pages, the two amount
        /// group boxes and the checkbox; the enum group boxes get no text ID here and keep their
        /// designer Text.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            // init Captions
            this.tb_Auxiliary.TextID        = 255716;
            this.tp_Amount.TextID           = 255717;
            this.tp_Text.TextID             = 255718;
            this.tp_General.TextID          = 255719;
            this.tp_Filters.TextID          = 255720;

            this.gb_GroupAmounts.TextID         = 258010;
            this.gb_GroupGrossAmounts.TextID    = 258011;
            this.chb_UseImmediate.TextID        = 258014;

        }

        /// <summary>
        /// Base fields are applied first, then the checkbox state is copied to the view's
        /// UseImmediate flag.
        /// </summary>
        protected override void OnApplyChanges()
        {
            base.OnApplyChanges ();
            // Fill in the propertyfields of the DataView object.
            DataViewManager.DataView.UseImmediate   = this.chb_UseImmediate.Checked ;
        }

        /// <summary>
        /// Mirror of OnApplyChanges: after the base fields load, the checkbox takes the stored
        /// UseImmediate value, replacing the designer default.
        /// </summary>
        protected override void OnInitFields()
        {
            base.OnInitFields();
            this.chb_UseImmediate.Checked   = DataViewManager.DataView.UseImmediate ;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides creating the new controls, this moves and resizes inherited ones and adds the
        /// checkbox to gb_SelectionMode. Each SetChildIndex(…, 0) brings a control to the front, so
        /// the last call in each group decides the z-order: the checkbox sits on top in the
        /// selection box, and tp_General comes first in tb_Properties.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormPostingDataView));
            this.tp_General = new PelriDor.TzTabPage();
            this.flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            this.gb_isInvisible = new PelriDor.TzEnumGroupBox();
            this.gb_CostCenter = new PelriDor.TzEnumGroupBox();
            this.gb_LastModification = new PelriDor.TzEnumGroupBox();
            this.gb_VAT = new PelriDor.TzEnumGroupBox();
            this.gb_CAcc = new PelriDor.TzEnumGroupBox();
            this.gb_Account = new PelriDor.TzEnumGroupBox();
            this.gb_Date = new PelriDor.TzEnumGroupBox();
            this.gb_DocNum = new PelriDor.TzEnumGroupBox();
            this.tb_Auxiliary = new PelriDor.TzTabPage();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.gb_personRole = new PelriDor.TzEnumGroupBox();
            this.gb_invoiceNum = new PelriDor.TzEnumGroupBox();
            this.gb_partyNum = new PelriDor.TzEnumGroupBox();
            this.tp_Text = new PelriDor.TzTabPage();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.gb_FreeCode = new PelriDor.TzEnumGroupBox();
            this.gb_Text = new PelriDor.TzEnumGroupBox();
            this.gb_DocGroup = new PelriDor.TzEnumGroupBox();
            this.tp_Amount = new PelriDor.TzTabPage();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.gb_GroupAmounts = new PelriDor.TzGroupBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.gb_Amount = new PelriDor.TzEnumGroupBox();
            this.gb_fcAmount = new PelriDor.TzEnumGroupBox();
            this.gb_VATAmount = new PelriDor.TzEnumGroupBox();
            this.gb_VATfcAmount = new PelriDor.TzEnumGroupBox();
            this.gb_GroupGrossAmounts = new PelriDor.TzGroupBox();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.gb_grossAmount = new PelriDor.TzEnumGroupBox();
            this.gb_grossFCAmount = new PelriDor.TzEnumGroupBox();
            this.chb_UseImmediate = new PelriDor.TzCheckBox();
            this.gb_SelectionMode.SuspendLayout();
            this.pnVisButtons.SuspendLayout();
            this.panel_Top.SuspendLayout();
            this.pn_OrderButtons.SuspendLayout();
            this.pn_FilterButtons.SuspendLayout();
            this.tb_Properties.SuspendLayout();
            this.tp_Order.SuspendLayout();
            this.tp_Visible.SuspendLayout();
            this.tp_Filters.SuspendLayout();
            this.tp_General.SuspendLayout();
            this.flowLayoutPanel6.SuspendLayout();
            this.tb_Auxiliary.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.tp_Text.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tp_Amount.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.gb_GroupAmounts.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.gb_GroupGrossAmounts.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_SelectionMode
            // 
            this.gb_SelectionMode.Controls.Add(this.chb_UseImmediate);
            this.gb_SelectionMode.Location = new System.Drawing.Point(391, 28);
            this.gb_SelectionMode.Size = new System.Drawing.Size(385, 72);
            this.gb_SelectionMode.Text = "";
            this.gb_SelectionMode.Controls.SetChildIndex(this.rb_All, 0);
            this.gb_SelectionMode.Controls.SetChildIndex(this.rb_Top, 0);
            this.gb_SelectionMode.Controls.SetChildIndex(this.deb_topValue, 0);
            this.gb_SelectionMode.Controls.SetChildIndex(this.lbl_Records, 0);
            this.gb_SelectionMode.Controls.SetChildIndex(this.chb_UseImmediate, 0);
            // 
            // lbl_Records
            // 
            this.lbl_Records.Location = new System.Drawing.Point(299, 16);
            this.lbl_Records.Text = "";
            this.lbl_Records.TextID = 255715;
            // 
            // deb_topValue
            // 
            this.deb_topValue.Location = new System.Drawing.Point(231, 16);
            // 
            // rb_Top
            // 
            this.rb_Top.Location = new System.Drawing.Point(161, 11);
            this.rb_Top.Text = "";
            this.rb_Top.TextID = 255714;
            // 
            // rb_All
            // 
            this.rb_All.Location = new System.Drawing.Point(77, 12);
            this.rb_All.Text = "";
            this.rb_All.TextID = 255713;
            // 
            // pnVisible
            // 
            this.pnVisible.Size = new System.Drawing.Size(672, 438);
            // 
            // pnVisButtons
            // 
            this.pnVisButtons.Size = new System.Drawing.Size(112, 438);
            // 
            // panel_Top
            // 
            this.panel_Top.Size = new System.Drawing.Size(792, 100);
            // 
            // pn_Ordering
            // 
            this.pn_Ordering.Size = new System.Drawing.Size(672, 438);
            // 
            // pn_OrderButtons
            // 
            this.pn_OrderButtons.Size = new System.Drawing.Size(112, 438);
            // 
            // pn_Filters
            // 
            this.pn_Filters.Size = new System.Drawing.Size(672, 438);
            // 
            // pn_FilterButtons
            // 
            this.pn_FilterButtons.Size = new System.Drawing.Size(112, 438);
            // 
            // lbl_Name
            // 
            this.lbl_Name.TextID = 255501;
            // 
            // lbl_Comment
            // 
            this.lbl_Comment.TextID = 255502;
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.TextID = 255506;
            // 
            // btnClearAll
            // 
            this.btnClearAll.TextID = 255505;
            // 
            // tb_Properties
            // 
            this.tb_Properties.Controls.Add(this.tp_General);
            this.tb_Properties.Controls.Add(this.tb_Auxiliary);
            this.tb_Properties.Controls.Add(this.tp_Amount);
            this.tb_Properties.Controls.Add(this.tp_Text);
            this.tb_Properties.Location = new System.Drawing.Point(0, 100);
            this.tb_Properties.Size = new System.Drawing.Size(792, 466);
            this.tb_Properties.Controls.SetChildIndex(this.tp_Order, 0);
            this.tb_Properties.Controls.SetChildIndex(this.tp_Visible, 0);
            this.tb_Properties.Controls.SetChildIndex(this.tp_Filters, 0);
            this.tb_Properties.Controls.SetChildIndex(this.tp_Text, 0);
            this.tb_Properties.Controls.SetChildIndex(this.tp_Amount, 0);
            this.tb_Properties.Controls.SetChildIndex(this.tb_Auxiliary, 0);
            this.tb_Properties.Controls.SetChildIndex(this.tp_General, 0);
            // 
            // tp_Order
            // 
            this.tp_Order.Size = new System.Drawing.Size(784, 438);
            // 
            // tp_Visible
            // 
            this.tp_Visible.Size = new System.Drawing.Size(784, 438);
            // 
            // tp_Filters
            // 
            this.tp_Filters.Size = new System.Drawing.Size(784, 438);
            // 
            // btn_EnableAll
            // 
            this.btn_EnableAll.TextID = 255504;
            // 
            // btn_DisableAll
            // 
            this.btn_DisableAll.TextID = 255503;
            // 
            // rb_ASC
            // 
            this.rb_ASC.TextID = 255507;
            // 
            // rb_DESC
            // 
            this.rb_DESC.TextID = 255508;
            // 
            // tp_General
            // 
            this.tp_General.AutoScroll = true;
            this.tp_General.BackColor = System.Drawing.Color.Transparent;
            this.tp_General.Controls.Add(this.flowLayoutPanel6);
            this.tp_General.Location = new System.Drawing.Point(4, 24);
            this.tp_General.Name = "tp_General";
            this.tp_General.Size = new System.Drawing.Size(784, 438);
            this.tp_General.TabIndex = 3;
            this.tp_General.Text = "General";
            this.tp_General.TooltipText = "";
            this.tp_General.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel6
            // 
            this.flowLayoutPanel6.Controls.Add(this.gb_isInvisible);
            this.flowLayoutPanel6.Controls.Add(this.gb_CostCenter);
            this.flowLayoutPanel6.Controls.Add(this.gb_LastModification);
            this.flowLayoutPanel6.Controls.Add(this.gb_VAT);
            this.flowLayoutPanel6.Controls.Add(this.gb_CAcc);
            this.flowLayoutPanel6.Controls.Add(this.gb_Account);
            this.flowLayoutPanel6.Controls.Add(this.gb_Date);
            this.flowLayoutPanel6.Controls.Add(this.gb_DocNum);
            this.flowLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel6.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            this.flowLayoutPanel6.Size = new System.Drawing.Size(784, 438);
            this.flowLayoutPanel6.TabIndex = 0;
            // 
            // gb_isInvisible
            // 
            this.gb_isInvisible.FilterControl = null;
            this.gb_isInvisible.Location = new System.Drawing.Point(3, 3);
            this.gb_isInvisible.Name = "gb_isInvisible";
            this.gb_isInvisible.Size = new System.Drawing.Size(300, 90);
            this.gb_isInvisible.TabIndex = 15;
            this.gb_isInvisible.TabStop = false;
            this.gb_isInvisible.Text = "Is Invisible";
            // 
            // gb_CostCenter
            // 
            this.gb_CostCenter.FilterControl = null;
            this.gb_CostCenter.Location = new System.Drawing.Point(309, 3);
            this.gb_CostCenter.Name = "gb_CostCenter";
            this.gb_CostCenter.Size = new System.Drawing.Size(300, 90);
            this.gb_CostCenter.TabIndex = 14;
            this.gb_CostCenter.TabStop = false;
            this.gb_CostCenter.Text = "Cost Center";
            // 
            // gb_LastModification
            // 
            this.gb_LastModification.FilterControl = null;
            this.gb_LastModification.Location = new System.Drawing.Point(3, 99);
            this.gb_LastModification.Name = "gb_LastModification";
            this.gb_LastModification.Size = new System.Drawing.Size(300, 90);
            this.gb_LastModification.TabIndex = 12;
            this.gb_LastModification.TabStop = false;
            this.gb_LastModification.Text = "Last Modification";
            // 
            // gb_VAT
            // 
            this.gb_VAT.FilterControl = null;
            this.gb_VAT.Location = new System.Drawing.Point(309, 99);
            this.gb_VAT.Name = "gb_VAT";
            this.gb_VAT.Size = new System.Drawing.Size(300, 90);
            this.gb_VAT.TabIndex = 13;
            this.gb_VAT.TabStop = false;
            this.gb_VAT.Text = "Tax";
            // 
            // gb_CAcc
            // 
            this.gb_CAcc.FilterControl = null;
            this.gb_CAcc.Location = new System.Drawing.Point(3, 195);
            this.gb_CAcc.Name = "gb_CAcc";
            this.gb_CAcc.Size = new System.Drawing.Size(300, 90);
            this.gb_CAcc.TabIndex = 11;
            this.gb_CAcc.TabStop = false;
            this.gb_CAcc.Text = "Contra Account";
            // 
            // gb_Account
            // 
            this.gb_Account.FilterControl = null;
            this.gb_Account.Location = new System.Drawing.Point(309, 195);
            this.gb_Account.Name = "gb_Account";
            this.gb_Account.Size = new System.Drawing.Size(300, 90);
            this.gb_Account.TabIndex = 10;
            this.gb_Account.TabStop = false;
            this.gb_Account.Text = "Account";
            // 
            // gb_Date
            // 
            this.gb_Date.FilterControl = null;
            this.gb_Date.Location = new System.Drawing.Point(3, 291);
            this.gb_Date.Name = "gb_Date";
            this.gb_Date.Size = new System.Drawing.Size(300, 90);
            this.gb_Date.TabIndex = 9;
            this.gb_Date.TabStop = false;
            this.gb_Date.Text = "Date";
            // 
            // gb_DocNum
            // 
            this.gb_DocNum.FilterControl = null;
            this.gb_DocNum.Location = new System.Drawing.Point(309, 291);
            this.gb_DocNum.Name = "gb_DocNum";
            this.gb_DocNum.Size = new System.Drawing.Size(300, 90);
            this.gb_DocNum.TabIndex = 8;
            this.gb_DocNum.TabStop = false;
            this.gb_DocNum.Text = "DocNum";
            // 
            // tb_Auxiliary
            // 
            this.tb_Auxiliary.BackColor = System.Drawing.Color.Transparent;
            this.tb_Auxiliary.Controls.Add(this.flowLayoutPanel5);
            this.tb_Auxiliary.Location = new System.Drawing.Point(4, 24);
            this.tb_Auxiliary.Name = "tb_Auxiliary";
            this.tb_Auxiliary.Size = new System.Drawing.Size(784, 438);
            this.tb_Auxiliary.TabIndex = 4;
            this.tb_Auxiliary.Text = "Auxiliary Books";
            this.tb_Auxiliary.TooltipText = "";
            this.tb_Auxiliary.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.Controls.Add(this.gb_personRole);
            this.flowLayoutPanel5.Controls.Add(this.gb_invoiceNum);
            this.flowLayoutPanel5.Controls.Add(this.gb_partyNum);
            this.flowLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(784, 438);
            this.flowLayoutPanel5.TabIndex = 0;
            // 
            // gb_personRole
            // 
            this.gb_personRole.FilterControl = null;
            this.gb_personRole.Location = new System.Drawing.Point(3, 3);
            this.gb_personRole.Name = "gb_personRole";
            this.gb_personRole.Size = new System.Drawing.Size(300, 90);
            this.gb_personRole.TabIndex = 4;
            this.gb_personRole.TabStop = false;
            this.gb_personRole.Text = "Invoice Type";
            // 
            // gb_invoiceNum
            // 
            this.gb_invoiceNum.FilterControl = null;
            this.gb_invoiceNum.Location = new System.Drawing.Point(309, 3);
            this.gb_invoiceNum.Name = "gb_invoiceNum";
            this.gb_invoiceNum.Size = new System.Drawing.Size(300, 90);
            this.gb_invoiceNum.TabIndex = 3;
            this.gb_invoiceNum.TabStop = false;
            this.gb_invoiceNum.Text = "Invoice#";
            // 
            // gb_partyNum
            // 
            this.gb_partyNum.FilterControl = null;
            this.gb_partyNum.Location = new System.Drawing.Point(3, 99);
            this.gb_partyNum.Name = "gb_partyNum";
            this.gb_partyNum.Size = new System.Drawing.Size(300, 90);
            this.gb_partyNum.TabIndex = 5;
            this.gb_partyNum.TabStop = false;
            this.gb_partyNum.Text = "Party#";
            // 
            // tp_Text
            // 
            this.tp_Text.BackColor = System.Drawing.Color.Transparent;
            this.tp_Text.Controls.Add(this.flowLayoutPanel1);
            this.tp_Text.Location = new System.Drawing.Point(4, 24);
            this.tp_Text.Name = "tp_Text";
            this.tp_Text.Size = new System.Drawing.Size(784, 438);
            this.tp_Text.TabIndex = 5;
            this.tp_Text.Text = "Text";
            this.tp_Text.TooltipText = "";
            this.tp_Text.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.gb_FreeCode);
            this.flowLayoutPanel1.Controls.Add(this.gb_Text);
            this.flowLayoutPanel1.Controls.Add(this.gb_DocGroup);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(784, 438);
            this.flowLayoutPanel1.TabIndex = 7;
            // 
            // gb_FreeCode
            // 
            this.gb_FreeCode.FilterControl = null;
            this.gb_FreeCode.Location = new System.Drawing.Point(3, 3);
            this.gb_FreeCode.Name = "gb_FreeCode";
            this.gb_FreeCode.Size = new System.Drawing.Size(300, 90);
            this.gb_FreeCode.TabIndex = 6;
            this.gb_FreeCode.TabStop = false;
            this.gb_FreeCode.Text = "Free Code";
            // 
            // gb_Text
            // 
            this.gb_Text.FilterControl = null;
            this.gb_Text.Location = new System.Drawing.Point(309, 3);
            this.gb_Text.Name = "gb_Text";
            this.gb_Text.Size = new System.Drawing.Size(300, 90);
            this.gb_Text.TabIndex = 4;
            this.gb_Text.TabStop = false;
            this.gb_Text.Text = "Text";
            // 
            // gb_DocGroup
            // 
            this.gb_DocGroup.FilterControl = null;
            this.gb_DocGroup.Location = new System.Drawing.Point(3, 99);
            this.gb_DocGroup.Name = "gb_DocGroup";
            this.gb_DocGroup.Size = new System.Drawing.Size(300, 90);
            this.gb_DocGroup.TabIndex = 5;
            this.gb_DocGroup.TabStop = false;
            this.gb_DocGroup.Text = "Document Group";
            // 
            // tp_Amount
            // 
            this.tp_Amount.AutoScroll = true;
            this.tp_Amount.BackColor = System.Drawing.Color.Transparent;
            this.tp_Amount.Controls.Add(this.flowLayoutPanel2);
            this.tp_Amount.Location = new System.Drawing.Point(4, 24);
            this.tp_Amount.Name = "tp_Amount";
            this.tp_Amount.Size = new System.Drawing.Size(784, 438);
            this.tp_Amount.TabIndex = 6;
            this.tp_Amount.Text = "Amount";
            this.tp_Amount.TooltipText = "";
            this.tp_Amount.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.gb_GroupAmounts);
            this.flowLayoutPanel2.Controls.Add(this.gb_GroupGrossAmounts);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(784, 438);
            this.flowLayoutPanel2.TabIndex = 7;
            // 
            // gb_GroupAmounts
            // 
            this.gb_GroupAmounts.Controls.Add(this.flowLayoutPanel3);
            this.gb_GroupAmounts.Location = new System.Drawing.Point(3, 3);
            this.gb_GroupAmounts.Name = "gb_GroupAmounts";
            this.gb_GroupAmounts.Size = new System.Drawing.Size(696, 270);
            this.gb_GroupAmounts.TabIndex = 5;
            this.gb_GroupAmounts.TabStop = false;
            this.gb_GroupAmounts.Text = "Net Amounts";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.gb_Amount);
            this.flowLayoutPanel3.Controls.Add(this.gb_fcAmount);
            this.flowLayoutPanel3.Controls.Add(this.gb_VATAmount);
            this.flowLayoutPanel3.Controls.Add(this.gb_VATfcAmount);
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(3, 16);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(690, 251);
            this.flowLayoutPanel3.TabIndex = 6;
            // 
            // gb_Amount
            // 
            this.gb_Amount.FilterControl = null;
            this.gb_Amount.Location = new System.Drawing.Point(3, 3);
            this.gb_Amount.Name = "gb_Amount";
            this.gb_Amount.Size = new System.Drawing.Size(300, 90);
            this.gb_Amount.TabIndex = 1;
            this.gb_Amount.TabStop = false;
            this.gb_Amount.Text = "Amount";
            // 
            // gb_fcAmount
            // 
            this.gb_fcAmount.FilterControl = null;
            this.gb_fcAmount.Location = new System.Drawing.Point(309, 3);
            this.gb_fcAmount.Name = "gb_fcAmount";
            this.gb_fcAmount.Size = new System.Drawing.Size(300, 90);
            this.gb_fcAmount.TabIndex = 3;
            this.gb_fcAmount.TabStop = false;
            this.gb_fcAmount.Text = "F. Amount";
            // 
            // gb_VATAmount
            // 
            this.gb_VATAmount.FilterControl = null;
            this.gb_VATAmount.Location = new System.Drawing.Point(3, 99);
            this.gb_VATAmount.Name = "gb_VATAmount";
            this.gb_VATAmount.Size = new System.Drawing.Size(300, 90);
            this.gb_VATAmount.TabIndex = 4;
            this.gb_VATAmount.TabStop = false;
            this.gb_VATAmount.Text = "VAT Amount";
            // 
            // gb_VATfcAmount
            // 
            this.gb_VATfcAmount.FilterControl = null;
            this.gb_VATfcAmount.Location = new System.Drawing.Point(309, 99);
            this.gb_VATfcAmount.Name = "gb_VATfcAmount";
            this.gb_VATfcAmount.Size = new System.Drawing.Size(300, 90);
            this.gb_VATfcAmount.TabIndex = 5;
            this.gb_VATfcAmount.TabStop = false;
            this.gb_VATfcAmount.Text = "VAT F. Amount";
            // 
            // gb_GroupGrossAmounts
            // 
            this.gb_GroupGrossAmounts.Controls.Add(this.flowLayoutPanel4);
            this.gb_GroupGrossAmounts.Location = new System.Drawing.Point(3, 279);
            this.gb_GroupGrossAmounts.Name = "gb_GroupGrossAmounts";
            this.gb_GroupGrossAmounts.Size = new System.Drawing.Size(696, 159);
            this.gb_GroupGrossAmounts.TabIndex = 6;
            this.gb_GroupGrossAmounts.TabStop = false;
            this.gb_GroupGrossAmounts.Text = "Gross Amounts";
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.Controls.Add(this.gb_grossAmount);
            this.flowLayoutPanel4.Controls.Add(this.gb_grossFCAmount);
            this.flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel4.Location = new System.Drawing.Point(3, 16);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(690, 140);
            this.flowLayoutPanel4.TabIndex = 5;
            // 
            // gb_grossAmount
            // 
            this.gb_grossAmount.FilterControl = null;
            this.gb_grossAmount.Location = new System.Drawing.Point(3, 3);
            this.gb_grossAmount.Name = "gb_grossAmount";
            this.gb_grossAmount.Size = new System.Drawing.Size(300, 90);
            this.gb_grossAmount.TabIndex = 2;
            this.gb_grossAmount.TabStop = false;
            this.gb_grossAmount.Text = "Amount";
            // 
            // gb_grossFCAmount
            // 
            this.gb_grossFCAmount.FilterControl = null;
            this.gb_grossFCAmount.Location = new System.Drawing.Point(309, 3);
            this.gb_grossFCAmount.Name = "gb_grossFCAmount";
            this.gb_grossFCAmount.Size = new System.Drawing.Size(300, 90);
            this.gb_grossFCAmount.TabIndex = 4;
            this.gb_grossFCAmount.TabStop = false;
            this.gb_grossFCAmount.Text = "F. Amount";
            // 
            // chb_UseImmediate
            // 
            this.chb_UseImmediate.Checked = true;
            this.chb_UseImmediate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_UseImmediate.Location = new System.Drawing.Point(77, 42);
            this.chb_UseImmediate.Name = "chb_UseImmediate";
            this.chb_UseImmediate.Size = new System.Drawing.Size(320, 24);
            this.chb_UseImmediate.TabIndex = 60;
            this.chb_UseImmediate.TabStop = false;
            this.chb_UseImmediate.Text = "Select whole transaction";
            this.chb_UseImmediate.TextID = 0;
            // 
            // TzFormPostingDataView
            // 
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TzFormPostingDataView";
            this.NormalLocation = new System.Drawing.Point(15, -100);
            this.TextID = 255500;
            this.gb_SelectionMode.ResumeLayout(false);
            this.gb_SelectionMode.PerformLayout();
            this.pnVisButtons.ResumeLayout(false);
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            this.pn_OrderButtons.ResumeLayout(false);
            this.pn_FilterButtons.ResumeLayout(false);
            this.tb_Properties.ResumeLayout(false);
            this.tp_Order.ResumeLayout(false);
            this.tp_Visible.ResumeLayout(false);
            this.tp_Filters.ResumeLayout(false);
            this.tp_General.ResumeLayout(false);
            this.flowLayoutPanel6.ResumeLayout(false);
            this.tb_Auxiliary.ResumeLayout(false);
            this.flowLayoutPanel5.ResumeLayout(false);
            this.tp_Text.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.tp_Amount.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.gb_GroupAmounts.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.gb_GroupGrossAmounts.ResumeLayout(false);
            this.flowLayoutPanel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
