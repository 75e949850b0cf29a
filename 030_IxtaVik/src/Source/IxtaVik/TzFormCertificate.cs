/*
 * Shows the certificates an ICertificateManager supplies in a dialog, grouped by type, and lets
 * the user pick one, import one, or choose no client certificate. The constructor stores the
 * manager and builds the controls. The list is filled in OnShown and filled again after an import
 * or when the compatibility filter changes. The certThumbprint field, set through CertThumbprint
 * or by an import, decides which row GetCertificates preselects. OK, double-click and the Select
 * menu item pass the selection to manager.SetCertificate, and the result becomes OK only when that
 * call returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace IxtaVik
{
	public class TzFormCertificate : PelriDor.TzForm
	{
		#region Fields

		private ICertificateManager manager;
		/// <summary>
		/// Thumbprint to preselect on the next fill of the list; the CertThumbprint getter does not
		/// read it.
		/// </summary>
		private string certThumbprint;

		/// <summary>
		/// Rows are placed in one of these groups by cert.Type; InitForm creates them and adds them
		/// to the list view.
		/// </summary>
		private ListViewGroup groupClientCert;
		private ListViewGroup groupServerCert;
		private ListViewGroup groupOtherCert;

		#endregion Fields

		#region Components

		private System.ComponentModel.IContainer components;
		private PelriDor.TzPanel panel_Bottom;
		private PelriDor.TzButton btn_OK;
		private PelriDor.TzButton btn_Cancel;
		private PelriDor.TzButton btn_Import;
		private PelriDor.TzCheckBox chb_Compatible;
		private PelriDor.TzContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem mi_ShowDetails;
		private System.Windows.Forms.ToolStripMenuItem mi_Select;
		private ListView lv_certificates;
		private TableLayoutPanel tableLayoutPanel;
		private PelriDor.TzCheckBox chb_UseClientCertificate;
		private TzPanel pn_Import;

		#endregion Components

		#region Properties

		public X509Certificate2 SelectedCertificate
		{
			get
			{
				// Null means either nothing is selected or the user cleared the checkbox while the
				// manager permits an empty certificate, so null can stand for "no client
				// certificate wanted".
				if (lv_certificates.SelectedItems.Count == 0 || (!chb_UseClientCertificate.Checked && manager.AllowEmptyCertificate))
					return null;

				return (lv_certificates.SelectedItems[0].Tag as X509Certificate2Data).Certificate;
			}
		}

		public string CertThumbprint
		{
			get
			{
				if (lv_certificates.SelectedItems.Count == 0 || (!chb_UseClientCertificate.Checked && manager.AllowEmptyCertificate))
					return null;

				return (lv_certificates.SelectedItems[0].Tag as X509Certificate2Data).Thumbprint;
			}
			set
			{
				// Only stored here; the matching row is selected the next time GetCertificates
				// runs.
				certThumbprint = value;
				chb_UseClientCertificate.Checked = !string.IsNullOrEmpty(certThumbprint);
				// The list stays usable when the box is checked, or when an empty choice is not
				// allowed and a certificate is mandatory.
				lv_certificates.Enabled = chb_UseClientCertificate.Checked || !manager.AllowEmptyCertificate;
			}
		}

		public bool UseClientCertificateEnabled
		{
			get { return chb_UseClientCertificate.Enabled; }
			set { chb_UseClientCertificate.Enabled = value; }
		}
		public bool UseClientCertificate
		{
			get { return chb_UseClientCertificate.Checked; }
			set { chb_UseClientCertificate.Checked = value; }
		}

		#endregion Properties

		#region Constructors
		
		public TzFormCertificate()
		{
		}
		public TzFormCertificate(ICertificateManager manager)
			: base(false, true)
			{
				this.manager = manager;
				InitForm();
				// The Import button's panel is shown only when the manager can import.
				pn_Import.Visible = manager.CanImportCertificate;
			}

		#endregion Constructors

		#region Methods

		protected override void InitForm()
		{
			base.InitForm();

			InitializeComponent();

			groupClientCert = new ListViewGroup("Client Certificates");
			groupServerCert = new ListViewGroup("Server Certificates");
			groupOtherCert = new ListViewGroup("Other Certificates");

			// Groups are registered before any item refers to them in GetCertificates.
			lv_certificates.Groups.AddRange(new[] { groupClientCert, groupServerCert, groupOtherCert });

			// A width of -2 sizes each column to its header text.
			lv_certificates.Columns.Add(TzLocalization.CreateText(308003, "Subject Name"), -2, HorizontalAlignment.Left);
			lv_certificates.Columns.Add(TzLocalization.CreateText(308004, "Issuer Name"), -2, HorizontalAlignment.Left);
			lv_certificates.Columns.Add(TzLocalization.CreateText(308005, "Expiration Date"), -2, HorizontalAlignment.Left);
			lv_certificates.Columns.Add(TzLocalization.CreateText(308006, "Name"), -2, HorizontalAlignment.Left);
			lv_certificates.Columns.Add(TzLocalization.CreateText(308007, "Purpose"), -2, HorizontalAlignment.Left);

			// When a certificate is mandatory, the checkbox row is collapsed to zero height and
			// the checkbox is disabled, so the list is the only choice.
			if (!manager.AllowEmptyCertificate)
			{
				tableLayoutPanel.RowStyles[0].Height = 0;
				chb_UseClientCertificate.Enabled = false;
			}
		}
		protected override void Localization()
		{
			base.Localization();
			TextID = 308000;
			btn_OK.TextID = 520000;
			btn_Cancel.TextID = 520001;
			btn_Import.TextID = 308001;
			chb_Compatible.TextID = 308002;
			chb_UseClientCertificate.TextID = 308015;
		}
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			GetCertificates();
		}

		private void GetCertificates()
		{
			// The "Show only compatibles" checkbox state is passed through as the manager's filter
			// flag.
			var certs = manager.GetCertificates(chb_Compatible.Checked);
			lv_certificates.Items.Clear();

			try
			{
				foreach (var cert in certs)
				{
					var item = new ListViewItem();
					switch (cert.Type)
					{
						case X509CertificateEnum.Other:
							item.Group = groupOtherCert;
							break;
						case X509CertificateEnum.ClientSSL:
							item.Group = groupClientCert;
							break;
						case X509CertificateEnum.ServerSSL:
							item.Group = groupServerCert;
							break;
					}
					item.Tag = cert;
					if (cert.Certificate == null)
						item.Text = cert.ToString();
					else
					{
						// GetNameInfo with false gives the subject's simple name and with true the
						// issuer's, which fills the first two columns.
						item.Text = cert.Certificate.GetNameInfo(X509NameType.SimpleName, false);
						item.SubItems.Add(cert.Certificate.GetNameInfo(X509NameType.SimpleName, true));
						item.SubItems.Add(cert.Certificate.GetExpirationDateString());
						item.SubItems.Add(cert.Certificate.FriendlyName);

						string purpose = string.Empty;
						// Friendly names of all enhanced key usages are joined by commas, e.g. two
						// usages give "Server Authentication,Client Authentication".
						foreach (X509Extension ext in cert.Certificate.Extensions)
						{
							X509EnhancedKeyUsageExtension ext2 = ext as X509EnhancedKeyUsageExtension;
							if (ext2 != null)
								foreach (Oid oid in ext2.EnhancedKeyUsages)
									purpose += (purpose == string.Empty ? string.Empty : ",") + oid.FriendlyName;
						}

						item.SubItems.Add(purpose);
					}
					lv_certificates.Items.Add(item);

					//selected
					if (cert.Thumbprint == certThumbprint)
					{
						// Every row whose thumbprint matches is selected, while
						// SelectedCertificate reads only the first selected row.
						item.Selected = true;
						lv_certificates.Select();
					}
				}
			}
			finally
			{
				// Runs even if enumeration throws: with a mandatory certificate and no match, the
				// first row is selected, and columns are resized either way.
				if (!manager.AllowEmptyCertificate && lv_certificates.SelectedItems.Count == 0 && lv_certificates.Items.Count > 0)
				{
					lv_certificates.Items[0].Selected = true;
					lv_certificates.Select();
				}
				lv_certificates.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
			}

			CheckButtons();

			// Focus goes to OK when a choice can be confirmed, otherwise to Import.
			if (btn_OK.Enabled)
				btn_OK.Focus();
			else
				btn_Import.Focus();
		}

		private void ViewCertificate()
		{
			X509Certificate2 cert = SelectedCertificate;
			if (cert != null)
				CertificateManager.ShowCertificate(cert);
		}

		private void CheckButtons()
		{
			// OK is allowed with a selected certificate, or with the box cleared to mean no
			// certificate.
			btn_OK.Enabled = SelectedCertificate != null || !chb_UseClientCertificate.Checked;
		}

		private void SetCertificate()
		{
			// The OK button's own DialogResult would close the dialog, so the result is reset and
			// set to OK only when the manager accepts the certificate.
			DialogResult = DialogResult.None;
			if (manager.SetCertificate(SelectedCertificate))
				DialogResult = DialogResult.OK;
		}

		#endregion Methods

		#region Events

		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			SetCertificate();
		}

		private void btn_Import_Click(object sender, EventArgs e)
		{
			// The import writes the new thumbprint into certThumbprint, so the refill selects the
			// imported certificate.
			if (manager.ImportCertificate(out certThumbprint))
				GetCertificates();
		}

		private void chb_Compatible_CheckedChanged(object sender, EventArgs e)
		{
			GetCertificates();
		}

		private void lv_certificates_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			SetCertificate();
		}

		private void mi_ShowDetails_Click(object sender, EventArgs e)
		{
			ViewCertificate();
		}

		private void mi_Select_Click(object sender, EventArgs e)
		{
			// Unlike OK, this menu item requires an actual certificate.
			if (SelectedCertificate != null)
				SetCertificate();
		}

		private void lv_certificates_SelectedIndexChanged(object sender, EventArgs e)
		{
			CheckButtons();
		}

		private void chb_UseClientCertificate_CheckedChanged(object sender, EventArgs e)
		{
			// Clearing the box deselects all rows so SelectedCertificate returns null; checking it
			// selects the first row when none is selected.
			lv_certificates.Enabled = chb_UseClientCertificate.Checked;
			if (lv_certificates.Enabled)
			{
				if (lv_certificates.SelectedItems.Count == 0 && lv_certificates.Items.Count > 0)
					lv_certificates.Items[0].Selected = true;
			}
			else
			{
				if (lv_certificates.SelectedItems.Count > 0)
					foreach (ListViewItem item in lv_certificates.SelectedItems)
						item.Selected = false;
			}
			CheckButtons();
		}
		#endregion Events

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Dispose

		#region Component Designer generated code

		/// <summary>
		/// Creates and lays out the controls and wires their handlers; InitForm calls it before any
		/// control is touched.
		/// </summary>
		private void InitializeComponent()
		{
			panel_Bottom = new TzPanel();
			chb_Compatible = new TzCheckBox();
			btn_Import = new TzButton();
			btn_OK = new TzButton();
			btn_Cancel = new TzButton();
			contextMenu = new TzContextMenuStrip();
			mi_ShowDetails = new System.Windows.Forms.ToolStripMenuItem();
			mi_Select = new System.Windows.Forms.ToolStripMenuItem();
			lv_certificates = new System.Windows.Forms.ListView();
			tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			chb_UseClientCertificate = new PelriDor.TzCheckBox();
			pn_Import = new TzPanel();
			panel_Bottom.SuspendLayout();
			contextMenu.SuspendLayout();
			tableLayoutPanel.SuspendLayout();
			pn_Import.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Bottom
			// 
			panel_Bottom.Controls.Add(pn_Import);
			panel_Bottom.Controls.Add(chb_Compatible);
			panel_Bottom.Controls.Add(btn_OK);
			panel_Bottom.Controls.Add(btn_Cancel);
			panel_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			panel_Bottom.Location = new System.Drawing.Point(4, 245);
			panel_Bottom.Name = "panel_Bottom";
			panel_Bottom.Size = new System.Drawing.Size(696, 37);
			panel_Bottom.TabIndex = 1;
			// 
			// chb_Compatible
			// 
			chb_Compatible.AutoSize = true;
			chb_Compatible.Checked = true;
			chb_Compatible.CheckState = System.Windows.Forms.CheckState.Checked;
			chb_Compatible.Dock = System.Windows.Forms.DockStyle.Left;
			chb_Compatible.Location = new System.Drawing.Point(0, 0);
			chb_Compatible.Name = "chb_Compatible";
			chb_Compatible.Size = new System.Drawing.Size(134, 37);
			chb_Compatible.TabIndex = 1;
			chb_Compatible.TabStop = false;
			chb_Compatible.TextID = 0;
			chb_Compatible.UseVisualStyleBackColor = true;
			chb_Compatible.Text = "Show only compatibles";
			chb_Compatible.CheckedChanged += chb_Compatible_CheckedChanged;
			// 
			// btn_Import
			// 
			btn_Import.BackColor = System.Drawing.SystemColors.Control;
			btn_Import.Location = new System.Drawing.Point(6, 6);
			btn_Import.MaximumSize = new System.Drawing.Size(88, 23);
			btn_Import.Name = "btn_Import";
			btn_Import.Size = new System.Drawing.Size(88, 23);
			btn_Import.TabIndex = 0;
			btn_Import.TextID = 0;
			btn_Import.TooltipText = "";
			btn_Import.UseVisualStyleBackColor = false;
			btn_Import.Text = "Import";
			btn_Import.Click += btn_Import_Click;
			// 
			// btn_OK
			// 
			btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			btn_OK.BackColor = System.Drawing.SystemColors.Control;
			btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			btn_OK.Enabled = false;
			btn_OK.Location = new System.Drawing.Point(500, 6);
			btn_OK.Name = "btn_OK";
			btn_OK.Size = new System.Drawing.Size(88, 23);
			btn_OK.TabIndex = 2;
			btn_OK.TextID = 0;
			btn_OK.TooltipText = "";
			btn_OK.UseVisualStyleBackColor = false;
			btn_OK.Text = "OK";
			btn_OK.Click += btn_OK_Click;
			// 
			// btn_Cancel
			// 
			btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btn_Cancel.Location = new System.Drawing.Point(596, 6);
			btn_Cancel.Name = "btn_Cancel";
			btn_Cancel.Size = new System.Drawing.Size(88, 23);
			btn_Cancel.TabIndex = 3;
			btn_Cancel.TextID = 0;
			btn_Cancel.TooltipText = "";
			btn_Cancel.UseVisualStyleBackColor = false;
			btn_Cancel.Text = "Cancel";
			btn_Cancel.Click += btn_Cancel_Click;
			// 
			// contextMenu
			// 
			contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mi_ShowDetails,
            mi_Select});
			contextMenu.Name = "contextMenu";
			contextMenu.Size = new System.Drawing.Size(142, 48);
			// 
			// mi_ShowDetails
			// 
			mi_ShowDetails.Name = "mi_ShowDetails";
			mi_ShowDetails.Size = new System.Drawing.Size(141, 22);
			mi_ShowDetails.Text = "Show Details";
			mi_ShowDetails.Click += mi_ShowDetails_Click;
			// 
			// mi_Select
			// 
			mi_Select.Name = "mi_Select";
			mi_Select.Size = new System.Drawing.Size(141, 22);
			mi_Select.Text = "Select";
			mi_Select.Click += mi_Select_Click;
			// 
			// lv_certificates
			// 
			lv_certificates.ContextMenuStrip = contextMenu;
			lv_certificates.Dock = System.Windows.Forms.DockStyle.Fill;
			lv_certificates.FullRowSelect = true;
			lv_certificates.HideSelection = false;
			lv_certificates.Location = new System.Drawing.Point(3, 27);
			lv_certificates.Name = "lv_certificates";
			lv_certificates.Size = new System.Drawing.Size(690, 211);
			lv_certificates.TabIndex = 2;
			lv_certificates.UseCompatibleStateImageBehavior = false;
			lv_certificates.View = System.Windows.Forms.View.Details;
			lv_certificates.SelectedIndexChanged += lv_certificates_SelectedIndexChanged;
			lv_certificates.MouseDoubleClick += lv_certificates_MouseDoubleClick;
			// 
			// tableLayoutPanel
			// 
			tableLayoutPanel.ColumnCount = 1;
			tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel.Controls.Add(lv_certificates, 0, 1);
			tableLayoutPanel.Controls.Add(chb_UseClientCertificate, 0, 0);
			tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel.Location = new System.Drawing.Point(4, 4);
			tableLayoutPanel.Name = "tableLayoutPanel";
			tableLayoutPanel.RowCount = 2;
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel.Size = new System.Drawing.Size(696, 241);
			tableLayoutPanel.TabIndex = 3;
			// 
			// chb_UseClientCertificate
			// 
			chb_UseClientCertificate.AutoSize = true;
			chb_UseClientCertificate.Location = new System.Drawing.Point(3, 3);
			chb_UseClientCertificate.Name = "chb_UseClientCertificate";
			chb_UseClientCertificate.Size = new System.Drawing.Size(184, 17);
			chb_UseClientCertificate.TabIndex = 3;
			chb_UseClientCertificate.TabStop = false;
			chb_UseClientCertificate.Text = "Use Client Certificate (2-way SSL)";
			chb_UseClientCertificate.TextID = 0;
			chb_UseClientCertificate.UseVisualStyleBackColor = true;
			chb_UseClientCertificate.CheckedChanged += chb_UseClientCertificate_CheckedChanged;
			// 
			// pn_Import
			// 
			pn_Import.Controls.Add(btn_Import);
			pn_Import.Dock = System.Windows.Forms.DockStyle.Left;
			pn_Import.Location = new System.Drawing.Point(134, 0);
			pn_Import.Name = "pn_Import";
			pn_Import.Size = new System.Drawing.Size(102, 37);
			pn_Import.TabIndex = 4;
			// 
			// TzFormCertificate
			// 
			AcceptButton = btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btn_Cancel;
			this.ClientSize = new System.Drawing.Size(704, 286);
			this.Controls.Add(tableLayoutPanel);
			this.Controls.Add(panel_Bottom);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new System.Drawing.Size(480, 320);
			this.Name = "TzFormCertificate";
			this.Padding = new System.Windows.Forms.Padding(4);
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Certificates";
			panel_Bottom.ResumeLayout(false);
			panel_Bottom.PerformLayout();
			contextMenu.ResumeLayout(false);
			tableLayoutPanel.ResumeLayout(false);
			tableLayoutPanel.PerformLayout();
			pn_Import.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		#endregion Component Designer generated code
	}
}
