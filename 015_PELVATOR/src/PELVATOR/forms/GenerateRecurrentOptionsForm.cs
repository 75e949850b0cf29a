/*
 * A fixed-size dialog that places a RecurrentOptionsControl above a bottom panel holding Generate
 * and Cancel buttons. Generate closes it with OK and Cancel with Cancel, also via Enter and
 * Escape. The controls are built inside InitForm after the base setup, and Localization then
 * assigns text IDs to the title and buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;

namespace PelvaTor
{
    public class GenerateRecurrentOptionsForm : TzForm
    {
        private System.ComponentModel.IContainer components;
		private RecurrentOptionsControl recurrentOptions;
		private Panel panel1;
		private TzButton btn_Cancel;
		private TzButton btn_Generate;

		/// <summary>
		/// Returns the hosted control itself, so the chosen settings can be read from it after the
		/// dialog closes.
		/// </summary>
		public RecurrentOptionsControl Options { get { return recurrentOptions; } }

		public GenerateRecurrentOptionsForm(): base()
        {
        }

        protected override void InitForm()
        {
            base.InitForm();
            // The controls exist only after this call, so Localization and Options depend on
            // InitForm having run first.
            InitializeComponent();
        }

        protected override void Localization()
        {
            base.Localization();

            this.TextID = 35863;

            this.btn_Generate.TextID = 35864;
            this.btn_Cancel.TextID = 520001;  
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			recurrentOptions = new RecurrentOptionsControl();
			panel1 = new Panel();
			btn_Cancel = new TzButton();
			btn_Generate = new TzButton();

			panel1.SuspendLayout();
			SuspendLayout();

			recurrentOptions.DailyRounding = false;
			recurrentOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			recurrentOptions.ExecutionDate = new System.DateTime(2018, 6, 15, 0, 0, 0, 0);
			recurrentOptions.Location = new System.Drawing.Point(4, 4);
			recurrentOptions.Name = "recurrentOptions";
			recurrentOptions.Size = new System.Drawing.Size(325, 137);
			recurrentOptions.TabIndex = 0;
			recurrentOptions.WithSourceFiltering = false;

			panel1.Controls.Add(btn_Cancel);
			panel1.Controls.Add(btn_Generate);
			panel1.Dock = DockStyle.Bottom;
			panel1.Location = new System.Drawing.Point(4, 141);
			panel1.Name = "panel1";
			panel1.Size = new Size(325, 38);
			panel1.TabIndex = 1;

			btn_Cancel.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
			btn_Cancel.BackColor = SystemColors.Control;
			btn_Cancel.DialogResult = DialogResult.Cancel;
			btn_Cancel.Location = new System.Drawing.Point(222, 6);
			btn_Cancel.Name = "btn_Cancel";
			btn_Cancel.Size = new System.Drawing.Size(100, 23);
			btn_Cancel.TabIndex = 1;
			btn_Cancel.Text = "Cancel";
			btn_Cancel.TextID = 0;
			btn_Cancel.TooltipText = "";
			btn_Cancel.UseVisualStyleBackColor = false;

			btn_Generate.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
			btn_Generate.BackColor = SystemColors.Control;
			btn_Generate.DialogResult = DialogResult.OK;
			btn_Generate.Location = new System.Drawing.Point(116, 6);
			btn_Generate.Name = "btn_Generate";
			btn_Generate.Size = new System.Drawing.Size(100, 23);
			btn_Generate.TabIndex = 0;
			btn_Generate.Text = "Generate";
			btn_Generate.TextID = 0;
			btn_Generate.TooltipText = "";
			btn_Generate.UseVisualStyleBackColor = false;

			AcceptButton = btn_Generate;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btn_Cancel;
			ClientSize = new Size(333, 183);
			Controls.Add(recurrentOptions);
			Controls.Add(panel1);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Name = "GenerateRecurrentOptionsForm";
			Padding = new System.Windows.Forms.Padding(4);
			StartPosition = FormStartPosition.CenterParent;
			Text = "Generate recurrent transactions";
			panel1.ResumeLayout(false);
			ResumeLayout(false);
        }
        #endregion
    }
}
