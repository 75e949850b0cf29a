namespace PelvaTor.Controls.Reports.ReportPropertiesControls.Custom
{
    public partial class TzFinancialStatementControl : System.Windows.Forms.UserControl
    {
        private void InitializeComponent()
        {
            this.treeViewPanel = new TelbeNix.TreeViewPanel();
            this.report_options = new System.Windows.Forms.Panel();
            this.cover_page = new System.Windows.Forms.Panel();
            this.tb_CoverPageClient = new PelriDor.TzTextBox();
            this.lbl_CoverPageClient = new PelriDor.TzLabel();
            this.tb_CoverPageJobName2 = new PelriDor.TzTextBox();
            this.tb_CoverPageJobTitle2 = new PelriDor.TzTextBox();
            this.tb_CoverPageJobName1 = new PelriDor.TzTextBox();
            this.tb_CoverPageJobTitle1 = new PelriDor.TzTextBox();
            this.lbl_CoverPageJobName2 = new PelriDor.TzLabel();
            this.lbl_CoverPageJobTitle2 = new PelriDor.TzLabel();
            this.lbl_CoverPageJobName1 = new PelriDor.TzLabel();
            this.lbl_CoverPageJobTitle1 = new PelriDor.TzLabel();
            this.balance_income = new System.Windows.Forms.Panel();
            this.tb_IncomeTitle = new PelriDor.TzTextBox();
            this.tb_BalanceTitle = new PelriDor.TzTextBox();
            this.lbl_IncomeTitle = new PelriDor.TzLabel();
            this.lbl_BalanceTitle = new PelriDor.TzLabel();
            this.appendix = new System.Windows.Forms.Panel();
            this.tb_AppendixTitle = new PelriDor.TzTextBox();
            this.lbl_AppendixTitle = new PelriDor.TzLabel();
            this.principles = new System.Windows.Forms.Panel();
            this.lbl_PrinciplesTitle = new PelriDor.TzLabel();
            this.lbl_PrinciplesComments = new PelriDor.TzLabel();
            this.tb_PrinciplesComments = new PelriDor.TzTextBox();
            this.chb_PrinciplesVisible = new PelriDor.TzCheckBox2();
            this.tb_PrinciplesTitle = new PelriDor.TzTextBox();
            this.breakdown = new System.Windows.Forms.Panel();
            this.lbl_BreakdownTitle = new PelriDor.TzLabel();
            this.lbl_BreakdownComments = new PelriDor.TzLabel();
            this.tb_BreakdownComments = new PelriDor.TzTextBox();
            this.chb_BreakdownVisible = new PelriDor.TzCheckBox2();
            this.tb_BreakdownTitle = new PelriDor.TzTextBox();
            this.inventories = new System.Windows.Forms.Panel();
            this.chb_InventoriesPageBreak = new PelriDor.TzCheckBox2();
            this.chb_InventoriesVisible = new PelriDor.TzCheckBox2();
            this.dg_Inventories = new PelriDor.TzGrid();
            this.tb_InventoriesTitle = new PelriDor.TzTextBox();
            this.lbl_InventoriesTitle = new PelriDor.TzLabel();
            this.propertyAndEquipment = new System.Windows.Forms.Panel();
            this.chb_PropertyAndEquipmentPageBreak = new PelriDor.TzCheckBox2();
            this.chb_PropertyAndEquipmentVisible = new PelriDor.TzCheckBox2();
            this.dg_PropertyAndEquipment = new PelriDor.TzGrid();
            this.tb_BreakdownPropertiesAndEquipmentTitle = new PelriDor.TzTextBox();
            this.lbl_PropertyAndEquipmentTitle = new PelriDor.TzLabel();
            this.accruals = new System.Windows.Forms.Panel();
            this.chb_AccrualsPageBreak = new PelriDor.TzCheckBox2();
            this.chb_AccrualsVisible = new PelriDor.TzCheckBox2();
            this.dg_Accruals = new PelriDor.TzGrid();
            this.lbl_AccrualsTitle = new PelriDor.TzLabel();
            this.tb_BreakdownAccrualsTitle = new PelriDor.TzTextBox();
            this.operatingExpenses = new System.Windows.Forms.Panel();
            this.chb_OperatingExpensesPageBreak = new PelriDor.TzCheckBox2();
            this.chb_OperatingExpensesVisible = new PelriDor.TzCheckBox2();
            this.dg_OperatingExpenses = new PelriDor.TzGrid();
            this.lbl_OperatingExpensesTitle = new PelriDor.TzLabel();
            this.tb_BreakdownOperatingExpensesTitle = new PelriDor.TzTextBox();
            this.explanations = new System.Windows.Forms.Panel();
            this.lbl_ExplanationsTitle = new PelriDor.TzLabel();
            this.lbl_ExplanationsComments = new PelriDor.TzLabel();
            this.tb_ExplanationsComments = new PelriDor.TzTextBox();
            this.chb_ExplanationsVisible = new PelriDor.TzCheckBox2();
            this.tb_ExplanationsTitle = new PelriDor.TzTextBox();
            this.share_ratings = new System.Windows.Forms.Panel();
            this.chb_ShareRatingPageBreak = new PelriDor.TzCheckBox2();
            this.dg_ShareRatings = new PelriDor.TzGrid();
            this.lbl_ShareRatingsTitle = new PelriDor.TzLabel();
            this.chb_ShareRatingsVisible = new PelriDor.TzCheckBox2();
            this.tb_ShareRatingsTitle = new PelriDor.TzTextBox();
            this.share_holdings = new System.Windows.Forms.Panel();
            this.chb_ShareholdingsPageBreak = new PelriDor.TzCheckBox2();
            this.lbl_ShareHoldingsTitle = new PelriDor.TzLabel();
            this.chb_ShareholdingsVisible = new PelriDor.TzCheckBox2();
            this.tb_ShareHoldingsTitle = new PelriDor.TzTextBox();
            this.dg_ShareHoldings = new PelriDor.TzGrid();
            this.liabilities = new System.Windows.Forms.Panel();
            this.chb_LiabilitiesPageBreak = new PelriDor.TzCheckBox2();
            this.lbl_LiabilitiesTitle = new PelriDor.TzLabel();
            this.chb_LiabilitiesVisible = new PelriDor.TzCheckBox2();
            this.tb_Liabilities = new PelriDor.TzTextBox();
            this.dg_Liabilities = new PelriDor.TzGrid();
            this.loan = new System.Windows.Forms.Panel();
            this.chb_LoanPageBreak = new PelriDor.TzCheckBox2();
            this.lbl_LoanTitle = new PelriDor.TzLabel();
            this.chb_LoanVisible = new PelriDor.TzCheckBox2();
            this.tb_Loan = new PelriDor.TzTextBox();
            this.dg_Loan = new PelriDor.TzGrid();
            this.reserves = new System.Windows.Forms.Panel();
            this.be_FreeReserve = new PelvaTor.Controls.Reports.ReportPropertiesControls.Custom.TzCoaItemButtonEdit();
            this.be_LegalReserve = new PelvaTor.Controls.Reports.ReportPropertiesControls.Custom.TzCoaItemButtonEdit();
            this.tb_freeReserve = new PelriDor.TzTextBox();
            this.lbl_FreeReserve = new PelriDor.TzLabel();
            this.tb_legalReserve = new PelriDor.TzTextBox();
            this.lbl_LegallyReserve = new PelriDor.TzLabel();
            this.lbl_ReservesTitle = new PelriDor.TzLabel();
            this.chb_ReservesVisible = new PelriDor.TzCheckBox2();
            this.tb_ReservesTitle = new PelriDor.TzTextBox();
            this.exRate = new System.Windows.Forms.Panel();
            this.chb_ExRatePageBreak = new PelriDor.TzCheckBox2();
            this.lbl_ExchangeRate = new PelriDor.TzLabel();
            this.chb_ExchangeRateVisible = new PelriDor.TzCheckBox2();
            this.tb_ExchangeRate = new PelriDor.TzTextBox();
            this.other = new System.Windows.Forms.Panel();
            this.lbl_OtherComments = new PelriDor.TzLabel();
            this.tb_OtherComments = new PelriDor.TzTextBox();
            this.lbl_OtherTitle = new PelriDor.TzLabel();
            this.chb_OtherVisible = new PelriDor.TzCheckBox2();
            this.tb_Other = new PelriDor.TzTextBox();
            this.fte = new System.Windows.Forms.Panel();
            this.lbl_FullTimeJobs = new PelriDor.TzLabel();
            this.tb_fullTimeJobs = new PelriDor.TzTextBox();
            this.lbl_FTE = new PelriDor.TzLabel();
            this.tb_FTE = new PelriDor.TzTextBox();
            this.lbl_WorkforceTitle = new PelriDor.TzLabel();
            this.chb_WorkforceVisible = new PelriDor.TzCheckBox2();
            this.tb_WorkForceTitle = new PelriDor.TzTextBox();
            this.profit_sharing = new System.Windows.Forms.Panel();
            this.lbl_ProfitSharingComment2 = new PelriDor.TzLabel();
            this.tb_ProfitSharingComment2 = new PelriDor.TzTextBox();
            this.tb_annualPFAccount_Balance = new PelriDor.TzTextBox();
            this.tb_profitCFAccount_Balance = new PelriDor.TzTextBox();
            this.tb_dividend = new PelriDor.TzTextBox();
            this.dt_Dividend = new PelriDor.TzDateTimePicker();
            this.lbl_divident = new PelriDor.TzLabel();
            this.lbl_AnnualPL = new PelriDor.TzLabel();
            this.be_annualPFAccount = new PelvaTor.Controls.Reports.ReportPropertiesControls.Custom.TzCoaItemButtonEdit();
            this.lbl_profitCF = new PelriDor.TzLabel();
            this.be_profitCFAccount = new PelvaTor.Controls.Reports.ReportPropertiesControls.Custom.TzCoaItemButtonEdit();
            this.lbl_ProfitSharingTitle = new PelriDor.TzLabel();
            this.chb_ProfitSharingVisible = new PelriDor.TzCheckBox2();
            this.tb_ProfitSharingTitle = new PelriDor.TzTextBox();
            this.lbl_ProfitSharingComment = new PelriDor.TzLabel();
            this.tb_ProfitSharingComment = new PelriDor.TzTextBox();
            this.declaration_completeness = new System.Windows.Forms.Panel();
            this.dtp_DeclarationDate = new PelriDor.TzDateTimePicker();
            this.lbl_DeclarationNameOfSigner = new PelriDor.TzLabel();
            this.tb_DeclarationNameOfSigner = new PelriDor.TzTextBox();
            this.lbl_DeclarationPlace = new PelriDor.TzLabel();
            this.tb_DeclarationPlace = new PelriDor.TzTextBox();
            this.lbl_DeclarationDate = new PelriDor.TzLabel();
            this.lbl_DeclarationComments = new PelriDor.TzLabel();
            this.tb_DeclarationComments = new PelriDor.TzTextBox();
            this.lbl_DeclarationTitle = new PelriDor.TzLabel();
            this.chb_DeclarationVisible = new PelriDor.TzCheckBox2();
            this.tb_DeclarationTitle = new PelriDor.TzTextBox();
            this.cover_page.SuspendLayout();
            this.balance_income.SuspendLayout();
            this.appendix.SuspendLayout();
            this.principles.SuspendLayout();
            this.breakdown.SuspendLayout();
            this.inventories.SuspendLayout();
            this.propertyAndEquipment.SuspendLayout();
            this.accruals.SuspendLayout();
            this.operatingExpenses.SuspendLayout();
            this.explanations.SuspendLayout();
            this.share_ratings.SuspendLayout();
            this.share_holdings.SuspendLayout();
            this.liabilities.SuspendLayout();
            this.loan.SuspendLayout();
            this.reserves.SuspendLayout();
            this.exRate.SuspendLayout();
            this.other.SuspendLayout();
            this.fte.SuspendLayout();
            this.profit_sharing.SuspendLayout();
            this.declaration_completeness.SuspendLayout();
            this.SuspendLayout();
            //
            // treeViewPanel
            //
            this.treeViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewPanel.Location = new System.Drawing.Point(4, 4);
            this.treeViewPanel.Name = "treeViewPanel";
            this.treeViewPanel.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
                new System.Windows.Forms.TreeNode("Report Options") {Name = "report_options", Text = "Report Options"},
                new System.Windows.Forms.TreeNode("Cover Page") {Name = "cover_page", Text = "Cover Page"},
                new System.Windows.Forms.TreeNode("Balance / Income Statement") {Name = "balance_income", Text = "Balance / Income Statement"},
                new System.Windows.Forms.TreeNode("Appendix", new System.Windows.Forms.TreeNode[] {
                    new System.Windows.Forms.TreeNode("Principles") {Name = "principles"},
                    new System.Windows.Forms.TreeNode("Breakdown", new System.Windows.Forms.TreeNode[] {
                        new System.Windows.Forms.TreeNode("Inventories") {Name = "inventories"},
                        new System.Windows.Forms.TreeNode("Property and Equipment") {Name = "propertyAndEquipment"},
                        new System.Windows.Forms.TreeNode("Accruals") {Name = "accruals"},
                        new System.Windows.Forms.TreeNode("Operating Expenses") {Name = "operatingExpenses"}}) {Name = "breakdown"},
                    new System.Windows.Forms.TreeNode("Explanations") {Name = "explanations"},
                    new System.Windows.Forms.TreeNode("Share Ratings") {Name = "share_ratings"},
                    new System.Windows.Forms.TreeNode("Share Holdings") {Name = "share_holdings"},
                    new System.Windows.Forms.TreeNode("Lliabilities") {Name = "liabilities"},
                    new System.Windows.Forms.TreeNode("Loan") {Name = "loan"},
                    new System.Windows.Forms.TreeNode("Reserves") {Name = "reserves"},
                    new System.Windows.Forms.TreeNode("Exchange Rate") {Name = "exRate"},
                    new System.Windows.Forms.TreeNode("Other") {Name = "other"},
                    new System.Windows.Forms.TreeNode("FTE") {Name = "fte"},
                    new System.Windows.Forms.TreeNode("Profit Sharing") {Name = "profit_sharing"},
                    new System.Windows.Forms.TreeNode("Declaration of completeness") {Name = "declaration_completeness"}
                }) {Name = "appendix"}
            });
            this.treeViewPanel.Padding = new System.Windows.Forms.Padding(4);
            this.treeViewPanel.Panels.Add(this.report_options);
            this.treeViewPanel.Panels.Add(this.cover_page);
            this.treeViewPanel.Panels.Add(this.balance_income);
            this.treeViewPanel.Panels.Add(this.appendix);
            this.treeViewPanel.Panels.Add(this.principles);
            this.treeViewPanel.Panels.Add(this.breakdown);
            this.treeViewPanel.Panels.Add(this.inventories);
            this.treeViewPanel.Panels.Add(this.propertyAndEquipment);
            this.treeViewPanel.Panels.Add(this.accruals);
            this.treeViewPanel.Panels.Add(this.operatingExpenses);
            this.treeViewPanel.Panels.Add(this.explanations);
            this.treeViewPanel.Panels.Add(this.share_ratings);
            this.treeViewPanel.Panels.Add(this.share_holdings);
            this.treeViewPanel.Panels.Add(this.liabilities);
            this.treeViewPanel.Panels.Add(this.loan);
            this.treeViewPanel.Panels.Add(this.reserves);
            this.treeViewPanel.Panels.Add(this.exRate);
            this.treeViewPanel.Panels.Add(this.other);
            this.treeViewPanel.Panels.Add(this.fte);
            this.treeViewPanel.Panels.Add(this.profit_sharing);
            this.treeViewPanel.Panels.Add(this.declaration_completeness);
            this.treeViewPanel.Size = new System.Drawing.Size(792, 592);
            this.treeViewPanel.SplitterDistance = 240;
            this.treeViewPanel.TabIndex = 0;
            //
            // report_options
            //
            this.report_options.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.report_options.Dock = System.Windows.Forms.DockStyle.Fill;
            this.report_options.Location = new System.Drawing.Point(0, 0);
            this.report_options.Name = "report_options";
            this.report_options.Padding = new System.Windows.Forms.Padding(1);
            this.report_options.Size = new System.Drawing.Size(540, 584);
            this.report_options.TabIndex = 0;
            this.report_options.Text = "coaOptions";
            //
            // cover_page
            //
            this.cover_page.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cover_page.Controls.Add(this.tb_CoverPageClient);
            this.cover_page.Controls.Add(this.lbl_CoverPageClient);
            this.cover_page.Controls.Add(this.tb_CoverPageJobName2);
            this.cover_page.Controls.Add(this.tb_CoverPageJobTitle2);
            this.cover_page.Controls.Add(this.tb_CoverPageJobName1);
            this.cover_page.Controls.Add(this.tb_CoverPageJobTitle1);
            this.cover_page.Controls.Add(this.lbl_CoverPageJobName2);
            this.cover_page.Controls.Add(this.lbl_CoverPageJobTitle2);
            this.cover_page.Controls.Add(this.lbl_CoverPageJobName1);
            this.cover_page.Controls.Add(this.lbl_CoverPageJobTitle1);
            this.cover_page.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cover_page.Location = new System.Drawing.Point(0, 0);
            this.cover_page.Name = "cover_page";
            this.cover_page.Padding = new System.Windows.Forms.Padding(4);
            this.cover_page.Size = new System.Drawing.Size(540, 584);
            this.cover_page.TabIndex = 0;
            this.cover_page.Text = "Option settings";
            //
            // tb_CoverPageClient
            //
            this.tb_CoverPageClient.AllowPaste = true;
            this.tb_CoverPageClient.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_CoverPageClient.Location = new System.Drawing.Point(160, 8);
            this.tb_CoverPageClient.Name = "tb_CoverPageClient";
            this.tb_CoverPageClient.Size = new System.Drawing.Size(368, 20);
            this.tb_CoverPageClient.TabIndex = 1;
            //
            // lbl_CoverPageClient
            //
            this.lbl_CoverPageClient.AutoEllipsis = true;
            this.lbl_CoverPageClient.AutoSize = true;
            this.lbl_CoverPageClient.Location = new System.Drawing.Point(9, 10);
            this.lbl_CoverPageClient.Name = "lbl_CoverPageClient";
            this.lbl_CoverPageClient.Size = new System.Drawing.Size(33, 13);
            this.lbl_CoverPageClient.TabIndex = 0;
            this.lbl_CoverPageClient.Text = "Client";
            this.lbl_CoverPageClient.TextID = 0;
            this.lbl_CoverPageClient.TooltipText = "";
            //
            // tb_CoverPageJobName2
            //
            this.tb_CoverPageJobName2.AllowPaste = true;
            this.tb_CoverPageJobName2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_CoverPageJobName2.Location = new System.Drawing.Point(160, 104);
            this.tb_CoverPageJobName2.Name = "tb_CoverPageJobName2";
            this.tb_CoverPageJobName2.Size = new System.Drawing.Size(368, 20);
            this.tb_CoverPageJobName2.TabIndex = 9;
            //
            // tb_CoverPageJobTitle2
            //
            this.tb_CoverPageJobTitle2.AllowPaste = true;
            this.tb_CoverPageJobTitle2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_CoverPageJobTitle2.Location = new System.Drawing.Point(160, 80);
            this.tb_CoverPageJobTitle2.Name = "tb_CoverPageJobTitle2";
            this.tb_CoverPageJobTitle2.Size = new System.Drawing.Size(368, 20);
            this.tb_CoverPageJobTitle2.TabIndex = 7;
            //
            // tb_CoverPageJobName1
            //
            this.tb_CoverPageJobName1.AllowPaste = true;
            this.tb_CoverPageJobName1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_CoverPageJobName1.Location = new System.Drawing.Point(160, 56);
            this.tb_CoverPageJobName1.Name = "tb_CoverPageJobName1";
            this.tb_CoverPageJobName1.Size = new System.Drawing.Size(368, 20);
            this.tb_CoverPageJobName1.TabIndex = 5;
            //
            // tb_CoverPageJobTitle1
            //
            this.tb_CoverPageJobTitle1.AllowPaste = true;
            this.tb_CoverPageJobTitle1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_CoverPageJobTitle1.Location = new System.Drawing.Point(160, 32);
            this.tb_CoverPageJobTitle1.Name = "tb_CoverPageJobTitle1";
            this.tb_CoverPageJobTitle1.Size = new System.Drawing.Size(368, 20);
            this.tb_CoverPageJobTitle1.TabIndex = 3;
            //
            // lbl_CoverPageJobName2
            //
            this.lbl_CoverPageJobName2.AutoEllipsis = true;
            this.lbl_CoverPageJobName2.AutoSize = true;
            this.lbl_CoverPageJobName2.Location = new System.Drawing.Point(9, 106);
            this.lbl_CoverPageJobName2.Name = "lbl_CoverPageJobName2";
            this.lbl_CoverPageJobName2.Size = new System.Drawing.Size(41, 13);
            this.lbl_CoverPageJobName2.TabIndex = 8;
            this.lbl_CoverPageJobName2.Text = "Name2";
            this.lbl_CoverPageJobName2.TextID = 0;
            this.lbl_CoverPageJobName2.TooltipText = "";
            //
            // lbl_CoverPageJobTitle2
            //
            this.lbl_CoverPageJobTitle2.AutoEllipsis = true;
            this.lbl_CoverPageJobTitle2.AutoSize = true;
            this.lbl_CoverPageJobTitle2.Location = new System.Drawing.Point(10, 82);
            this.lbl_CoverPageJobTitle2.Name = "lbl_CoverPageJobTitle2";
            this.lbl_CoverPageJobTitle2.Size = new System.Drawing.Size(56, 13);
            this.lbl_CoverPageJobTitle2.TabIndex = 6;
            this.lbl_CoverPageJobTitle2.Text = "Job Title 2";
            this.lbl_CoverPageJobTitle2.TextID = 0;
            this.lbl_CoverPageJobTitle2.TooltipText = "";
            //
            // lbl_CoverPageJobName1
            //
            this.lbl_CoverPageJobName1.AutoEllipsis = true;
            this.lbl_CoverPageJobName1.AutoSize = true;
            this.lbl_CoverPageJobName1.Location = new System.Drawing.Point(10, 58);
            this.lbl_CoverPageJobName1.Name = "lbl_CoverPageJobName1";
            this.lbl_CoverPageJobName1.Size = new System.Drawing.Size(41, 13);
            this.lbl_CoverPageJobName1.TabIndex = 4;
            this.lbl_CoverPageJobName1.Text = "Name1";
            this.lbl_CoverPageJobName1.TextID = 0;
            this.lbl_CoverPageJobName1.TooltipText = "";
            //
            // lbl_CoverPageJobTitle1
            //
            this.lbl_CoverPageJobTitle1.AutoEllipsis = true;
            this.lbl_CoverPageJobTitle1.AutoSize = true;
            this.lbl_CoverPageJobTitle1.Location = new System.Drawing.Point(9, 34);
            this.lbl_CoverPageJobTitle1.Name = "lbl_CoverPageJobTitle1";
            this.lbl_CoverPageJobTitle1.Size = new System.Drawing.Size(56, 13);
            this.lbl_CoverPageJobTitle1.TabIndex = 2;
            this.lbl_CoverPageJobTitle1.Text = "Job Title 1";
            this.lbl_CoverPageJobTitle1.TextID = 0;
            this.lbl_CoverPageJobTitle1.TooltipText = "";
            //
            // balance_income
            //
            this.balance_income.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.balance_income.Controls.Add(this.tb_IncomeTitle);
            this.balance_income.Controls.Add(this.tb_BalanceTitle);
            this.balance_income.Controls.Add(this.lbl_IncomeTitle);
            this.balance_income.Controls.Add(this.lbl_BalanceTitle);
            this.balance_income.Dock = System.Windows.Forms.DockStyle.Fill;
            this.balance_income.Location = new System.Drawing.Point(0, 0);
            this.balance_income.Name = "balance_income";
            this.balance_income.Padding = new System.Windows.Forms.Padding(4);
            this.balance_income.Size = new System.Drawing.Size(540, 584);
            this.balance_income.TabIndex = 0;
            this.balance_income.Text = "balance_income";
            //
            // tb_IncomeTitle
            //
            this.tb_IncomeTitle.AllowPaste = true;
            this.tb_IncomeTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_IncomeTitle.Location = new System.Drawing.Point(160, 32);
            this.tb_IncomeTitle.Name = "tb_IncomeTitle";
            this.tb_IncomeTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_IncomeTitle.TabIndex = 3;
            //
            // tb_BalanceTitle
            //
            this.tb_BalanceTitle.AllowPaste = true;
            this.tb_BalanceTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_BalanceTitle.Location = new System.Drawing.Point(160, 8);
            this.tb_BalanceTitle.Name = "tb_BalanceTitle";
            this.tb_BalanceTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_BalanceTitle.TabIndex = 1;
            //
            // lbl_IncomeTitle
            //
            this.lbl_IncomeTitle.AutoEllipsis = true;
            this.lbl_IncomeTitle.AutoSize = true;
            this.lbl_IncomeTitle.Location = new System.Drawing.Point(4, 34);
            this.lbl_IncomeTitle.Name = "lbl_IncomeTitle";
            this.lbl_IncomeTitle.Size = new System.Drawing.Size(81, 13);
            this.lbl_IncomeTitle.TabIndex = 2;
            this.lbl_IncomeTitle.Text = "Income St. Title";
            this.lbl_IncomeTitle.TextID = 0;
            this.lbl_IncomeTitle.TooltipText = "";
            //
            // lbl_BalanceTitle
            //
            this.lbl_BalanceTitle.AutoEllipsis = true;
            this.lbl_BalanceTitle.AutoSize = true;
            this.lbl_BalanceTitle.Location = new System.Drawing.Point(4, 10);
            this.lbl_BalanceTitle.Name = "lbl_BalanceTitle";
            this.lbl_BalanceTitle.Size = new System.Drawing.Size(69, 13);
            this.lbl_BalanceTitle.TabIndex = 0;
            this.lbl_BalanceTitle.Text = "Balance Title";
            this.lbl_BalanceTitle.TextID = 0;
            this.lbl_BalanceTitle.TooltipText = "";
            //
            // appendix
            //
            this.appendix.AutoScroll = true;
            this.appendix.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.appendix.Controls.Add(this.tb_AppendixTitle);
            this.appendix.Controls.Add(this.lbl_AppendixTitle);
            this.appendix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.appendix.Location = new System.Drawing.Point(0, 0);
            this.appendix.Name = "appendix";
            this.appendix.Padding = new System.Windows.Forms.Padding(4);
            this.appendix.Size = new System.Drawing.Size(540, 584);
            this.appendix.TabIndex = 0;
            this.appendix.Text = "Appendix";
            //
            // tb_AppendixTitle
            //
            this.tb_AppendixTitle.AllowPaste = true;
            this.tb_AppendixTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_AppendixTitle.Location = new System.Drawing.Point(160, 8);
            this.tb_AppendixTitle.Name = "tb_AppendixTitle";
            this.tb_AppendixTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_AppendixTitle.TabIndex = 1;
            //
            // lbl_AppendixTitle
            //
            this.lbl_AppendixTitle.AutoEllipsis = true;
            this.lbl_AppendixTitle.AutoSize = true;
            this.lbl_AppendixTitle.Location = new System.Drawing.Point(8, 8);
            this.lbl_AppendixTitle.Name = "lbl_AppendixTitle";
            this.lbl_AppendixTitle.Size = new System.Drawing.Size(74, 13);
            this.lbl_AppendixTitle.TabIndex = 0;
            this.lbl_AppendixTitle.Text = "Appendix Title";
            this.lbl_AppendixTitle.TextID = 0;
            this.lbl_AppendixTitle.TooltipText = "";
            //
            // principles
            //
            this.principles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.principles.Controls.Add(this.lbl_PrinciplesTitle);
            this.principles.Controls.Add(this.lbl_PrinciplesComments);
            this.principles.Controls.Add(this.tb_PrinciplesComments);
            this.principles.Controls.Add(this.chb_PrinciplesVisible);
            this.principles.Controls.Add(this.tb_PrinciplesTitle);
            this.principles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.principles.Location = new System.Drawing.Point(0, 0);
            this.principles.Name = "principles";
            this.principles.Padding = new System.Windows.Forms.Padding(4);
            this.principles.Size = new System.Drawing.Size(540, 584);
            this.principles.TabIndex = 0;
            this.principles.Text = "principles";
            //
            // lbl_PrinciplesTitle
            //
            this.lbl_PrinciplesTitle.AutoEllipsis = true;
            this.lbl_PrinciplesTitle.AutoSize = true;
            this.lbl_PrinciplesTitle.Location = new System.Drawing.Point(10, 32);
            this.lbl_PrinciplesTitle.Name = "lbl_PrinciplesTitle";
            this.lbl_PrinciplesTitle.Size = new System.Drawing.Size(75, 13);
            this.lbl_PrinciplesTitle.TabIndex = 1;
            this.lbl_PrinciplesTitle.Text = "Principles Title";
            this.lbl_PrinciplesTitle.TextID = 0;
            this.lbl_PrinciplesTitle.TooltipText = "";
            //
            // lbl_PrinciplesComments
            //
            this.lbl_PrinciplesComments.AutoEllipsis = true;
            this.lbl_PrinciplesComments.AutoSize = true;
            this.lbl_PrinciplesComments.Location = new System.Drawing.Point(10, 56);
            this.lbl_PrinciplesComments.Name = "lbl_PrinciplesComments";
            this.lbl_PrinciplesComments.Size = new System.Drawing.Size(56, 13);
            this.lbl_PrinciplesComments.TabIndex = 3;
            this.lbl_PrinciplesComments.Text = "Comments";
            this.lbl_PrinciplesComments.TextID = 0;
            this.lbl_PrinciplesComments.TooltipText = "";
            //
            // tb_PrinciplesComments
            //
            this.tb_PrinciplesComments.AllowPaste = true;
            this.tb_PrinciplesComments.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_PrinciplesComments.Location = new System.Drawing.Point(160, 54);
            this.tb_PrinciplesComments.Multiline = true;
            this.tb_PrinciplesComments.Name = "tb_PrinciplesComments";
            this.tb_PrinciplesComments.Size = new System.Drawing.Size(368, 200);
            this.tb_PrinciplesComments.TabIndex = 4;
            //
            // chb_PrinciplesVisible
            //
            this.chb_PrinciplesVisible.AutoSize = true;
            this.chb_PrinciplesVisible.Checked = true;
            this.chb_PrinciplesVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_PrinciplesVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_PrinciplesVisible.Name = "chb_PrinciplesVisible";
            this.chb_PrinciplesVisible.Size = new System.Drawing.Size(104, 17);
            this.chb_PrinciplesVisible.TabIndex = 0;
            this.chb_PrinciplesVisible.Text = "Principles Visible";
            this.chb_PrinciplesVisible.TextID = 0;
            this.chb_PrinciplesVisible.UseVisualStyleBackColor = true;
            this.chb_PrinciplesVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_PrinciplesTitle
            //
            this.tb_PrinciplesTitle.AllowPaste = true;
            this.tb_PrinciplesTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_PrinciplesTitle.Location = new System.Drawing.Point(160, 30);
            this.tb_PrinciplesTitle.Name = "tb_PrinciplesTitle";
            this.tb_PrinciplesTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_PrinciplesTitle.TabIndex = 2;
            //
            // breakdown
            //
            this.breakdown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.breakdown.Controls.Add(this.lbl_BreakdownTitle);
            this.breakdown.Controls.Add(this.lbl_BreakdownComments);
            this.breakdown.Controls.Add(this.tb_BreakdownComments);
            this.breakdown.Controls.Add(this.chb_BreakdownVisible);
            this.breakdown.Controls.Add(this.tb_BreakdownTitle);
            this.breakdown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.breakdown.Location = new System.Drawing.Point(0, 0);
            this.breakdown.Name = "breakdown";
            this.breakdown.Padding = new System.Windows.Forms.Padding(4);
            this.breakdown.Size = new System.Drawing.Size(540, 584);
            this.breakdown.TabIndex = 0;
            this.breakdown.Text = "breakdown";
            //
            // lbl_BreakdownTitle
            //
            this.lbl_BreakdownTitle.AutoEllipsis = true;
            this.lbl_BreakdownTitle.AutoSize = true;
            this.lbl_BreakdownTitle.Location = new System.Drawing.Point(10, 32);
            this.lbl_BreakdownTitle.Name = "lbl_BreakdownTitle";
            this.lbl_BreakdownTitle.Size = new System.Drawing.Size(84, 13);
            this.lbl_BreakdownTitle.TabIndex = 1;
            this.lbl_BreakdownTitle.Text = "Breakdown Title";
            this.lbl_BreakdownTitle.TextID = 0;
            this.lbl_BreakdownTitle.TooltipText = "";
            //
            // lbl_BreakdownComments
            //
            this.lbl_BreakdownComments.AutoEllipsis = true;
            this.lbl_BreakdownComments.AutoSize = true;
            this.lbl_BreakdownComments.Location = new System.Drawing.Point(10, 56);
            this.lbl_BreakdownComments.Name = "lbl_BreakdownComments";
            this.lbl_BreakdownComments.Size = new System.Drawing.Size(56, 13);
            this.lbl_BreakdownComments.TabIndex = 3;
            this.lbl_BreakdownComments.Text = "Comments";
            this.lbl_BreakdownComments.TextID = 0;
            this.lbl_BreakdownComments.TooltipText = "";
            //
            // tb_BreakdownComments
            //
            this.tb_BreakdownComments.AllowPaste = true;
            this.tb_BreakdownComments.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_BreakdownComments.Location = new System.Drawing.Point(160, 54);
            this.tb_BreakdownComments.Multiline = true;
            this.tb_BreakdownComments.Name = "tb_BreakdownComments";
            this.tb_BreakdownComments.Size = new System.Drawing.Size(368, 200);
            this.tb_BreakdownComments.TabIndex = 4;
            //
            // chb_BreakdownVisible
            //
            this.chb_BreakdownVisible.AutoSize = true;
            this.chb_BreakdownVisible.Checked = true;
            this.chb_BreakdownVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_BreakdownVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_BreakdownVisible.Name = "chb_BreakdownVisible";
            this.chb_BreakdownVisible.Size = new System.Drawing.Size(113, 17);
            this.chb_BreakdownVisible.TabIndex = 0;
            this.chb_BreakdownVisible.Text = "Breakdown Visible";
            this.chb_BreakdownVisible.TextID = 0;
            this.chb_BreakdownVisible.UseVisualStyleBackColor = true;
            this.chb_BreakdownVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_BreakdownTitle
            //
            this.tb_BreakdownTitle.AllowPaste = true;
            this.tb_BreakdownTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_BreakdownTitle.Location = new System.Drawing.Point(160, 30);
            this.tb_BreakdownTitle.Name = "tb_BreakdownTitle";
            this.tb_BreakdownTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_BreakdownTitle.TabIndex = 2;
            //
            // inventories
            //
            this.inventories.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.inventories.Controls.Add(this.chb_InventoriesPageBreak);
            this.inventories.Controls.Add(this.chb_InventoriesVisible);
            this.inventories.Controls.Add(this.dg_Inventories);
            this.inventories.Controls.Add(this.tb_InventoriesTitle);
            this.inventories.Controls.Add(this.lbl_InventoriesTitle);
            this.inventories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inventories.Location = new System.Drawing.Point(0, 0);
            this.inventories.Name = "inventories";
            this.inventories.Size = new System.Drawing.Size(540, 584);
            this.inventories.TabIndex = 0;
            this.inventories.Text = "inventories";
            //
            // chb_InventoriesPageBreak
            //
            this.chb_InventoriesPageBreak.AutoSize = true;
            this.chb_InventoriesPageBreak.Checked = true;
            this.chb_InventoriesPageBreak.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_InventoriesPageBreak.Location = new System.Drawing.Point(4, 28);
            this.chb_InventoriesPageBreak.Name = "chb_InventoriesPageBreak";
            this.chb_InventoriesPageBreak.Size = new System.Drawing.Size(137, 17);
            this.chb_InventoriesPageBreak.TabIndex = 1;
            this.chb_InventoriesPageBreak.Text = "Inventories Page Break";
            this.chb_InventoriesPageBreak.TextID = 0;
            this.chb_InventoriesPageBreak.UseVisualStyleBackColor = true;
            //
            // chb_InventoriesVisible
            //
            this.chb_InventoriesVisible.AutoSize = true;
            this.chb_InventoriesVisible.Checked = true;
            this.chb_InventoriesVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_InventoriesVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_InventoriesVisible.Name = "chb_InventoriesVisible";
            this.chb_InventoriesVisible.Size = new System.Drawing.Size(111, 17);
            this.chb_InventoriesVisible.TabIndex = 0;
            this.chb_InventoriesVisible.Text = "Inventories Visible";
            this.chb_InventoriesVisible.TextID = 0;
            this.chb_InventoriesVisible.UseVisualStyleBackColor = true;
            this.chb_InventoriesVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // dg_Inventories
            //
            this.dg_Inventories.ActivateFirstCellOnEnter = true;
            this.dg_Inventories.AllowDelete = true;
            this.dg_Inventories.AllowDrop = true;
            this.dg_Inventories.AllowFiltering = true;
            this.dg_Inventories.AllowMultiSelect = true;
            this.dg_Inventories.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.dg_Inventories.BackColor = System.Drawing.Color.White;
            this.dg_Inventories.CanAddNewRow = true;
            this.dg_Inventories.CanSearch = false;
            this.dg_Inventories.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_Inventories.ConfigActive = true;
            this.dg_Inventories.ConfirmDelete = true;
            this.dg_Inventories.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_Inventories.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_Inventories.DoNotShowCaptionCreateNewRow = false;
            this.dg_Inventories.FirstVisibleRowNumber = 0;
            this.dg_Inventories.LineColor = System.Drawing.Color.LightGray;
            this.dg_Inventories.Location = new System.Drawing.Point(12, 82);
            this.dg_Inventories.Name = "dg_Inventories";
            this.dg_Inventories.ReadOnly = false;
            this.dg_Inventories.RowsCount = 0;
            this.dg_Inventories.RowsCountToSendRequest = 5;
            this.dg_Inventories.ShowExportExcel = true;
            this.dg_Inventories.Size = new System.Drawing.Size(515, 488);
            this.dg_Inventories.Sortable = true;
            this.dg_Inventories.TabIndex = 4;
            this.dg_Inventories.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_Inventories.VirtualSorting = false;
            //
            // tb_InventoriesTitle
            //
            this.tb_InventoriesTitle.AllowPaste = true;
            this.tb_InventoriesTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_InventoriesTitle.Location = new System.Drawing.Point(176, 56);
            this.tb_InventoriesTitle.Name = "tb_InventoriesTitle";
            this.tb_InventoriesTitle.Size = new System.Drawing.Size(352, 20);
            this.tb_InventoriesTitle.TabIndex = 3;
            //
            // lbl_InventoriesTitle
            //
            this.lbl_InventoriesTitle.AutoEllipsis = true;
            this.lbl_InventoriesTitle.AutoSize = true;
            this.lbl_InventoriesTitle.Location = new System.Drawing.Point(10, 56);
            this.lbl_InventoriesTitle.Name = "lbl_InventoriesTitle";
            this.lbl_InventoriesTitle.Size = new System.Drawing.Size(82, 13);
            this.lbl_InventoriesTitle.TabIndex = 2;
            this.lbl_InventoriesTitle.Text = "Inventories Title";
            this.lbl_InventoriesTitle.TextID = 0;
            this.lbl_InventoriesTitle.TooltipText = "";
            //
            // propertyAndEquipment
            //
            this.propertyAndEquipment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.propertyAndEquipment.Controls.Add(this.chb_PropertyAndEquipmentPageBreak);
            this.propertyAndEquipment.Controls.Add(this.chb_PropertyAndEquipmentVisible);
            this.propertyAndEquipment.Controls.Add(this.dg_PropertyAndEquipment);
            this.propertyAndEquipment.Controls.Add(this.tb_BreakdownPropertiesAndEquipmentTitle);
            this.propertyAndEquipment.Controls.Add(this.lbl_PropertyAndEquipmentTitle);
            this.propertyAndEquipment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyAndEquipment.Location = new System.Drawing.Point(0, 0);
            this.propertyAndEquipment.Name = "propertyAndEquipment";
            this.propertyAndEquipment.Size = new System.Drawing.Size(540, 584);
            this.propertyAndEquipment.TabIndex = 0;
            this.propertyAndEquipment.Text = "propertyAndEquipment";
            //
            // chb_PropertyAndEquipmentPageBreak
            //
            this.chb_PropertyAndEquipmentPageBreak.AutoSize = true;
            this.chb_PropertyAndEquipmentPageBreak.Checked = true;
            this.chb_PropertyAndEquipmentPageBreak.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_PropertyAndEquipmentPageBreak.Location = new System.Drawing.Point(4, 28);
            this.chb_PropertyAndEquipmentPageBreak.Name = "chb_PropertyAndEquipmentPageBreak";
            this.chb_PropertyAndEquipmentPageBreak.Size = new System.Drawing.Size(199, 17);
            this.chb_PropertyAndEquipmentPageBreak.TabIndex = 1;
            this.chb_PropertyAndEquipmentPageBreak.Text = "Property And Equipment Page Break";
            this.chb_PropertyAndEquipmentPageBreak.TextID = 0;
            this.chb_PropertyAndEquipmentPageBreak.UseVisualStyleBackColor = true;
            //
            // chb_PropertyAndEquipmentVisible
            //
            this.chb_PropertyAndEquipmentVisible.AutoSize = true;
            this.chb_PropertyAndEquipmentVisible.Checked = true;
            this.chb_PropertyAndEquipmentVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_PropertyAndEquipmentVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_PropertyAndEquipmentVisible.Name = "chb_PropertyAndEquipmentVisible";
            this.chb_PropertyAndEquipmentVisible.Size = new System.Drawing.Size(173, 17);
            this.chb_PropertyAndEquipmentVisible.TabIndex = 0;
            this.chb_PropertyAndEquipmentVisible.Text = "Property And Equipment Visible";
            this.chb_PropertyAndEquipmentVisible.TextID = 0;
            this.chb_PropertyAndEquipmentVisible.UseVisualStyleBackColor = true;
            this.chb_PropertyAndEquipmentVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // dg_PropertyAndEquipment
            //
            this.dg_PropertyAndEquipment.ActivateFirstCellOnEnter = true;
            this.dg_PropertyAndEquipment.AllowDelete = true;
            this.dg_PropertyAndEquipment.AllowDrop = true;
            this.dg_PropertyAndEquipment.AllowFiltering = true;
            this.dg_PropertyAndEquipment.AllowMultiSelect = true;
            this.dg_PropertyAndEquipment.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.dg_PropertyAndEquipment.BackColor = System.Drawing.Color.White;
            this.dg_PropertyAndEquipment.CanAddNewRow = true;
            this.dg_PropertyAndEquipment.CanSearch = false;
            this.dg_PropertyAndEquipment.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_PropertyAndEquipment.ConfigActive = true;
            this.dg_PropertyAndEquipment.ConfirmDelete = true;
            this.dg_PropertyAndEquipment.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_PropertyAndEquipment.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_PropertyAndEquipment.DoNotShowCaptionCreateNewRow = false;
            this.dg_PropertyAndEquipment.FirstVisibleRowNumber = 0;
            this.dg_PropertyAndEquipment.LineColor = System.Drawing.Color.LightGray;
            this.dg_PropertyAndEquipment.Location = new System.Drawing.Point(12, 82);
            this.dg_PropertyAndEquipment.Name = "dg_PropertyAndEquipment";
            this.dg_PropertyAndEquipment.ReadOnly = false;
            this.dg_PropertyAndEquipment.RowsCount = 0;
            this.dg_PropertyAndEquipment.RowsCountToSendRequest = 5;
            this.dg_PropertyAndEquipment.ShowExportExcel = true;
            this.dg_PropertyAndEquipment.Size = new System.Drawing.Size(515, 488);
            this.dg_PropertyAndEquipment.Sortable = true;
            this.dg_PropertyAndEquipment.TabIndex = 4;
            this.dg_PropertyAndEquipment.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_PropertyAndEquipment.VirtualSorting = false;
            //
            // tb_BreakdownPropertiesAndEquipmentTitle
            //
            this.tb_BreakdownPropertiesAndEquipmentTitle.AllowPaste = true;
            this.tb_BreakdownPropertiesAndEquipmentTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_BreakdownPropertiesAndEquipmentTitle.Location = new System.Drawing.Point(176, 56);
            this.tb_BreakdownPropertiesAndEquipmentTitle.Name = "tb_BreakdownPropertiesAndEquipmentTitle";
            this.tb_BreakdownPropertiesAndEquipmentTitle.Size = new System.Drawing.Size(352, 20);
            this.tb_BreakdownPropertiesAndEquipmentTitle.TabIndex = 3;
            //
            // lbl_PropertyAndEquipmentTitle
            //
            this.lbl_PropertyAndEquipmentTitle.AutoEllipsis = true;
            this.lbl_PropertyAndEquipmentTitle.AutoSize = true;
            this.lbl_PropertyAndEquipmentTitle.Location = new System.Drawing.Point(10, 56);
            this.lbl_PropertyAndEquipmentTitle.Name = "lbl_PropertyAndEquipmentTitle";
            this.lbl_PropertyAndEquipmentTitle.Size = new System.Drawing.Size(144, 13);
            this.lbl_PropertyAndEquipmentTitle.TabIndex = 2;
            this.lbl_PropertyAndEquipmentTitle.Text = "Property And Equipment Title";
            this.lbl_PropertyAndEquipmentTitle.TextID = 0;
            this.lbl_PropertyAndEquipmentTitle.TooltipText = "";
            //
            // accruals
            //
            this.accruals.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.accruals.Controls.Add(this.chb_AccrualsPageBreak);
            this.accruals.Controls.Add(this.chb_AccrualsVisible);
            this.accruals.Controls.Add(this.dg_Accruals);
            this.accruals.Controls.Add(this.lbl_AccrualsTitle);
            this.accruals.Controls.Add(this.tb_BreakdownAccrualsTitle);
            this.accruals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accruals.Location = new System.Drawing.Point(0, 0);
            this.accruals.Name = "accruals";
            this.accruals.Size = new System.Drawing.Size(540, 584);
            this.accruals.TabIndex = 0;
            this.accruals.Text = "accruals";
            //
            // chb_AccrualsPageBreak
            //
            this.chb_AccrualsPageBreak.AutoSize = true;
            this.chb_AccrualsPageBreak.Checked = true;
            this.chb_AccrualsPageBreak.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_AccrualsPageBreak.Location = new System.Drawing.Point(4, 28);
            this.chb_AccrualsPageBreak.Name = "chb_AccrualsPageBreak";
            this.chb_AccrualsPageBreak.Size = new System.Drawing.Size(126, 17);
            this.chb_AccrualsPageBreak.TabIndex = 1;
            this.chb_AccrualsPageBreak.Text = "Accruals Page Break";
            this.chb_AccrualsPageBreak.TextID = 0;
            this.chb_AccrualsPageBreak.UseVisualStyleBackColor = true;
            //
            // chb_AccrualsVisible
            //
            this.chb_AccrualsVisible.AutoSize = true;
            this.chb_AccrualsVisible.Checked = true;
            this.chb_AccrualsVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_AccrualsVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_AccrualsVisible.Name = "chb_AccrualsVisible";
            this.chb_AccrualsVisible.Size = new System.Drawing.Size(100, 17);
            this.chb_AccrualsVisible.TabIndex = 0;
            this.chb_AccrualsVisible.Text = "Accruals Visible";
            this.chb_AccrualsVisible.TextID = 0;
            this.chb_AccrualsVisible.UseVisualStyleBackColor = true;
            this.chb_AccrualsVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // dg_Accruals
            //
            this.dg_Accruals.ActivateFirstCellOnEnter = true;
            this.dg_Accruals.AllowDelete = true;
            this.dg_Accruals.AllowDrop = true;
            this.dg_Accruals.AllowFiltering = true;
            this.dg_Accruals.AllowMultiSelect = true;
            this.dg_Accruals.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.dg_Accruals.BackColor = System.Drawing.Color.White;
            this.dg_Accruals.CanAddNewRow = true;
            this.dg_Accruals.CanSearch = false;
            this.dg_Accruals.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_Accruals.ConfigActive = true;
            this.dg_Accruals.ConfirmDelete = true;
            this.dg_Accruals.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_Accruals.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_Accruals.DoNotShowCaptionCreateNewRow = false;
            this.dg_Accruals.FirstVisibleRowNumber = 0;
            this.dg_Accruals.LineColor = System.Drawing.Color.LightGray;
            this.dg_Accruals.Location = new System.Drawing.Point(12, 82);
            this.dg_Accruals.Name = "dg_Accruals";
            this.dg_Accruals.ReadOnly = false;
            this.dg_Accruals.RowsCount = 0;
            this.dg_Accruals.RowsCountToSendRequest = 5;
            this.dg_Accruals.ShowExportExcel = true;
            this.dg_Accruals.Size = new System.Drawing.Size(515, 488);
            this.dg_Accruals.Sortable = true;
            this.dg_Accruals.TabIndex = 4;
            this.dg_Accruals.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_Accruals.VirtualSorting = false;
            //
            // lbl_AccrualsTitle
            //
            this.lbl_AccrualsTitle.AutoEllipsis = true;
            this.lbl_AccrualsTitle.AutoSize = true;
            this.lbl_AccrualsTitle.Location = new System.Drawing.Point(10, 56);
            this.lbl_AccrualsTitle.Name = "lbl_AccrualsTitle";
            this.lbl_AccrualsTitle.Size = new System.Drawing.Size(71, 13);
            this.lbl_AccrualsTitle.TabIndex = 2;
            this.lbl_AccrualsTitle.Text = "Accruals Title";
            this.lbl_AccrualsTitle.TextID = 0;
            this.lbl_AccrualsTitle.TooltipText = "";
            //
            // tb_BreakdownAccrualsTitle
            //
            this.tb_BreakdownAccrualsTitle.AllowPaste = true;
            this.tb_BreakdownAccrualsTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_BreakdownAccrualsTitle.Location = new System.Drawing.Point(176, 56);
            this.tb_BreakdownAccrualsTitle.Name = "tb_BreakdownAccrualsTitle";
            this.tb_BreakdownAccrualsTitle.Size = new System.Drawing.Size(352, 20);
            this.tb_BreakdownAccrualsTitle.TabIndex = 3;
            //
            // operatingExpenses
            //
            this.operatingExpenses.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.operatingExpenses.Controls.Add(this.chb_OperatingExpensesPageBreak);
            this.operatingExpenses.Controls.Add(this.chb_OperatingExpensesVisible);
            this.operatingExpenses.Controls.Add(this.dg_OperatingExpenses);
            this.operatingExpenses.Controls.Add(this.lbl_OperatingExpensesTitle);
            this.operatingExpenses.Controls.Add(this.tb_BreakdownOperatingExpensesTitle);
            this.operatingExpenses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.operatingExpenses.Location = new System.Drawing.Point(0, 0);
            this.operatingExpenses.Name = "operatingExpenses";
            this.operatingExpenses.Size = new System.Drawing.Size(540, 584);
            this.operatingExpenses.TabIndex = 0;
            this.operatingExpenses.Text = "operatingExpenses";
            //
            // chb_OperatingExpensesPageBreak
            //
            this.chb_OperatingExpensesPageBreak.AutoSize = true;
            this.chb_OperatingExpensesPageBreak.Checked = true;
            this.chb_OperatingExpensesPageBreak.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_OperatingExpensesPageBreak.Location = new System.Drawing.Point(4, 28);
            this.chb_OperatingExpensesPageBreak.Name = "chb_OperatingExpensesPageBreak";
            this.chb_OperatingExpensesPageBreak.Size = new System.Drawing.Size(180, 17);
            this.chb_OperatingExpensesPageBreak.TabIndex = 1;
            this.chb_OperatingExpensesPageBreak.Text = "Operating Expenses Page Break";
            this.chb_OperatingExpensesPageBreak.TextID = 0;
            this.chb_OperatingExpensesPageBreak.UseVisualStyleBackColor = true;
            //
            // chb_OperatingExpensesVisible
            //
            this.chb_OperatingExpensesVisible.AutoSize = true;
            this.chb_OperatingExpensesVisible.Checked = true;
            this.chb_OperatingExpensesVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_OperatingExpensesVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_OperatingExpensesVisible.Name = "chb_OperatingExpensesVisible";
            this.chb_OperatingExpensesVisible.Size = new System.Drawing.Size(154, 17);
            this.chb_OperatingExpensesVisible.TabIndex = 0;
            this.chb_OperatingExpensesVisible.Text = "Operating Expenses Visible";
            this.chb_OperatingExpensesVisible.TextID = 0;
            this.chb_OperatingExpensesVisible.UseVisualStyleBackColor = true;
            this.chb_OperatingExpensesVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // dg_OperatingExpenses
            //
            this.dg_OperatingExpenses.ActivateFirstCellOnEnter = true;
            this.dg_OperatingExpenses.AllowDelete = true;
            this.dg_OperatingExpenses.AllowDrop = true;
            this.dg_OperatingExpenses.AllowFiltering = true;
            this.dg_OperatingExpenses.AllowMultiSelect = true;
            this.dg_OperatingExpenses.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.dg_OperatingExpenses.BackColor = System.Drawing.Color.White;
            this.dg_OperatingExpenses.CanAddNewRow = true;
            this.dg_OperatingExpenses.CanSearch = false;
            this.dg_OperatingExpenses.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_OperatingExpenses.ConfigActive = true;
            this.dg_OperatingExpenses.ConfirmDelete = true;
            this.dg_OperatingExpenses.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_OperatingExpenses.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_OperatingExpenses.DoNotShowCaptionCreateNewRow = false;
            this.dg_OperatingExpenses.FirstVisibleRowNumber = 0;
            this.dg_OperatingExpenses.LineColor = System.Drawing.Color.LightGray;
            this.dg_OperatingExpenses.Location = new System.Drawing.Point(12, 82);
            this.dg_OperatingExpenses.Name = "dg_OperatingExpenses";
            this.dg_OperatingExpenses.ReadOnly = false;
            this.dg_OperatingExpenses.RowsCount = 0;
            this.dg_OperatingExpenses.RowsCountToSendRequest = 5;
            this.dg_OperatingExpenses.ShowExportExcel = true;
            this.dg_OperatingExpenses.Size = new System.Drawing.Size(515, 488);
            this.dg_OperatingExpenses.Sortable = true;
            this.dg_OperatingExpenses.TabIndex = 4;
            this.dg_OperatingExpenses.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_OperatingExpenses.VirtualSorting = false;
            //
            // lbl_OperatingExpensesTitle
            //
            this.lbl_OperatingExpensesTitle.AutoEllipsis = true;
            this.lbl_OperatingExpensesTitle.AutoSize = true;
            this.lbl_OperatingExpensesTitle.Location = new System.Drawing.Point(10, 56);
            this.lbl_OperatingExpensesTitle.Name = "lbl_OperatingExpensesTitle";
            this.lbl_OperatingExpensesTitle.Size = new System.Drawing.Size(125, 13);
            this.lbl_OperatingExpensesTitle.TabIndex = 2;
            this.lbl_OperatingExpensesTitle.Text = "Operating Expenses Title";
            this.lbl_OperatingExpensesTitle.TextID = 0;
            this.lbl_OperatingExpensesTitle.TooltipText = "";
            //
            // tb_BreakdownOperatingExpensesTitle
            //
            this.tb_BreakdownOperatingExpensesTitle.AllowPaste = true;
            this.tb_BreakdownOperatingExpensesTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_BreakdownOperatingExpensesTitle.Location = new System.Drawing.Point(176, 56);
            this.tb_BreakdownOperatingExpensesTitle.Name = "tb_BreakdownOperatingExpensesTitle";
            this.tb_BreakdownOperatingExpensesTitle.Size = new System.Drawing.Size(352, 20);
            this.tb_BreakdownOperatingExpensesTitle.TabIndex = 3;
            //
            // explanations
            //
            this.explanations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.explanations.Controls.Add(this.lbl_ExplanationsTitle);
            this.explanations.Controls.Add(this.lbl_ExplanationsComments);
            this.explanations.Controls.Add(this.tb_ExplanationsComments);
            this.explanations.Controls.Add(this.chb_ExplanationsVisible);
            this.explanations.Controls.Add(this.tb_ExplanationsTitle);
            this.explanations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explanations.Location = new System.Drawing.Point(0, 0);
            this.explanations.Name = "explanations";
            this.explanations.Padding = new System.Windows.Forms.Padding(4);
            this.explanations.Size = new System.Drawing.Size(540, 584);
            this.explanations.TabIndex = 0;
            this.explanations.Text = "explanations";
            //
            // lbl_ExplanationsTitle
            //
            this.lbl_ExplanationsTitle.AutoEllipsis = true;
            this.lbl_ExplanationsTitle.AutoSize = true;
            this.lbl_ExplanationsTitle.Location = new System.Drawing.Point(10, 32);
            this.lbl_ExplanationsTitle.Name = "lbl_ExplanationsTitle";
            this.lbl_ExplanationsTitle.Size = new System.Drawing.Size(90, 13);
            this.lbl_ExplanationsTitle.TabIndex = 1;
            this.lbl_ExplanationsTitle.Text = "Explanations Title";
            this.lbl_ExplanationsTitle.TextID = 0;
            this.lbl_ExplanationsTitle.TooltipText = "";
            //
            // lbl_ExplanationsComments
            //
            this.lbl_ExplanationsComments.AutoEllipsis = true;
            this.lbl_ExplanationsComments.AutoSize = true;
            this.lbl_ExplanationsComments.Location = new System.Drawing.Point(10, 56);
            this.lbl_ExplanationsComments.Name = "lbl_ExplanationsComments";
            this.lbl_ExplanationsComments.Size = new System.Drawing.Size(56, 13);
            this.lbl_ExplanationsComments.TabIndex = 3;
            this.lbl_ExplanationsComments.Text = "Comments";
            this.lbl_ExplanationsComments.TextID = 0;
            this.lbl_ExplanationsComments.TooltipText = "";
            //
            // tb_ExplanationsComments
            //
            this.tb_ExplanationsComments.AllowPaste = true;
            this.tb_ExplanationsComments.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_ExplanationsComments.Location = new System.Drawing.Point(160, 54);
            this.tb_ExplanationsComments.Multiline = true;
            this.tb_ExplanationsComments.Name = "tb_ExplanationsComments";
            this.tb_ExplanationsComments.Size = new System.Drawing.Size(368, 200);
            this.tb_ExplanationsComments.TabIndex = 4;
            //
            // chb_ExplanationsVisible
            //
            this.chb_ExplanationsVisible.AutoSize = true;
            this.chb_ExplanationsVisible.Checked = true;
            this.chb_ExplanationsVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_ExplanationsVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_ExplanationsVisible.Name = "chb_ExplanationsVisible";
            this.chb_ExplanationsVisible.Size = new System.Drawing.Size(119, 17);
            this.chb_ExplanationsVisible.TabIndex = 0;
            this.chb_ExplanationsVisible.Text = "Explanations Visible";
            this.chb_ExplanationsVisible.TextID = 0;
            this.chb_ExplanationsVisible.UseVisualStyleBackColor = true;
            this.chb_ExplanationsVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_ExplanationsTitle
            //
            this.tb_ExplanationsTitle.AllowPaste = true;
            this.tb_ExplanationsTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_ExplanationsTitle.Location = new System.Drawing.Point(160, 30);
            this.tb_ExplanationsTitle.Name = "tb_ExplanationsTitle";
            this.tb_ExplanationsTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_ExplanationsTitle.TabIndex = 2;
            //
            // share_ratings
            //
            this.share_ratings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.share_ratings.Controls.Add(this.chb_ShareRatingPageBreak);
            this.share_ratings.Controls.Add(this.dg_ShareRatings);
            this.share_ratings.Controls.Add(this.lbl_ShareRatingsTitle);
            this.share_ratings.Controls.Add(this.chb_ShareRatingsVisible);
            this.share_ratings.Controls.Add(this.tb_ShareRatingsTitle);
            this.share_ratings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.share_ratings.Location = new System.Drawing.Point(0, 0);
            this.share_ratings.Name = "share_ratings";
            this.share_ratings.Padding = new System.Windows.Forms.Padding(4);
            this.share_ratings.Size = new System.Drawing.Size(540, 584);
            this.share_ratings.TabIndex = 0;
            this.share_ratings.Text = "share_ratings";
            //
            // chb_ShareRatingPageBreak
            //
            this.chb_ShareRatingPageBreak.AutoSize = true;
            this.chb_ShareRatingPageBreak.Checked = true;
            this.chb_ShareRatingPageBreak.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_ShareRatingPageBreak.Location = new System.Drawing.Point(4, 28);
            this.chb_ShareRatingPageBreak.Name = "chb_ShareRatingPageBreak";
            this.chb_ShareRatingPageBreak.Size = new System.Drawing.Size(157, 17);
            this.chb_ShareRatingPageBreak.TabIndex = 1;
            this.chb_ShareRatingPageBreak.Text = "Shares Ratings Page Break";
            this.chb_ShareRatingPageBreak.TextID = 0;
            this.chb_ShareRatingPageBreak.UseVisualStyleBackColor = true;
            //
            // dg_ShareRatings
            //
            this.dg_ShareRatings.ActivateFirstCellOnEnter = true;
            this.dg_ShareRatings.AllowDelete = true;
            this.dg_ShareRatings.AllowDrop = true;
            this.dg_ShareRatings.AllowFiltering = true;
            this.dg_ShareRatings.AllowMultiSelect = true;
            this.dg_ShareRatings.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.dg_ShareRatings.BackColor = System.Drawing.Color.White;
            this.dg_ShareRatings.CanAddNewRow = true;
            this.dg_ShareRatings.CanSearch = false;
            this.dg_ShareRatings.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_ShareRatings.ConfigActive = true;
            this.dg_ShareRatings.ConfirmDelete = true;
            this.dg_ShareRatings.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_ShareRatings.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_ShareRatings.DoNotShowCaptionCreateNewRow = false;
            this.dg_ShareRatings.FirstVisibleRowNumber = 0;
            this.dg_ShareRatings.LineColor = System.Drawing.Color.LightGray;
            this.dg_ShareRatings.Location = new System.Drawing.Point(12, 82);
            this.dg_ShareRatings.Name = "dg_ShareRatings";
            this.dg_ShareRatings.ReadOnly = false;
            this.dg_ShareRatings.RowsCount = 0;
            this.dg_ShareRatings.RowsCountToSendRequest = 5;
            this.dg_ShareRatings.ShowExportExcel = true;
            this.dg_ShareRatings.Size = new System.Drawing.Size(515, 488);
            this.dg_ShareRatings.Sortable = true;
            this.dg_ShareRatings.TabIndex = 4;
            this.dg_ShareRatings.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_ShareRatings.VirtualSorting = false;
            //
            // lbl_ShareRatingsTitle
            //
            this.lbl_ShareRatingsTitle.AutoEllipsis = true;
            this.lbl_ShareRatingsTitle.AutoSize = true;
            this.lbl_ShareRatingsTitle.Location = new System.Drawing.Point(10, 56);
            this.lbl_ShareRatingsTitle.Name = "lbl_ShareRatingsTitle";
            this.lbl_ShareRatingsTitle.Size = new System.Drawing.Size(102, 13);
            this.lbl_ShareRatingsTitle.TabIndex = 2;
            this.lbl_ShareRatingsTitle.Text = "Shares Ratings Title";
            this.lbl_ShareRatingsTitle.TextID = 0;
            this.lbl_ShareRatingsTitle.TooltipText = "";
            //
            // chb_ShareRatingsVisible
            //
            this.chb_ShareRatingsVisible.AutoSize = true;
            this.chb_ShareRatingsVisible.Checked = true;
            this.chb_ShareRatingsVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_ShareRatingsVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_ShareRatingsVisible.Name = "chb_ShareRatingsVisible";
            this.chb_ShareRatingsVisible.Size = new System.Drawing.Size(131, 17);
            this.chb_ShareRatingsVisible.TabIndex = 0;
            this.chb_ShareRatingsVisible.Text = "Shares Ratings Visible";
            this.chb_ShareRatingsVisible.TextID = 0;
            this.chb_ShareRatingsVisible.UseVisualStyleBackColor = true;
            this.chb_ShareRatingsVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_ShareRatingsTitle
            //
            this.tb_ShareRatingsTitle.AllowPaste = true;
            this.tb_ShareRatingsTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_ShareRatingsTitle.Location = new System.Drawing.Point(160, 54);
            this.tb_ShareRatingsTitle.Name = "tb_ShareRatingsTitle";
            this.tb_ShareRatingsTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_ShareRatingsTitle.TabIndex = 3;
            //
            // share_holdings
            //
            this.share_holdings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.share_holdings.Controls.Add(this.chb_ShareholdingsPageBreak);
            this.share_holdings.Controls.Add(this.lbl_ShareHoldingsTitle);
            this.share_holdings.Controls.Add(this.chb_ShareholdingsVisible);
            this.share_holdings.Controls.Add(this.tb_ShareHoldingsTitle);
            this.share_holdings.Controls.Add(this.dg_ShareHoldings);
            this.share_holdings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.share_holdings.Location = new System.Drawing.Point(0, 0);
            this.share_holdings.Name = "share_holdings";
            this.share_holdings.Padding = new System.Windows.Forms.Padding(4);
            this.share_holdings.Size = new System.Drawing.Size(540, 584);
            this.share_holdings.TabIndex = 0;
            this.share_holdings.Text = "Panel1";
            //
            // chb_ShareholdingsPageBreak
            //
            this.chb_ShareholdingsPageBreak.AutoSize = true;
            this.chb_ShareholdingsPageBreak.Checked = true;
            this.chb_ShareholdingsPageBreak.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_ShareholdingsPageBreak.Location = new System.Drawing.Point(4, 28);
            this.chb_ShareholdingsPageBreak.Name = "chb_ShareholdingsPageBreak";
            this.chb_ShareholdingsPageBreak.Size = new System.Drawing.Size(157, 17);
            this.chb_ShareholdingsPageBreak.TabIndex = 1;
            this.chb_ShareholdingsPageBreak.Text = "Share Holdings Page Break";
            this.chb_ShareholdingsPageBreak.TextID = 0;
            this.chb_ShareholdingsPageBreak.UseVisualStyleBackColor = true;
            //
            // lbl_ShareHoldingsTitle
            //
            this.lbl_ShareHoldingsTitle.AutoEllipsis = true;
            this.lbl_ShareHoldingsTitle.AutoSize = true;
            this.lbl_ShareHoldingsTitle.Location = new System.Drawing.Point(10, 56);
            this.lbl_ShareHoldingsTitle.Name = "lbl_ShareHoldingsTitle";
            this.lbl_ShareHoldingsTitle.Size = new System.Drawing.Size(102, 13);
            this.lbl_ShareHoldingsTitle.TabIndex = 2;
            this.lbl_ShareHoldingsTitle.Text = "Share Holdings Title";
            this.lbl_ShareHoldingsTitle.TextID = 0;
            this.lbl_ShareHoldingsTitle.TooltipText = "";
            //
            // chb_ShareholdingsVisible
            //
            this.chb_ShareholdingsVisible.AutoSize = true;
            this.chb_ShareholdingsVisible.Checked = true;
            this.chb_ShareholdingsVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_ShareholdingsVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_ShareholdingsVisible.Name = "chb_ShareholdingsVisible";
            this.chb_ShareholdingsVisible.Size = new System.Drawing.Size(131, 17);
            this.chb_ShareholdingsVisible.TabIndex = 0;
            this.chb_ShareholdingsVisible.Text = "Share Holdings Visible";
            this.chb_ShareholdingsVisible.TextID = 0;
            this.chb_ShareholdingsVisible.UseVisualStyleBackColor = true;
            this.chb_ShareholdingsVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_ShareHoldingsTitle
            //
            this.tb_ShareHoldingsTitle.AllowPaste = true;
            this.tb_ShareHoldingsTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_ShareHoldingsTitle.Location = new System.Drawing.Point(160, 54);
            this.tb_ShareHoldingsTitle.Name = "tb_ShareHoldingsTitle";
            this.tb_ShareHoldingsTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_ShareHoldingsTitle.TabIndex = 3;
            //
            // dg_ShareHoldings
            //
            this.dg_ShareHoldings.ActivateFirstCellOnEnter = true;
            this.dg_ShareHoldings.AllowDelete = true;
            this.dg_ShareHoldings.AllowDrop = true;
            this.dg_ShareHoldings.AllowFiltering = true;
            this.dg_ShareHoldings.AllowMultiSelect = true;
            this.dg_ShareHoldings.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.dg_ShareHoldings.BackColor = System.Drawing.Color.White;
            this.dg_ShareHoldings.CanAddNewRow = true;
            this.dg_ShareHoldings.CanSearch = false;
            this.dg_ShareHoldings.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_ShareHoldings.ConfigActive = true;
            this.dg_ShareHoldings.ConfirmDelete = true;
            this.dg_ShareHoldings.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_ShareHoldings.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_ShareHoldings.DoNotShowCaptionCreateNewRow = false;
            this.dg_ShareHoldings.FirstVisibleRowNumber = 0;
            this.dg_ShareHoldings.LineColor = System.Drawing.Color.LightGray;
            this.dg_ShareHoldings.Location = new System.Drawing.Point(12, 82);
            this.dg_ShareHoldings.Name = "dg_ShareHoldings";
            this.dg_ShareHoldings.ReadOnly = false;
            this.dg_ShareHoldings.RowsCount = 0;
            this.dg_ShareHoldings.RowsCountToSendRequest = 5;
            this.dg_ShareHoldings.ShowExportExcel = true;
            this.dg_ShareHoldings.Size = new System.Drawing.Size(515, 488);
            this.dg_ShareHoldings.Sortable = true;
            this.dg_ShareHoldings.TabIndex = 4;
            this.dg_ShareHoldings.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_ShareHoldings.VirtualSorting = false;
            //
            // liabilities
            //
            this.liabilities.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.liabilities.Controls.Add(this.chb_LiabilitiesPageBreak);
            this.liabilities.Controls.Add(this.lbl_LiabilitiesTitle);
            this.liabilities.Controls.Add(this.chb_LiabilitiesVisible);
            this.liabilities.Controls.Add(this.tb_Liabilities);
            this.liabilities.Controls.Add(this.dg_Liabilities);
            this.liabilities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.liabilities.Location = new System.Drawing.Point(0, 0);
            this.liabilities.Name = "liabilities";
            this.liabilities.Padding = new System.Windows.Forms.Padding(4);
            this.liabilities.Size = new System.Drawing.Size(540, 584);
            this.liabilities.TabIndex = 0;
            this.liabilities.Text = "Panel1";
            //
            // chb_LiabilitiesPageBreak
            //
            this.chb_LiabilitiesPageBreak.AutoSize = true;
            this.chb_LiabilitiesPageBreak.Checked = true;
            this.chb_LiabilitiesPageBreak.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_LiabilitiesPageBreak.Location = new System.Drawing.Point(4, 28);
            this.chb_LiabilitiesPageBreak.Name = "chb_LiabilitiesPageBreak";
            this.chb_LiabilitiesPageBreak.Size = new System.Drawing.Size(127, 17);
            this.chb_LiabilitiesPageBreak.TabIndex = 1;
            this.chb_LiabilitiesPageBreak.Text = "Liabilities Page Break";
            this.chb_LiabilitiesPageBreak.TextID = 0;
            this.chb_LiabilitiesPageBreak.UseVisualStyleBackColor = true;
            //
            // lbl_LiabilitiesTitle
            //
            this.lbl_LiabilitiesTitle.AutoEllipsis = true;
            this.lbl_LiabilitiesTitle.AutoSize = true;
            this.lbl_LiabilitiesTitle.Location = new System.Drawing.Point(10, 56);
            this.lbl_LiabilitiesTitle.Name = "lbl_LiabilitiesTitle";
            this.lbl_LiabilitiesTitle.Size = new System.Drawing.Size(72, 13);
            this.lbl_LiabilitiesTitle.TabIndex = 2;
            this.lbl_LiabilitiesTitle.Text = "Liabilities Title";
            this.lbl_LiabilitiesTitle.TextID = 0;
            this.lbl_LiabilitiesTitle.TooltipText = "";
            //
            // chb_LiabilitiesVisible
            //
            this.chb_LiabilitiesVisible.AutoSize = true;
            this.chb_LiabilitiesVisible.Checked = true;
            this.chb_LiabilitiesVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_LiabilitiesVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_LiabilitiesVisible.Name = "chb_LiabilitiesVisible";
            this.chb_LiabilitiesVisible.Size = new System.Drawing.Size(101, 17);
            this.chb_LiabilitiesVisible.TabIndex = 0;
            this.chb_LiabilitiesVisible.Text = "Liabilities Visible";
            this.chb_LiabilitiesVisible.TextID = 0;
            this.chb_LiabilitiesVisible.UseVisualStyleBackColor = true;
            this.chb_LiabilitiesVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_Liabilities
            //
            this.tb_Liabilities.AllowPaste = true;
            this.tb_Liabilities.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_Liabilities.Location = new System.Drawing.Point(160, 54);
            this.tb_Liabilities.Name = "tb_Liabilities";
            this.tb_Liabilities.Size = new System.Drawing.Size(368, 20);
            this.tb_Liabilities.TabIndex = 3;
            //
            // dg_Liabilities
            //
            this.dg_Liabilities.ActivateFirstCellOnEnter = true;
            this.dg_Liabilities.AllowDelete = true;
            this.dg_Liabilities.AllowDrop = true;
            this.dg_Liabilities.AllowFiltering = true;
            this.dg_Liabilities.AllowMultiSelect = true;
            this.dg_Liabilities.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.dg_Liabilities.BackColor = System.Drawing.Color.White;
            this.dg_Liabilities.CanAddNewRow = true;
            this.dg_Liabilities.CanSearch = false;
            this.dg_Liabilities.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_Liabilities.ConfigActive = true;
            this.dg_Liabilities.ConfirmDelete = true;
            this.dg_Liabilities.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_Liabilities.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_Liabilities.DoNotShowCaptionCreateNewRow = false;
            this.dg_Liabilities.FirstVisibleRowNumber = 0;
            this.dg_Liabilities.LineColor = System.Drawing.Color.LightGray;
            this.dg_Liabilities.Location = new System.Drawing.Point(12, 82);
            this.dg_Liabilities.Name = "dg_Liabilities";
            this.dg_Liabilities.ReadOnly = false;
            this.dg_Liabilities.RowsCount = 0;
            this.dg_Liabilities.RowsCountToSendRequest = 5;
            this.dg_Liabilities.ShowExportExcel = true;
            this.dg_Liabilities.Size = new System.Drawing.Size(515, 488);
            this.dg_Liabilities.Sortable = true;
            this.dg_Liabilities.TabIndex = 4;
            this.dg_Liabilities.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_Liabilities.VirtualSorting = false;
            //
            // loan
            //
            this.loan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.loan.Controls.Add(this.chb_LoanPageBreak);
            this.loan.Controls.Add(this.lbl_LoanTitle);
            this.loan.Controls.Add(this.chb_LoanVisible);
            this.loan.Controls.Add(this.tb_Loan);
            this.loan.Controls.Add(this.dg_Loan);
            this.loan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loan.Location = new System.Drawing.Point(0, 0);
            this.loan.Name = "loan";
            this.loan.Padding = new System.Windows.Forms.Padding(4);
            this.loan.Size = new System.Drawing.Size(540, 584);
            this.loan.TabIndex = 0;
            this.loan.Text = "Panel1";
            //
            // chb_LoanPageBreak
            //
            this.chb_LoanPageBreak.AutoSize = true;
            this.chb_LoanPageBreak.Checked = true;
            this.chb_LoanPageBreak.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_LoanPageBreak.Location = new System.Drawing.Point(4, 28);
            this.chb_LoanPageBreak.Name = "chb_LoanPageBreak";
            this.chb_LoanPageBreak.Size = new System.Drawing.Size(109, 17);
            this.chb_LoanPageBreak.TabIndex = 1;
            this.chb_LoanPageBreak.Text = "Loan Page Break";
            this.chb_LoanPageBreak.TextID = 0;
            this.chb_LoanPageBreak.UseVisualStyleBackColor = true;
            //
            // lbl_LoanTitle
            //
            this.lbl_LoanTitle.AutoEllipsis = true;
            this.lbl_LoanTitle.AutoSize = true;
            this.lbl_LoanTitle.Location = new System.Drawing.Point(10, 56);
            this.lbl_LoanTitle.Name = "lbl_LoanTitle";
            this.lbl_LoanTitle.Size = new System.Drawing.Size(54, 13);
            this.lbl_LoanTitle.TabIndex = 2;
            this.lbl_LoanTitle.Text = "Loan Title";
            this.lbl_LoanTitle.TextID = 0;
            this.lbl_LoanTitle.TooltipText = "";
            //
            // chb_LoanVisible
            //
            this.chb_LoanVisible.AutoSize = true;
            this.chb_LoanVisible.Checked = true;
            this.chb_LoanVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_LoanVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_LoanVisible.Name = "chb_LoanVisible";
            this.chb_LoanVisible.Size = new System.Drawing.Size(83, 17);
            this.chb_LoanVisible.TabIndex = 0;
            this.chb_LoanVisible.Text = "Loan Visible";
            this.chb_LoanVisible.TextID = 0;
            this.chb_LoanVisible.UseVisualStyleBackColor = true;
            this.chb_LoanVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_Loan
            //
            this.tb_Loan.AllowPaste = true;
            this.tb_Loan.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_Loan.Location = new System.Drawing.Point(160, 54);
            this.tb_Loan.Name = "tb_Loan";
            this.tb_Loan.Size = new System.Drawing.Size(368, 20);
            this.tb_Loan.TabIndex = 3;
            //
            // dg_Loan
            //
            this.dg_Loan.ActivateFirstCellOnEnter = true;
            this.dg_Loan.AllowDelete = true;
            this.dg_Loan.AllowDrop = true;
            this.dg_Loan.AllowFiltering = true;
            this.dg_Loan.AllowMultiSelect = true;
            this.dg_Loan.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.dg_Loan.BackColor = System.Drawing.Color.White;
            this.dg_Loan.CanAddNewRow = true;
            this.dg_Loan.CanSearch = false;
            this.dg_Loan.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dg_Loan.ConfigActive = true;
            this.dg_Loan.ConfirmDelete = true;
            this.dg_Loan.CopyCellVisibleWhenCreateNewRow = false;
            this.dg_Loan.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dg_Loan.DoNotShowCaptionCreateNewRow = false;
            this.dg_Loan.FirstVisibleRowNumber = 0;
            this.dg_Loan.LineColor = System.Drawing.Color.LightGray;
            this.dg_Loan.Location = new System.Drawing.Point(12, 82);
            this.dg_Loan.Name = "dg_Loan";
            this.dg_Loan.ReadOnly = false;
            this.dg_Loan.RowsCount = 0;
            this.dg_Loan.RowsCountToSendRequest = 5;
            this.dg_Loan.ShowExportExcel = true;
            this.dg_Loan.Size = new System.Drawing.Size(515, 488);
            this.dg_Loan.Sortable = true;
            this.dg_Loan.TabIndex = 4;
            this.dg_Loan.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dg_Loan.VirtualSorting = false;
            //
            // reserves
            //
            this.reserves.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.reserves.Controls.Add(this.be_FreeReserve);
            this.reserves.Controls.Add(this.be_LegalReserve);
            this.reserves.Controls.Add(this.tb_freeReserve);
            this.reserves.Controls.Add(this.lbl_FreeReserve);
            this.reserves.Controls.Add(this.tb_legalReserve);
            this.reserves.Controls.Add(this.lbl_LegallyReserve);
            this.reserves.Controls.Add(this.lbl_ReservesTitle);
            this.reserves.Controls.Add(this.chb_ReservesVisible);
            this.reserves.Controls.Add(this.tb_ReservesTitle);
            this.reserves.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reserves.Location = new System.Drawing.Point(0, 0);
            this.reserves.Name = "reserves";
            this.reserves.Padding = new System.Windows.Forms.Padding(4);
            this.reserves.Size = new System.Drawing.Size(540, 584);
            this.reserves.TabIndex = 0;
            this.reserves.Text = "reserves";
            //
            // be_FreeReserve
            //
            this.be_FreeReserve.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.be_FreeReserve.ButtonText = "...";
            this.be_FreeReserve.ButtonWidth = 24;
            this.be_FreeReserve.ButtonWidthPercent = 19;
            this.be_FreeReserve.Caption = "";
            this.be_FreeReserve.DefaultColumnIndex = 0;
            this.be_FreeReserve.DefaultValue = null;
            this.be_FreeReserve.EditStyle = PelriDor.TzButtonEditStyle.esOnlyClick;
            this.be_FreeReserve.EditText = "";
            this.be_FreeReserve.FixedButton = false;
            this.be_FreeReserve.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_FreeReserve.IsBindingGrid = false;
            this.be_FreeReserve.Location = new System.Drawing.Point(160, 78);
            this.be_FreeReserve.Name = "be_FreeReserve";
            this.be_FreeReserve.ReadOnly = false;
            this.be_FreeReserve.Selectable = true;
            this.be_FreeReserve.SelectedItem = null;
            this.be_FreeReserve.Size = new System.Drawing.Size(124, 20);
            this.be_FreeReserve.TabIndex = 7;
            this.be_FreeReserve.UpdateDataHandler = null;
            this.be_FreeReserve.Value = null;
            //
            // be_LegalReserve
            //
            this.be_LegalReserve.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.be_LegalReserve.ButtonText = "...";
            this.be_LegalReserve.ButtonWidth = 24;
            this.be_LegalReserve.ButtonWidthPercent = 19;
            this.be_LegalReserve.Caption = "";
            this.be_LegalReserve.DefaultColumnIndex = 0;
            this.be_LegalReserve.DefaultValue = null;
            this.be_LegalReserve.EditStyle = PelriDor.TzButtonEditStyle.esOnlyClick;
            this.be_LegalReserve.EditText = "";
            this.be_LegalReserve.FixedButton = false;
            this.be_LegalReserve.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_LegalReserve.IsBindingGrid = false;
            this.be_LegalReserve.Location = new System.Drawing.Point(160, 54);
            this.be_LegalReserve.Name = "be_LegalReserve";
            this.be_LegalReserve.ReadOnly = false;
            this.be_LegalReserve.Selectable = true;
            this.be_LegalReserve.SelectedItem = null;
            this.be_LegalReserve.Size = new System.Drawing.Size(124, 20);
            this.be_LegalReserve.TabIndex = 4;
            this.be_LegalReserve.UpdateDataHandler = null;
            this.be_LegalReserve.Value = null;
            //
            // tb_freeReserve
            //
            this.tb_freeReserve.AllowPaste = true;
            this.tb_freeReserve.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.tb_freeReserve.InputType = PelriDor.TzInputType.itCurrency;
            this.tb_freeReserve.Location = new System.Drawing.Point(290, 78);
            this.tb_freeReserve.Name = "tb_freeReserve";
            this.tb_freeReserve.Size = new System.Drawing.Size(100, 20);
            this.tb_freeReserve.TabIndex = 8;
            this.tb_freeReserve.TabStop = false;
            this.tb_freeReserve.Text = "0";
            this.tb_freeReserve.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // lbl_FreeReserve
            //
            this.lbl_FreeReserve.AutoEllipsis = true;
            this.lbl_FreeReserve.AutoSize = true;
            this.lbl_FreeReserve.Location = new System.Drawing.Point(10, 80);
            this.lbl_FreeReserve.Name = "lbl_FreeReserve";
            this.lbl_FreeReserve.Size = new System.Drawing.Size(66, 13);
            this.lbl_FreeReserve.TabIndex = 6;
            this.lbl_FreeReserve.Text = "Free reserve";
            this.lbl_FreeReserve.TextID = 0;
            this.lbl_FreeReserve.TooltipText = "";
            //
            // tb_legalReserve
            //
            this.tb_legalReserve.AllowPaste = true;
            this.tb_legalReserve.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.tb_legalReserve.InputType = PelriDor.TzInputType.itCurrency;
            this.tb_legalReserve.Location = new System.Drawing.Point(290, 54);
            this.tb_legalReserve.Name = "tb_legalReserve";
            this.tb_legalReserve.Size = new System.Drawing.Size(100, 20);
            this.tb_legalReserve.TabIndex = 5;
            this.tb_legalReserve.TabStop = false;
            this.tb_legalReserve.Text = "0";
            this.tb_legalReserve.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // lbl_LegallyReserve
            //
            this.lbl_LegallyReserve.AutoEllipsis = true;
            this.lbl_LegallyReserve.AutoSize = true;
            this.lbl_LegallyReserve.Location = new System.Drawing.Point(10, 56);
            this.lbl_LegallyReserve.Name = "lbl_LegallyReserve";
            this.lbl_LegallyReserve.Size = new System.Drawing.Size(104, 13);
            this.lbl_LegallyReserve.TabIndex = 3;
            this.lbl_LegallyReserve.Text = "Legally req. Reserve";
            this.lbl_LegallyReserve.TextID = 0;
            this.lbl_LegallyReserve.TooltipText = "";
            //
            // lbl_ReservesTitle
            //
            this.lbl_ReservesTitle.AutoEllipsis = true;
            this.lbl_ReservesTitle.AutoSize = true;
            this.lbl_ReservesTitle.Location = new System.Drawing.Point(10, 32);
            this.lbl_ReservesTitle.Name = "lbl_ReservesTitle";
            this.lbl_ReservesTitle.Size = new System.Drawing.Size(75, 13);
            this.lbl_ReservesTitle.TabIndex = 1;
            this.lbl_ReservesTitle.Text = "Reserves Title";
            this.lbl_ReservesTitle.TextID = 0;
            this.lbl_ReservesTitle.TooltipText = "";
            //
            // chb_ReservesVisible
            //
            this.chb_ReservesVisible.AutoSize = true;
            this.chb_ReservesVisible.Checked = true;
            this.chb_ReservesVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_ReservesVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_ReservesVisible.Name = "chb_ReservesVisible";
            this.chb_ReservesVisible.Size = new System.Drawing.Size(104, 17);
            this.chb_ReservesVisible.TabIndex = 0;
            this.chb_ReservesVisible.Text = "Reserves Visible";
            this.chb_ReservesVisible.TextID = 0;
            this.chb_ReservesVisible.UseVisualStyleBackColor = true;
            this.chb_ReservesVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_ReservesTitle
            //
            this.tb_ReservesTitle.AllowPaste = true;
            this.tb_ReservesTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_ReservesTitle.Location = new System.Drawing.Point(160, 30);
            this.tb_ReservesTitle.Name = "tb_ReservesTitle";
            this.tb_ReservesTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_ReservesTitle.TabIndex = 2;
            //
            // exRate
            //
            this.exRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.exRate.Controls.Add(this.chb_ExRatePageBreak);
            this.exRate.Controls.Add(this.lbl_ExchangeRate);
            this.exRate.Controls.Add(this.chb_ExchangeRateVisible);
            this.exRate.Controls.Add(this.tb_ExchangeRate);
            this.exRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exRate.Location = new System.Drawing.Point(0, 0);
            this.exRate.Name = "exRate";
            this.exRate.Size = new System.Drawing.Size(540, 584);
            this.exRate.TabIndex = 0;
            this.exRate.Text = "exRate";
            //
            // chb_ExRatePageBreak
            //
            this.chb_ExRatePageBreak.AutoSize = true;
            this.chb_ExRatePageBreak.Checked = true;
            this.chb_ExRatePageBreak.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_ExRatePageBreak.Location = new System.Drawing.Point(4, 28);
            this.chb_ExRatePageBreak.Name = "chb_ExRatePageBreak";
            this.chb_ExRatePageBreak.Size = new System.Drawing.Size(159, 17);
            this.chb_ExRatePageBreak.TabIndex = 1;
            this.chb_ExRatePageBreak.Text = "Exchange Rate Page Break";
            this.chb_ExRatePageBreak.TextID = 0;
            this.chb_ExRatePageBreak.UseVisualStyleBackColor = true;
            //
            // lbl_ExchangeRate
            //
            this.lbl_ExchangeRate.AutoEllipsis = true;
            this.lbl_ExchangeRate.AutoSize = true;
            this.lbl_ExchangeRate.Location = new System.Drawing.Point(10, 56);
            this.lbl_ExchangeRate.Name = "lbl_ExchangeRate";
            this.lbl_ExchangeRate.Size = new System.Drawing.Size(104, 13);
            this.lbl_ExchangeRate.TabIndex = 2;
            this.lbl_ExchangeRate.Text = "Exchange Rate Title";
            this.lbl_ExchangeRate.TextID = 0;
            this.lbl_ExchangeRate.TooltipText = "";
            //
            // chb_ExchangeRateVisible
            //
            this.chb_ExchangeRateVisible.AutoSize = true;
            this.chb_ExchangeRateVisible.Checked = true;
            this.chb_ExchangeRateVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_ExchangeRateVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_ExchangeRateVisible.Name = "chb_ExchangeRateVisible";
            this.chb_ExchangeRateVisible.Size = new System.Drawing.Size(133, 17);
            this.chb_ExchangeRateVisible.TabIndex = 0;
            this.chb_ExchangeRateVisible.Text = "Exchange Rate Visible";
            this.chb_ExchangeRateVisible.TextID = 0;
            this.chb_ExchangeRateVisible.UseVisualStyleBackColor = true;
            this.chb_ExchangeRateVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_ExchangeRate
            //
            this.tb_ExchangeRate.AllowPaste = true;
            this.tb_ExchangeRate.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_ExchangeRate.Location = new System.Drawing.Point(160, 54);
            this.tb_ExchangeRate.Name = "tb_ExchangeRate";
            this.tb_ExchangeRate.Size = new System.Drawing.Size(368, 20);
            this.tb_ExchangeRate.TabIndex = 3;
            //
            // other
            //
            this.other.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.other.Controls.Add(this.lbl_OtherComments);
            this.other.Controls.Add(this.tb_OtherComments);
            this.other.Controls.Add(this.lbl_OtherTitle);
            this.other.Controls.Add(this.chb_OtherVisible);
            this.other.Controls.Add(this.tb_Other);
            this.other.Dock = System.Windows.Forms.DockStyle.Fill;
            this.other.Location = new System.Drawing.Point(0, 0);
            this.other.Name = "other";
            this.other.Padding = new System.Windows.Forms.Padding(4);
            this.other.Size = new System.Drawing.Size(540, 584);
            this.other.TabIndex = 0;
            this.other.Text = "other";
            //
            // lbl_OtherComments
            //
            this.lbl_OtherComments.AutoEllipsis = true;
            this.lbl_OtherComments.AutoSize = true;
            this.lbl_OtherComments.Location = new System.Drawing.Point(10, 56);
            this.lbl_OtherComments.Name = "lbl_OtherComments";
            this.lbl_OtherComments.Size = new System.Drawing.Size(56, 13);
            this.lbl_OtherComments.TabIndex = 3;
            this.lbl_OtherComments.Text = "Comments";
            this.lbl_OtherComments.TextID = 0;
            this.lbl_OtherComments.TooltipText = "";
            //
            // tb_OtherComments
            //
            this.tb_OtherComments.AllowPaste = true;
            this.tb_OtherComments.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_OtherComments.Location = new System.Drawing.Point(160, 54);
            this.tb_OtherComments.Multiline = true;
            this.tb_OtherComments.Name = "tb_OtherComments";
            this.tb_OtherComments.Size = new System.Drawing.Size(368, 200);
            this.tb_OtherComments.TabIndex = 4;
            //
            // lbl_OtherTitle
            //
            this.lbl_OtherTitle.AutoEllipsis = true;
            this.lbl_OtherTitle.AutoSize = true;
            this.lbl_OtherTitle.Location = new System.Drawing.Point(10, 32);
            this.lbl_OtherTitle.Name = "lbl_OtherTitle";
            this.lbl_OtherTitle.Size = new System.Drawing.Size(56, 13);
            this.lbl_OtherTitle.TabIndex = 1;
            this.lbl_OtherTitle.Text = "Other Title";
            this.lbl_OtherTitle.TextID = 0;
            this.lbl_OtherTitle.TooltipText = "";
            //
            // chb_OtherVisible
            //
            this.chb_OtherVisible.AutoSize = true;
            this.chb_OtherVisible.Checked = true;
            this.chb_OtherVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_OtherVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_OtherVisible.Name = "chb_OtherVisible";
            this.chb_OtherVisible.Size = new System.Drawing.Size(85, 17);
            this.chb_OtherVisible.TabIndex = 0;
            this.chb_OtherVisible.Text = "Other Visible";
            this.chb_OtherVisible.TextID = 0;
            this.chb_OtherVisible.UseVisualStyleBackColor = true;
            this.chb_OtherVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_Other
            //
            this.tb_Other.AllowPaste = true;
            this.tb_Other.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_Other.Location = new System.Drawing.Point(160, 30);
            this.tb_Other.Name = "tb_Other";
            this.tb_Other.Size = new System.Drawing.Size(368, 20);
            this.tb_Other.TabIndex = 2;
            //
            // fte
            //
            this.fte.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fte.Controls.Add(this.lbl_FullTimeJobs);
            this.fte.Controls.Add(this.tb_fullTimeJobs);
            this.fte.Controls.Add(this.lbl_FTE);
            this.fte.Controls.Add(this.tb_FTE);
            this.fte.Controls.Add(this.lbl_WorkforceTitle);
            this.fte.Controls.Add(this.chb_WorkforceVisible);
            this.fte.Controls.Add(this.tb_WorkForceTitle);
            this.fte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fte.Location = new System.Drawing.Point(0, 0);
            this.fte.Name = "fte";
            this.fte.Padding = new System.Windows.Forms.Padding(4);
            this.fte.Size = new System.Drawing.Size(540, 584);
            this.fte.TabIndex = 0;
            this.fte.Text = "fte";
            //
            // lbl_FullTimeJobs
            //
            this.lbl_FullTimeJobs.AutoEllipsis = true;
            this.lbl_FullTimeJobs.AutoSize = true;
            this.lbl_FullTimeJobs.Location = new System.Drawing.Point(9, 81);
            this.lbl_FullTimeJobs.Name = "lbl_FullTimeJobs";
            this.lbl_FullTimeJobs.Size = new System.Drawing.Size(74, 13);
            this.lbl_FullTimeJobs.TabIndex = 5;
            this.lbl_FullTimeJobs.Text = "Full Time Jobs";
            this.lbl_FullTimeJobs.TextID = 0;
            this.lbl_FullTimeJobs.TooltipText = "";
            //
            // tb_fullTimeJobs
            //
            this.tb_fullTimeJobs.AllowPaste = true;
            this.tb_fullTimeJobs.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_fullTimeJobs.InputType = PelriDor.TzInputType.itINT64;
            this.tb_fullTimeJobs.Location = new System.Drawing.Point(160, 78);
            this.tb_fullTimeJobs.Name = "tb_fullTimeJobs";
            this.tb_fullTimeJobs.Size = new System.Drawing.Size(100, 20);
            this.tb_fullTimeJobs.TabIndex = 6;
            this.tb_fullTimeJobs.Text = "0";
            //
            // lbl_FTE
            //
            this.lbl_FTE.AutoEllipsis = true;
            this.lbl_FTE.AutoSize = true;
            this.lbl_FTE.Location = new System.Drawing.Point(10, 56);
            this.lbl_FTE.Name = "lbl_FTE";
            this.lbl_FTE.Size = new System.Drawing.Size(27, 13);
            this.lbl_FTE.TabIndex = 3;
            this.lbl_FTE.Text = "FTE";
            this.lbl_FTE.TextID = 0;
            this.lbl_FTE.TooltipText = "";
            //
            // tb_FTE
            //
            this.tb_FTE.AllowPaste = true;
            this.tb_FTE.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_FTE.Location = new System.Drawing.Point(160, 54);
            this.tb_FTE.Name = "tb_FTE";
            this.tb_FTE.Size = new System.Drawing.Size(368, 20);
            this.tb_FTE.TabIndex = 4;
            //
            // lbl_WorkforceTitle
            //
            this.lbl_WorkforceTitle.AutoEllipsis = true;
            this.lbl_WorkforceTitle.AutoSize = true;
            this.lbl_WorkforceTitle.Location = new System.Drawing.Point(10, 32);
            this.lbl_WorkforceTitle.Name = "lbl_WorkforceTitle";
            this.lbl_WorkforceTitle.Size = new System.Drawing.Size(80, 13);
            this.lbl_WorkforceTitle.TabIndex = 1;
            this.lbl_WorkforceTitle.Text = "Workforce Title";
            this.lbl_WorkforceTitle.TextID = 0;
            this.lbl_WorkforceTitle.TooltipText = "";
            //
            // chb_WorkforceVisible
            //
            this.chb_WorkforceVisible.AutoSize = true;
            this.chb_WorkforceVisible.Checked = true;
            this.chb_WorkforceVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_WorkforceVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_WorkforceVisible.Name = "chb_WorkforceVisible";
            this.chb_WorkforceVisible.Size = new System.Drawing.Size(109, 17);
            this.chb_WorkforceVisible.TabIndex = 0;
            this.chb_WorkforceVisible.Text = "Workforce Visible";
            this.chb_WorkforceVisible.TextID = 0;
            this.chb_WorkforceVisible.UseVisualStyleBackColor = true;
            this.chb_WorkforceVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_WorkForceTitle
            //
            this.tb_WorkForceTitle.AllowPaste = true;
            this.tb_WorkForceTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_WorkForceTitle.Location = new System.Drawing.Point(160, 30);
            this.tb_WorkForceTitle.Name = "tb_WorkForceTitle";
            this.tb_WorkForceTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_WorkForceTitle.TabIndex = 2;
            //
            // profit_sharing
            //
            this.profit_sharing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.profit_sharing.Controls.Add(this.lbl_ProfitSharingComment2);
            this.profit_sharing.Controls.Add(this.tb_ProfitSharingComment2);
            this.profit_sharing.Controls.Add(this.tb_annualPFAccount_Balance);
            this.profit_sharing.Controls.Add(this.tb_profitCFAccount_Balance);
            this.profit_sharing.Controls.Add(this.tb_dividend);
            this.profit_sharing.Controls.Add(this.dt_Dividend);
            this.profit_sharing.Controls.Add(this.lbl_divident);
            this.profit_sharing.Controls.Add(this.lbl_AnnualPL);
            this.profit_sharing.Controls.Add(this.be_annualPFAccount);
            this.profit_sharing.Controls.Add(this.lbl_profitCF);
            this.profit_sharing.Controls.Add(this.be_profitCFAccount);
            this.profit_sharing.Controls.Add(this.lbl_ProfitSharingTitle);
            this.profit_sharing.Controls.Add(this.chb_ProfitSharingVisible);
            this.profit_sharing.Controls.Add(this.tb_ProfitSharingTitle);
            this.profit_sharing.Controls.Add(this.lbl_ProfitSharingComment);
            this.profit_sharing.Controls.Add(this.tb_ProfitSharingComment);
            this.profit_sharing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profit_sharing.Location = new System.Drawing.Point(0, 0);
            this.profit_sharing.Name = "profit_sharing";
            this.profit_sharing.Padding = new System.Windows.Forms.Padding(4);
            this.profit_sharing.Size = new System.Drawing.Size(540, 584);
            this.profit_sharing.TabIndex = 0;
            this.profit_sharing.Text = "profit_sharing";
            //
            // lbl_ProfitSharingComment2
            //
            this.lbl_ProfitSharingComment2.AutoEllipsis = true;
            this.lbl_ProfitSharingComment2.AutoSize = true;
            this.lbl_ProfitSharingComment2.Location = new System.Drawing.Point(10, 320);
            this.lbl_ProfitSharingComment2.Name = "lbl_ProfitSharingComment2";
            this.lbl_ProfitSharingComment2.Size = new System.Drawing.Size(51, 13);
            this.lbl_ProfitSharingComment2.TabIndex = 11;
            this.lbl_ProfitSharingComment2.Text = "Comment";
            this.lbl_ProfitSharingComment2.TextID = 0;
            this.lbl_ProfitSharingComment2.TooltipText = "";
            //
            // tb_ProfitSharingComment2
            //
            this.tb_ProfitSharingComment2.AllowPaste = true;
            this.tb_ProfitSharingComment2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_ProfitSharingComment2.Location = new System.Drawing.Point(160, 316);
            this.tb_ProfitSharingComment2.Multiline = true;
            this.tb_ProfitSharingComment2.Name = "tb_ProfitSharingComment2";
            this.tb_ProfitSharingComment2.Size = new System.Drawing.Size(368, 200);
            this.tb_ProfitSharingComment2.TabIndex = 12;
            //
            // tb_annualPFAccount_Balance
            //
            this.tb_annualPFAccount_Balance.AllowPaste = true;
            this.tb_annualPFAccount_Balance.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.tb_annualPFAccount_Balance.BackColor = System.Drawing.SystemColors.Control;
            this.tb_annualPFAccount_Balance.InputType = PelriDor.TzInputType.itCurrency;
            this.tb_annualPFAccount_Balance.Location = new System.Drawing.Point(290, 290);
            this.tb_annualPFAccount_Balance.Name = "tb_annualPFAccount_Balance";
            this.tb_annualPFAccount_Balance.Size = new System.Drawing.Size(100, 20);
            this.tb_annualPFAccount_Balance.TabIndex = 10;
            this.tb_annualPFAccount_Balance.TabStop = false;
            this.tb_annualPFAccount_Balance.Text = "0";
            this.tb_annualPFAccount_Balance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // tb_profitCFAccount_Balance
            //
            this.tb_profitCFAccount_Balance.AllowPaste = true;
            this.tb_profitCFAccount_Balance.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.tb_profitCFAccount_Balance.BackColor = System.Drawing.SystemColors.Control;
            this.tb_profitCFAccount_Balance.InputType = PelriDor.TzInputType.itCurrency;
            this.tb_profitCFAccount_Balance.Location = new System.Drawing.Point(290, 263);
            this.tb_profitCFAccount_Balance.Name = "tb_profitCFAccount_Balance";
            this.tb_profitCFAccount_Balance.Size = new System.Drawing.Size(100, 20);
            this.tb_profitCFAccount_Balance.TabIndex = 7;
            this.tb_profitCFAccount_Balance.TabStop = false;
            this.tb_profitCFAccount_Balance.Text = "0";
            this.tb_profitCFAccount_Balance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // tb_dividend
            //
            this.tb_dividend.AllowPaste = true;
            this.tb_dividend.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.tb_dividend.InputType = PelriDor.TzInputType.itCurrency;
            this.tb_dividend.Location = new System.Drawing.Point(266, 525);
            this.tb_dividend.Name = "tb_dividend";
            this.tb_dividend.Size = new System.Drawing.Size(100, 20);
            this.tb_dividend.TabIndex = 15;
            this.tb_dividend.Text = "0";
            this.tb_dividend.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // dt_Dividend
            //
            this.dt_Dividend.AllowSetValueBeyondMinimumMaximumValues = false;
            this.dt_Dividend.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.dt_Dividend.Location = new System.Drawing.Point(160, 522);
            this.dt_Dividend.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dt_Dividend.MinValue = new System.DateTime(0L);
            this.dt_Dividend.Name = "dt_Dividend";
            this.dt_Dividend.ReadOnly = false;
            this.dt_Dividend.Size = new System.Drawing.Size(100, 23);
            this.dt_Dividend.TabIndex = 14;
            this.dt_Dividend.Value = new System.DateTime(2016, 12, 9, 0, 0, 0, 0);
            //
            // lbl_divident
            //
            this.lbl_divident.AutoEllipsis = true;
            this.lbl_divident.AutoSize = true;
            this.lbl_divident.Location = new System.Drawing.Point(10, 525);
            this.lbl_divident.Name = "lbl_divident";
            this.lbl_divident.Size = new System.Drawing.Size(95, 13);
            this.lbl_divident.TabIndex = 13;
            this.lbl_divident.Text = "Declared Dividend";
            this.lbl_divident.TextID = 0;
            this.lbl_divident.TooltipText = "";
            //
            // lbl_AnnualPL
            //
            this.lbl_AnnualPL.AutoEllipsis = true;
            this.lbl_AnnualPL.AutoSize = true;
            this.lbl_AnnualPL.Location = new System.Drawing.Point(10, 290);
            this.lbl_AnnualPL.Name = "lbl_AnnualPL";
            this.lbl_AnnualPL.Size = new System.Drawing.Size(94, 13);
            this.lbl_AnnualPL.TabIndex = 8;
            this.lbl_AnnualPL.Text = "Annual Profit/Loss";
            this.lbl_AnnualPL.TextID = 0;
            this.lbl_AnnualPL.TooltipText = "";
            //
            // be_annualPFAccount
            //
            this.be_annualPFAccount.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.be_annualPFAccount.ButtonText = "...";
            this.be_annualPFAccount.ButtonWidth = 24;
            this.be_annualPFAccount.ButtonWidthPercent = 19;
            this.be_annualPFAccount.Caption = "";
            this.be_annualPFAccount.DefaultColumnIndex = 0;
            this.be_annualPFAccount.DefaultValue = null;
            this.be_annualPFAccount.EditStyle = PelriDor.TzButtonEditStyle.esOnlyClick;
            this.be_annualPFAccount.EditText = "";
            this.be_annualPFAccount.FixedButton = false;
            this.be_annualPFAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_annualPFAccount.IsBindingGrid = false;
            this.be_annualPFAccount.Location = new System.Drawing.Point(160, 289);
            this.be_annualPFAccount.Name = "be_annualPFAccount";
            this.be_annualPFAccount.ReadOnly = false;
            this.be_annualPFAccount.Selectable = true;
            this.be_annualPFAccount.SelectedItem = null;
            this.be_annualPFAccount.Size = new System.Drawing.Size(124, 20);
            this.be_annualPFAccount.TabIndex = 9;
            this.be_annualPFAccount.UpdateDataHandler = null;
            this.be_annualPFAccount.Value = null;
            //
            // lbl_profitCF
            //
            this.lbl_profitCF.AutoEllipsis = true;
            this.lbl_profitCF.AutoSize = true;
            this.lbl_profitCF.Location = new System.Drawing.Point(10, 266);
            this.lbl_profitCF.Name = "lbl_profitCF";
            this.lbl_profitCF.Size = new System.Drawing.Size(104, 13);
            this.lbl_profitCF.TabIndex = 5;
            this.lbl_profitCF.Text = "Profit carried forward";
            this.lbl_profitCF.TextID = 0;
            this.lbl_profitCF.TooltipText = "";
            //
            // be_profitCFAccount
            //
            this.be_profitCFAccount.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.be_profitCFAccount.ButtonText = "...";
            this.be_profitCFAccount.ButtonWidth = 24;
            this.be_profitCFAccount.ButtonWidthPercent = 19;
            this.be_profitCFAccount.Caption = "";
            this.be_profitCFAccount.DefaultColumnIndex = 0;
            this.be_profitCFAccount.DefaultValue = null;
            this.be_profitCFAccount.EditStyle = PelriDor.TzButtonEditStyle.esOnlyClick;
            this.be_profitCFAccount.EditText = "";
            this.be_profitCFAccount.FixedButton = false;
            this.be_profitCFAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_profitCFAccount.IsBindingGrid = false;
            this.be_profitCFAccount.Location = new System.Drawing.Point(160, 262);
            this.be_profitCFAccount.Name = "be_profitCFAccount";
            this.be_profitCFAccount.ReadOnly = false;
            this.be_profitCFAccount.Selectable = true;
            this.be_profitCFAccount.SelectedItem = null;
            this.be_profitCFAccount.Size = new System.Drawing.Size(124, 20);
            this.be_profitCFAccount.TabIndex = 6;
            this.be_profitCFAccount.UpdateDataHandler = null;
            this.be_profitCFAccount.Value = null;
            //
            // lbl_ProfitSharingTitle
            //
            this.lbl_ProfitSharingTitle.AutoEllipsis = true;
            this.lbl_ProfitSharingTitle.AutoSize = true;
            this.lbl_ProfitSharingTitle.Location = new System.Drawing.Point(10, 32);
            this.lbl_ProfitSharingTitle.Name = "lbl_ProfitSharingTitle";
            this.lbl_ProfitSharingTitle.Size = new System.Drawing.Size(93, 13);
            this.lbl_ProfitSharingTitle.TabIndex = 1;
            this.lbl_ProfitSharingTitle.Text = "Profit Sharing Title";
            this.lbl_ProfitSharingTitle.TextID = 0;
            this.lbl_ProfitSharingTitle.TooltipText = "";
            //
            // chb_ProfitSharingVisible
            //
            this.chb_ProfitSharingVisible.AutoSize = true;
            this.chb_ProfitSharingVisible.Checked = true;
            this.chb_ProfitSharingVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_ProfitSharingVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_ProfitSharingVisible.Name = "chb_ProfitSharingVisible";
            this.chb_ProfitSharingVisible.Size = new System.Drawing.Size(122, 17);
            this.chb_ProfitSharingVisible.TabIndex = 0;
            this.chb_ProfitSharingVisible.Text = "Profit Sharing Visible";
            this.chb_ProfitSharingVisible.TextID = 0;
            this.chb_ProfitSharingVisible.UseVisualStyleBackColor = true;
            this.chb_ProfitSharingVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_ProfitSharingTitle
            //
            this.tb_ProfitSharingTitle.AllowPaste = true;
            this.tb_ProfitSharingTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_ProfitSharingTitle.Location = new System.Drawing.Point(160, 30);
            this.tb_ProfitSharingTitle.Name = "tb_ProfitSharingTitle";
            this.tb_ProfitSharingTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_ProfitSharingTitle.TabIndex = 2;
            //
            // lbl_ProfitSharingComment
            //
            this.lbl_ProfitSharingComment.AutoEllipsis = true;
            this.lbl_ProfitSharingComment.AutoSize = true;
            this.lbl_ProfitSharingComment.Location = new System.Drawing.Point(10, 56);
            this.lbl_ProfitSharingComment.Name = "lbl_ProfitSharingComment";
            this.lbl_ProfitSharingComment.Size = new System.Drawing.Size(51, 13);
            this.lbl_ProfitSharingComment.TabIndex = 3;
            this.lbl_ProfitSharingComment.Text = "Comment";
            this.lbl_ProfitSharingComment.TextID = 0;
            this.lbl_ProfitSharingComment.TooltipText = "";
            //
            // tb_ProfitSharingComment
            //
            this.tb_ProfitSharingComment.AllowPaste = true;
            this.tb_ProfitSharingComment.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_ProfitSharingComment.Location = new System.Drawing.Point(160, 54);
            this.tb_ProfitSharingComment.Multiline = true;
            this.tb_ProfitSharingComment.Name = "tb_ProfitSharingComment";
            this.tb_ProfitSharingComment.Size = new System.Drawing.Size(368, 200);
            this.tb_ProfitSharingComment.TabIndex = 4;
            //
            // declaration_completeness
            //
            this.declaration_completeness.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.declaration_completeness.Controls.Add(this.dtp_DeclarationDate);
            this.declaration_completeness.Controls.Add(this.lbl_DeclarationNameOfSigner);
            this.declaration_completeness.Controls.Add(this.tb_DeclarationNameOfSigner);
            this.declaration_completeness.Controls.Add(this.lbl_DeclarationPlace);
            this.declaration_completeness.Controls.Add(this.tb_DeclarationPlace);
            this.declaration_completeness.Controls.Add(this.lbl_DeclarationDate);
            this.declaration_completeness.Controls.Add(this.lbl_DeclarationComments);
            this.declaration_completeness.Controls.Add(this.tb_DeclarationComments);
            this.declaration_completeness.Controls.Add(this.lbl_DeclarationTitle);
            this.declaration_completeness.Controls.Add(this.chb_DeclarationVisible);
            this.declaration_completeness.Controls.Add(this.tb_DeclarationTitle);
            this.declaration_completeness.Dock = System.Windows.Forms.DockStyle.Fill;
            this.declaration_completeness.Location = new System.Drawing.Point(0, 0);
            this.declaration_completeness.Name = "declaration_completeness";
            this.declaration_completeness.Padding = new System.Windows.Forms.Padding(4);
            this.declaration_completeness.Size = new System.Drawing.Size(540, 584);
            this.declaration_completeness.TabIndex = 0;
            this.declaration_completeness.Text = "declaration_completeness";
            //
            // dtp_DeclarationDate
            //
            this.dtp_DeclarationDate.AllowSetValueBeyondMinimumMaximumValues = false;
            this.dtp_DeclarationDate.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.dtp_DeclarationDate.Location = new System.Drawing.Point(160, 265);
            this.dtp_DeclarationDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_DeclarationDate.MinValue = new System.DateTime(0L);
            this.dtp_DeclarationDate.Name = "dtp_DeclarationDate";
            this.dtp_DeclarationDate.ReadOnly = false;
            this.dtp_DeclarationDate.Size = new System.Drawing.Size(100, 23);
            this.dtp_DeclarationDate.TabIndex = 6;
            this.dtp_DeclarationDate.Value = new System.DateTime(2016, 12, 9, 0, 0, 0, 0);
            //
            // lbl_DeclarationNameOfSigner
            //
            this.lbl_DeclarationNameOfSigner.AutoEllipsis = true;
            this.lbl_DeclarationNameOfSigner.AutoSize = true;
            this.lbl_DeclarationNameOfSigner.Location = new System.Drawing.Point(10, 320);
            this.lbl_DeclarationNameOfSigner.Name = "lbl_DeclarationNameOfSigner";
            this.lbl_DeclarationNameOfSigner.Size = new System.Drawing.Size(78, 13);
            this.lbl_DeclarationNameOfSigner.TabIndex = 9;
            this.lbl_DeclarationNameOfSigner.Text = "Name of signer";
            this.lbl_DeclarationNameOfSigner.TextID = 0;
            this.lbl_DeclarationNameOfSigner.TooltipText = "";
            //
            // tb_DeclarationNameOfSigner
            //
            this.tb_DeclarationNameOfSigner.AllowPaste = true;
            this.tb_DeclarationNameOfSigner.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_DeclarationNameOfSigner.Location = new System.Drawing.Point(160, 318);
            this.tb_DeclarationNameOfSigner.Name = "tb_DeclarationNameOfSigner";
            this.tb_DeclarationNameOfSigner.Size = new System.Drawing.Size(368, 20);
            this.tb_DeclarationNameOfSigner.TabIndex = 10;
            //
            // lbl_DeclarationPlace
            //
            this.lbl_DeclarationPlace.AutoEllipsis = true;
            this.lbl_DeclarationPlace.AutoSize = true;
            this.lbl_DeclarationPlace.Location = new System.Drawing.Point(10, 294);
            this.lbl_DeclarationPlace.Name = "lbl_DeclarationPlace";
            this.lbl_DeclarationPlace.Size = new System.Drawing.Size(34, 13);
            this.lbl_DeclarationPlace.TabIndex = 7;
            this.lbl_DeclarationPlace.Text = "Place";
            this.lbl_DeclarationPlace.TextID = 0;
            this.lbl_DeclarationPlace.TooltipText = "";
            //
            // tb_DeclarationPlace
            //
            this.tb_DeclarationPlace.AllowPaste = true;
            this.tb_DeclarationPlace.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_DeclarationPlace.Location = new System.Drawing.Point(160, 292);
            this.tb_DeclarationPlace.Name = "tb_DeclarationPlace";
            this.tb_DeclarationPlace.Size = new System.Drawing.Size(368, 20);
            this.tb_DeclarationPlace.TabIndex = 8;
            //
            // lbl_DeclarationDate
            //
            this.lbl_DeclarationDate.AutoEllipsis = true;
            this.lbl_DeclarationDate.AutoSize = true;
            this.lbl_DeclarationDate.Location = new System.Drawing.Point(10, 268);
            this.lbl_DeclarationDate.Name = "lbl_DeclarationDate";
            this.lbl_DeclarationDate.Size = new System.Drawing.Size(30, 13);
            this.lbl_DeclarationDate.TabIndex = 5;
            this.lbl_DeclarationDate.Text = "Date";
            this.lbl_DeclarationDate.TextID = 0;
            this.lbl_DeclarationDate.TooltipText = "";
            //
            // lbl_DeclarationComments
            //
            this.lbl_DeclarationComments.AutoEllipsis = true;
            this.lbl_DeclarationComments.AutoSize = true;
            this.lbl_DeclarationComments.Location = new System.Drawing.Point(10, 56);
            this.lbl_DeclarationComments.Name = "lbl_DeclarationComments";
            this.lbl_DeclarationComments.Size = new System.Drawing.Size(56, 13);
            this.lbl_DeclarationComments.TabIndex = 3;
            this.lbl_DeclarationComments.Text = "Comments";
            this.lbl_DeclarationComments.TextID = 0;
            this.lbl_DeclarationComments.TooltipText = "";
            //
            // tb_DeclarationComments
            //
            this.tb_DeclarationComments.AllowPaste = true;
            this.tb_DeclarationComments.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_DeclarationComments.Location = new System.Drawing.Point(160, 56);
            this.tb_DeclarationComments.Multiline = true;
            this.tb_DeclarationComments.Name = "tb_DeclarationComments";
            this.tb_DeclarationComments.Size = new System.Drawing.Size(368, 200);
            this.tb_DeclarationComments.TabIndex = 4;
            //
            // lbl_DeclarationTitle
            //
            this.lbl_DeclarationTitle.AutoEllipsis = true;
            this.lbl_DeclarationTitle.AutoSize = true;
            this.lbl_DeclarationTitle.Location = new System.Drawing.Point(10, 32);
            this.lbl_DeclarationTitle.Name = "lbl_DeclarationTitle";
            this.lbl_DeclarationTitle.Size = new System.Drawing.Size(84, 13);
            this.lbl_DeclarationTitle.TabIndex = 1;
            this.lbl_DeclarationTitle.Text = "Declaration Title";
            this.lbl_DeclarationTitle.TextID = 0;
            this.lbl_DeclarationTitle.TooltipText = "";
            //
            // chb_DeclarationVisible
            //
            this.chb_DeclarationVisible.AutoSize = true;
            this.chb_DeclarationVisible.Checked = true;
            this.chb_DeclarationVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_DeclarationVisible.Location = new System.Drawing.Point(4, 4);
            this.chb_DeclarationVisible.Name = "chb_DeclarationVisible";
            this.chb_DeclarationVisible.Size = new System.Drawing.Size(193, 17);
            this.chb_DeclarationVisible.TabIndex = 0;
            this.chb_DeclarationVisible.Text = "Declaration of completeness Visible";
            this.chb_DeclarationVisible.TextID = 0;
            this.chb_DeclarationVisible.UseVisualStyleBackColor = true;
            this.chb_DeclarationVisible.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            //
            // tb_DeclarationTitle
            //
            this.tb_DeclarationTitle.AllowPaste = true;
            this.tb_DeclarationTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tb_DeclarationTitle.Location = new System.Drawing.Point(160, 30);
            this.tb_DeclarationTitle.Name = "tb_DeclarationTitle";
            this.tb_DeclarationTitle.Size = new System.Drawing.Size(368, 20);
            this.tb_DeclarationTitle.TabIndex = 2;
            //
            // TzFinancialStatementControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeViewPanel);
            this.Name = "TzFinancialStatementControl";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(800, 600);
            this.cover_page.ResumeLayout(false);
            this.cover_page.PerformLayout();
            this.balance_income.ResumeLayout(false);
            this.balance_income.PerformLayout();
            this.appendix.ResumeLayout(false);
            this.appendix.PerformLayout();
            this.principles.ResumeLayout(false);
            this.principles.PerformLayout();
            this.breakdown.ResumeLayout(false);
            this.breakdown.PerformLayout();
            this.inventories.ResumeLayout(false);
            this.inventories.PerformLayout();
            this.propertyAndEquipment.ResumeLayout(false);
            this.propertyAndEquipment.PerformLayout();
            this.accruals.ResumeLayout(false);
            this.accruals.PerformLayout();
            this.operatingExpenses.ResumeLayout(false);
            this.operatingExpenses.PerformLayout();
            this.explanations.ResumeLayout(false);
            this.explanations.PerformLayout();
            this.share_ratings.ResumeLayout(false);
            this.share_ratings.PerformLayout();
            this.share_holdings.ResumeLayout(false);
            this.share_holdings.PerformLayout();
            this.liabilities.ResumeLayout(false);
            this.liabilities.PerformLayout();
            this.loan.ResumeLayout(false);
            this.loan.PerformLayout();
            this.reserves.ResumeLayout(false);
            this.reserves.PerformLayout();
            this.exRate.ResumeLayout(false);
            this.exRate.PerformLayout();
            this.other.ResumeLayout(false);
            this.other.PerformLayout();
            this.fte.ResumeLayout(false);
            this.fte.PerformLayout();
            this.profit_sharing.ResumeLayout(false);
            this.profit_sharing.PerformLayout();
            this.declaration_completeness.ResumeLayout(false);
            this.declaration_completeness.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
