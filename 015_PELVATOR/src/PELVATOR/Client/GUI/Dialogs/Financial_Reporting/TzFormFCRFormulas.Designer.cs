using PelvaTor.Controls;
using PelriDor;
namespace PelvaTor
{
  partial class TzFormFCRFormulas
  {
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormFCRFormulas));
      this.btn_OK = new PelriDor.TzButton();
      this.btn_Cancel = new PelriDor.TzButton();
      this.lbl_Name = new PelriDor.TzLabel();
      this.lbl_Description = new PelriDor.TzLabel();
      this.tb_Name = new PelriDor.TzTextBox();
      this.tb_Description = new PelriDor.TzTextBox();
      this.lbl_FormulaType = new PelriDor.TzLabel();
      this.tb_Formula = new PelvaTor.Controls.TzScriptTextBox();
      this.cmb_FormulaType = new PelriDor.TzComboBox();
      this.tb_FormulaErrors = new PelriDor.TzTextBox();
      this.line1 = new PelriDor.Line();
      this.tzPanel1 = new System.Windows.Forms.Panel();
      this.line_Type = new PelriDor.Line();
      this.rb_Credit = new PelriDor.TzRadioButton();
      this.rb_Debit = new PelriDor.TzRadioButton();
      this.line_Errors = new PelriDor.Line();
      this.line_Formula = new PelriDor.Line();
      this.line_Detail = new PelriDor.Line();
      this.lbl_Result = new PelriDor.TzLabel();
      this.lbl_FCRFormula = new PelriDor.TzLabel();
      this.tzPanel2 = new PelriDor.TzPanel();
      this.tzLabel2 = new PelriDor.TzLabel();
      this.tzPanel3 = new PelriDor.TzPanel();
      this.tzLabel1 = new PelriDor.TzLabel();
      this.tzPanel1.SuspendLayout();
      this.tzPanel2.SuspendLayout();
      this.tzPanel3.SuspendLayout();
      this.SuspendLayout();
      // 
      // btn_OK
      // 
      this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
      this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btn_OK.Location = new System.Drawing.Point(453, 11);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(75, 23);
      this.btn_OK.TabIndex = 11;
      this.btn_OK.Text = "OK";
      this.btn_OK.TextID = 0;
      this.btn_OK.TooltipText = "";
      this.btn_OK.UseVisualStyleBackColor = true;
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(553, 11);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
      this.btn_Cancel.TabIndex = 12;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = true;
      // 
      // lbl_Name
      // 
      this.lbl_Name.AutoEllipsis = false;
      this.lbl_Name.AutoSize = true;
      this.lbl_Name.Location = new System.Drawing.Point(4, 32);
      this.lbl_Name.Name = "lbl_Name";
      this.lbl_Name.Size = new System.Drawing.Size(35, 13);
      this.lbl_Name.TabIndex = 1;
      this.lbl_Name.Text = "Name";
      this.lbl_Name.TextID = 0;
      this.lbl_Name.TooltipText = "";
      // 
      // lbl_Description
      // 
      this.lbl_Description.AutoEllipsis = false;
      this.lbl_Description.AutoSize = true;
      this.lbl_Description.Location = new System.Drawing.Point(4, 88);
      this.lbl_Description.Name = "lbl_Description";
      this.lbl_Description.Size = new System.Drawing.Size(60, 13);
      this.lbl_Description.TabIndex = 3;
      this.lbl_Description.Text = "Description";
      this.lbl_Description.TextID = 0;
      this.lbl_Description.TooltipText = "";
      // 
      // tb_Name
      // 
      this.tb_Name.AllowPaste = true;
      this.tb_Name.Location = new System.Drawing.Point(95, 28);
      this.tb_Name.Name = "tb_Name";
      this.tb_Name.Size = new System.Drawing.Size(172, 20);
      this.tb_Name.TabIndex = 2;
      // 
      // tb_Description
      // 
      this.tb_Description.AllowPaste = true;
      this.tb_Description.Location = new System.Drawing.Point(95, 73);
      this.tb_Description.Multiline = true;
      this.tb_Description.Name = "tb_Description";
      this.tb_Description.Size = new System.Drawing.Size(172, 60);
      this.tb_Description.TabIndex = 4;
      // 
      // lbl_FormulaType
      // 
      this.lbl_FormulaType.AutoEllipsis = false;
      this.lbl_FormulaType.AutoSize = true;
      this.lbl_FormulaType.Location = new System.Drawing.Point(4, 147);
      this.lbl_FormulaType.Name = "lbl_FormulaType";
      this.lbl_FormulaType.Size = new System.Drawing.Size(71, 13);
      this.lbl_FormulaType.TabIndex = 5;
      this.lbl_FormulaType.Text = "Formula Type";
      this.lbl_FormulaType.TextID = 0;
      this.lbl_FormulaType.TooltipText = "";
      // 
      // tb_Formula
      // 
      this.tb_Formula.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tb_Formula.Items")));
      this.tb_Formula.Location = new System.Drawing.Point(285, 28);
      this.tb_Formula.Name = "tb_Formula";
      this.tb_Formula.Size = new System.Drawing.Size(354, 20);
      this.tb_Formula.TabIndex = 8;
      this.tb_Formula.Variables = ((System.Collections.Generic.List<object>)(resources.GetObject("tb_Formula.Variables")));
      this.tb_Formula.TextChanged += new System.EventHandler(this.tb_Formula_TextChanged);
      // 
      // cmb_FormulaType
      // 
      this.cmb_FormulaType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmb_FormulaType.FormattingEnabled = true;
      this.cmb_FormulaType.IsLocalizableItems = true;
      this.cmb_FormulaType.Location = new System.Drawing.Point(95, 144);
      this.cmb_FormulaType.Name = "cmb_FormulaType";
      this.cmb_FormulaType.Size = new System.Drawing.Size(172, 21);
      this.cmb_FormulaType.TabIndex = 6;
      this.cmb_FormulaType.SelectedIndexChanged += new System.EventHandler(this.cmb_FormulaType_SelectedIndexChanged);
      // 
      // tb_FormulaErrors
      // 
      this.tb_FormulaErrors.AllowPaste = true;
      this.tb_FormulaErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_FormulaErrors.BackColor = System.Drawing.SystemColors.Window;
      this.tb_FormulaErrors.Location = new System.Drawing.Point(285, 74);
      this.tb_FormulaErrors.Multiline = true;
      this.tb_FormulaErrors.Name = "tb_FormulaErrors";
      this.tb_FormulaErrors.ReadOnly = true;
      this.tb_FormulaErrors.Size = new System.Drawing.Size(354, 134);
      this.tb_FormulaErrors.TabIndex = 12;
      this.tb_FormulaErrors.TabStop = false;
      // 
      // line1
      // 
      this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
      this.line1.Caption = "";
      this.line1.LineColor = System.Drawing.Color.SteelBlue;
      this.line1.LineOrientation = PelriDor.LineOrientation.Vertical;
      this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      this.line1.LineWidth = 1;
      this.line1.Location = new System.Drawing.Point(273, 6);
      this.line1.Name = "line1";
      this.line1.Size = new System.Drawing.Size(10, 202);
      this.line1.TabIndex = 15;
      this.line1.TextID = 0;
      this.line1.Visible = false;
      // 
      // tzPanel1
      // 
      this.tzPanel1.Controls.Add(this.line_Type);
      this.tzPanel1.Controls.Add(this.rb_Credit);
      this.tzPanel1.Controls.Add(this.rb_Debit);
      this.tzPanel1.Controls.Add(this.line_Errors);
      this.tzPanel1.Controls.Add(this.cmb_FormulaType);
      this.tzPanel1.Controls.Add(this.line_Formula);
      this.tzPanel1.Controls.Add(this.line_Detail);
      this.tzPanel1.Controls.Add(this.tb_Description);
      this.tzPanel1.Controls.Add(this.lbl_FormulaType);
      this.tzPanel1.Controls.Add(this.line1);
      this.tzPanel1.Controls.Add(this.lbl_Name);
      this.tzPanel1.Controls.Add(this.lbl_Description);
      this.tzPanel1.Controls.Add(this.tb_Name);
      this.tzPanel1.Controls.Add(this.tb_FormulaErrors);
      this.tzPanel1.Controls.Add(this.tb_Formula);
      this.tzPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tzPanel1.Location = new System.Drawing.Point(0, 33);
      this.tzPanel1.Name = "tzPanel1";
      this.tzPanel1.Size = new System.Drawing.Size(651, 219);
      this.tzPanel1.TabIndex = 16;
      // 
      // line_Type
      // 
      this.line_Type.Caption = "Type";
      this.line_Type.ForeColor = System.Drawing.Color.Blue;
      this.line_Type.LineColor = System.Drawing.Color.LightGray;
      this.line_Type.LineOrientation = PelriDor.LineOrientation.Horizontal;
      this.line_Type.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      this.line_Type.LineWidth = 1;
      this.line_Type.Location = new System.Drawing.Point(7, 171);
      this.line_Type.Name = "line_Type";
      this.line_Type.Size = new System.Drawing.Size(260, 18);
      this.line_Type.TabIndex = 29;
      this.line_Type.TabStop = false;
      this.line_Type.Text = "Type";
      this.line_Type.TextID = 0;
      // 
      // rb_Credit
      // 
      this.rb_Credit.AutoSize = true;
      this.rb_Credit.Location = new System.Drawing.Point(147, 191);
      this.rb_Credit.Name = "rb_Credit";
      this.rb_Credit.Size = new System.Drawing.Size(52, 17);
      this.rb_Credit.TabIndex = 28;
      this.rb_Credit.Text = "Credit";
      this.rb_Credit.TextID = 0;
      this.rb_Credit.UseVisualStyleBackColor = true;
      // 
      // rb_Debit
      // 
      this.rb_Debit.AutoSize = true;
      this.rb_Debit.Checked = true;
      this.rb_Debit.Location = new System.Drawing.Point(7, 191);
      this.rb_Debit.Name = "rb_Debit";
      this.rb_Debit.Size = new System.Drawing.Size(50, 17);
      this.rb_Debit.TabIndex = 27;
      this.rb_Debit.Text = "Debit";
      this.rb_Debit.TextID = 0;
      this.rb_Debit.UseVisualStyleBackColor = true;
      // 
      // line_Errors
      // 
      this.line_Errors.Caption = "Formula Errors";
      this.line_Errors.ForeColor = System.Drawing.Color.Blue;
      this.line_Errors.LineColor = System.Drawing.Color.LightGray;
      this.line_Errors.LineOrientation = PelriDor.LineOrientation.Horizontal;
      this.line_Errors.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      this.line_Errors.LineWidth = 1;
      this.line_Errors.Location = new System.Drawing.Point(285, 54);
      this.line_Errors.Name = "line_Errors";
      this.line_Errors.Size = new System.Drawing.Size(349, 18);
      this.line_Errors.TabIndex = 25;
      this.line_Errors.TabStop = false;
      this.line_Errors.Text = "Formula Errors";
      this.line_Errors.TextID = 0;
      // 
      // line_Formula
      // 
      this.line_Formula.Caption = "Formula";
      this.line_Formula.ForeColor = System.Drawing.Color.Blue;
      this.line_Formula.LineColor = System.Drawing.Color.LightGray;
      this.line_Formula.LineOrientation = PelriDor.LineOrientation.Horizontal;
      this.line_Formula.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      this.line_Formula.LineWidth = 1;
      this.line_Formula.Location = new System.Drawing.Point(289, 6);
      this.line_Formula.Name = "line_Formula";
      this.line_Formula.Size = new System.Drawing.Size(349, 18);
      this.line_Formula.TabIndex = 20;
      this.line_Formula.TabStop = false;
      this.line_Formula.Text = "Formula";
      this.line_Formula.TextID = 0;
      // 
      // line_Detail
      // 
      this.line_Detail.Caption = "Detail";
      this.line_Detail.ForeColor = System.Drawing.Color.Blue;
      this.line_Detail.LineColor = System.Drawing.Color.LightGray;
      this.line_Detail.LineOrientation = PelriDor.LineOrientation.Horizontal;
      this.line_Detail.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      this.line_Detail.LineWidth = 1;
      this.line_Detail.Location = new System.Drawing.Point(3, 6);
      this.line_Detail.Name = "line_Detail";
      this.line_Detail.Size = new System.Drawing.Size(264, 18);
      this.line_Detail.TabIndex = 19;
      this.line_Detail.TabStop = false;
      this.line_Detail.Text = "Detail";
      this.line_Detail.TextID = 0;
      // 
      // lbl_Result
      // 
      this.lbl_Result.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lbl_Result.AutoEllipsis = false;
      this.lbl_Result.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
      this.lbl_Result.Location = new System.Drawing.Point(382, 4);
      this.lbl_Result.Name = "lbl_Result";
      this.lbl_Result.Size = new System.Drawing.Size(257, 20);
      this.lbl_Result.TabIndex = 18;
      this.lbl_Result.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lbl_Result.TextID = 0;
      this.lbl_Result.TooltipText = "";
      // 
      // lbl_FCRFormula
      // 
      this.lbl_FCRFormula.AutoEllipsis = false;
      this.lbl_FCRFormula.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.lbl_FCRFormula.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lbl_FCRFormula.Location = new System.Drawing.Point(3, 4);
      this.lbl_FCRFormula.Name = "lbl_FCRFormula";
      this.lbl_FCRFormula.Size = new System.Drawing.Size(373, 20);
      this.lbl_FCRFormula.TabIndex = 17;
      this.lbl_FCRFormula.Text = "FCR Formula";
      this.lbl_FCRFormula.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_FCRFormula.TextID = 0;
      this.lbl_FCRFormula.TooltipText = "";
      // 
      // tzPanel2
      // 
      this.tzPanel2.Controls.Add(this.tzLabel2);
      this.tzPanel2.Controls.Add(this.btn_OK);
      this.tzPanel2.Controls.Add(this.btn_Cancel);
      this.tzPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.tzPanel2.Location = new System.Drawing.Point(0, 252);
      this.tzPanel2.Name = "tzPanel2";
      this.tzPanel2.Size = new System.Drawing.Size(651, 46);
      this.tzPanel2.TabIndex = 19;
      // 
      // tzLabel2
      // 
      this.tzLabel2.AutoEllipsis = false;
      this.tzLabel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.tzLabel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.tzLabel2.Location = new System.Drawing.Point(0, 0);
      this.tzLabel2.Name = "tzLabel2";
      this.tzLabel2.Size = new System.Drawing.Size(651, 2);
      this.tzLabel2.TabIndex = 20;
      this.tzLabel2.TextID = 0;
      this.tzLabel2.TooltipText = "";
      // 
      // tzPanel3
      // 
      this.tzPanel3.Controls.Add(this.tzLabel1);
      this.tzPanel3.Controls.Add(this.lbl_FCRFormula);
      this.tzPanel3.Controls.Add(this.lbl_Result);
      this.tzPanel3.Dock = System.Windows.Forms.DockStyle.Top;
      this.tzPanel3.Location = new System.Drawing.Point(0, 0);
      this.tzPanel3.Name = "tzPanel3";
      this.tzPanel3.Size = new System.Drawing.Size(651, 33);
      this.tzPanel3.TabIndex = 20;
      // 
      // tzLabel1
      // 
      this.tzLabel1.AutoEllipsis = false;
      this.tzLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.tzLabel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.tzLabel1.Location = new System.Drawing.Point(0, 31);
      this.tzLabel1.Name = "tzLabel1";
      this.tzLabel1.Size = new System.Drawing.Size(651, 2);
      this.tzLabel1.TabIndex = 19;
      this.tzLabel1.TextID = 0;
      this.tzLabel1.TooltipText = "";
      // 
      // TzFormFCRFormulas
      // 
      this.AcceptButton = this.btn_OK;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(255)))), ((int)(((byte)(239)))));
      this.CancelButton = this.btn_Cancel;
      this.ClientSize = new System.Drawing.Size(651, 298);
      this.Controls.Add(this.tzPanel1);
      this.Controls.Add(this.tzPanel3);
      this.Controls.Add(this.tzPanel2);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(657, 330);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(657, 290);
      this.Name = "TzFormFCRFormulas";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Financial Ratio Formula";
      this.UseSchemaBackColor = false;
      this.tzPanel1.ResumeLayout(false);
      this.tzPanel1.PerformLayout();
      this.tzPanel2.ResumeLayout(false);
      this.tzPanel3.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    TzButton btn_Cancel;
    TzLabel lbl_Name;
    TzLabel lbl_Description;
    TzTextBox tb_Name;
    TzTextBox tb_Description;
    TzButton btn_OK;
    TzLabel lbl_FormulaType;
    TzScriptTextBox tb_Formula;
    TzComboBox cmb_FormulaType;
    TzTextBox tb_FormulaErrors;
    Line line1;
    System.Windows.Forms.Panel tzPanel1;
    TzLabel lbl_Result;
    TzLabel lbl_FCRFormula;
    TzPanel tzPanel2;
    TzPanel tzPanel3;
    Line line_Detail;
    Line line_Formula;
    Line line_Errors;
    TzLabel tzLabel1;
    TzLabel tzLabel2;
    System.ComponentModel.BackgroundWorker backWorker;
    private Line line_Type;
    private TzRadioButton rb_Credit;
    private TzRadioButton rb_Debit;
  }
}
