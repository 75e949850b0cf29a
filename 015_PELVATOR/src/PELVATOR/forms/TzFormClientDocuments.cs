/*
 * Shows a client documents control that fills a resizable, centred form with a localized title.
 * Callers pass a document service to Show, which hands it to the control before the form appears.
 */
using System.ComponentModel;
using PelvaTor.Classes.DMSDocuments.DocumentManagement;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Forms
{
	public class TzFormClientDocuments : TzForm
	{
		#region Fields

		private System.ComponentModel.IContainer components;
		private Controls.ClientDocumentsControl.ClientDocumentsControl clientDocumentsControl;
		#endregion

		#region Constructor

		public TzFormClientDocuments()
		{
		}
		#endregion

		#region Protected Methods

		protected override void InitForm()
		{
			base.InitForm();
			// The child control is created here, so clientDocumentsControl exists only after
			// InitForm has run.
			this.InitializeComponent();
		}

		protected override void Localization()
		{
			base.Localization();
			Text = TzLocalization.Localize("ID_CLIENT_DOCUMENTS");
		}

		/// <summary>
		/// Hides the parameterless Show; the service must reach the control first, because the
		/// control is what displays the documents.
		/// </summary>
		public void Show(Controls.ClientDocumentsControl.UIDocumentService<ClientDocumentInfo, IDMSClientFileSettings> documentService)
		{
			clientDocumentsControl.InitControl(documentService);
			this.Show();
		}

		#endregion

		#region Private Methods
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

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.clientDocumentsControl = new PelvaTor.Controls.ClientDocumentsControl.ClientDocumentsControl();
			this.SuspendLayout();
			// 
			// clientDocumentsControl
			// 
			this.clientDocumentsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clientDocumentsControl.Location = new System.Drawing.Point(0, 0);
			this.clientDocumentsControl.MinimumSize = new System.Drawing.Size(480, 200);
			this.clientDocumentsControl.Name = "clientDocumentsControl";
			this.clientDocumentsControl.Size = new System.Drawing.Size(1008, 561);
			this.clientDocumentsControl.TabIndex = 0;
			// 
			// TzFormClientDocuments
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1008, 561);
			this.Controls.Add(this.clientDocumentsControl);
			this.MinimumSize = new System.Drawing.Size(600, 320);
			this.Name = "TzFormClientDocuments";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Client documents";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
