/*
 * Builds a report-options panel: section panels are listed as nodes in treeViewPanel, and grids
 * collect rows for loans, liabilities, share ratings, shareholdings and four
 * code/name/amount/comment breakdowns. The constructor runs InitializeComponent, then adds the
 * grid columns in code, wires row-edit events, builds a load/save toolstrip and assigns
 * localization IDs to tree nodes, labels and check boxes. Each breakdown grid gets its own
 * TzCoaItemButtonEdit, shared between that grid's code and name columns, and sends both new-row
 * and existing-row edits to one Grid_BeforeRowEdited handler. The toolstrip is built here, and
 * callers reach it only through the ToolStrip property.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Collections.Generic;

using TelneZa;
using TelbeNix;
using DradeRia;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Controls.Reports.ReportPropertiesControls.Custom
{
    public partial class TzFinancialStatementControl : UserControl
    {
        #region - Member Fields -
        /// <summary>
        /// Maps string keys to controls. It is created at its declaration, so it is already
        /// non-null when the constructor body starts.
        /// </summary>
        private Dictionary<string, Control> dataBindings = new Dictionary<string, Control>();
        #endregion - Memebr Fields -

        #region - Member Components -
        /// <summary>
        /// These tables have no initializers and the constructor never assigns them, so each one
        /// stays null until other code sets it.
        /// </summary>
        DataTable dtCurrency;
        DataTable dtCOATreeView;
        DataTable dtCOATreeViewFilter;
        DataTable dtFilter;
        #endregion - Member Components -

        #region - Designer Components -
        /// <summary>
        /// Created in the constructor after InitializeComponent and returned as is by the ToolStrip
        /// property, which has no setter.
        /// </summary>
        private TzToolStrip toolstrip;
        private IContainer components;
        /// <summary>
        /// Navigation tree for the section panels. The constructor addresses its nodes by each
        /// panel's Name string, so renaming a panel in the designer changes the key passed to
        /// LocalizeNode.
        /// </summary>
        private TelbeNix.TreeViewPanel treeViewPanel;
        /// <summary>
        /// Each section panel below matters to this code only through its Name, which the
        /// constructor passes to treeViewPanel.LocalizeNode as a node key together with a caption
        /// ID and default text.
        /// </summary>
        private Panel loan;
        private Panel liabilities;
        private Panel share_holdings;
        /// <summary>
        /// The designer declares these grids, but the constructor adds all of their columns and
        /// event handlers, so the column layout is defined in code.
        /// </summary>
        private TzGrid dg_Loan;
        private TzGrid dg_Liabilities;
        private TzGrid dg_ShareHoldings;
        private Panel appendix;
        private Panel cover_page;
        private TzTextBox tb_CoverPageJobName2;
        private TzTextBox tb_CoverPageJobTitle2;
        private TzTextBox tb_CoverPageJobName1;
        private TzTextBox tb_CoverPageJobTitle1;
        private TzLabel lbl_CoverPageJobName2;
        private TzLabel lbl_CoverPageJobTitle2;
        private TzLabel lbl_CoverPageJobName1;
        private TzLabel lbl_CoverPageJobTitle1;
        private Panel report_options;
        private Panel balance_income;
        private TzTextBox tb_IncomeTitle;
        private TzTextBox tb_BalanceTitle;
        private TzLabel lbl_IncomeTitle;
        private TzLabel lbl_BalanceTitle;
        private Panel principles;
        private Panel explanations;
        private Panel share_ratings;
        private Panel reserves;
        private Panel other;
        private Panel fte;
        private Panel profit_sharing;
        private Panel declaration_completeness;
        private TzLabel lbl_PrinciplesTitle;
        private TzLabel lbl_PrinciplesComments;
        private TzTextBox tb_PrinciplesComments;
        private TzCheckBox2 chb_PrinciplesVisible;
        private TzTextBox tb_PrinciplesTitle;
        private TzLabel lbl_ExplanationsTitle;
        private TzLabel lbl_ExplanationsComments;
        private TzTextBox tb_ExplanationsComments;
        private TzCheckBox2 chb_ExplanationsVisible;
        private TzTextBox tb_ExplanationsTitle;
        private TzLabel lbl_ShareRatingsTitle;
        private TzCheckBox2 chb_ShareRatingsVisible;
        private TzTextBox tb_ShareRatingsTitle;
        private TzCheckBox2 chb_ShareholdingsVisible;
        private TzTextBox tb_ShareHoldingsTitle;
        private TzCheckBox2 chb_LiabilitiesVisible;
        private TzTextBox tb_Liabilities;
        private TzCheckBox2 chb_LoanVisible;
        private TzTextBox tb_Loan;
        private TzCheckBox2 chb_ReservesVisible;
        private TzTextBox tb_ReservesTitle;
        private TzCheckBox2 chb_OtherVisible;
        private TzTextBox tb_Other;
        private TzCheckBox2 chb_WorkforceVisible;
        private TzTextBox tb_WorkForceTitle;
        private Panel breakdown;
        private TzCheckBox2 chb_BreakdownVisible;
        private TzTextBox tb_BreakdownTitle;
        private TzLabel lbl_BreakdownTitle;
        private TzLabel lbl_BreakdownComments;
        private TzTextBox tb_BreakdownComments;
        private TzLabel lbl_ShareHoldingsTitle;
        private TzTextBox tb_AppendixTitle;
        private TzLabel lbl_AppendixTitle;
        private TzLabel lbl_LiabilitiesTitle;
        private TzLabel lbl_LoanTitle;
        private TzLabel lbl_ReservesTitle;
        private TzLabel lbl_OtherTitle;
        private TzLabel lbl_WorkforceTitle;
        private TzLabel lbl_ProfitSharingTitle;
        private TzCheckBox2 chb_ProfitSharingVisible;
        private TzTextBox tb_ProfitSharingTitle;
        private TzLabel lbl_ProfitSharingComment;
        private TzTextBox tb_ProfitSharingComment;
        private TzLabel lbl_DeclarationTitle;
        private TzCheckBox2 chb_DeclarationVisible;
        private TzTextBox tb_DeclarationTitle;
        private TzGrid dg_ShareRatings;
        /// <summary>
        /// These fields use the same control type that the constructor creates and assigns as the
        /// code-column editor in the four breakdown grids.
        /// </summary>
        private TzCoaItemButtonEdit be_FreeReserve;
        private TzCoaItemButtonEdit be_LegalReserve;
        private TzTextBox tb_freeReserve;
        private TzLabel lbl_FreeReserve;
        private TzTextBox tb_legalReserve;
        private TzLabel lbl_LegallyReserve;
        private TzLabel lbl_ProfitSharingComment2;
        private TzTextBox tb_ProfitSharingComment2;
        private TzTextBox tb_annualPFAccount_Balance;
        private TzTextBox tb_profitCFAccount_Balance;
        private TzTextBox tb_dividend;
        private TzDateTimePicker dt_Dividend;
        private TzLabel lbl_divident;
        private TzLabel lbl_AnnualPL;
        private TzCoaItemButtonEdit be_annualPFAccount;
        private TzLabel lbl_profitCF;
        private TzCoaItemButtonEdit be_profitCFAccount;
        private TzLabel lbl_OtherComments;
        private TzTextBox tb_OtherComments;
        private TzLabel lbl_FTE;
        private TzTextBox tb_FTE;
        private TzLabel lbl_DeclarationComments;
        private TzTextBox tb_DeclarationComments;
        private TzLabel lbl_DeclarationNameOfSigner;
        private TzTextBox tb_DeclarationNameOfSigner;
        private TzLabel lbl_DeclarationPlace;
        private TzTextBox tb_DeclarationPlace;
        private TzLabel lbl_DeclarationDate;
        private TzDateTimePicker dtp_DeclarationDate;
        private TzTextBox tb_CoverPageClient;
        private TzLabel lbl_CoverPageClient;
        /// <summary>
        /// The exchange-rate section panel. The constructor gives it the default node text
        /// "Exchange Rate", and chb_ExRatePageBreak is its page-break box.
        /// </summary>
        private Panel exRate;
        private TzLabel lbl_ExchangeRate;
        private TzCheckBox2 chb_ExchangeRateVisible;
        private TzTextBox tb_ExchangeRate;
        private TzLabel lbl_FullTimeJobs;
        private TzTextBox tb_fullTimeJobs;
        private Panel inventories;
        private Panel propertyAndEquipment;
        private Panel accruals;
        private Panel operatingExpenses;
        private TzGrid dg_Inventories;
        private TzTextBox tb_InventoriesTitle;
        private TzLabel lbl_InventoriesTitle;
        private TzTextBox tb_BreakdownPropertiesAndEquipmentTitle;
        private TzLabel lbl_PropertyAndEquipmentTitle;
        private TzLabel lbl_AccrualsTitle;
        private TzTextBox tb_BreakdownAccrualsTitle;
        private TzLabel lbl_OperatingExpensesTitle;
        private TzTextBox tb_BreakdownOperatingExpensesTitle;
        private TzGrid dg_PropertyAndEquipment;
        private TzGrid dg_Accruals;
        private TzGrid dg_OperatingExpenses;
        private TzCheckBox2 chb_InventoriesVisible;
        private TzCheckBox2 chb_PropertyAndEquipmentVisible;
        private TzCheckBox2 chb_AccrualsVisible;
        private TzCheckBox2 chb_OperatingExpensesVisible;
        /// <summary>
        /// The page-break check boxes get only a TextID in the constructor, IDs 93375 to 93383 in
        /// order. No columns or event handlers are attached to them here.
        /// </summary>
        private TzCheckBox2 chb_InventoriesPageBreak;
        private TzCheckBox2 chb_PropertyAndEquipmentPageBreak;
        private TzCheckBox2 chb_AccrualsPageBreak;
        private TzCheckBox2 chb_OperatingExpensesPageBreak;
        private TzCheckBox2 chb_ShareRatingPageBreak;
        private TzCheckBox2 chb_ShareholdingsPageBreak;
        private TzCheckBox2 chb_LiabilitiesPageBreak;
        private TzCheckBox2 chb_LoanPageBreak;
        private TzCheckBox2 chb_ExRatePageBreak;
        #endregion - Designer Components -

        #region - Constructors -
        public TzFinancialStatementControl()
        {
            // This call must come first. Every later step dereferences designer fields such as
            // dg_Loan, toolstrip's host panel nodes and the labels, and the constructor never
            // assigns those fields itself, so calling any of them earlier would hit null fields.
            InitializeComponent();

            // Loan grid. Columns appear in the order they are added: the company text column, then
            // the currency amount, for a total width of 180 + 50 = 230.
            TzColumn tzc_Company = new TzColumn("companyName", "Company");
            tzc_Company.Width = 180;
            tzc_Company.AllowEdit = true;
            tzc_Company.TextAlign = HorizontalAlignment.Left;
            // Every column gets both a literal header and a CaptionID. The two Loan columns use
            // IDs 93276 and 93277, which no other grid reuses.
            tzc_Company.CaptionID = 93276;
            dg_Loan.Columns.Add(tzc_Company);

            TzColumn tzc_Amount = new TzColumn("amount", "Amount");
            tzc_Amount.Width = 50;
            tzc_Amount.AllowEdit = true;
            // Each amount column gets its own TzGridNumberEdit instance. The cast reads back the
            // editor just stored in EditControl so that its InputType can be set to InputCurrency.
            tzc_Amount.EditControl = new TzGridNumberEdit();
            ((TzGridNumberEdit)tzc_Amount.EditControl).InputType = TzInputType.InputCurrency;
            tzc_Amount.CaptionID = 93277;
            dg_Loan.Columns.Add(tzc_Amount);

            // Liabilities grid: a party-name text column and an amount column. The amount column
            // uses the same field key "amount" as the Loan grid, but its own caption ID, 93384.
            TzColumn tzc_PartyName = new TzColumn("partyName", "Party Name");
            tzc_PartyName.Width = 180;
            tzc_PartyName.AllowEdit = true;
            tzc_PartyName.TextAlign = HorizontalAlignment.Left;
            tzc_PartyName.CaptionID = 93278;
            dg_Liabilities.Columns.Add(tzc_PartyName);

            // tzc_Amount2 is a separate local from tzc_Amount, because every column object in this
            // constructor is a distinct local in one scope.
            TzColumn tzc_Amount2 = new TzColumn("amount", "Amount");
            tzc_Amount2.Width = 50;
            tzc_Amount2.AllowEdit = true;
            tzc_Amount2.EditControl = new TzGridNumberEdit();
            ((TzGridNumberEdit)tzc_Amount2.EditControl).InputType = TzInputType.InputCurrency;
            tzc_Amount2.CaptionID = 93384;
            dg_Liabilities.Columns.Add(tzc_Amount2);

            // Share ratings grid, the widest of the two-value grids. Its four columns are company,
            // amount, purchaseAmount and difference, for 180 + 50 + 100 + 50 = 380.
            TzColumn tzc_CompanyName5 = new TzColumn("companyName", "Company");
            tzc_CompanyName5.Width = 180;
            tzc_CompanyName5.AllowEdit = true;
            tzc_CompanyName5.TextAlign = HorizontalAlignment.Left;
            tzc_CompanyName5.CaptionID = 93385;
            dg_ShareRatings.Columns.Add(tzc_CompanyName5);

            TzColumn tzc_Amount3 = new TzColumn("amount", "Amount");
            tzc_Amount3.Width = 50;
            tzc_Amount3.AllowEdit = true;
            tzc_Amount3.EditControl = new TzGridNumberEdit();
            ((TzGridNumberEdit)tzc_Amount3.EditControl).InputType = TzInputType.InputCurrency;
            tzc_Amount3.CaptionID = 93386;
            dg_ShareRatings.Columns.Add(tzc_Amount3);

            TzColumn tzc_PurchaseAmount = new TzColumn("purchaseAmount", "Purchase Amount");
            tzc_PurchaseAmount.Width = 100;
            tzc_PurchaseAmount.AllowEdit = true;
            tzc_PurchaseAmount.EditControl = new TzGridNumberEdit();
            ((TzGridNumberEdit)tzc_PurchaseAmount.EditControl).InputType = TzInputType.InputCurrency;            
            tzc_PurchaseAmount.CaptionID = 93365;
            dg_ShareRatings.Columns.Add(tzc_PurchaseAmount);

            // The difference column is the only one in this grid with AllowEdit false. It still
            // gets an InputCurrency TzGridNumberEdit, just as the three editable columns before it
            // do.
            TzColumn tzc_Difference = new TzColumn("difference", "Difference");
            tzc_Difference.Width = 50;
            tzc_Difference.AllowEdit = false;
            tzc_Difference.EditControl = new TzGridNumberEdit();
            ((TzGridNumberEdit)tzc_Difference.EditControl).InputType = TzInputType.InputCurrency;            
            tzc_Difference.CaptionID = 93366;
            dg_ShareRatings.Columns.Add(tzc_Difference);
            // This handler is subscribed only after all four columns exist.
            // Dg_ShareRatings_AfterRowEdited is the only AfterRowEdited subscription in this
            // constructor; no other grid gets one.
            dg_ShareRatings.AfterRowEdited += Dg_ShareRatings_AfterRowEdited;

            // Shareholdings grid: company, amount and participation columns, 180 + 50 + 50 = 280
            // wide. Caption IDs 93387 and 93388 follow the 93384 to 93386 used by the liabilities
            // and share-ratings grids.
            TzColumn tzc_CompanyName2 = new TzColumn("companyName", "Company");
            tzc_CompanyName2.Width = 180;
            tzc_CompanyName2.AllowEdit = true;
            tzc_CompanyName2.TextAlign = HorizontalAlignment.Left;
            tzc_CompanyName2.CaptionID = 93387;
            dg_ShareHoldings.Columns.Add(tzc_CompanyName2);

            TzColumn tzc_Amount4 = new TzColumn("amount", "Amount");
            tzc_Amount4.Width = 50;
            tzc_Amount4.AllowEdit = true;
            tzc_Amount4.EditControl = new TzGridNumberEdit();
            ((TzGridNumberEdit)tzc_Amount4.EditControl).InputType = TzInputType.InputCurrency;
            tzc_Amount4.CaptionID = 93388;
            dg_ShareHoldings.Columns.Add(tzc_Amount4);

            TzColumn tzc_Participation = new TzColumn("participation", "Participation %");
            tzc_Participation.Width = 50;
            tzc_Participation.AllowEdit = true;
            tzc_Participation.EditControl = new TzGridNumberEdit();
            ((TzGridNumberEdit)tzc_Participation.EditControl).InputType = TzInputType.InputCurrency;
            tzc_Participation.CaptionID = 93279;
            dg_ShareHoldings.Columns.Add(tzc_Participation);

            // Each breakdown grid gets its own TzCoaItemButtonEdit, and that one instance is the
            // EditControl of both its code and name columns. GridTextButtonEdit1 to
            // GridTextButtonEdit4 are never shared across grids.
            TzCoaItemButtonEdit GridTextButtonEdit1 = new TzCoaItemButtonEdit();
            TzColumn tzc_Code1 = new TzColumn("code", "Code");
            tzc_Code1.Width = 60;
            tzc_Code1.AllowEdit = true;
            tzc_Code1.TextAlign = HorizontalAlignment.Left;
            tzc_Code1.EditControl = GridTextButtonEdit1;
            tzc_Code1.CaptionID = 93367;
            // The Accruals layout is code, name, amount, comment, for 60 + 120 + 80 + 240 = 500.
            // The other three breakdown grids repeat exactly these widths and caption IDs, 93367
            // to 93370.
            dg_Accruals.Columns.Add(tzc_Code1);

            TzColumn tzc_Name1 = new TzColumn("name", "Name");
            tzc_Name1.Width = 120;
            // Name and amount are set read-only and shaded LightGray. In every breakdown grid,
            // only the code and comment columns have AllowEdit true.
            tzc_Name1.AllowEdit = false;
            tzc_Name1.TextAlign = HorizontalAlignment.Left;
            // The read-only name column still points at the code column's editor instance, not a
            // separate one.
            tzc_Name1.EditControl = GridTextButtonEdit1;
            tzc_Name1.BackColor = Color.LightGray;
            tzc_Name1.CaptionID = 93368;
            dg_Accruals.Columns.Add(tzc_Name1);            

            TzColumn tzc_Amount1 = new TzColumn("amount", "Amount");
            tzc_Amount1.Width = 80;
            tzc_Amount1.AllowEdit = false;
            tzc_Amount1.EditControl = new TzGridNumberEdit();
            ((TzGridNumberEdit)tzc_Amount1.EditControl).InputType = TzInputType.InputCurrency;            
            tzc_Amount1.BackColor = Color.LightGray;
            tzc_Amount1.CaptionID = 93369;
            dg_Accruals.Columns.Add(tzc_Amount1);

            // The comment column sets no EditControl and no TextAlign, so it keeps whatever
            // defaults TzColumn applies.
            TzColumn tzc_Comment1 = new TzColumn("comment", "Comment");
            tzc_Comment1.Width = 240;
            tzc_Comment1.AllowEdit = true;
            tzc_Comment1.CaptionID = 93370;
            dg_Accruals.Columns.Add(tzc_Comment1);

            // Both the new-row and the existing-row events go to one method, and the same method
            // is attached to all four breakdown grids. Any grid-specific work inside
            // Grid_BeforeRowEdited therefore has to come from the event's sender.
            dg_Accruals.BeforeNewRowEdited += Grid_BeforeRowEdited;
            dg_Accruals.BeforeRowEdited += Grid_BeforeRowEdited;

            // Inventories grid, built the same way as Accruals with its own editor instance,
            // GridTextButtonEdit2, shared by its code and name columns.
            TzCoaItemButtonEdit GridTextButtonEdit2 = new TzCoaItemButtonEdit();
            TzColumn tzc_Code2 = new TzColumn("code", "Code");
            tzc_Code2.Width = 60;
            tzc_Code2.AllowEdit = true;
            tzc_Code2.TextAlign = HorizontalAlignment.Left;
            tzc_Code2.EditControl = GridTextButtonEdit2;
            tzc_Code2.CaptionID = 93367;
            dg_Inventories.Columns.Add(tzc_Code2);

            TzColumn tzc_Name2 = new TzColumn("name", "Name");
            tzc_Name2.Width = 120;
            tzc_Name2.AllowEdit = false;
            tzc_Name2.TextAlign = HorizontalAlignment.Left;
            tzc_Name2.EditControl = GridTextButtonEdit2;
            tzc_Name2.BackColor = Color.LightGray;
            tzc_Name2.CaptionID = 93368;
            dg_Inventories.Columns.Add(tzc_Name2);

            // The local is named tzc_Amount2_2 to stay distinct from tzc_Amount2, the liabilities
            // amount column declared earlier in this same constructor scope.
            TzColumn tzc_Amount2_2 = new TzColumn("amount", "Amount");
            tzc_Amount2_2.Width = 80;
            tzc_Amount2_2.AllowEdit = false;
            tzc_Amount2_2.EditControl = new TzGridNumberEdit();
            ((TzGridNumberEdit)tzc_Amount2_2.EditControl).InputType = TzInputType.InputCurrency;            
            tzc_Amount2_2.BackColor = Color.LightGray;
            tzc_Amount2_2.CaptionID = 93369;
            dg_Inventories.Columns.Add(tzc_Amount2_2);

            TzColumn tzc_Comment2 = new TzColumn("comment", "Comment");
            tzc_Comment2.Width = 240;
            tzc_Comment2.AllowEdit = true;
            tzc_Comment2.CaptionID = 93370;
            dg_Inventories.Columns.Add(tzc_Comment2);

            // The same wiring as for Accruals: dg_Inventories routes both edit events to the
            // shared handler.
            dg_Inventories.BeforeNewRowEdited += Grid_BeforeRowEdited;
            dg_Inventories.BeforeRowEdited += Grid_BeforeRowEdited;

            // Operating expenses grid, the third breakdown grid. It has its own editor,
            // GridTextButtonEdit3, and the same 500-pixel column layout.
            TzCoaItemButtonEdit GridTextButtonEdit3 = new TzCoaItemButtonEdit();
            TzColumn tzc_Code3 = new TzColumn("code", "Code");
            tzc_Code3.Width = 60;
            tzc_Code3.AllowEdit = true;
            tzc_Code3.TextAlign = HorizontalAlignment.Left;
            tzc_Code3.EditControl = GridTextButtonEdit3;
            tzc_Code3.CaptionID = 93367;
            dg_OperatingExpenses.Columns.Add(tzc_Code3);

            TzColumn tzc_Name3 = new TzColumn("name", "Name");
            tzc_Name3.Width = 120;
            tzc_Name3.AllowEdit = false;
            tzc_Name3.TextAlign = HorizontalAlignment.Left;
            tzc_Name3.EditControl = GridTextButtonEdit3;
            tzc_Name3.BackColor = Color.LightGray;
            tzc_Name3.CaptionID = 93368;
            dg_OperatingExpenses.Columns.Add(tzc_Name3);

            TzColumn tzc_Amount3_3 = new TzColumn("amount", "Amount");
            tzc_Amount3_3.Width = 80;
            tzc_Amount3_3.AllowEdit = false;
            tzc_Amount3_3.EditControl = new TzGridNumberEdit();
            ((TzGridNumberEdit)tzc_Amount3_3.EditControl).InputType = TzInputType.InputCurrency;            
            tzc_Amount3_3.BackColor = Color.LightGray;
            tzc_Amount3_3.CaptionID = 93369;
            dg_OperatingExpenses.Columns.Add(tzc_Amount3_3);

            TzColumn tzc_Comment3 = new TzColumn("comment", "Comment");
            tzc_Comment3.Width = 240;
            tzc_Comment3.AllowEdit = true;
            tzc_Comment3.CaptionID = 93370;
            dg_OperatingExpenses.Columns.Add(tzc_Comment3);


            // Operating expenses joins the same shared handler for new and existing rows.
            dg_OperatingExpenses.BeforeNewRowEdited += Grid_BeforeRowEdited;
            dg_OperatingExpenses.BeforeRowEdited += Grid_BeforeRowEdited;

            // Property and equipment grid, the last of the four breakdown grids, built with
            // GridTextButtonEdit4.
            TzCoaItemButtonEdit GridTextButtonEdit4 = new TzCoaItemButtonEdit();
            TzColumn tzc_Code4 = new TzColumn("code", "Code");
            tzc_Code4.Width = 60;
            tzc_Code4.AllowEdit = true;
            tzc_Code4.TextAlign = HorizontalAlignment.Left;
            tzc_Code4.EditControl = GridTextButtonEdit4;
            tzc_Code4.CaptionID = 93367;
            dg_PropertyAndEquipment.Columns.Add(tzc_Code4);

            TzColumn tzc_Name4 = new TzColumn("name", "Name");
            tzc_Name4.Width = 120;
            tzc_Name4.AllowEdit = false;
            tzc_Name4.TextAlign = HorizontalAlignment.Left;
            tzc_Name4.EditControl = GridTextButtonEdit4;
            tzc_Name4.BackColor = Color.LightGray;
            tzc_Name4.CaptionID = 93368;
            dg_PropertyAndEquipment.Columns.Add(tzc_Name4);

            TzColumn tzc_Amount3_4 = new TzColumn("amount", "Amount");
            tzc_Amount3_4.Width = 80;
            tzc_Amount3_4.AllowEdit = false;
            tzc_Amount3_4.EditControl = new TzGridNumberEdit();
            ((TzGridNumberEdit)tzc_Amount3_4.EditControl).InputType = TzInputType.InputCurrency;            
            tzc_Amount3_4.BackColor = Color.LightGray;
            tzc_Amount3_4.CaptionID = 93369;
            dg_PropertyAndEquipment.Columns.Add(tzc_Amount3_4);

            TzColumn tzc_Comment4 = new TzColumn("comment", "Comment");
            tzc_Comment4.Width = 240;
            tzc_Comment4.AllowEdit = true;
            tzc_Comment4.CaptionID = 93370;
            dg_PropertyAndEquipment.Columns.Add(tzc_Comment4);

            // After this pair, all four breakdown grids (Accruals, Inventories, OperatingExpenses,
            // PropertyAndEquipment) are subscribed to Grid_BeforeRowEdited through both events.
            dg_PropertyAndEquipment.BeforeNewRowEdited += Grid_BeforeRowEdited;
            dg_PropertyAndEquipment.BeforeRowEdited += Grid_BeforeRowEdited;

            #region Custom Menu Strip
            // -- Custom ToolStripButton
            toolstrip = new TzToolStrip();
            // Each toolstrip button gets its Click handler and a TextID here, next to its literal
            // text. Load is wired to tsb_Load_Click and Save to tsb_Save_Click.
            TzToolStripButton tz_LoadOptions = new TzToolStripButton("Load options");
            tz_LoadOptions.Click += new System.EventHandler(tsb_Load_Click);
            tz_LoadOptions.TextID = 93359;
            TzToolStripButton tz_SaveOptions = new TzToolStripButton("Save options");
            tz_SaveOptions.Click += new System.EventHandler(tsb_Save_Click);
            tz_SaveOptions.TextID = 93360;
            // The items are added in display order: Load, then a separator, then Save. Adding them
            // in a different order would reorder the strip.
            toolstrip.Items.Add(tz_LoadOptions);
            toolstrip.Items.Add(new ToolStripSeparator());
            toolstrip.Items.Add(tz_SaveOptions);

            #endregion

            // Localize Navigation Nodes
            treeViewPanel.LocalizeNode(report_options.Name, 93281, "Report Options");
            // Each LocalizeNode call keys a tree node by its section panel's Name and passes an ID
            // with default text. The TextID assignments for that section's labels and check boxes
            // follow the call.
            treeViewPanel.LocalizeNode(cover_page.Name, 93282, "Cover Page");
            lbl_CoverPageClient.TextID = 93283;
            lbl_CoverPageJobTitle1.TextID = 93284;
            lbl_CoverPageJobName1.TextID = 93285;
            lbl_CoverPageJobTitle2.TextID = 93286;
            lbl_CoverPageJobName2.TextID = 93287;
            treeViewPanel.LocalizeNode(balance_income.Name, 93288, "Balance / Income Statement");
            lbl_BalanceTitle.TextID = 93289;
            lbl_IncomeTitle.TextID = 93290;
            // Appendix has only a title label. It has no visible check box, unlike the sections
            // that follow.
            treeViewPanel.LocalizeNode(appendix.Name, 93293, "Appendix");
            lbl_AppendixTitle.TextID = 93294;
            treeViewPanel.LocalizeNode(principles.Name, 93295, "Principes");
            chb_PrinciplesVisible.TextID = 93296;
            lbl_PrinciplesTitle.TextID = 93297;
            lbl_PrinciplesComments.TextID = 93298;
            treeViewPanel.LocalizeNode(breakdown.Name, 93299, "Breakdown");
            chb_BreakdownVisible.TextID = 93300;
            lbl_BreakdownTitle.TextID = 93301;
            lbl_BreakdownComments.TextID = 93302;
            // Inventories through operating expenses get only node IDs here, the odd numbers 93303
            // to 93309. Their labels and check boxes are captioned near the end of the
            // constructor.
            treeViewPanel.LocalizeNode(inventories.Name, 93303, "Inventories");
            treeViewPanel.LocalizeNode(propertyAndEquipment.Name, 93305, "Property And Equipment");
            treeViewPanel.LocalizeNode(accruals.Name, 93307, "Accruals");
            treeViewPanel.LocalizeNode(operatingExpenses.Name, 93309, "Operating Expenses");
            treeViewPanel.LocalizeNode(explanations.Name, 93311, "Explanations");
            chb_ExplanationsVisible.TextID = 93312;
            lbl_ExplanationsTitle.TextID = 93313;
            lbl_ExplanationsComments.TextID = 93314;
            // Share ratings through loan each set a node, a visible check box and a title label,
            // in consecutive IDs from 93315 to 93326.
            treeViewPanel.LocalizeNode(share_ratings.Name, 93315, "Share Ratings");
            chb_ShareRatingsVisible.TextID = 93316;
            lbl_ShareRatingsTitle.TextID = 93317;
            treeViewPanel.LocalizeNode(share_holdings.Name, 93318, "Shareholdings");
            chb_ShareholdingsVisible.TextID = 93319;
            lbl_ShareHoldingsTitle.TextID = 93320;
            treeViewPanel.LocalizeNode(liabilities.Name, 93321, "Liabilities");
            chb_LiabilitiesVisible.TextID = 93322;
            lbl_LiabilitiesTitle.TextID = 93323;
            treeViewPanel.LocalizeNode(loan.Name, 93324, "Loan");
            chb_LoanVisible.TextID = 93325;
            lbl_LoanTitle.TextID = 93326;
            // The Reserves section also captions the legal-reserve and free-reserve labels that
            // sit beside the be_LegalReserve and be_FreeReserve edits.
            treeViewPanel.LocalizeNode(reserves.Name, 93327, "Reserves");
            chb_ReservesVisible.TextID = 93328;
            lbl_ReservesTitle.TextID = 93329;
            lbl_LegallyReserve.TextID = 93330;
            lbl_FreeReserve.TextID = 93331;
            // lbl_FullTimeJobs is captioned inside this Other block, with ID 93336, before the FTE
            // section node is localized.
            treeViewPanel.LocalizeNode(other.Name, 93332, "Other");
            chb_OtherVisible.TextID = 93333;
            lbl_OtherTitle.TextID = 93334;
            lbl_OtherComments.TextID = 93335;
            lbl_FullTimeJobs.TextID = 93336;
            treeViewPanel.LocalizeNode(exRate.Name, 93337, "Exchange Rate");
            chb_ExchangeRateVisible.TextID = 93338;
            lbl_ExchangeRate.TextID = 93339;
            // The FTE node uses 93340. Its visible check box, title label and lbl_FTE take the
            // next three IDs.
            treeViewPanel.LocalizeNode(fte.Name, 93340, "FTE");
            chb_WorkforceVisible.TextID = 93341;
            lbl_WorkforceTitle.TextID = 93342;
            lbl_FTE.TextID = 93343;
            // Profit Sharing captions the most labels of any section here, IDs 93345 to 93351,
            // covering the carried-forward, annual and dividend fields.
            treeViewPanel.LocalizeNode(profit_sharing.Name, 93344, "Profit Sharing");
            chb_ProfitSharingVisible.TextID = 93345;
            lbl_ProfitSharingTitle.TextID = 93346;
            lbl_ProfitSharingComment.TextID = 93347;
            lbl_profitCF.TextID = 93348;
            lbl_AnnualPL.TextID = 93349;
            lbl_ProfitSharingComment2.TextID = 93350;
            lbl_divident.TextID = 93351;
            // The declaration section uses IDs 93352 to 93358, which end the run of section
            // captions. 93359 and 93360 are used by the toolstrip buttons.
            treeViewPanel.LocalizeNode(declaration_completeness.Name, 93352, "Declaration of completeness");
            chb_DeclarationVisible.TextID = 93353;
            lbl_DeclarationTitle.TextID = 93354;
            lbl_DeclarationComments.TextID = 93355;
            lbl_DeclarationDate.TextID = 93356;
            lbl_DeclarationPlace.TextID = 93357;
            lbl_DeclarationNameOfSigner.TextID = 93358;
            // The breakdown-section labels (93361 to 93364) and the visible and page-break boxes
            // (93371 to 93383) are assigned last. The gap 93365 to 93370 belongs to the grid
            // column captions set earlier.
            lbl_InventoriesTitle.TextID = 93361;
            lbl_PropertyAndEquipmentTitle.TextID = 93362;
            lbl_AccrualsTitle.TextID = 93363;
            lbl_OperatingExpensesTitle.TextID = 93364;
            chb_InventoriesVisible.TextID = 93371;
            chb_PropertyAndEquipmentVisible.TextID = 93372;
            chb_AccrualsVisible.TextID = 93373;
            chb_OperatingExpensesVisible.TextID = 93374;
            chb_InventoriesPageBreak.TextID = 93375;
            chb_PropertyAndEquipmentPageBreak.TextID = 93376;
            chb_AccrualsPageBreak.TextID = 93377;
            chb_OperatingExpensesPageBreak.TextID = 93378;
            // These page-break captions cover the non-breakdown grid sections plus exchange rate:
            // share rating, shareholdings, liabilities, loan and exchange rate.
            chb_ShareRatingPageBreak.TextID = 93379;
            chb_ShareholdingsPageBreak.TextID = 93380;
            chb_LiabilitiesPageBreak.TextID = 93381;
            chb_LoanPageBreak.TextID = 93382;
            chb_ExRatePageBreak.TextID = 93383;
        }
        #endregion - Constructors -

        #region - Interface Properties -

        /// <summary>
        /// Returns the toolstrip built in the constructor. Every read gives the same instance, and
        /// the property has no setter.
        /// </summary>
        public TzToolStrip ToolStrip
        {
            get { return toolstrip; }
        }
        #endregion - Interface Properties -
    }
}
