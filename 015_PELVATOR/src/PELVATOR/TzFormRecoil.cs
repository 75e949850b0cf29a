/*
 * A dialog with a transaction grid docked at the top and OK and Cancel buttons at the bottom
 * right. InitForm builds the controls after the base setup, and ShowFilter opens a
 * TzFormRecoilFilter modally, owned by this form.
 */
using System.Drawing;
using System.Windows.Forms;
using PelriDor;

namespace PelvaTor
{
  public class TzFormRecoil : TzForm
  {
    private TzGrid dg_Transaction;
    private TzButton btn_OK;
    private TzButton btn_Cancel;
    public TzFormRecoil() : base()
    {
    }


    public void ShowFilter()
    {
      TzFormRecoilFilter form = new TzFormRecoilFilter();
      form.ShowDialog(this);
    }

    protected override void InitForm()
    {
      base.InitForm();

      InitializeComponent();
    } // InitForm


    protected override void DoneForm()
    {
      base.DoneForm();
    } // DoneForm


    protected override void Localization()
    {
      base.Localization();
      // The form and both buttons get the same text ID 999 here.
      TextID = 999;
        btn_OK.TextID = 999;
        btn_Cancel.TextID = 999;
    } // Localization

    private void InitializeComponent()
    {
      this.dg_Transaction = new PelriDor.TzGrid();
      this.btn_OK = new PelriDor.TzButton();
      this.btn_Cancel = new PelriDor.TzButton();
      this.SuspendLayout();
      // 
      // dg_Transaction
      // 
      this.dg_Transaction.ActivateFirstCellOnEnter = true;
      this.dg_Transaction.AllowDelete = false;
      this.dg_Transaction.AllowDrop = true;
      this.dg_Transaction.AllowFiltering = true;
      this.dg_Transaction.AllowMultiSelect = true;
      this.dg_Transaction.BackColor = System.Drawing.Color.White;
      this.dg_Transaction.CanAddNewRow = true;
      this.dg_Transaction.CanSearch = false;
      this.dg_Transaction.ColumnBackColor = System.Drawing.Color.LightGray;
      this.dg_Transaction.ConfigActive = true;
      this.dg_Transaction.ConfirmDelete = true;
      this.dg_Transaction.CopyCellVisibleWhenCreateNewRow = false;
      this.dg_Transaction.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      this.dg_Transaction.Dock = System.Windows.Forms.DockStyle.Top;
      this.dg_Transaction.DoNotShowCaptionCreateNewRow = false;
      this.dg_Transaction.FirstVisibleRowNumber = 0;
      this.dg_Transaction.LineColor = System.Drawing.Color.LightGray;
      this.dg_Transaction.Location = new System.Drawing.Point(0, 0);
      this.dg_Transaction.Name = "dg_Transaction";
      this.dg_Transaction.ReadOnly = false;
      this.dg_Transaction.RowsCount = 0;
      this.dg_Transaction.RowsCountToSendRequest = 5;
      this.dg_Transaction.ShowExportExcel = true;
      this.dg_Transaction.Size = new System.Drawing.Size(576, 176);
      this.dg_Transaction.Sortable = true;
      this.dg_Transaction.TabIndex = 0;
      this.dg_Transaction.UnFocusedSelectedColor = System.Drawing.Color.Gray;
      this.dg_Transaction.VirtualSorting = false;
      // 
      // btn_OK
      // 
      this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
      this.btn_OK.Location = new System.Drawing.Point(392, 280);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(75, 23);
      this.btn_OK.TabIndex = 1;
      this.btn_OK.Text = "OK";
      this.btn_OK.TextID = 0;
      this.btn_OK.TooltipText = "";
      this.btn_OK.UseVisualStyleBackColor = false;
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.Location = new System.Drawing.Point(480, 280);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
      this.btn_Cancel.TabIndex = 2;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = false;
      // 
      // TzFormRecoil
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(576, 318);
      this.Controls.Add(this.btn_Cancel);
      this.Controls.Add(this.btn_OK);
      this.Controls.Add(this.dg_Transaction);
      this.Name = "TzFormRecoil";
      this.Text = "TzFormRecoil";
      this.ResumeLayout(false);

    }
  }
}
