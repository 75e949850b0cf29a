/*
 * Reuses the transaction data view form with a posting manager. InitForm runs the base layout
 * first, then this layout pass resizes the inherited panels and tabs.
 */
using System.ComponentModel;
using System.Windows.Forms;

using combit.Reporting;

using IxtaVik;

using PelriDor;

namespace PelvaTor
{
  public class TzFormVirtualDataView : TzFormTransactionDataView
  {    
    public TzFormVirtualDataView() : base()
    {
      
    }

    public TzFormVirtualDataView(TzPostingDVManager manager) : base(manager)
    {

    }

    protected override void InitForm()
    {
      base.InitForm();

      InitializeComponent();
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(TzFormVirtualDataView));
      this.pnVisButtons.SuspendLayout();
      this.panel_Top.SuspendLayout();
      this.pn_OrderButtons.SuspendLayout();
      this.pn_FilterButtons.SuspendLayout();
      this.tb_Properties.SuspendLayout();
      this.tp_Order.SuspendLayout();
      this.tp_Visible.SuspendLayout();
      this.tp_Filters.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnVisible
      // 
      this.pnVisible.Size = new System.Drawing.Size(672, 432);
      // 
      // pnVisButtons
      // 
      this.pnVisButtons.Location = new System.Drawing.Point(672, 0);
      this.pnVisButtons.Size = new System.Drawing.Size(112, 432);
      // 
      // panel_Top
      // 
      this.panel_Top.Size = new System.Drawing.Size(792, 106);
      // 
      // pn_Ordering
      // 
      this.pn_Ordering.Size = new System.Drawing.Size(672, 432);
      // 
      // pn_OrderButtons
      // 
      this.pn_OrderButtons.Location = new System.Drawing.Point(672, 0);
      this.pn_OrderButtons.Size = new System.Drawing.Size(112, 432);
      // 
      // pn_Filters
      // 
      this.pn_Filters.Size = new System.Drawing.Size(672, 432);
      // 
      // pn_FilterButtons
      // 
      this.pn_FilterButtons.Size = new System.Drawing.Size(112, 432);

      // 
      // lbl_Name
      // 
      this.lbl_Name.Text = "";
      // 
      // lbl_Comment
      // 
      this.lbl_Comment.Text = "";
      // 
      // btnSelectAll
      // 
      this.btnSelectAll.Text = "";
      // 
      // btnClearAll
      // 
      this.btnClearAll.Text = "";

      // 
      // tb_Properties
      // 
      this.tb_Properties.Location = new System.Drawing.Point(0, 106);
      this.tb_Properties.Size = new System.Drawing.Size(792, 460);
      // 
      // tp_Order
      // 
      this.tp_Order.Size = new System.Drawing.Size(784, 432);
      this.tp_Order.Text = "";
      // 
      // tp_Visible
      // 
      this.tp_Visible.Size = new System.Drawing.Size(784, 432);
      this.tp_Visible.Text = "";
      // 
      // tp_Filters
      // 
      this.tp_Filters.Size = new System.Drawing.Size(784, 432);
      this.tp_Filters.Text = "";
      // 
      // tb_Name
      // 
      this.tb_Name.Size = new System.Drawing.Size(277, 20);
      // 
      // tb_comments
      // 
      this.tb_comments.Size = new System.Drawing.Size(277, 20);

      // 
      // btn_EnableAll
      // 
      this.btn_EnableAll.Text = "";
      // 
      // btn_DisableAll
      // 
      this.btn_DisableAll.Text = "";

      // 
      // rb_ASC
      // 
      this.rb_ASC.Text = "";
      // 
      // rb_DESC
      // 
      this.rb_DESC.Text = "";

      // 
      // TzFormVirtualDataView
      // 
      this.ClientSize = new System.Drawing.Size(792, 566);
      this.Name = "TzFormVirtualDataView";
      this.Text = "";
      this.TextID = 999;
      this.pnVisButtons.ResumeLayout(false);
      this.panel_Top.ResumeLayout(false);
      this.panel_Top.PerformLayout();
      this.pn_OrderButtons.ResumeLayout(false);
      this.pn_FilterButtons.ResumeLayout(false);
      this.tb_Properties.ResumeLayout(false);
      this.tp_Order.ResumeLayout(false);
      this.tp_Visible.ResumeLayout(false);
      this.tp_Filters.ResumeLayout(false);
      this.ResumeLayout(false);

    }

  }
}
