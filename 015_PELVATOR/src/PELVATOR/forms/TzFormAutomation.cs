using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RenvaVex;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Forms
{
	/// <summary>
	/// Form hosting an AutomationControl for document-generating tasks, bound to the manager's
	/// client and user name.
	/// </summary>
	public class TzFormAutomation : TzForm
	{
		private AutomationControl _automationControl;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Designer constructor. Only the manager overload creates _automationControl.
		/// </summary>
		public TzFormAutomation()
		{
			this.InitializeComponent();
		}


		public TzFormAutomation(TzClientManager manager)
			: this()
		{
			_automationControl = new AutomationControl(manager, manager.ClientName, manager.UserAccount[TzUserAccountFilter.userName].StringTrimValue,
				AutomationTaskType.DocumentGenerating, true);
			_automationControl.Dock = DockStyle.Fill;
			Controls.Add(_automationControl);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Tasks are reloaded each time the form is shown, after the base OnShown handling.
			_automationControl.RefreshTasks();
		}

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

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TzFormAutomation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 561);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "TzFormAutomation";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Automation";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
