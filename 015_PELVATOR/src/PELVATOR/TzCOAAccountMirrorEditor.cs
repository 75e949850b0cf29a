/*
 * Edits a chart-of-accounts mirror element: GetData fills the controls from the item record and
 * the Balance, MasterAccount and Compare tables, SaveData writes them back into COATreeItemInfo,
 * and CheckData blocks saving without a linked account or a name. When the user picks a different
 * account, be_Account_SelectedItemChanged asks the manager for that account's data, and
 * Manager_OnCOAGetAccountInfo copies the name and reporting settings from the reply into the
 * controls. InitEditor subscribes to that reply event and DoneEditor unsubscribes, so the two must
 * run as a pair. m_lockAccount stops the query when GetData selects the stored account itself.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using IxtaVik;
using PelriDor;
//---------------------------------------------------------------------------
namespace PelvaTor {
public class TzCOAAccountMirrorEditor : TzCOAElementEditorWithAssignment {
//---------------------------------------------------------------------------
   TzCheckBox      chb_name2usage;
   TzTextBox       tb_Name2;
   TzTextBox       edit_LinesBefore;
   TzTextBox       edit_CurrentBalance;
   TzTextBox       tb_Name;

   TzLabel         lbl_Name2;

   TzCompareButtonEdit   be_Compare;
   TzLinkAccountButtonEdit   be_Account;
   Line            tzLine5;
   TzLabel         lbl_linesBefore;
   TzCheckBox      chb_noAccBalance;
   TzLabel         lbl_CurrentBalance;
   TzCheckBox      chb_pageBefore;
   TzCheckBox      chb_isInvisible;
   TzLabel         lbl_Name;
   Line            line_Settings;
   Line            line_GeneralAttributes;
   Line            line_Balance;
   TzGroupBox      gb_SignReporting;
   TzRadioButton   rb_Debit;
   TzRadioButton   rb_Credit;
//---------------------------------------------------------------------------
public override TzHelpTopic HelpTopic { get { return TzHelpTopic.COAMirror; } }
//---------------------------------------------------------------------------
public TzCOAAccountMirrorEditor() {}
//---------------------------------------------------------------------------
public override void InitEditor() {
   base.InitEditor();
   InitializeComponent();

   // The handler is attached only when a client instance exists, so the editor can be built
   // without one; DoneEditor removes it under the same condition.
   if(TzClient.Instance != null) TzClient.Manager.OnCOAGetAccountInfo += new DataSetEventHandler(Manager_OnCOAGetAccountInfo);
}
//---------------------------------------------------------------------------
public override void DoneEditor() {
   // A new delegate built from the same instance method compares equal to the one added in
   // InitEditor, so this removes that subscription.
   if(TzClient.Instance != null) TzClient.Manager.OnCOAGetAccountInfo -= new DataSetEventHandler(Manager_OnCOAGetAccountInfo);

   base.DoneEditor();
}
//---------------------------------------------------------------------------
public override void Localization() {
   base.Localization();
   be_Account.ButtonTextID = 13500;
   be_Account.CaptionID = 13501;
   be_Compare.ButtonTextID = 13700;
   be_Compare.CaptionID = 13701;
   line_GeneralAttributes.TextID = 13904;
   line_Balance.TextID = 13905;
   line_Settings.TextID = 13906;
   lbl_CurrentBalance.TextID = 13921;
   lbl_Name.TextID = 13908;
   lbl_Name2.TextID = 13909;
   lbl_linesBefore.TextID = 13929;
   chb_name2usage.TextID = 13910;
   chb_noAccBalance.TextID = 13930;
   chb_pageBefore.TextID = 13928;
   chb_isInvisible.TextID = 13927;
   gb_SignReporting.TextID = 13936;
   rb_Credit.TextID = 13937;
   rb_Debit.TextID = 13938;
}
//---------------------------------------------------------------------------
public override void GetData(DataSet ds) {
   try {
      // The lock is held while controls are filled and is released in finally, even when a missing
      // table or an empty Balance table throws part way through.
      lockEvents.Lock();
      base.GetData(ds);

      DataTable dt_Balance = ds.Tables["Balance"];
      DataTable dt_MasterAccount = ds.Tables["MasterAccount"];
      DataTable dt_Compare = ds.Tables["Compare"];

      // A new element has no stored balance and shows 0; an existing one reads the first Balance
      // row, which must exist.
      if(isNewElement) {
         edit_CurrentBalance.DecimalValue = 0;
      } else {
         edit_CurrentBalance.DecimalValue = Convert.ToDecimal(dt_Balance.Rows[0]["balance"]);
      }

      tb_Name.Text = COATreeItemInfo["name"].StringTrimValue;
      edit_LinesBefore.IntValue = COATreeItemInfo["linesBefore"].IntValue;
      chb_pageBefore.Checked = COATreeItemInfo["pageBefore"].BooleanValue;
      chb_isInvisible.Checked = COATreeItemInfo["isInvisible"].BooleanValue;
      tb_Name2.Text = COATreeItemInfo["name2"].StringTrimValue;
      chb_name2usage.Checked = COATreeItemInfo["name2usage"].BooleanValue;
      chb_noAccBalance.Checked = COATreeItemInfo["noAccBalance"].BooleanValue;
      rb_Credit.Checked = COATreeItemInfo["isCredit"].BooleanValue;
      // Both buttons come from the one flag, so exactly one of Debit and Credit ends up checked.
      rb_Debit.Checked = !COATreeItemInfo["isCredit"].BooleanValue;

      be_Account.ImportFromTable(dt_MasterAccount);
      foreach(TzRow row in be_Account.Items) {
         // The stored accountFID is matched against each row's ID; if no row matches, the
         // selection keeps its previous value.
         if((row.Tag as TzLinkAccountInfo).ID.IntValue == COATreeItemInfo["accountFID"].IntValue) {
            // Without this flag, selecting the stored account would send a query whose reply
            // overwrites the values just loaded with the account's own values.
            m_lockAccount = true;
            be_Account.SelectedItem = row;
            m_lockAccount = false;
            break;
         }
      }

      be_Compare.ImportFromTable(dt_Compare);
      foreach(TzRow row in be_Compare.Items) {
         if((row.Tag as TzCOACompareInfo).ID.IntValue == COATreeItemInfo["compareFID"].IntValue) {
            be_Compare.SelectedItem = row;
            break;
         }
      }
   } finally {
      lockEvents.Unlock();
   }
}
//---------------------------------------------------------------------------
public override bool SaveData() {
   // This assumes an account is selected; CheckData marks the account box red and fails when none
   // is.
   TzLinkAccountInfo accountInfo = be_Account.SelectedItem.Tag as TzLinkAccountInfo;

   // The value -1 is stored when no comparison entry is selected or the entry has no tag.
   COATreeItemInfo["compareFID"].Value = -1;
   if(be_Compare.SelectedItem != null && be_Compare.SelectedItem.Tag != null) {
      TzCOACompareInfo mirrorcompareinfo = be_Compare.SelectedItem.Tag as TzCOACompareInfo;
      COATreeItemInfo["compareFID"].Value = mirrorcompareinfo.ID.IntValue;
   }

   COATreeItemInfo["code"].Value = be_Account.EditText;
   COATreeItemInfo["name"].Value = tb_Name.Text.Trim();
   COATreeItemInfo["linesBefore"].Value = edit_LinesBefore.IntValue;
   COATreeItemInfo["pageBefore"].Value = chb_pageBefore.Checked;
   COATreeItemInfo["isInvisible"].Value = chb_isInvisible.Checked;
   COATreeItemInfo["isCredit"].Value = rb_Credit.Checked;
   // The value comes from the selected account's "accountFID" entry, while GetData matches rows by
   // their ID field.
   COATreeItemInfo["accountFID"].Value = accountInfo["accountFID"].IntValue;
   COATreeItemInfo["name2"].Value = tb_Name2.Text.Trim();
   COATreeItemInfo["name2usage"].Value = chb_name2usage.Checked;
   COATreeItemInfo["noAccBalance"].Value = chb_noAccBalance.Checked;

   return base.SaveData();
}
//---------------------------------------------------------------------------
public override bool CheckData() {
   // Each failing control is coloured red and each passing one is set back to black, so a
   // corrected field loses its highlight on the next check.
   bool ok = base.CheckData();

   if(be_Account.SelectedItem == null) {be_Account.ForeColor = Color.Red; ok = false;}
   else be_Account.ForeColor = Color.Black;
   if(tb_Name.Text.Trim() == String.Empty) {lbl_Name.ForeColor = Color.Red; ok = false;}
   else lbl_Name.ForeColor = Color.Black;

   return ok;
}
//---------------------------------------------------------------------------
public override void SetupFocus() {
   base.SetupFocus();
   // The account box gets focus only when beGenerated is false.
   if(!beGenerated) be_Account.Focus();
}
//---------------------------------------------------------------------------
void CheckControl_ValueChanged(object sender, EventArgs e) {
   CheckSaveEnabled();
}
//---------------------------------------------------------------------------
void be_Account_SelectedItemChanged(object sender, EventArgs e) {
   // The save state is refreshed before the lock test, so it is updated even while GetData selects
   // the account.
   CheckSaveEnabled();
   if(m_lockAccount) return;

   if(be_Account.SelectedItem != null) {
      TzLinkAccountInfo LinkAccountInfo = be_Account.SelectedItem.Tag as TzLinkAccountInfo;
      // The reply does not come back from this call; it arrives through
      // Manager_OnCOAGetAccountInfo, which InitEditor subscribed.
      TzClient.Manager.Query_COAAccountInfoGet(LinkAccountInfo.ID.IntValue);
   }
}
//---------------------------------------------------------------------------
void Manager_OnCOAGetAccountInfo(DataSet ds) {
   TzCOAAccountInfo accountInfo = new TzCOAAccountInfo();
   TzCOATreeViewDataRow tvItemInfo = new TzCOATreeViewDataRow();

   DataTable dt_COATreeView = ds.Tables["COATreeView"];
   DataTable dt_Account = ds.Tables["Account"];

   accountInfo.Import(dt_Account, dt_Account.Rows[0]);

   // Only the first COATreeView row is read. Its values replace whatever the user typed into the
   // name and settings fields; the balance and the comparison selection are left as they are.
   tvItemInfo.Import(dt_COATreeView.Rows[0], false);
   tb_Name.Text = tvItemInfo["name"].StringTrimValue;
   // Here the text is set directly, not IntValue as in GetData.
   edit_LinesBefore.Text = tvItemInfo["linesBefore"].StringTrimValue;
   rb_Credit.Checked = tvItemInfo["isCredit"].BooleanValue;
   // Debit is derived from the Credit button just set, which keeps the two buttons opposite.
   rb_Debit.Checked = !rb_Credit.Checked;
   chb_isInvisible.Checked = tvItemInfo["isInvisible"].BooleanValue;
   chb_pageBefore.Checked = tvItemInfo["pageBefore"].BooleanValue;
   tb_Name2.Text = tvItemInfo["name2"].StringTrimValue;
   chb_name2usage.Checked = tvItemInfo["name2usage"].BooleanValue;
   chb_noAccBalance.Checked = tvItemInfo["noAccBalance"].BooleanValue;
}
//---------------------------------------------------------------------------
private void InitializeComponent()
{
   this.chb_name2usage = new PelriDor.TzCheckBox();
   this.tb_Name2 = new PelriDor.TzTextBox();
   this.edit_LinesBefore = new PelriDor.TzTextBox();
   this.edit_CurrentBalance = new PelriDor.TzTextBox();
   this.tb_Name = new PelriDor.TzTextBox();
   this.lbl_Name2 = new PelriDor.TzLabel();
   this.be_Compare = new TzCompareButtonEdit();
   this.be_Account = new TzLinkAccountButtonEdit();
   this.tzLine5 = new PelriDor.Line();
   this.line_Settings = new PelriDor.Line();
   this.line_GeneralAttributes = new PelriDor.Line();
   this.line_Balance = new PelriDor.Line();
   this.lbl_linesBefore = new PelriDor.TzLabel();
   this.chb_noAccBalance = new PelriDor.TzCheckBox();
   this.lbl_CurrentBalance = new PelriDor.TzLabel();
   this.chb_pageBefore = new PelriDor.TzCheckBox();
   this.chb_isInvisible = new PelriDor.TzCheckBox();
   this.lbl_Name = new PelriDor.TzLabel();
   this.gb_SignReporting = new PelriDor.TzGroupBox();
   this.rb_Debit = new PelriDor.TzRadioButton();
   this.rb_Credit = new PelriDor.TzRadioButton();
   tab_Control.SuspendLayout();
   page_Element.SuspendLayout();
   page_Assignment.SuspendLayout();
   panel_Main.SuspendLayout();
   this.gb_SignReporting.SuspendLayout();
   this.SuspendLayout();
   // 
   // tab_Control
   // 
   this.tab_Control.Size = new System.Drawing.Size(720, 305);
   // 
   // page_Element
   // 
   this.page_Element.Controls.Add(this.gb_SignReporting);
   this.page_Element.Controls.Add(this.chb_name2usage);
   this.page_Element.Controls.Add(this.tb_Name2);
   this.page_Element.Controls.Add(this.edit_LinesBefore);
   this.page_Element.Controls.Add(this.edit_CurrentBalance);
   this.page_Element.Controls.Add(this.tb_Name);
   this.page_Element.Controls.Add(this.lbl_Name2);
   this.page_Element.Controls.Add(this.be_Compare);
   this.page_Element.Controls.Add(this.be_Account);
   this.page_Element.Controls.Add(this.tzLine5);
   this.page_Element.Controls.Add(this.line_Settings);
   this.page_Element.Controls.Add(this.line_GeneralAttributes);
   this.page_Element.Controls.Add(this.line_Balance);
   this.page_Element.Controls.Add(this.lbl_linesBefore);
   this.page_Element.Controls.Add(this.chb_noAccBalance);
   this.page_Element.Controls.Add(this.lbl_CurrentBalance);
   this.page_Element.Controls.Add(this.chb_pageBefore);
   this.page_Element.Controls.Add(this.chb_isInvisible);
   this.page_Element.Controls.Add(this.lbl_Name);
   this.page_Element.Size = new System.Drawing.Size(712, 277);
   this.page_Element.UseVisualStyleBackColor = false;
   // 
   // panel_Main
   // 
   this.panel_Main.Size = new System.Drawing.Size(720, 305);
   // 
   // chb_name2usage
   // 
   this.chb_name2usage.ForeColor = System.Drawing.Color.Black;
   this.chb_name2usage.Location = new System.Drawing.Point(16, 104);
   this.chb_name2usage.Name = "chb_name2usage";
   this.chb_name2usage.Size = new System.Drawing.Size(329, 24);
   this.chb_name2usage.TabIndex = 6;
   this.chb_name2usage.TabStop = false;
   this.chb_name2usage.Text = "Name if Negative Balance";
   this.chb_name2usage.TextID = 0;
   // 
   // tb_Name2
   // 
   this.tb_Name2.AllowPaste = true;
   this.tb_Name2.Location = new System.Drawing.Point(154, 80);
   this.tb_Name2.MaxLength = 255;
   this.tb_Name2.Name = "tb_Name2";
   this.tb_Name2.Size = new System.Drawing.Size(191, 20);
   this.tb_Name2.TabIndex = 5;
   this.tb_Name2.WithTooltip = true;
   // 
   // edit_LinesBefore
   // 
   this.edit_LinesBefore.AllowPaste = true;
   this.edit_LinesBefore.InputType = PelriDor.TzInputType.Integer;
   this.edit_LinesBefore.Location = new System.Drawing.Point(375, 72);
   this.edit_LinesBefore.MaxLength = 5;
   this.edit_LinesBefore.Name = "edit_LinesBefore";
   this.edit_LinesBefore.Size = new System.Drawing.Size(80, 20);
   this.edit_LinesBefore.TabIndex = 17;
   this.edit_LinesBefore.Text = "0";
   this.edit_LinesBefore.WithTooltip = true;
   // 
   // edit_CurrentBalance
   // 
   this.edit_CurrentBalance.AllowPaste = true;
   this.edit_CurrentBalance.InputType = PelriDor.TzInputType.Currency;
   this.edit_CurrentBalance.Location = new System.Drawing.Point(154, 247);
   this.edit_CurrentBalance.MaxLength = 4000;
   this.edit_CurrentBalance.Name = "edit_CurrentBalance";
   this.edit_CurrentBalance.ReadOnly = true;
   this.edit_CurrentBalance.Size = new System.Drawing.Size(191, 20);
   this.edit_CurrentBalance.TabIndex = 10;
   this.edit_CurrentBalance.TabStop = false;
   this.edit_CurrentBalance.Text = "0,00";
   this.edit_CurrentBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   this.edit_CurrentBalance.WithTooltip = true;
   // 
   // tb_Name
   // 
   this.tb_Name.AllowPaste = true;
   this.tb_Name.Location = new System.Drawing.Point(154, 54);
   this.tb_Name.MaxLength = 255;
   this.tb_Name.Name = "tb_Name";
   this.tb_Name.Size = new System.Drawing.Size(191, 20);
   this.tb_Name.TabIndex = 3;
   this.tb_Name.WithTooltip = true;
   this.tb_Name.TextChanged += new System.EventHandler(this.CheckControl_ValueChanged);
   // 
   // lbl_Name2
   // 
   this.lbl_Name2.ForeColor = System.Drawing.Color.Black;
   this.lbl_Name2.Location = new System.Drawing.Point(16, 80);
   this.lbl_Name2.Name = "lbl_Name2";
   this.lbl_Name2.Size = new System.Drawing.Size(112, 18);
   this.lbl_Name2.TabIndex = 4;
   this.lbl_Name2.Text = "Name2";
   this.lbl_Name2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
   this.lbl_Name2.TextID = 0;
   this.lbl_Name2.TooltipText = "";
   // 
   // be_Compare
   // 
   this.be_Compare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
   this.be_Compare.ButtonText = "Compare to...";
   this.be_Compare.ButtonWidth = 164;
   this.be_Compare.ButtonWidthPercent = 50;
   this.be_Compare.Caption = "";
   this.be_Compare.DefaultColumnIndex = 0;
   this.be_Compare.DefaultValue = null;
   this.be_Compare.EditStyle = PelriDor.TzButtonEditStyle.Text;
   this.be_Compare.EditText = "";
   this.be_Compare.FixedButton = false;
   this.be_Compare.FlatStyle = System.Windows.Forms.FlatStyle.System;
   this.be_Compare.IsBindingGrid = false;
   this.be_Compare.Location = new System.Drawing.Point(375, 247);
   this.be_Compare.Name = "be_Compare";
   this.be_Compare.ReadOnly = false;
   this.be_Compare.Selectable = true;
   this.be_Compare.SelectedItem = ((PelriDor.TzRow)(null));
   this.be_Compare.Size = new System.Drawing.Size(328, 20);
   this.be_Compare.TabIndex = 7;
   this.be_Compare.UpdateDataHandler = null;
   this.be_Compare.Value = null;
   // 
   // be_Account
   // 
   this.be_Account.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
   this.be_Account.ButtonText = "Link Acc.";
   this.be_Account.ButtonWidth = 138;
   this.be_Account.ButtonWidthPercent = 42;
   this.be_Account.Caption = "";
   this.be_Account.DefaultColumnIndex = 0;
   this.be_Account.DefaultValue = null;
   this.be_Account.EditStyle = PelriDor.TzButtonEditStyle.Text;
   this.be_Account.EditText = "";
   this.be_Account.FixedButton = false;
   this.be_Account.FlatStyle = System.Windows.Forms.FlatStyle.System;
   this.be_Account.IsBindingGrid = false;
   this.be_Account.Location = new System.Drawing.Point(16, 24);
   this.be_Account.Name = "be_Account";
   this.be_Account.ReadOnly = false;
   this.be_Account.Selectable = true;
   this.be_Account.SelectedItem = ((PelriDor.TzRow)(null));
   this.be_Account.Size = new System.Drawing.Size(329, 20);
   this.be_Account.TabIndex = 1;
   this.be_Account.UpdateDataHandler = null;
   this.be_Account.Value = null;
   this.be_Account.SelectedItemChanged += new System.EventHandler(this.be_Account_SelectedItemChanged);
   // 
   // tzLine5
   // 
   this.tzLine5.Caption = "Balance";
   this.tzLine5.ForeColor = System.Drawing.Color.Blue;
   this.tzLine5.LineColor = System.Drawing.Color.DarkGray;
   this.tzLine5.LineOrientation = PelriDor.LineOrientation.Vertical;
   this.tzLine5.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
   this.tzLine5.LineWidth = 1;
   this.tzLine5.Location = new System.Drawing.Point(351, 15);
   this.tzLine5.Name = "tzLine5";
   this.tzLine5.Size = new System.Drawing.Size(8, 248);
   this.tzLine5.TabIndex = 11;
   this.tzLine5.Text = "Balance";
   this.tzLine5.TextID = 0;
   // 
   // line_Settings
   // 
   this.line_Settings.Caption = "Settings";
   this.line_Settings.ForeColor = System.Drawing.Color.Blue;
   this.line_Settings.LineColor = System.Drawing.Color.DarkGray;
   this.line_Settings.LineOrientation = PelriDor.LineOrientation.Horizontal;
   this.line_Settings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
   this.line_Settings.LineWidth = 1;
   this.line_Settings.Location = new System.Drawing.Point(365, 3);
   this.line_Settings.Name = "line_Settings";
   this.line_Settings.Size = new System.Drawing.Size(338, 19);
   this.line_Settings.TabIndex = 12;
   this.line_Settings.Text = "Settings";
   this.line_Settings.TextID = 0;
   // 
   // line_GeneralAttributes
   // 
   this.line_GeneralAttributes.Caption = "General Attributes";
   this.line_GeneralAttributes.ForeColor = System.Drawing.Color.Blue;
   this.line_GeneralAttributes.LineColor = System.Drawing.Color.DarkGray;
   this.line_GeneralAttributes.LineOrientation = PelriDor.LineOrientation.Horizontal;
   this.line_GeneralAttributes.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
   this.line_GeneralAttributes.LineWidth = 1;
   this.line_GeneralAttributes.Location = new System.Drawing.Point(8, 3);
   this.line_GeneralAttributes.Name = "line_GeneralAttributes";
   this.line_GeneralAttributes.Size = new System.Drawing.Size(337, 18);
   this.line_GeneralAttributes.TabIndex = 0;
   this.line_GeneralAttributes.Text = "General Attributes";
   this.line_GeneralAttributes.TextID = 0;
   // 
   // line_Balance
   // 
   this.line_Balance.Caption = "Balance";
   this.line_Balance.ForeColor = System.Drawing.Color.Blue;
   this.line_Balance.LineColor = System.Drawing.Color.DarkGray;
   this.line_Balance.LineOrientation = PelriDor.LineOrientation.Horizontal;
   this.line_Balance.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
   this.line_Balance.LineWidth = 1;
   this.line_Balance.Location = new System.Drawing.Point(5, 223);
   this.line_Balance.Name = "line_Balance";
   this.line_Balance.Size = new System.Drawing.Size(340, 18);
   this.line_Balance.TabIndex = 8;
   this.line_Balance.Text = "Balance";
   this.line_Balance.TextID = 0;
   // 
   // lbl_linesBefore
   // 
   this.lbl_linesBefore.ForeColor = System.Drawing.Color.Black;
   this.lbl_linesBefore.Location = new System.Drawing.Point(461, 72);
   this.lbl_linesBefore.Name = "lbl_linesBefore";
   this.lbl_linesBefore.Size = new System.Drawing.Size(242, 18);
   this.lbl_linesBefore.TabIndex = 18;
   this.lbl_linesBefore.Text = "Number of Lines Before Item";
   this.lbl_linesBefore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
   this.lbl_linesBefore.TextID = 0;
   this.lbl_linesBefore.TooltipText = "";
   // 
   // chb_noAccBalance
   // 
   this.chb_noAccBalance.ForeColor = System.Drawing.Color.Black;
   this.chb_noAccBalance.Location = new System.Drawing.Point(375, 96);
   this.chb_noAccBalance.Name = "chb_noAccBalance";
   this.chb_noAccBalance.Size = new System.Drawing.Size(328, 24);
   this.chb_noAccBalance.TabIndex = 19;
   this.chb_noAccBalance.TabStop = false;
   this.chb_noAccBalance.Text = "Visible Balance for Authorized Users Only";
   this.chb_noAccBalance.TextID = 0;
   // 
   // lbl_CurrentBalance
   // 
   this.lbl_CurrentBalance.ForeColor = System.Drawing.Color.Black;
   this.lbl_CurrentBalance.Location = new System.Drawing.Point(13, 247);
   this.lbl_CurrentBalance.Name = "lbl_CurrentBalance";
   this.lbl_CurrentBalance.Size = new System.Drawing.Size(120, 18);
   this.lbl_CurrentBalance.TabIndex = 9;
   this.lbl_CurrentBalance.Text = "Current Balance";
   this.lbl_CurrentBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
   this.lbl_CurrentBalance.TextID = 0;
   this.lbl_CurrentBalance.TooltipText = "";
   // 
   // chb_pageBefore
   // 
   this.chb_pageBefore.ForeColor = System.Drawing.Color.Black;
   this.chb_pageBefore.Location = new System.Drawing.Point(375, 48);
   this.chb_pageBefore.Name = "chb_pageBefore";
   this.chb_pageBefore.Size = new System.Drawing.Size(328, 24);
   this.chb_pageBefore.TabIndex = 16;
   this.chb_pageBefore.TabStop = false;
   this.chb_pageBefore.Text = "Page Break Before Item";
   this.chb_pageBefore.TextID = 0;
   // 
   // chb_isInvisible
   // 
   this.chb_isInvisible.ForeColor = System.Drawing.Color.Black;
   this.chb_isInvisible.Location = new System.Drawing.Point(375, 24);
   this.chb_isInvisible.Name = "chb_isInvisible";
   this.chb_isInvisible.Size = new System.Drawing.Size(328, 24);
   this.chb_isInvisible.TabIndex = 15;
   this.chb_isInvisible.TabStop = false;
   this.chb_isInvisible.Text = "Invisible in Reporting";
   this.chb_isInvisible.TextID = 0;
   // 
   // lbl_Name
   // 
   this.lbl_Name.ForeColor = System.Drawing.Color.Black;
   this.lbl_Name.Location = new System.Drawing.Point(16, 56);
   this.lbl_Name.Name = "lbl_Name";
   this.lbl_Name.Size = new System.Drawing.Size(112, 18);
   this.lbl_Name.TabIndex = 2;
   this.lbl_Name.Text = "Name";
   this.lbl_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
   this.lbl_Name.TextID = 0;
   this.lbl_Name.TooltipText = "";
   // 
   // gb_SignReporting
   // 
   this.gb_SignReporting.Controls.Add(this.rb_Debit);
   this.gb_SignReporting.Controls.Add(this.rb_Credit);
   this.gb_SignReporting.Location = new System.Drawing.Point(375, 126);
   this.gb_SignReporting.Name = "gb_SignReporting";
   this.gb_SignReporting.Size = new System.Drawing.Size(328, 43);
   this.gb_SignReporting.TabIndex = 66;
   this.gb_SignReporting.TabStop = false;
   this.gb_SignReporting.Text = "Balance in Reporting";
   this.gb_SignReporting.TextID = 0;
   // 
   // rb_Debit
   // 
   this.rb_Debit.Checked = true;
   this.rb_Debit.Location = new System.Drawing.Point(15, 14);
   this.rb_Debit.Name = "rb_Debit";
   this.rb_Debit.Size = new System.Drawing.Size(136, 24);
   this.rb_Debit.TabIndex = 54;
   this.rb_Debit.Text = "Is Debit";
   this.rb_Debit.TextID = 0;
   this.rb_Debit.UseCompatibleTextRendering = true;
   this.rb_Debit.UseVisualStyleBackColor = true;
   // 
   // rb_Credit
   // 
   this.rb_Credit.Location = new System.Drawing.Point(170, 14);
   this.rb_Credit.Name = "rb_Credit";
   this.rb_Credit.Size = new System.Drawing.Size(131, 24);
   this.rb_Credit.TabIndex = 55;
   this.rb_Credit.Text = "Is Credit";
   this.rb_Credit.TextID = 0;
   this.rb_Credit.UseCompatibleTextRendering = true;
   this.rb_Credit.UseVisualStyleBackColor = true;
   // 
   // TzCOAAccountMirrorEditor
   // 
   this.MinimumSize = new System.Drawing.Size(720, 345);
   this.Name = "TzCOAAccountMirrorEditor";
   this.Size = new System.Drawing.Size(720, 345);
   tab_Control.ResumeLayout(false);
   page_Element.ResumeLayout(false);
   page_Element.PerformLayout();
   page_Assignment.ResumeLayout(false);
   panel_Main.ResumeLayout(false);
   this.gb_SignReporting.ResumeLayout(false);
   this.ResumeLayout(false);

}
//---------------------------------------------------------------------------
private bool m_lockAccount = false;
}}
