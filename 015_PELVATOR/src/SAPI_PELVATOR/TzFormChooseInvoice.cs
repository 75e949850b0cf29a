/*
 * Dialog that lets the user pick one invoice from a read-only grid and exposes the picked row
 * through InvoiceInfo. InitForm builds the controls with grid configuration switched off. The
 * constructor then sets the grid's currency, role and invoice filter from the mode, and in Order
 * mode tries to preselect a matching invoice. Only after that does it turn configuration on and
 * load it. DoneForm saves that configuration when the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  /// <summary>
  /// Form for choosing invoice
  /// </summary>
  public class TzFormChooseInvoice : TzForm
  {
    private TzButton btn_OK;
    private TzButton btn_Cancel;
    private PelvaTor.TzGridInvoice dg_InvoiceChoose;
	private Panel3D panel;

    /// <summary>
    /// Row with information for selected invoice
    /// </summary>
    public TzInvoiceDataRow InvoiceInfo
    {
      get
      {
        // Null when no row is selected or when the selected row's Tag is not an invoice row.
        return dg_InvoiceChoose.SelectedRow?.Tag as TzInvoiceDataRow;
      }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="currencyFID">currency</param>
    public TzFormChooseInvoice(int currencyFID, Guid invoiceFID, int partyNum, decimal toPay, TzPersonRole role, ChooseInvoiceMode mode)
    {
      // Everything here relies on InitForm having already run, since InitializeComponent is what
      // creates the grid.
      dg_InvoiceChoose.AllowFiltering = true;
      dg_InvoiceChoose.CanSearch = true;
      dg_InvoiceChoose.CurrencyFID = currencyFID;
      dg_InvoiceChoose.PersonRole = role;
      dg_InvoiceChoose.Dock = System.Windows.Forms.DockStyle.Fill;
      // Only StandingOrder and Order call Init here, so in any other mode the grid gets no Init
      // call from this constructor.
      if (mode == ChooseInvoiceMode.StandingOrder)
      {
        dg_InvoiceChoose.Init("grid_ChooseInvoice_All", mode, TzInvoiceSelectEnum.AllType);
      }
      else if (mode == ChooseInvoiceMode.Order)
      {
        dg_InvoiceChoose.Init("grid_ChooseInvoice_NotConfirmedOpen", mode, TzInvoiceSelectEnum.NotConfirmedOpenProforma);
        // Preselection first tries the exact invoice id; if that fails, it falls back to matching
        // the party number together with the amount to pay.
        if (!dg_InvoiceChoose.SelectInvoiceByFID(invoiceFID))
        {
          dg_InvoiceChoose.SelectInvoiceByPartyNumAndBalanceFC(partyNum, toPay);
        }
      }

      // Configuration is enabled only now, so the saved layout is loaded after Init has set up the
      // grid.
      dg_InvoiceChoose.ConfigActive = true;
      dg_InvoiceChoose.LoadConfig(false);
    }

    /// <summary>
    /// Init all controls and data
    /// </summary>
    protected override void InitForm()
    {
      base.InitForm();
      InitializeComponent();
      // Kept off while the constructor configures the grid.
      dg_InvoiceChoose.ConfigActive = false;
    }

    protected override void DoneForm()
    {
      dg_InvoiceChoose.SaveConfig(false);
      base.DoneForm();
    }

    protected override void Localization()
    {
      base.Localization();
      this.TextID = 117000;
      this.btn_OK.TextID = 117001;
      this.btn_Cancel.TextID = 520001;
    }

    /// <summary>
    /// Confirming selected invoice on double click
    /// </summary>
    private void dg_Invoice_MouseDoubleClicked(object sender, EventArgs e)
    {
      // A double-click closes the dialog with OK only when a row is selected.
      if (this.dg_InvoiceChoose.SelectedRow != null)
        this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// When selected invoice was changed
    /// </summary>
    private void dg_Invoice_SelectedIndexChanged(PelriDor.TzRow row)
    {
      // Keeps OK disabled while nothing is selected, matching its disabled start in the designer.
      btn_OK.Enabled = this.dg_InvoiceChoose.SelectedRow != null;
    }

    #region Windows Form Designer Generated Code

    private void InitializeComponent()
    {
      this.btn_OK = new PelriDor.TzButton();
      this.btn_Cancel = new PelriDor.TzButton();
      this.panel = new PelriDor.Panel3D();
      this.dg_InvoiceChoose = new PelvaTor.TzGridInvoice();
      this.panel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dg_InvoiceChoose)).BeginInit();
      this.SuspendLayout();
      // 
      // btn_OK
      // 
      this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
      this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btn_OK.Enabled = false;
      this.btn_OK.Location = new System.Drawing.Point(568, 7);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(108, 23);
      this.btn_OK.TabIndex = 0;
      this.btn_OK.Text = "OK";
      this.btn_OK.TextID = 0;
      this.btn_OK.TooltipText = "";
      this.btn_OK.UseVisualStyleBackColor = false;
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(680, 7);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(108, 23);
      this.btn_Cancel.TabIndex = 1;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = false;
      // 
      // panel
      // 
      this.panel.Controls.Add(this.btn_Cancel);
      this.panel.Controls.Add(this.btn_OK);
      this.panel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel.Location = new System.Drawing.Point(0, 298);
      this.panel.Name = "panel";
      this.panel.Size = new System.Drawing.Size(800, 36);
      this.panel.TabIndex = 2;
      // 
      // dg_InvoiceChoose
      // 
      this.dg_InvoiceChoose.ActivateFirstCellOnEnter = true;
      this.dg_InvoiceChoose.AllowDelete = false;
      this.dg_InvoiceChoose.AllowDrop = true;
      this.dg_InvoiceChoose.AllowFiltering = true;
      this.dg_InvoiceChoose.AllowMultiSelect = true;
      this.dg_InvoiceChoose.BackColor = System.Drawing.Color.White;
      this.dg_InvoiceChoose.BorderColor = System.Drawing.Color.Black;
      this.dg_InvoiceChoose.CanAddNewRow = false;
      this.dg_InvoiceChoose.CanSearch = false;
      this.dg_InvoiceChoose.ColumnBackColor = System.Drawing.Color.LightGray;
      this.dg_InvoiceChoose.ConfigActive = false;
      this.dg_InvoiceChoose.ConfirmDelete = false;
      this.dg_InvoiceChoose.CopyCellVisibleWhenCreateNewRow = false;
      this.dg_InvoiceChoose.CurrencyFID = -1;
      this.dg_InvoiceChoose.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      this.dg_InvoiceChoose.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dg_InvoiceChoose.DoNotShowCaptionCreateNewRow = false;
      this.dg_InvoiceChoose.FirstVisibleRowNumber = 0;
      this.dg_InvoiceChoose.LineColor = System.Drawing.Color.LightGray;
      this.dg_InvoiceChoose.Location = new System.Drawing.Point(0, 0);
      this.dg_InvoiceChoose.Name = "dg_InvoiceChoose";
      this.dg_InvoiceChoose.ReadOnly = true;
      this.dg_InvoiceChoose.RowsCount = 0;
      this.dg_InvoiceChoose.RowsCountToSendRequest = 5;
      this.dg_InvoiceChoose.ShowExportExcel = true;
      this.dg_InvoiceChoose.Size = new System.Drawing.Size(800, 298);
      this.dg_InvoiceChoose.Sortable = true;
      this.dg_InvoiceChoose.TabIndex = 3;
      this.dg_InvoiceChoose.UnFocusedSelectedColor = System.Drawing.Color.Gray;
      this.dg_InvoiceChoose.VirtualSorting = false;
      this.dg_InvoiceChoose.MouseDoubleClicked += new System.EventHandler(this.dg_Invoice_MouseDoubleClicked);
      this.dg_InvoiceChoose.SelectedIndexChanged += new PelriDor.RowEventHandler(this.dg_Invoice_SelectedIndexChanged);
      // 
      // TzFormChooseInvoice
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(800, 334);
      this.Controls.Add(this.dg_InvoiceChoose);
      this.Controls.Add(this.panel);
      this.MinimizeBox = false;
      this.Name = "TzFormChooseInvoice";
      this.ShowInTaskbar = false;
      this.Text = "Choose Invoice";
      this.panel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dg_InvoiceChoose)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

  }

}
