/*
 * Shows a modal dialog that lists the names of given processes and reports which of three buttons
 * the user picked. Show builds the form, Init fills the list box from the process list, and each
 * button handler sets DialogResult, which ends ShowDialog with that value. The dialog itself takes
 * no action on the processes; the caller decides what Retry, Abort or Cancel means.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using TelbeNix;
using IxtaVik;

#endregion //Using

namespace EvriFen
{
    public class TzFormLockerProcesses : PelriDor.TzForm
    {
        /// <summary>
        /// Kept for the dialog's lifetime, but only each process's name is ever read.
        /// </summary>
        private List<Process> m_processes;
        private IContainer components;
        private PelriDor.TzLabel label1;
        private ListBox lb_Processes;
        private PelriDor.TzButton btn_Retry;
        private PelriDor.TzButton btn_Abort;
        private PelriDor.TzButton btn_Cancel;

        public TzFormLockerProcesses()
        {
            InitializeComponent();
        }

        public TzFormLockerProcesses(List<Process> processes) 
        {
            InitializeComponent();
            // Must follow InitializeComponent, because Init writes into lb_Processes, which exists
            // only after it runs.
            Init(processes);
        }

        private void Init(List<Process> processes)
        {
            m_processes = processes;
            // Clearing first keeps a second Init from appending the same names again.
            lb_Processes.Items.Clear();
            foreach (Process pr in m_processes)
            {
                // Processes sharing a name appear as separate identical lines.
                lb_Processes.Items.Add(pr.ProcessName);
            }
        }

        protected override void Localization()
        {
            base.Localization();
            this.TextID = 275650;
            this.label1.TextID = 275651;
            this.btn_Abort.TextID = 520002;
            this.btn_Cancel.TextID = 520001;
            this.btn_Retry.TextID = 275652;
        }

        /// <summary>
        /// Blocks until a button is clicked or the window is closed; closing from the title bar
        /// returns Cancel.
        /// </summary>
        public static DialogResult Show(List<Process> processes)
        {
            TzFormLockerProcesses dlg = new TzFormLockerProcesses(processes);
            return dlg.ShowDialog();
        }

        private void btn_Retry_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and becomes ShowDialog's return
            // value.
            this.DialogResult = DialogResult.Retry;
        }

        private void btn_Abort_Click(object sender, EventArgs e)
        {
            // Only reports Abort to the caller; no process is touched here.
            this.DialogResult = DialogResult.Abort;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TzFormLockerProcesses));
            this.label1 = new PelriDor.TzLabel();
            this.lb_Processes = new ListBox();
            this.btn_Retry = new PelriDor.TzButton();
            this.btn_Abort = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(400, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "The Following Processes should be closed before install";
            this.label1.TooltipText = "";
            // 
            // lb_Processes
            // 
            this.lb_Processes.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lb_Processes.FormattingEnabled = true;
            this.lb_Processes.Location = new Point(15, 28);
            this.lb_Processes.Name = "lb_Processes";
            this.lb_Processes.Size = new Size(468, 147);
            this.lb_Processes.TabIndex = 1;
            // 
            // btn_Retry
            // 
            this.btn_Retry.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Retry.BackColor = SystemColors.Control;
            this.btn_Retry.Location = new Point(86, 199);
            this.btn_Retry.Name = "btn_Retry";
            this.btn_Retry.Size = new Size(96, 23);
            this.btn_Retry.TabIndex = 2;
            this.btn_Retry.Text = "Retry";
            this.btn_Retry.TooltipText = "";
            this.btn_Retry.UseVisualStyleBackColor = true;
            this.btn_Retry.Click += new EventHandler(this.btn_Retry_Click);
            // 
            // btn_Abort
            // 
            this.btn_Abort.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Abort.BackColor = SystemColors.Control;
            this.btn_Abort.Location = new Point(204, 199);
            this.btn_Abort.Name = "btn_Abort";
            this.btn_Abort.Size = new Size(96, 23);
            this.btn_Abort.TabIndex = 3;
            this.btn_Abort.Text = "Abort Processes";
            this.btn_Abort.TooltipText = "";
            this.btn_Abort.UseVisualStyleBackColor = true;
            this.btn_Abort.Click += new EventHandler(this.btn_Abort_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Cancel.BackColor = SystemColors.Control;
            this.btn_Cancel.Location = new Point(320, 199);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(96, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
            // 
            // TzFormLockerProcesses
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(495, 234);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Abort);
            this.Controls.Add(this.btn_Retry);
            this.Controls.Add(this.lb_Processes);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TzFormLockerProcesses";
            this.NormalLocation = new Point(15, 15);
            this.NormalSize = new Size(501, 258);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Processes";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
