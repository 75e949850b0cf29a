/*
 * A read-only window that collects error messages. Callers can empty it with Clear, and AddError
 * appends each message to the RichTextBox, which has word wrap turned off. The Close button closes
 * the window with the result OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace ATM
{
	public class TzFormErrorInfo : PelriDor.TzForm
	{
		#region Private Members

        private RichTextBox Console;
        private TzButton btn_Close;
		#endregion

		#region Constructors

		public TzFormErrorInfo()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        #endregion

        #region Metods

        public void Clear()
        {
            this.Console.Clear();
        }

        /// <summary>
        /// Each message is followed by a newline, so successive calls give one message per line.
        /// </summary>
        public void AddError(string text)
        {
            this.Console.AppendText(text);
            this.Console.AppendText(Environment.NewLine);
        }

        #endregion      


		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormErrorInfo));
            this.Console = new System.Windows.Forms.RichTextBox();
            this.btn_Close = new PelriDor.TzButton();
            this.SuspendLayout();
            // 
            // Console
            // 
            this.Console.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Console.BackColor = System.Drawing.SystemColors.Window;
            this.Console.Location = new System.Drawing.Point(12, 12);
            this.Console.Name = "Console";
            this.Console.ReadOnly = true;
            this.Console.Size = new System.Drawing.Size(404, 395);
            this.Console.TabIndex = 0;
            this.Console.Text = "";
            this.Console.WordWrap = false;
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Close.Location = new System.Drawing.Point(180, 414);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.Text = "Close";
            this.btn_Close.TooltipText = "";
            this.btn_Close.UseVisualStyleBackColor = true;
            // 
            // TzFormErrorInfo
            // 
            this.AcceptButton = this.btn_Close;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 449);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.Console);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TzFormErrorInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Errors";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
