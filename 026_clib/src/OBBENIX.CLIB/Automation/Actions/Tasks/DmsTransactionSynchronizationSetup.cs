/*
 * Lets the user choose which of three synchronization kinds a task runs, using three check boxes
 * bound to one settings object. Setup binds that object and copies its flags into the boxes. After
 * that, each box's CheckedChanged handler writes its flag straight back, so Setup has to run
 * before any box is toggled.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace RenvaVex
{
	public class DmsTransactionSynchronizationSetup : UserControl, IAutomationActionSetup
	{
		#region Members
		DmsTransactionSynchronizationSettings _settings;
		TzHelpProvider helpProvider;
		#endregion

		#region Constructor
		public DmsTransactionSynchronizationSetup()
		{
			InitializeComponent();

			TzLocalization.Localize(chb_SyncPayables, null, null,false);
			TzLocalization.Localize(chb_SyncReceivables, null, null, false);
			TzLocalization.Localize(chb_SyncTransaction, null, null, false);

			// Each handler writes through at once, so the settings object always mirrors the
			// boxes. The handlers also fire when Setup assigns Checked, and then they just rewrite
			// the same value.
			chb_SyncPayables.CheckedChanged += (s, e) => _settings.SyncPayables = chb_SyncPayables.Checked;
			chb_SyncReceivables.CheckedChanged += (s, e) => _settings.SyncReceivables = chb_SyncReceivables.Checked;
			chb_SyncTransaction.CheckedChanged += (s, e) => _settings.SyncTransaction = chb_SyncTransaction.Checked;

			helpProvider = new TzHelpProvider();
			helpProvider.SetHelpKeyword(this, TzHelpTopic.DmsExportSynchronization);
		}
		#endregion

		#region IAutomationActionSetup Members
		public Dictionary<string, Control> Setup(AutomationTask task, ISettings settings, IQueryManager manager, List<string> dbs, SetupHelper helper)
		{
			// This is assigned before the boxes are set, because setting Checked raises the
			// handlers that write into _settings.
			_settings = (settings as DmsTransactionSynchronizationSettings);
			chb_SyncPayables.Checked = _settings.SyncPayables;
			chb_SyncReceivables.Checked = _settings.SyncReceivables;
			chb_SyncTransaction.Checked = _settings.SyncTransaction;

			// The single entry maps a fixed key to this control, for the host to place.
			return new Dictionary<string, Control>()
			{
				{ "DmsTransactionSynchronization", this }
			};
		}

		public string CanSave(AutomationTask task)
		{
			// Null lets the task be saved; every combination of flags is accepted, including none
			// checked.
			return null;
		}
		#endregion

		#region Component Designer generated code
		private System.ComponentModel.IContainer components;
		private TzCheckBox chb_SyncTransaction;
		private TzCheckBox chb_SyncReceivables;
		private TzCheckBox chb_SyncPayables;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.chb_SyncTransaction = new TzCheckBox();
			this.chb_SyncReceivables = new TzCheckBox();
			this.chb_SyncPayables = new TzCheckBox();
			this.SuspendLayout();
			// 
			// chb_SyncTransaction
			// 
			this.chb_SyncTransaction.AutoSize = true;
			this.chb_SyncTransaction.Location = new Point(7, 3);
			this.chb_SyncTransaction.Name = "chb_SyncTransaction";
			this.chb_SyncTransaction.Size = new Size(161, 17);
			this.chb_SyncTransaction.TabIndex = 0;
			this.chb_SyncTransaction.TabStop = false;
			this.chb_SyncTransaction.Text = "Synchronize GL transactions";
			this.chb_SyncTransaction.TextID = 0;
			this.chb_SyncTransaction.UseVisualStyleBackColor = true;
			// 
			// chb_SyncReceivables
			// 
			this.chb_SyncReceivables.AutoSize = true;
			this.chb_SyncReceivables.Location = new Point(7, 26);
			this.chb_SyncReceivables.Name = "chb_SyncReceivables";
			this.chb_SyncReceivables.Size = new Size(183, 17);
			this.chb_SyncReceivables.TabIndex = 1;
			this.chb_SyncReceivables.TabStop = false;
			this.chb_SyncReceivables.Text = "Synchronize receivables invoices";
			this.chb_SyncReceivables.TextID = 0;
			this.chb_SyncReceivables.UseVisualStyleBackColor = true;
			// 
			// chb_SyncPayables
			// 
			this.chb_SyncPayables.AutoSize = true;
			this.chb_SyncPayables.Location = new Point(7, 49);
			this.chb_SyncPayables.Name = "chb_SyncPayables";
			this.chb_SyncPayables.Size = new Size(171, 17);
			this.chb_SyncPayables.TabIndex = 2;
			this.chb_SyncPayables.TabStop = false;
			this.chb_SyncPayables.Text = "Synchronize payables invoices";
			this.chb_SyncPayables.TextID = 0;
			this.chb_SyncPayables.UseVisualStyleBackColor = true;
			// 
			// DmsTransactionSynchronizationSetup
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.chb_SyncPayables);
			this.Controls.Add(this.chb_SyncReceivables);
			this.Controls.Add(this.chb_SyncTransaction);
			this.Name = "DmsTransactionSynchronizationSetup";
			this.Size = new Size(514, 72);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
