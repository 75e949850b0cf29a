namespace IxtaVik
{
    partial class LogViewerControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelBottom = new PelriDor.TzPanel();
            this.chb_WordWrap = new PelriDor.TzCheckBox();
            this.btn_SaveAs = new PelriDor.TzButton();
            this.btn_Clear = new PelriDor.TzButton();
            this.tb_Content = new TelbeNix.TzRichTextBoxScrolled();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.chb_WordWrap);
            this.panelBottom.Controls.Add(this.btn_SaveAs);
            this.panelBottom.Controls.Add(this.btn_Clear);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBottom.Location = new System.Drawing.Point(0, 0);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(819, 26);
            this.panelBottom.TabIndex = 6;
            // 
            // chb_WordWrap
            // 
            this.chb_WordWrap.AutoSize = true;
            this.chb_WordWrap.Location = new System.Drawing.Point(18, 3);
            this.chb_WordWrap.Name = "chb_WordWrap";
            this.chb_WordWrap.Size = new System.Drawing.Size(81, 17);
            this.chb_WordWrap.TabIndex = 6;
            this.chb_WordWrap.Text = "Word Wrap";
            this.chb_WordWrap.UseVisualStyleBackColor = true;
            this.chb_WordWrap.CheckedChanged += new System.EventHandler(this.chb_WordWrap_CheckedChanged);
            // 
            // btn_SaveAs
            // 
            this.btn_SaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SaveAs.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SaveAs.Location = new System.Drawing.Point(598, 3);
            this.btn_SaveAs.Name = "btn_SaveAs";
            this.btn_SaveAs.Size = new System.Drawing.Size(106, 23);
            this.btn_SaveAs.TabIndex = 5;
            this.btn_SaveAs.Text = "Save As..";
            this.btn_SaveAs.TextID = 0;
            this.btn_SaveAs.TooltipText = "";
            this.btn_SaveAs.UseVisualStyleBackColor = false;
            this.btn_SaveAs.Click += new System.EventHandler(this.btn_SaveAs_Click);
            // 
            // btn_Clear
            // 
            this.btn_Clear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Clear.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Clear.Location = new System.Drawing.Point(710, 3);
            this.btn_Clear.Name = "btn_Clear";
            this.btn_Clear.Size = new System.Drawing.Size(106, 23);
            this.btn_Clear.TabIndex = 4;
            this.btn_Clear.Text = "Clear Log";
            this.btn_Clear.TextID = 0;
            this.btn_Clear.TooltipText = "";
            this.btn_Clear.UseVisualStyleBackColor = false;
            this.btn_Clear.Click += new System.EventHandler(this.btn_Clear_Click);
            // 
            // tb_Content
            // 
            this.tb_Content.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Content.Location = new System.Drawing.Point(0, 26);
            this.tb_Content.Name = "tb_Content";
            this.tb_Content.ReadOnly = true;
            this.tb_Content.ScrollPosition = 0;
            this.tb_Content.Size = new System.Drawing.Size(819, 446);
            this.tb_Content.TabIndex = 2;
            this.tb_Content.Text = "";
            this.tb_Content.ScrolledToTop += new System.EventHandler(this.tb_Content_ScrolledToTop);
            // 
            // LogViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tb_Content);
            this.Controls.Add(this.panelBottom);
            this.Name = "LogViewerControl";
            this.Size = new System.Drawing.Size(819, 472);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TelbeNix.TzRichTextBoxScrolled tb_Content;
        private PelriDor.TzPanel panelBottom;
        private PelriDor.TzButton btn_Clear;
        private PelriDor.TzButton btn_SaveAs;
        private PelriDor.TzCheckBox chb_WordWrap;

    }
}
