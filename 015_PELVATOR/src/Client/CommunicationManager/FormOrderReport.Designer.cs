namespace PelvaTor
{
	partial class FormOrderReport
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lbl_State = new PelriDor.TzLabel();
			this.tb_Content = new PelriDor.TzTextBox();
			this.pn_bottom = new PelriDor.TzPanel();
			this.btn_Close = new PelriDor.TzButton();
			this.panel = new System.Windows.Forms.Panel();
			this.wpfHost = new System.Windows.Forms.Integration.ElementHost();
			this.pn_bottom.SuspendLayout();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbl_State
			// 
			this.lbl_State.AutoEllipsis = true;
			this.lbl_State.AutoSize = true;
			this.lbl_State.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbl_State.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbl_State.Location = new System.Drawing.Point(0, 0);
			this.lbl_State.Name = "lbl_State";
			this.lbl_State.Padding = new System.Windows.Forms.Padding(4);
			this.lbl_State.Size = new System.Drawing.Size(96, 33);
			this.lbl_State.TabIndex = 1;
			this.lbl_State.Text = "lbl_State";
			this.lbl_State.TextID = 0;
			this.lbl_State.TooltipText = "";
			// 
			// tb_Content
			// 
			this.tb_Content.AllowPaste = true;
			this.tb_Content.Dock = System.Windows.Forms.DockStyle.Top;
			this.tb_Content.Location = new System.Drawing.Point(4, 4);
			this.tb_Content.Multiline = true;
			this.tb_Content.Name = "tb_Content";
			this.tb_Content.ReadOnly = true;
			this.tb_Content.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tb_Content.Size = new System.Drawing.Size(642, 194);
			this.tb_Content.TabIndex = 2;
			this.tb_Content.TabStop = false;
			// 
			// pn_bottom
			// 
			this.pn_bottom.Controls.Add(this.btn_Close);
			this.pn_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pn_bottom.Location = new System.Drawing.Point(0, 422);
			this.pn_bottom.Name = "pn_bottom";
			this.pn_bottom.Size = new System.Drawing.Size(650, 50);
			this.pn_bottom.TabIndex = 3;
			// 
			// btn_Close
			// 
			this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_Close.Location = new System.Drawing.Point(518, 15);
			this.btn_Close.Name = "btn_Close";
			this.btn_Close.Size = new System.Drawing.Size(108, 23);
			this.btn_Close.TabIndex = 1;
			this.btn_Close.Text = "Close";
			this.btn_Close.TextID = 0;
			this.btn_Close.TooltipText = "";
			this.btn_Close.UseVisualStyleBackColor = false;
			// 
			// panel
			// 
			this.panel.Controls.Add(this.wpfHost);
			this.panel.Controls.Add(this.tb_Content);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 33);
			this.panel.Name = "panel";
			this.panel.Padding = new System.Windows.Forms.Padding(4);
			this.panel.Size = new System.Drawing.Size(650, 389);
			this.panel.TabIndex = 4;
			// 
			// wpfHost
			// 
			this.wpfHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpfHost.Location = new System.Drawing.Point(4, 198);
			this.wpfHost.Name = "wpfHost";
			this.wpfHost.Size = new System.Drawing.Size(642, 187);
			this.wpfHost.TabIndex = 3;
			((System.Windows.Forms.Integration.ElementHost)this.wpfHost).Child = null;
			// 
			// FormOrderReport
			// 
			this.AcceptButton = this.btn_Close;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(650, 472);
			this.Controls.Add(this.panel);
			this.Controls.Add(this.pn_bottom);
			this.Controls.Add(this.lbl_State);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "FormOrderReport";
			this.Text = "Order report";
			this.pn_bottom.ResumeLayout(false);
			this.panel.ResumeLayout(false);
			this.panel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private PelriDor.TzLabel lbl_State;
		private PelriDor.TzTextBox tb_Content;
		private PelriDor.TzPanel pn_bottom;
		private PelriDor.TzButton btn_Close;
		private System.Windows.Forms.Panel panel;
		// als Control deklariert: Mono hat WPF nicht, ein Feld vom Typ ElementHost liesse die Typen der ganzen Assembly
		// nicht laden (Assembly.GetTypes des Servers); das Fenster selbst öffnet sich dort nicht
		private System.Windows.Forms.Control wpfHost;
	}
}
