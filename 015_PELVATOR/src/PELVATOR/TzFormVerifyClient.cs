/*
 * Shows a fixed-size modal prompt with a caption and two buttons, and reports whether the user
 * chose to verify; the form is disposed as soon as the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;


namespace PelvaTor
{
	public class TzFormVerifyClient : PelriDor.TzForm
	{
		private PelriDor.TzButton btn_Verify;
		private PelriDor.TzLabel lbl_Caption;
		private PelriDor.TzButton btn_Cancel;
	
		#region Initialization
		protected override void InitForm()
		{
			base.InitForm();

			InitializeComponent();
		}

		/// <summary>
		/// True only for DialogResult.OK, which the Verify button or Enter sets; Cancel, Escape or
		/// closing the window give false.
		/// </summary>
		public static bool ShowForm()
		{
			using (TzFormVerifyClient tzForm = new TzFormVerifyClient())
			{
				return tzForm.ShowDialog() == DialogResult.OK;
			}
		}

		protected override void Localization() 
		{
			base.Localization();
			
			TextID = 0;

			btn_Cancel.TextID = 0;
			btn_Verify.TextID = 0;
			lbl_Caption.TextID = 0;
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormVerifyClient));
			this.btn_Cancel = new PelriDor.TzButton();
			this.btn_Verify = new PelriDor.TzButton();
			this.lbl_Caption = new PelriDor.TzLabel();
			this.SuspendLayout();
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(258, 114);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(85, 23);
			this.btn_Cancel.TabIndex = 0;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// btn_Verify
			// 
			this.btn_Verify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Verify.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Verify.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_Verify.Location = new System.Drawing.Point(167, 114);
			this.btn_Verify.Name = "btn_Verify";
			this.btn_Verify.Size = new System.Drawing.Size(85, 23);
			this.btn_Verify.TabIndex = 1;
			this.btn_Verify.Text = "Verify Client";
			this.btn_Verify.TextID = 0;
			this.btn_Verify.TooltipText = "";
			this.btn_Verify.UseVisualStyleBackColor = true;
			// 
			// lbl_Caption
			// 
			this.lbl_Caption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_Caption.AutoEllipsis = false;
			this.lbl_Caption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbl_Caption.Location = new System.Drawing.Point(4, 4);
			this.lbl_Caption.Name = "lbl_Caption";
			this.lbl_Caption.Size = new System.Drawing.Size(348, 100);
			this.lbl_Caption.TabIndex = 0;
			this.lbl_Caption.Text = resources.GetString("lbl_Caption.Text");
			this.lbl_Caption.TextID = 0;
			this.lbl_Caption.TooltipText = "";
			// 
			// TzFormVerifyClient
			// 
			this.AcceptButton = this.btn_Verify;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(355, 149);
			this.Controls.Add(this.lbl_Caption);
			this.Controls.Add(this.btn_Verify);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TzFormVerifyClient";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Verify Client";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
