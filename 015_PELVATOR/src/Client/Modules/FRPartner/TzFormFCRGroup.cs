/*
 * A dialog for editing a group row's name and description. For tree types other than FCR it also
 * shows a funds flag with either Increase/Decrease or Total values. The constructor fills the
 * fields from the tree and group rows, chooses which panels are visible, and resizes the form to
 * fit them. The OK and Cancel buttons set the dialog result, and callers then read the trimmed
 * entries through the properties. Localization assigns catalog text IDs to the labels and buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;

namespace PelvaTor
{
  /// <summary>
  /// Баланс. Расход. Dialog. Редактировать группу
  /// </summary>
  public class TzFormFCRGroup : TzForm
  {
    private TzTextBox tb_Name;
    private TzTextBox tb_Description;
    private TzLabel lbl_Name;
    private TzLabel lbl_Description;
    private TzPanel tzPanel3;
    private TzLabel lbl_FCRGroup;
    private TzPanel tzPanel2;
    private TzCheckBox chb_Funds;
    private Line line_Detail;
    private TzTextBox tb_Increase;
    private TzTextBox tb_Decrease;
    private TzLabel lbl_Increase;
    private TzLabel lbl_Decrease;
    private TzLabel lbl_Total;
    private TzTextBox tb_Total;
    private Line line_Properties;
    private Line line_Summary;
    private Panel pnl_FundsFalse;
    private Panel pnl_FundsTrue;
    private TzLabel lbl_Result;
    private TzTextBox tb_Result;
    private TzButton btn_OK;
    private Panel tzPanel1;
    private TzButton btn_Cancel;
    private TzFRTreeType frTreeType;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="frTreeType">тип строк</param>
    /// <param name="treeRow">FCR строка</param>
    /// <param name="groupRow">Group строка</param>
    /// <param name="level">Уровень группы</param>
    public TzFormFCRGroup(TzFRTreeType frTreeType, TzFRTreeViewDataRow treeRow, TzFRGroupItemDataRow groupRow,
      int level)
    {
      this.frTreeType = frTreeType;
      // The form's title text ID depends on the tree type.
      TextID = (this.frTreeType == TzFRTreeType.FCR) ? 283008 : 283030;

      InitializeComponent();

      // An ID_FS_Row of -1 means there is no linked row, so the result section stays hidden and
      // every height is 55 px shorter, for example 275 instead of 330.
      bool isFcrRowAvailable = (treeRow[TzFRTreeViewFilter.ID_FS_Row].IntValue != -1);

      tb_Name.Text = treeRow[TzFRTreeViewFilter.Name].StringTrimValue;
      tb_Description.Text = treeRow[TzFRTreeViewFilter.Description].StringTrimValue;

      // The FCR type shows only name and description and returns before groupRow is read, so the
      // result section also stays hidden.
      if (this.frTreeType == TzFRTreeType.FCR)
      {
        Size = new Size(392, 240);
        line_Properties.Visible = pnl_FundsFalse.Visible = pnl_FundsTrue.Visible = chb_Funds.Visible = false;
        return;
      }

      chb_Funds.Checked = groupRow[TzFRGroupItemFilter.IsFunds].BooleanValue;

      // For top-level groups the funds checkbox is editable but neither value panel is shown.
      if (level == 0)
      {
        Size = (isFcrRowAvailable) ? new Size(392, 330) : new Size(392, 275);
        pnl_FundsFalse.Visible = pnl_FundsTrue.Visible = false;
      }
      else
      {
        // Nested groups lock the checkbox and show only the panel that matches it. For example,
        // level 1, unchecked, with a linked row gives 392x380.
        chb_Funds.Enabled = false;
        if (chb_Funds.Checked)
        {
          tb_Total.Text = groupRow[TzFRGroupItemFilter.Total].StringTrimValue;

          pnl_FundsFalse.Visible = false;
          Size = (isFcrRowAvailable) ? new Size(392, 360) : new Size(392, 305);
        }
        else
        {
          pnl_FundsTrue.Visible = false;
          tb_Increase.Text = groupRow[TzFRGroupItemFilter.Increase].StringTrimValue;
          tb_Decrease.Text = groupRow[TzFRGroupItemFilter.Decrease].StringTrimValue;
          Size = (isFcrRowAvailable) ? new Size(392, 380) : new Size(392, 325);
        }
      }

      if (isFcrRowAvailable)
      {
        // A positive balance type counts as debit and keeps the normal color, while zero or
        // negative shows red.
        bool isDebit = treeRow[TzFRTreeViewFrnFilter.ID_Base_Type_Balance].IntValue > 0;
        // Rounding to two places uses decimal's default to-even midpoint, so 2.345 becomes 2.34.
        tb_Result.Text = Math.Round(treeRow[TzFRTreeViewFrnFilter.TotalEndPeriod].DecimalValue, 2).ToString();
        tb_Result.ForeColor = (isDebit) ? SystemColors.WindowText : Color.Red;

        lbl_Result.Visible = tb_Result.Visible = line_Summary.Visible = true;
      }
    }

    public string StrName
    {
      get { return tb_Name.Text.Trim(); }
    }

    public string StrDescription
    {
      get { return tb_Description.Text.Trim(); }
    }

    public string StrDecrease
    {
      get { return tb_Decrease.Text.Trim(); }
    }

    public string StrIncrease
    {
      get { return tb_Increase.Text.Trim(); }
    }

    public string StrTotal
    {
      get { return tb_Total.Text.Trim(); }
    }

    /// <summary>
    /// For the FCR type the checkbox is never assigned, so this returns its designer state, which
    /// is unchecked.
    /// </summary>
    public bool IsFounds
    {
      get { return chb_Funds.Checked; }
    }

    public override bool IsConfigActive
    {
      get { return false; }
    }

    protected override void Localization()
    {
      base.Localization();

      // These replace the designer's zero text IDs, while the form's own TextID is set in the
      // constructor.
      btn_OK.TextID = 520000;
      btn_Cancel.TextID = 520001;
      lbl_Name.TextID = 283009;
      lbl_Description.TextID = 283010;

      lbl_FCRGroup.TextID = 283018;

      line_Detail.TextID = 283013;

      chb_Funds.TextID = 283020;

      lbl_Decrease.TextID = 283023;
      lbl_Increase.TextID = 283024;

      lbl_Total.TextID = 283026;

      line_Properties.TextID = 283027;

      line_Summary.TextID = 283028;

      lbl_Result.TextID = 283029;
    }

    /// <summary>
    /// Both funds panels sit at y 163 so that only one is visible at a time. The result controls
    /// start hidden and anchored to the bottom, so they follow the height chosen in the
    /// constructor.
    /// </summary>
    private void InitializeComponent()
    {
      line_Detail = new Line();
      tzPanel1 = new Panel();
      pnl_FundsTrue = new Panel();
      tb_Total = new TzTextBox();
      lbl_Total = new TzLabel();
      tb_Result = new TzTextBox();
      lbl_Result = new TzLabel();
      line_Summary = new Line();
      line_Properties = new Line();
      pnl_FundsFalse = new Panel();
      tb_Decrease = new TzTextBox();
      tb_Increase = new TzTextBox();
      lbl_Decrease = new TzLabel();
      lbl_Increase = new TzLabel();
      chb_Funds = new TzCheckBox();
      tb_Description = new TzTextBox();
      lbl_Name = new TzLabel();
      lbl_Description = new TzLabel();
      tb_Name = new TzTextBox();
      tzPanel3 = new TzPanel();
      lbl_FCRGroup = new TzLabel();
      tzPanel2 = new TzPanel();
      btn_OK = new TzButton();
      btn_Cancel = new TzButton();
      tzPanel1.SuspendLayout();
      pnl_FundsTrue.SuspendLayout();
      pnl_FundsFalse.SuspendLayout();
      tzPanel3.SuspendLayout();
      tzPanel2.SuspendLayout();
      SuspendLayout();
      // 
      // line_Detail
      // 
      line_Detail.Caption = "Group Detail";
      line_Detail.ForeColor = Color.Blue;
      line_Detail.LineColor = Color.LightGray;
      line_Detail.LineOrientation = LineOrientation.Horizontal;
      line_Detail.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      line_Detail.LineWidth = 1;
      line_Detail.Location = new Point(3, 6);
      line_Detail.Name = "line_Detail";
      line_Detail.Size = new Size(366, 18);
      line_Detail.TabIndex = 20;
      line_Detail.TabStop = false;
      line_Detail.Text = "Group Detail";
      line_Detail.TextID = 0;
      // 
      // tzPanel1
      // 
      tzPanel1.Controls.Add(pnl_FundsTrue);
      tzPanel1.Controls.Add(tb_Result);
      tzPanel1.Controls.Add(lbl_Result);
      tzPanel1.Controls.Add(line_Summary);
      tzPanel1.Controls.Add(line_Properties);
      tzPanel1.Controls.Add(pnl_FundsFalse);
      tzPanel1.Controls.Add(chb_Funds);
      tzPanel1.Controls.Add(line_Detail);
      tzPanel1.Controls.Add(tb_Description);
      tzPanel1.Controls.Add(lbl_Name);
      tzPanel1.Controls.Add(lbl_Description);
      tzPanel1.Controls.Add(tb_Name);
      tzPanel1.Dock = DockStyle.Fill;
      tzPanel1.Location = new Point(0, 33);
      tzPanel1.Name = "tzPanel1";
      tzPanel1.Size = new Size(386, 345);
      tzPanel1.TabIndex = 24;
      // 
      // pnl_FundsTrue
      // 
      pnl_FundsTrue.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      pnl_FundsTrue.Controls.Add(tb_Total);
      pnl_FundsTrue.Controls.Add(lbl_Total);
      pnl_FundsTrue.Location = new Point(4, 163);
      pnl_FundsTrue.Name = "pnl_FundsTrue";
      pnl_FundsTrue.Size = new Size(383, 29);
      pnl_FundsTrue.TabIndex = 22;
      // 
      // tb_Total
      // 
      tb_Total.AllowPaste = true;
      tb_Total.Location = new Point(118, 1);
      tb_Total.Name = "tb_Total";
      tb_Total.Size = new Size(248, 20);
      tb_Total.TabIndex = 7;
      // 
      // lbl_Total
      // 
      lbl_Total.AutoEllipsis = false;
      lbl_Total.AutoSize = true;
      lbl_Total.Location = new Point(0, 4);
      lbl_Total.Name = "lbl_Total";
      lbl_Total.Size = new Size(34, 13);
      lbl_Total.TabIndex = 2;
      lbl_Total.Text = "Total ";
      lbl_Total.TextID = 0;
      lbl_Total.TooltipText = "";
      // 
      // tb_Result
      // 
      tb_Result.AllowPaste = true;
      tb_Result.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
      tb_Result.BackColor = SystemColors.Window;
      tb_Result.Location = new Point(122, 313);
      tb_Result.Name = "tb_Result";
      tb_Result.ReadOnly = true;
      tb_Result.Size = new Size(94, 20);
      tb_Result.TabIndex = 27;
      tb_Result.TabStop = false;
      tb_Result.TextAlign = HorizontalAlignment.Right;
      tb_Result.Visible = false;
      // 
      // lbl_Result
      // 
      lbl_Result.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
      lbl_Result.AutoEllipsis = false;
      lbl_Result.AutoSize = true;
      lbl_Result.Location = new Point(4, 320);
      lbl_Result.Name = "lbl_Result";
      lbl_Result.Size = new Size(37, 13);
      lbl_Result.TabIndex = 26;
      lbl_Result.Text = "Result";
      lbl_Result.TextID = 0;
      lbl_Result.TooltipText = "";
      lbl_Result.Visible = false;
      // 
      // line_Summary
      // 
      line_Summary.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
      line_Summary.Caption = "Group Summary";
      line_Summary.ForeColor = Color.Blue;
      line_Summary.LineColor = Color.LightGray;
      line_Summary.LineOrientation = LineOrientation.Horizontal;
      line_Summary.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      line_Summary.LineWidth = 1;
      line_Summary.Location = new Point(4, 292);
      line_Summary.Name = "line_Summary";
      line_Summary.Size = new Size(366, 18);
      line_Summary.TabIndex = 25;
      line_Summary.TabStop = false;
      line_Summary.Text = "Group Summary";
      line_Summary.TextID = 0;
      line_Summary.Visible = false;
      // 
      // line_Properties
      // 
      line_Properties.Caption = "Additional Properties";
      line_Properties.ForeColor = Color.Blue;
      line_Properties.LineColor = Color.LightGray;
      line_Properties.LineOrientation = LineOrientation.Horizontal;
      line_Properties.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      line_Properties.LineWidth = 1;
      line_Properties.Location = new Point(7, 118);
      line_Properties.Name = "line_Properties";
      line_Properties.Size = new Size(366, 18);
      line_Properties.TabIndex = 24;
      line_Properties.TabStop = false;
      line_Properties.Text = "Additional Properties";
      line_Properties.TextID = 0;
      // 
      // pnl_FundsFalse
      // 
      pnl_FundsFalse.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      pnl_FundsFalse.Controls.Add(tb_Decrease);
      pnl_FundsFalse.Controls.Add(tb_Increase);
      pnl_FundsFalse.Controls.Add(lbl_Decrease);
      pnl_FundsFalse.Controls.Add(lbl_Increase);
      pnl_FundsFalse.Location = new Point(3, 163);
      pnl_FundsFalse.Name = "pnl_FundsFalse";
      pnl_FundsFalse.Size = new Size(383, 54);
      pnl_FundsFalse.TabIndex = 23;
      // 
      // tb_Decrease
      // 
      tb_Decrease.AllowPaste = true;
      tb_Decrease.Location = new Point(119, 29);
      tb_Decrease.Name = "tb_Decrease";
      tb_Decrease.Size = new Size(248, 20);
      tb_Decrease.TabIndex = 4;
      // 
      // tb_Increase
      // 
      tb_Increase.AllowPaste = true;
      tb_Increase.Location = new Point(119, 1);
      tb_Increase.Name = "tb_Increase";
      tb_Increase.Size = new Size(248, 20);
      tb_Increase.TabIndex = 3;
      // 
      // lbl_Decrease
      // 
      lbl_Decrease.AutoEllipsis = false;
      lbl_Decrease.AutoSize = true;
      lbl_Decrease.Location = new Point(1, 32);
      lbl_Decrease.Name = "lbl_Decrease";
      lbl_Decrease.Size = new Size(53, 13);
      lbl_Decrease.TabIndex = 1;
      lbl_Decrease.Text = "Decrease";
      lbl_Decrease.TextID = 0;
      lbl_Decrease.TooltipText = "";
      // 
      // lbl_Increase
      // 
      lbl_Increase.AutoEllipsis = false;
      lbl_Increase.AutoSize = true;
      lbl_Increase.Location = new Point(1, 4);
      lbl_Increase.Name = "lbl_Increase";
      lbl_Increase.Size = new Size(48, 13);
      lbl_Increase.TabIndex = 0;
      lbl_Increase.Text = "Increase";
      lbl_Increase.TextID = 0;
      lbl_Increase.TooltipText = "";
      // 
      // chb_Funds
      // 
      chb_Funds.AutoSize = true;
      chb_Funds.Location = new Point(7, 140);
      chb_Funds.Name = "chb_Funds";
      chb_Funds.Size = new Size(55, 17);
      chb_Funds.TabIndex = 21;
      chb_Funds.TabStop = false;
      chb_Funds.Text = "Funds";
      chb_Funds.TextID = 0;
      chb_Funds.UseVisualStyleBackColor = true;
      // 
      // tb_Description
      // 
      tb_Description.AllowPaste = true;
      tb_Description.Location = new Point(122, 73);
      tb_Description.Multiline = true;
      tb_Description.Name = "tb_Description";
      tb_Description.Size = new Size(248, 39);
      tb_Description.TabIndex = 4;
      // 
      // lbl_Name
      // 
      lbl_Name.AutoEllipsis = false;
      lbl_Name.AutoSize = true;
      lbl_Name.Location = new Point(4, 32);
      lbl_Name.Name = "lbl_Name";
      lbl_Name.Size = new Size(35, 13);
      lbl_Name.TabIndex = 1;
      lbl_Name.Text = "Name";
      lbl_Name.TextID = 0;
      lbl_Name.TooltipText = "";
      // 
      // lbl_Description
      // 
      lbl_Description.AutoEllipsis = false;
      lbl_Description.AutoSize = true;
      lbl_Description.Location = new Point(4, 88);
      lbl_Description.Name = "lbl_Description";
      lbl_Description.Size = new Size(60, 13);
      lbl_Description.TabIndex = 3;
      lbl_Description.Text = "Description";
      lbl_Description.TextID = 0;
      lbl_Description.TooltipText = "";
      // 
      // tb_Name
      // 
      tb_Name.AllowPaste = true;
      tb_Name.Location = new Point(122, 28);
      tb_Name.Name = "tb_Name";
      tb_Name.Size = new Size(248, 20);
      tb_Name.TabIndex = 2;
      // 
      // tzPanel3
      // 
      tzPanel3.BorderStyle = BorderStyle.FixedSingle;
      tzPanel3.Controls.Add(lbl_FCRGroup);
      tzPanel3.Dock = DockStyle.Top;
      tzPanel3.Location = new Point(0, 0);
      tzPanel3.Name = "tzPanel3";
      tzPanel3.Size = new Size(386, 33);
      tzPanel3.TabIndex = 26;
      // 
      // lbl_FCRGroup
      // 
      lbl_FCRGroup.AutoEllipsis = false;
      lbl_FCRGroup.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
      lbl_FCRGroup.ForeColor = SystemColors.ControlText;
      lbl_FCRGroup.Location = new Point(3, 4);
      lbl_FCRGroup.Name = "lbl_FCRGroup";
      lbl_FCRGroup.Size = new Size(373, 20);
      lbl_FCRGroup.TabIndex = 17;
      lbl_FCRGroup.Text = "FCR Group";
      lbl_FCRGroup.TextAlign = ContentAlignment.MiddleLeft;
      lbl_FCRGroup.TextID = 0;
      lbl_FCRGroup.TooltipText = "";
      // 
      // tzPanel2
      // 
      tzPanel2.BorderStyle = BorderStyle.FixedSingle;
      tzPanel2.Controls.Add(btn_OK);
      tzPanel2.Controls.Add(btn_Cancel);
      tzPanel2.Dock = DockStyle.Bottom;
      tzPanel2.Location = new Point(0, 378);
      tzPanel2.Name = "tzPanel2";
      tzPanel2.Size = new Size(386, 46);
      tzPanel2.TabIndex = 25;
      // 
      // btn_OK
      // 
      btn_OK.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
      btn_OK.BackColor = SystemColors.Control;
      btn_OK.DialogResult = DialogResult.OK;
      btn_OK.Location = new Point(186, 9);
      btn_OK.Name = "btn_OK";
      btn_OK.Size = new Size(75, 23);
      btn_OK.TabIndex = 11;
      btn_OK.Text = "OK";
      btn_OK.TextID = 0;
      btn_OK.TooltipText = "";
      btn_OK.UseVisualStyleBackColor = true;
      // 
      // btn_Cancel
      // 
      btn_Cancel.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
      btn_Cancel.BackColor = SystemColors.Control;
      btn_Cancel.DialogResult = DialogResult.Cancel;
      btn_Cancel.Location = new Point(286, 9);
      btn_Cancel.Name = "btn_Cancel";
      btn_Cancel.Size = new Size(75, 23);
      btn_Cancel.TabIndex = 12;
      btn_Cancel.Text = "Cancel";
      btn_Cancel.TextID = 0;
      btn_Cancel.TooltipText = "";
      btn_Cancel.UseVisualStyleBackColor = true;
      // 
      // TzFormFCRGroup
      // 
      AcceptButton = btn_OK;
      BackColor = Color.FromArgb(((int) (((byte) (254)))), ((int) (((byte) (255)))), ((int) (((byte) (239)))));
      CancelButton = btn_Cancel;
      ClientSize = new Size(386, 424);
      Controls.Add(tzPanel1);
      Controls.Add(tzPanel3);
      Controls.Add(tzPanel2);
      FormBorderStyle = FormBorderStyle.FixedSingle;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "TzFormFCRGroup";
      StartPosition = FormStartPosition.CenterParent;
      UseSchemaBackColor = false;
      tzPanel1.ResumeLayout(false);
      tzPanel1.PerformLayout();
      pnl_FundsTrue.ResumeLayout(false);
      pnl_FundsTrue.PerformLayout();
      pnl_FundsFalse.ResumeLayout(false);
      pnl_FundsFalse.PerformLayout();
      tzPanel3.ResumeLayout(false);
      tzPanel2.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
