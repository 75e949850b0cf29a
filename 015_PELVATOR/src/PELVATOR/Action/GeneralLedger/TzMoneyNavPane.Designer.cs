using PelriDor;
using IxtaVik;
using System.Windows.Forms;

namespace PelvaTor.Action.GeneralLedger
{
public partial class TzMoneyNavPane
{
	private TzComboBox cb_Period;
	private Label lbl_AccountInfo;
	private AccountButtonEdit be_Account;
	private Label lbl_AccountBalance;
	private TzLabel lbl_Period;
	private TzLabel lbl_Account;

	private void InitializeComponent()
	{
		cb_Period = new TzComboBox();
		lbl_AccountInfo = new Label();
		be_Account = new AccountButtonEdit();
		lbl_AccountBalance = new Label();
		lbl_Period = new TzLabel();
		lbl_Account = new TzLabel();
		m_Panel.SuspendLayout();
		SuspendLayout();
		// 
		// m_Panel
		// 
		m_Panel.Controls.Add(lbl_Account);
		m_Panel.Controls.Add(lbl_Period);
		m_Panel.Controls.Add(lbl_AccountBalance);
		m_Panel.Controls.Add(be_Account);
		m_Panel.Controls.Add(lbl_AccountInfo);
		m_Panel.Controls.Add(cb_Period);
		m_Panel.Size = new System.Drawing.Size(236, 314);
		// 
		// cb_Period
		// 
		cb_Period.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		cb_Period.IsLocalizableItems = true;
		cb_Period.Location = new System.Drawing.Point(9, 96);
		cb_Period.Name = "cb_Period";
		cb_Period.Size = new System.Drawing.Size(220, 21);
		cb_Period.TabIndex = 3;
		// 
		// lbl_AccountInfo
		// 
		lbl_AccountInfo.AutoEllipsis = true;
		lbl_AccountInfo.FlatStyle =  FlatStyle.System;
		lbl_AccountInfo.ForeColor = System.Drawing.Color.Black;
		lbl_AccountInfo.Location = new System.Drawing.Point(13, 51);
		lbl_AccountInfo.Name = "lbl_AccountInfo";
		lbl_AccountInfo.Size = new System.Drawing.Size(98, 13);
		lbl_AccountInfo.TabIndex = 1;
		lbl_AccountInfo.Text = "ACC";
		lbl_AccountInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// be_Account
		// 
		be_Account.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		be_Account.ButtonText = "Accounts...";
		be_Account.ButtonWidth = 100;
		be_Account.Caption = "Accounts";
		be_Account.DefaultDrawingText = null;
		be_Account.EditStyle = TableButtonEditStyle.OnlyEdit;
		be_Account.EditText = "";
		be_Account.FixedButton = true;
		be_Account.FlatStyle =  FlatStyle.System;
		be_Account.HintMessage = "";
		be_Account.IsEnableOwnerWindow = false;
		be_Account.Location = new System.Drawing.Point(9, 24);
		be_Account.MinimumSize = new System.Drawing.Size(22, 22);
		be_Account.Name = "be_Account";
		be_Account.ReadOnly = false;
		be_Account.ShowUpDown = true;
		be_Account.Size = new System.Drawing.Size(220, 22);
		be_Account.SortedColumn = "code";
		be_Account.TabIndex = 0;
		be_Account.Value = null;
		// 
		// lbl_AccountBalance
		// 
		lbl_AccountBalance.Anchor =  AnchorStyles.Top | AnchorStyles.Right;
		lbl_AccountBalance.AutoEllipsis = true;
		lbl_AccountBalance.FlatStyle =  FlatStyle.System;
		lbl_AccountBalance.ForeColor = System.Drawing.Color.Black;
		lbl_AccountBalance.Location = new System.Drawing.Point(117, 51);
		lbl_AccountBalance.Name = "lbl_AccountBalance";
		lbl_AccountBalance.Size = new System.Drawing.Size(106, 13);
		lbl_AccountBalance.TabIndex = 4;
		lbl_AccountBalance.Text = "BAL";
		lbl_AccountBalance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// lbl_Period
		// 
		lbl_Period.AutoEllipsis = true;
		lbl_Period.AutoSize = true;
		lbl_Period.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
		lbl_Period.Location = new System.Drawing.Point(3, 76);
		lbl_Period.Name = "lbl_Period";
		lbl_Period.Padding = new Padding(2);
		lbl_Period.Size = new System.Drawing.Size(47, 17);
		lbl_Period.TabIndex = 7;
		lbl_Period.Text = "Period";
		lbl_Period.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		lbl_Period.TextID = 0;
		lbl_Period.TooltipText = "";
		// 
		// lbl_Account
		// 
		lbl_Account.AutoEllipsis = true;
		lbl_Account.AutoSize = true;
		lbl_Account.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
		lbl_Account.Location = new System.Drawing.Point(3, 6);
		lbl_Account.Name = "lbl_Account";
		lbl_Account.Padding = new Padding(2);
		lbl_Account.Size = new System.Drawing.Size(58, 17);
		lbl_Account.TabIndex = 8;
		lbl_Account.Text = "Account";
		lbl_Account.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		lbl_Account.TextID = 0;
		lbl_Account.TooltipText = "";
		// 
		// TzMoneyNavPane
		// 
		MinimumSize = new System.Drawing.Size(200, 0);
		Name = "TzMoneyNavPane";
		Size = new System.Drawing.Size(240, 336);
		Controls.SetChildIndex(m_Panel, 0);
		m_Panel.ResumeLayout(false);
		m_Panel.PerformLayout();
		ResumeLayout(false);
	}
}
}
