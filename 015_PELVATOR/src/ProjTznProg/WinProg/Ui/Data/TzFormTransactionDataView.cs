/*
 * Adds a record selection mode to the data view editor: either all records or only the first N.
 * OnInitFields reads the data view's TopValue and picks the mode by whether it is positive, and
 * OnApplyChanges writes the count back, or 0 for all records. Both radio buttons share one handler
 * that calls SetMode, which enables the count controls and lifts the count to the minimum.
 */
using System;
using System.Data;
using System.Windows.Forms;

using combit.Reporting;

using IxtaVik;

using PelriDor;

namespace PelvaTor
{
  public class TzFormTransactionDataView : TzFormDataView
  {
    protected TzGroupBox gb_SelectionMode;

    protected TzLabel lbl_Records;
    protected TzTextBox deb_topValue;
    protected TzRadioButton rb_Top;
    protected TzRadioButton rb_All;

    /// <summary>
    /// SetMode applies this floor whenever top mode is on, so a stored TopValue of 5 is shown as 10
    /// when the form opens.
    /// </summary>
    const int minTopValue = 10; // Min value for top records mode in order to prevent performance issues

    public override TzHelpTopic HelpTopic
    {
      get { return TzHelpTopic.qda_dataviews; }
    }

    public TzFormTransactionDataView() : base()
    {
      
    }

    public TzFormTransactionDataView(TzDataViewManager manager) : base(manager)
    {

    }
      
    protected override void InitForm()
    {
      base.InitForm();

      InitializeComponent();
    }

    protected override void OnInitFields()
    {
      base.OnInitFields();

      deb_topValue.IntValue = m_dataViewManager.DataView.TopValue;

      // A TopValue of 0 or below selects All, while 25 selects Top and shows 25.
      SetMode(deb_topValue.IntValue > 0);
    }

    protected override void OnApplyChanges()
    {
      base.OnApplyChanges();

      // Writing 0 for All is the value OnInitFields reads back as the all-records mode.
      if (rb_Top.Checked)
        m_dataViewManager.DataView.TopValue = deb_topValue.IntValue;
      else
        m_dataViewManager.DataView.TopValue = 0;
    }

    protected override void RefreshButtonsEnabled()
    {
      base.RefreshButtonsEnabled();

      // Save stays enabled whatever the base refresh decided.
      m_tbtnSave.Enabled = true;      
    }

    protected override void Localization()
    {
      base.Localization();

      gb_SelectionMode.TextID = 255712;

      rb_All.TextID = 255713;
      rb_Top.TextID = 255714;
      lbl_Records.TextID = 255715;
        
    }

    private void SetMode(bool isTop)
    {
      deb_topValue.Enabled = isTop;
      lbl_Records.Enabled = isTop;

      rb_Top.Checked = isTop;
      rb_All.Checked = !isTop;

      // The floor applies only in top mode; in all mode the value is kept and the box is disabled.
      if (rb_Top.Checked && deb_topValue.IntValue < minTopValue)
      {
        deb_topValue.IntValue = minTopValue;
      }
    }

    /// <summary>
    /// Both radio buttons raise this handler, and it always reads rb_Top, so the state is the same
    /// whichever button fires.
    /// </summary>
    private void rb_Top_CheckedChanged(object sender, EventArgs e)
    {
      SetMode(rb_Top.Checked);
    }

    private void InitializeComponent()
    {
      this.gb_SelectionMode = new TzGroupBox();
      this.lbl_Records = new TzLabel();
      this.deb_topValue = new TzTextBox();
      this.rb_Top = new TzRadioButton();
      this.rb_All = new TzRadioButton();

      this.pnVisButtons.SuspendLayout();
      this.panel_Top.SuspendLayout();
      this.pn_OrderButtons.SuspendLayout();
      this.pn_FilterButtons.SuspendLayout();
      this.tb_Properties.SuspendLayout();
      this.tp_Order.SuspendLayout();
      this.tp_Visible.SuspendLayout();
      this.tp_Filters.SuspendLayout();
      this.gb_SelectionMode.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel_Top
      // 
      this.panel_Top.Controls.Add(this.gb_SelectionMode);
      this.panel_Top.Controls.SetChildIndex(this.tb_Name, 0);
      this.panel_Top.Controls.SetChildIndex(this.tb_comments, 0);
      this.panel_Top.Controls.SetChildIndex(this.lbl_Name, 0);
      this.panel_Top.Controls.SetChildIndex(this.lbl_Comment, 0);
      this.panel_Top.Controls.SetChildIndex(this.tzLine, 0);
      this.panel_Top.Controls.SetChildIndex(this.gb_SelectionMode, 0);

      this.lbl_Name.Text = "";
      this.lbl_Name.TextID = 255501;
      // 
      // lbl_Comment
      // 
      this.lbl_Comment.Text = "";
      this.lbl_Comment.TextID = 255502;
      // 
      // btnSelectAll
      // 
      this.btnSelectAll.Text = "";
      this.btnSelectAll.TextID = 255506;
      // 
      // btnClearAll
      // 
      this.btnClearAll.Text = "";
      this.btnClearAll.TextID = 255505;
      
      // 
      // tb_Properties
      // 

      this.tb_Properties.Size = new System.Drawing.Size(792, 448);
      // 
      // tp_Order
      // 
      this.tp_Order.Size = new System.Drawing.Size(776, 416);
      this.tp_Order.Text = "";
      // 
      // tp_Visible
      // 
      this.tp_Visible.Size = new System.Drawing.Size(776, 416);
      this.tp_Visible.Text = "";
      // 
      // tp_Filters
      // 
      this.tp_Filters.Text = "";
      // 
      // btn_EnableAll
      // 
      this.btn_EnableAll.Text = "";
      this.btn_EnableAll.TextID = 255504;
      // 
      // btn_DisableAll
      // 
      this.btn_DisableAll.Text = "";
      this.btn_DisableAll.TextID = 255503;

      // 
      // tzLine
      // 
      this.tzLine.Size = new System.Drawing.Size(779, 8);
      // 
      // rb_ASC
      // 
      this.rb_ASC.Text = "";
      this.rb_ASC.TextID = 255507;
      // 
      // rb_DESC
      // 
      this.rb_DESC.Text = "";
      this.rb_DESC.TextID = 255508;
      // 
      // gb_SelectionMode
      // 
      this.gb_SelectionMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gb_SelectionMode.Controls.Add(this.lbl_Records);
      this.gb_SelectionMode.Controls.Add(this.deb_topValue);
      this.gb_SelectionMode.Controls.Add(this.rb_Top);
      this.gb_SelectionMode.Controls.Add(this.rb_All);
      this.gb_SelectionMode.Location = new System.Drawing.Point(391, 42);
      this.gb_SelectionMode.Name = "gb_SelectionMode";
      this.gb_SelectionMode.Size = new System.Drawing.Size(393, 56);
      this.gb_SelectionMode.TabIndex = 10;
      this.gb_SelectionMode.TabStop = false;
      this.gb_SelectionMode.Text = "Selection Mode";
      // 
      // lbl_Records
      // 
      this.lbl_Records.AutoEllipsis = false;
      this.lbl_Records.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_Records.Location = new System.Drawing.Point(299, 23);
      this.lbl_Records.Name = "lbl_Records";
      this.lbl_Records.Size = new System.Drawing.Size(100, 24);
      this.lbl_Records.TabIndex = 3;
      this.lbl_Records.Text = "Records";
      this.lbl_Records.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Records.TextID = 0;
      this.lbl_Records.TooltipText = "";
      // 
      // deb_topValue
      // 
      this.deb_topValue.AllowPaste = true;
      this.deb_topValue.InputType = TzInputType.TYPE_INT;
      this.deb_topValue.Location = new System.Drawing.Point(231, 23);
      this.deb_topValue.Name = "deb_topValue";
      this.deb_topValue.Size = new System.Drawing.Size(56, 20);
      this.deb_topValue.TabIndex = 2;
      this.deb_topValue.Text = "0";
      this.deb_topValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // rb_Top
      // 
      this.rb_Top.Location = new System.Drawing.Point(161, 18);
      this.rb_Top.Name = "rb_Top";
      this.rb_Top.Size = new System.Drawing.Size(64, 27);
      this.rb_Top.TabIndex = 1;
      this.rb_Top.Text = "Top";
      this.rb_Top.TextID = 0;
      this.rb_Top.CheckedChanged += new System.EventHandler(this.rb_Top_CheckedChanged);
      // 
      // rb_All
      // 
      this.rb_All.Location = new System.Drawing.Point(77, 19);
      this.rb_All.Name = "rb_All";
      this.rb_All.Size = new System.Drawing.Size(64, 26);
      this.rb_All.TabIndex = 0;
      this.rb_All.Text = "All";
      this.rb_All.TextID = 0;
      this.rb_All.CheckedChanged += new System.EventHandler(this.rb_Top_CheckedChanged);
      // 
      // TzFormTransactionDataView
      // 
      this.ClientSize = new System.Drawing.Size(792, 566);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "TzFormTransactionDataView";
      this.Text = "";
      this.TextID = 255500;
      this.pnVisButtons.ResumeLayout(false);
      this.panel_Top.ResumeLayout(false);
      this.panel_Top.PerformLayout();
      this.pn_OrderButtons.ResumeLayout(false);
      this.pn_FilterButtons.ResumeLayout(false);
      this.tb_Properties.ResumeLayout(false);
      this.tp_Order.ResumeLayout(false);
      this.tp_Visible.ResumeLayout(false);
      this.tp_Filters.ResumeLayout(false);
      this.gb_SelectionMode.ResumeLayout(false);
      this.gb_SelectionMode.PerformLayout();
      this.ResumeLayout(false);

    }

  }
}
