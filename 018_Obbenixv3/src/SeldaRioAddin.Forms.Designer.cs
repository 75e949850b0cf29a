namespace SeldaRio
{
    partial class FormObbenix
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormObbenix));
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.sl_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.chb_ShowPropertySheet = new PelriDor.TzCheckBox();
            this.gb_Functions = new PelriDor.TzGroupBox();
            this.tlp_SheetFunctions = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_ObbenixGetCOALegend = new PelriDor.TzLinkLabel();
            this.ll_ObbenixGetCustomCOAReport = new PelriDor.TzLinkLabel();
            this.ll_ObbenixGetCOA = new PelriDor.TzLinkLabel();
            this.ll_ObbenixGetTransactions = new PelriDor.TzLinkLabel();
            this.ObbenixGetAllPayables = new PelriDor.TzLinkLabel();
            this.ObbenixGetOpenPayables = new PelriDor.TzLinkLabel();
            this.ll_ObbenixGetAccounts = new PelriDor.TzLinkLabel();
            this.ll_ObbenixGetVATs = new PelriDor.TzLinkLabel();
            this.ll_ObbenixGetCountries = new PelriDor.TzLinkLabel();
            this.ll_ObbenixGetBanks = new PelriDor.TzLinkLabel();
            this.ll_ObbenixGetlanguages = new PelriDor.TzLinkLabel();
            this.ll_ObbenixGetCurrencies = new PelriDor.TzLinkLabel();
            this.ll_ObbenixGetParties = new PelriDor.TzLinkLabel();
            this.ObbenixGetOpenReceivables = new PelriDor.TzLinkLabel();
            this.ObbenixGetAllReceivables = new PelriDor.TzLinkLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btn_LoginLogout = new PelriDor.TzToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new PelriDor.TzToolStripLabel();
            this.cb_Clients = new TelbeNix.TzClientToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new PelriDor.TzToolStripLabel();
            this.cb_FiscalYears = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new PelriDor.TzToolStripLabel();
            this.cb_VATPeriods = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.gb_Functions.SuspendLayout();
            this.tlp_SheetFunctions.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.BottomToolStripPanel
            // 
            this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.chb_ShowPropertySheet);
            this.toolStripContainer.ContentPanel.Controls.Add(this.gb_Functions);
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(1184, 514);
            this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.Size = new System.Drawing.Size(1184, 561);
            this.toolStripContainer.TabIndex = 0;
            this.toolStripContainer.Text = "toolStripContainer1";
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sl_Status});
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1184, 22);
            this.statusStrip1.TabIndex = 0;
            // 
            // sl_Status
            // 
            this.sl_Status.Name = "sl_Status";
            this.sl_Status.Size = new System.Drawing.Size(0, 17);
            // 
            // chb_ShowPropertySheet
            // 
            this.chb_ShowPropertySheet.AutoSize = true;
            this.chb_ShowPropertySheet.Location = new System.Drawing.Point(215, 20);
            this.chb_ShowPropertySheet.Name = "chb_ShowPropertySheet";
            this.chb_ShowPropertySheet.Size = new System.Drawing.Size(126, 17);
            this.chb_ShowPropertySheet.TabIndex = 1;
            this.chb_ShowPropertySheet.TabStop = false;
            this.chb_ShowPropertySheet.Text = "Show Property Sheet";
            this.chb_ShowPropertySheet.TextID = 0;
            this.chb_ShowPropertySheet.UseVisualStyleBackColor = true;
            this.chb_ShowPropertySheet.CheckedChanged += new System.EventHandler(this.chb_ShowPropertySheet_CheckedChanged);
            // 
            // gb_Functions
            // 
            this.gb_Functions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gb_Functions.Controls.Add(this.tlp_SheetFunctions);
            this.gb_Functions.Location = new System.Drawing.Point(12, 3);
            this.gb_Functions.Name = "gb_Functions";
            this.gb_Functions.Size = new System.Drawing.Size(197, 508);
            this.gb_Functions.TabIndex = 0;
            this.gb_Functions.TabStop = false;
            this.gb_Functions.Text = "Sheet Functions";
            this.gb_Functions.TextID = 0;
            // 
            // tlp_SheetFunctions
            // 
            this.tlp_SheetFunctions.ColumnCount = 1;
            this.tlp_SheetFunctions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_SheetFunctions.Controls.Add(this.lbl_ObbenixGetCOALegend, 0, 14);
            this.tlp_SheetFunctions.Controls.Add(this.ll_ObbenixGetCustomCOAReport, 0, 13);
            this.tlp_SheetFunctions.Controls.Add(this.ll_ObbenixGetCOA, 0, 12);
            this.tlp_SheetFunctions.Controls.Add(this.ll_ObbenixGetTransactions, 0, 11);
            this.tlp_SheetFunctions.Controls.Add(this.ObbenixGetAllPayables, 0, 10);
            this.tlp_SheetFunctions.Controls.Add(this.ObbenixGetOpenPayables, 0, 9);
            this.tlp_SheetFunctions.Controls.Add(this.ll_ObbenixGetAccounts, 0, 5);
            this.tlp_SheetFunctions.Controls.Add(this.ll_ObbenixGetVATs, 0, 4);
            this.tlp_SheetFunctions.Controls.Add(this.ll_ObbenixGetCountries, 0, 0);
            this.tlp_SheetFunctions.Controls.Add(this.ll_ObbenixGetBanks, 0, 3);
            this.tlp_SheetFunctions.Controls.Add(this.ll_ObbenixGetlanguages, 0, 1);
            this.tlp_SheetFunctions.Controls.Add(this.ll_ObbenixGetCurrencies, 0, 2);
            this.tlp_SheetFunctions.Controls.Add(this.ll_ObbenixGetParties, 0, 6);
            this.tlp_SheetFunctions.Controls.Add(this.ObbenixGetOpenReceivables, 0, 7);
            this.tlp_SheetFunctions.Controls.Add(this.ObbenixGetAllReceivables, 0, 8);
            this.tlp_SheetFunctions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_SheetFunctions.Location = new System.Drawing.Point(3, 16);
            this.tlp_SheetFunctions.Name = "tlp_SheetFunctions";
            this.tlp_SheetFunctions.RowCount = 15;
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp_SheetFunctions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp_SheetFunctions.Size = new System.Drawing.Size(191, 489);
            this.tlp_SheetFunctions.TabIndex = 1;
            // 
            // lbl_ObbenixGetCOALegend
            // 
            this.lbl_ObbenixGetCOALegend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ObbenixGetCOALegend.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_ObbenixGetCOALegend.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lbl_ObbenixGetCOALegend.Location = new System.Drawing.Point(3, 256);
            this.lbl_ObbenixGetCOALegend.Name = "lbl_ObbenixGetCOALegend";
            this.lbl_ObbenixGetCOALegend.Size = new System.Drawing.Size(185, 18);
            this.lbl_ObbenixGetCOALegend.TabIndex = 14;
            this.lbl_ObbenixGetCOALegend.TabStop = true;
            this.lbl_ObbenixGetCOALegend.Text = "Get COA Legend";
            this.lbl_ObbenixGetCOALegend.TextID = 0;
            this.lbl_ObbenixGetCOALegend.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_ObbenixGetCOALegend_LinkClicked);
            // 
            // ll_ObbenixGetCustomCOAReport
            // 
            this.ll_ObbenixGetCustomCOAReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ll_ObbenixGetCustomCOAReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ll_ObbenixGetCustomCOAReport.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ll_ObbenixGetCustomCOAReport.Location = new System.Drawing.Point(3, 236);
            this.ll_ObbenixGetCustomCOAReport.Name = "ll_ObbenixGetCustomCOAReport";
            this.ll_ObbenixGetCustomCOAReport.Size = new System.Drawing.Size(185, 18);
            this.ll_ObbenixGetCustomCOAReport.TabIndex = 13;
            this.ll_ObbenixGetCustomCOAReport.TabStop = true;
            this.ll_ObbenixGetCustomCOAReport.Text = "Get COA Data";
            this.ll_ObbenixGetCustomCOAReport.TextID = 0;
            this.ll_ObbenixGetCustomCOAReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_ObbenixGetCustomCOAReport_LinkClicked);
            // 
            // ll_ObbenixGetCOA
            // 
            this.ll_ObbenixGetCOA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ll_ObbenixGetCOA.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ll_ObbenixGetCOA.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ll_ObbenixGetCOA.Location = new System.Drawing.Point(3, 216);
            this.ll_ObbenixGetCOA.Name = "ll_ObbenixGetCOA";
            this.ll_ObbenixGetCOA.Size = new System.Drawing.Size(185, 18);
            this.ll_ObbenixGetCOA.TabIndex = 12;
            this.ll_ObbenixGetCOA.TabStop = true;
            this.ll_ObbenixGetCOA.Text = "Get COA";
            this.ll_ObbenixGetCOA.TextID = 0;
            this.ll_ObbenixGetCOA.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_ObbenixGetCOA_LinkClicked);
            // 
            // ll_ObbenixGetTransactions
            // 
            this.ll_ObbenixGetTransactions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ll_ObbenixGetTransactions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ll_ObbenixGetTransactions.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ll_ObbenixGetTransactions.Location = new System.Drawing.Point(3, 198);
            this.ll_ObbenixGetTransactions.Name = "ll_ObbenixGetTransactions";
            this.ll_ObbenixGetTransactions.Size = new System.Drawing.Size(185, 18);
            this.ll_ObbenixGetTransactions.TabIndex = 11;
            this.ll_ObbenixGetTransactions.TabStop = true;
            this.ll_ObbenixGetTransactions.Text = "Get Transactions";
            this.ll_ObbenixGetTransactions.TextID = 0;
            this.ll_ObbenixGetTransactions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_ObbenixGetTransactions_LinkClicked);
            // 
            // ObbenixGetAllPayables
            // 
            this.ObbenixGetAllPayables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ObbenixGetAllPayables.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ObbenixGetAllPayables.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ObbenixGetAllPayables.Location = new System.Drawing.Point(3, 180);
            this.ObbenixGetAllPayables.Name = "ObbenixGetAllPayables";
            this.ObbenixGetAllPayables.Size = new System.Drawing.Size(185, 18);
            this.ObbenixGetAllPayables.TabIndex = 10;
            this.ObbenixGetAllPayables.TabStop = true;
            this.ObbenixGetAllPayables.Text = "Get All Payables";
            this.ObbenixGetAllPayables.TextID = 0;
            this.ObbenixGetAllPayables.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ObbenixGetAllPayables_LinkClicked);
            // 
            // ObbenixGetOpenPayables
            // 
            this.ObbenixGetOpenPayables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ObbenixGetOpenPayables.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ObbenixGetOpenPayables.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ObbenixGetOpenPayables.Location = new System.Drawing.Point(3, 162);
            this.ObbenixGetOpenPayables.Name = "ObbenixGetOpenPayables";
            this.ObbenixGetOpenPayables.Size = new System.Drawing.Size(185, 18);
            this.ObbenixGetOpenPayables.TabIndex = 9;
            this.ObbenixGetOpenPayables.TabStop = true;
            this.ObbenixGetOpenPayables.Text = "Get Open Payables";
            this.ObbenixGetOpenPayables.TextID = 0;
            this.ObbenixGetOpenPayables.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ObbenixGetOpenPayables_LinkClicked);
            // 
            // ll_ObbenixGetAccounts
            // 
            this.ll_ObbenixGetAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ll_ObbenixGetAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ll_ObbenixGetAccounts.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ll_ObbenixGetAccounts.Location = new System.Drawing.Point(3, 90);
            this.ll_ObbenixGetAccounts.Name = "ll_ObbenixGetAccounts";
            this.ll_ObbenixGetAccounts.Size = new System.Drawing.Size(185, 18);
            this.ll_ObbenixGetAccounts.TabIndex = 1;
            this.ll_ObbenixGetAccounts.TabStop = true;
            this.ll_ObbenixGetAccounts.Text = "Get Accounta";
            this.ll_ObbenixGetAccounts.TextID = 0;
            this.ll_ObbenixGetAccounts.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_ObbenixGetAccounts_LinkClicked);
            // 
            // ll_ObbenixGetVATs
            // 
            this.ll_ObbenixGetVATs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ll_ObbenixGetVATs.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ll_ObbenixGetVATs.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ll_ObbenixGetVATs.Location = new System.Drawing.Point(3, 72);
            this.ll_ObbenixGetVATs.Name = "ll_ObbenixGetVATs";
            this.ll_ObbenixGetVATs.Size = new System.Drawing.Size(185, 18);
            this.ll_ObbenixGetVATs.TabIndex = 5;
            this.ll_ObbenixGetVATs.TabStop = true;
            this.ll_ObbenixGetVATs.Text = "Get VAT";
            this.ll_ObbenixGetVATs.TextID = 0;
            this.ll_ObbenixGetVATs.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_ObbenixGetVatCodes_LinkClicked);
            // 
            // ll_ObbenixGetCountries
            // 
            this.ll_ObbenixGetCountries.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ll_ObbenixGetCountries.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ll_ObbenixGetCountries.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ll_ObbenixGetCountries.Location = new System.Drawing.Point(3, 0);
            this.ll_ObbenixGetCountries.Name = "ll_ObbenixGetCountries";
            this.ll_ObbenixGetCountries.Size = new System.Drawing.Size(185, 18);
            this.ll_ObbenixGetCountries.TabIndex = 0;
            this.ll_ObbenixGetCountries.TabStop = true;
            this.ll_ObbenixGetCountries.Text = "Get Countries";
            this.ll_ObbenixGetCountries.TextID = 0;
            this.ll_ObbenixGetCountries.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_ObbenixGetCountries_LinkClicked);
            // 
            // ll_ObbenixGetBanks
            // 
            this.ll_ObbenixGetBanks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ll_ObbenixGetBanks.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ll_ObbenixGetBanks.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ll_ObbenixGetBanks.Location = new System.Drawing.Point(3, 54);
            this.ll_ObbenixGetBanks.Name = "ll_ObbenixGetBanks";
            this.ll_ObbenixGetBanks.Size = new System.Drawing.Size(185, 18);
            this.ll_ObbenixGetBanks.TabIndex = 4;
            this.ll_ObbenixGetBanks.TabStop = true;
            this.ll_ObbenixGetBanks.Text = "Get Banks";
            this.ll_ObbenixGetBanks.TextID = 0;
            this.ll_ObbenixGetBanks.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_ObbenixGetBanks_LinkClicked);
            // 
            // ll_ObbenixGetlanguages
            // 
            this.ll_ObbenixGetlanguages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ll_ObbenixGetlanguages.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ll_ObbenixGetlanguages.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ll_ObbenixGetlanguages.Location = new System.Drawing.Point(3, 18);
            this.ll_ObbenixGetlanguages.Name = "ll_ObbenixGetlanguages";
            this.ll_ObbenixGetlanguages.Size = new System.Drawing.Size(185, 18);
            this.ll_ObbenixGetlanguages.TabIndex = 3;
            this.ll_ObbenixGetlanguages.TabStop = true;
            this.ll_ObbenixGetlanguages.Text = "Get Languages";
            this.ll_ObbenixGetlanguages.TextID = 0;
            this.ll_ObbenixGetlanguages.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_ObbenixGetlanguages_LinkClicked);
            // 
            // ll_ObbenixGetCurrencies
            // 
            this.ll_ObbenixGetCurrencies.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ll_ObbenixGetCurrencies.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ll_ObbenixGetCurrencies.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ll_ObbenixGetCurrencies.Location = new System.Drawing.Point(3, 36);
            this.ll_ObbenixGetCurrencies.Name = "ll_ObbenixGetCurrencies";
            this.ll_ObbenixGetCurrencies.Size = new System.Drawing.Size(185, 18);
            this.ll_ObbenixGetCurrencies.TabIndex = 2;
            this.ll_ObbenixGetCurrencies.TabStop = true;
            this.ll_ObbenixGetCurrencies.Text = "Get Currencies";
            this.ll_ObbenixGetCurrencies.TextID = 0;
            this.ll_ObbenixGetCurrencies.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_ObbenixGetCurrencies_LinkClicked);
            // 
            // ll_ObbenixGetParties
            // 
            this.ll_ObbenixGetParties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ll_ObbenixGetParties.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ll_ObbenixGetParties.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ll_ObbenixGetParties.Location = new System.Drawing.Point(3, 108);
            this.ll_ObbenixGetParties.Name = "ll_ObbenixGetParties";
            this.ll_ObbenixGetParties.Size = new System.Drawing.Size(185, 18);
            this.ll_ObbenixGetParties.TabIndex = 6;
            this.ll_ObbenixGetParties.TabStop = true;
            this.ll_ObbenixGetParties.Text = "Get Parties";
            this.ll_ObbenixGetParties.TextID = 0;
            this.ll_ObbenixGetParties.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_ObbenixGetParties_LinkClicked);
            // 
            // ObbenixGetOpenReceivables
            // 
            this.ObbenixGetOpenReceivables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ObbenixGetOpenReceivables.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ObbenixGetOpenReceivables.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ObbenixGetOpenReceivables.Location = new System.Drawing.Point(3, 126);
            this.ObbenixGetOpenReceivables.Name = "ObbenixGetOpenReceivables";
            this.ObbenixGetOpenReceivables.Size = new System.Drawing.Size(185, 18);
            this.ObbenixGetOpenReceivables.TabIndex = 7;
            this.ObbenixGetOpenReceivables.TabStop = true;
            this.ObbenixGetOpenReceivables.Text = "Get Open Receivables";
            this.ObbenixGetOpenReceivables.TextID = 0;
            this.ObbenixGetOpenReceivables.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ObbenixGetOpenReceivables_LinkClicked);
            // 
            // ObbenixGetAllReceivables
            // 
            this.ObbenixGetAllReceivables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ObbenixGetAllReceivables.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ObbenixGetAllReceivables.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.ObbenixGetAllReceivables.Location = new System.Drawing.Point(3, 144);
            this.ObbenixGetAllReceivables.Name = "ObbenixGetAllReceivables";
            this.ObbenixGetAllReceivables.Size = new System.Drawing.Size(185, 18);
            this.ObbenixGetAllReceivables.TabIndex = 8;
            this.ObbenixGetAllReceivables.TabStop = true;
            this.ObbenixGetAllReceivables.Text = "Get All Receivables";
            this.ObbenixGetAllReceivables.TextID = 0;
            this.ObbenixGetAllReceivables.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ObbenixGetAllReceivables_LinkClicked);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_LoginLogout,
            this.toolStripSeparator3,
            this.toolStripLabel1,
            this.cb_Clients,
            this.toolStripSeparator1,
            this.toolStripLabel2,
            this.cb_FiscalYears,
            this.toolStripSeparator2,
            this.toolStripLabel3,
            this.cb_VATPeriods});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(762, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // btn_LoginLogout
            // 
            this.btn_LoginLogout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_LoginLogout.Image = ((System.Drawing.Image)(resources.GetObject("btn_LoginLogout.Image")));
            this.btn_LoginLogout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_LoginLogout.Name = "btn_LoginLogout";
            this.btn_LoginLogout.Size = new System.Drawing.Size(84, 22);
            this.btn_LoginLogout.Text = "Login/Logout";
            this.btn_LoginLogout.TextID = -1;
            this.btn_LoginLogout.UseSelfToolTip = false;
            this.btn_LoginLogout.Click += new System.EventHandler(this.btn_LoginLogout_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(38, 22);
            this.toolStripLabel1.Text = "Client";
            this.toolStripLabel1.TextID = -1;
            // 
            // cb_Clients
            // 
            this.cb_Clients.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_Clients.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cb_Clients.AutoSize = false;
            this.cb_Clients.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Clients.DropDownWidth = 240;
            this.cb_Clients.MaxDropDownItems = 50;
            this.cb_Clients.Name = "cb_Clients";
            this.cb_Clients.Size = new System.Drawing.Size(160, 23);
            this.cb_Clients.SelectedIndexChanged += new System.EventHandler(this.cb_Clients_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(61, 22);
            this.toolStripLabel2.Text = "Fiscal Year";
            this.toolStripLabel2.TextID = -1;
            // 
            // cb_FiscalYears
            // 
            this.cb_FiscalYears.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_FiscalYears.Name = "cb_FiscalYears";
            this.cb_FiscalYears.Size = new System.Drawing.Size(160, 25);
            this.cb_FiscalYears.SelectedIndexChanged += new System.EventHandler(this.cb_FiscalYears_SelectedIndexChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(63, 22);
            this.toolStripLabel3.Text = "VAT Period";
            this.toolStripLabel3.TextID = -1;
            // 
            // cb_VATPeriods
            // 
            this.cb_VATPeriods.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_VATPeriods.Name = "cb_VATPeriods";
            this.cb_VATPeriods.Size = new System.Drawing.Size(160, 25);
            this.cb_VATPeriods.SelectedIndexChanged += new System.EventHandler(this.cb_VATPeriods_SelectedIndexChanged);
            // 
            // FormObbenix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 561);
            this.Controls.Add(this.toolStripContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1200, 600);
            this.Name = "FormObbenix";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PelvaTor";
            this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ContentPanel.PerformLayout();
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.gb_Functions.ResumeLayout(false);
            this.tlp_SheetFunctions.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.TableLayoutPanel tlp_SheetFunctions;
        private System.Windows.Forms.ToolStripContainer toolStripContainer;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel sl_Status;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private TelbeNix.TzClientToolStripComboBox cb_Clients;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripComboBox cb_FiscalYears;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripComboBox cb_VATPeriods;
        private PelriDor.TzGroupBox gb_Functions;
        private PelriDor.TzToolStripLabel toolStripLabel1;
        private PelriDor.TzToolStripLabel toolStripLabel2;
        private PelriDor.TzToolStripLabel toolStripLabel3;
        private PelriDor.TzLinkLabel ll_ObbenixGetCountries;
        private PelriDor.TzLinkLabel ll_ObbenixGetAccounts;
        private PelriDor.TzToolStripButton btn_LoginLogout;
        private PelriDor.TzLinkLabel ll_ObbenixGetCurrencies;
        private PelriDor.TzLinkLabel ll_ObbenixGetBanks;
        private PelriDor.TzLinkLabel ll_ObbenixGetlanguages;
        private PelriDor.TzLinkLabel ll_ObbenixGetVATs;
        private PelriDor.TzLinkLabel ll_ObbenixGetParties;
        private PelriDor.TzLinkLabel ObbenixGetAllPayables;
        private PelriDor.TzLinkLabel ObbenixGetOpenPayables;
        private PelriDor.TzLinkLabel ObbenixGetOpenReceivables;
        private PelriDor.TzLinkLabel ObbenixGetAllReceivables;
        private PelriDor.TzLinkLabel ll_ObbenixGetTransactions;
        private PelriDor.TzLinkLabel ll_ObbenixGetCOA;
        internal PelriDor.TzCheckBox chb_ShowPropertySheet;
        private PelriDor.TzLinkLabel ll_ObbenixGetCustomCOAReport;
        private PelriDor.TzLinkLabel lbl_ObbenixGetCOALegend;
    }
}
