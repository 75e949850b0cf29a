/*
 * Builds the client-mode navigation pane: a link that starts creating a new client, speed links
 * that each bind a mode action to a client operation, and a client grid that fills the data pane
 * while the mode is active. InitControl and DoneControl create and release the link, and InitMode
 * and DoneMode add and remove the grid; each teardown runs before the base teardown.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor.Action.OnClient
{
	#region Client Navigation pane

	public class TzClientNavPane : TzNavPane
	{
        private TzClientGridPane grid;
		private TzLinkLabel link_ClientWizard;

		public TzClientNavPane(UI ui)
			: base(ui, ModeActionEnum.ClientMode, TzLicenseItemType.ClientMode, TzAccessArea.ClientMode, TzHelpTopic.ClientMode)
		{ }

		protected override void InitControl()
		{
			base.InitControl();

			this.InitializeComponent();

			this.link_ClientWizard.Click += new EventHandler(link_ClientWizard_Click);

		}

		protected override void DoneControl()
		{
			// The null check lets DoneControl run safely when the link was never created or was
			// already released.
			if (this.link_ClientWizard != null)
			{
				// Unsubscribing before Dispose keeps the label from holding a reference to this
				// pane's handler.
				this.link_ClientWizard.Click -= new EventHandler(link_ClientWizard_Click);
				this.link_ClientWizard.Dispose();
				this.link_ClientWizard = null;
			}
			base.DoneControl();
		}

		protected override void Localization()
		{
			this.link_ClientWizard.TextID = 3801;
			base.Localization();
		}

		protected override void InitMode()
		{
			base.InitMode();

			// The grid is only built when ui is set, so DoneMode also checks ui before removing it
			// from the data pane.
			if (this.ui != null)
			{
				this.grid = new TzClientGridPane();
				this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
				this.grid.Location = new System.Drawing.Point(0, 0);
				this.grid.Size = this.Parent.DataPaneSize;
				Parent.DataControlAdd(this.grid);
				this.grid.Focus();
				// Clients are loaded only after the grid is sized, added and focused.
				this.grid.GetClients();
			}
		}

		protected override void DoneMode()
		{
			if (this.grid != null)
			{
				if(this.ui != null)
                    this.ui.DataPane.ControlRemove(this.grid, false);
				this.grid.Dispose();
				this.grid = null;
			}
			base.DoneMode();
		}

		protected override void OnClientChanged()
		{
		}

		protected override List<ISpeedLink> GetLinks()
		{
			// Each item pairs a mode action with the client method it invokes.
			return new List<ISpeedLink>()
            {
                new UIPaneItemSubMode(this, ModeActionEnum.CreateNewClient, this.client.NewClient),
                new UIPaneItemSubMode(this, ModeActionEnum.ClientProperties, this.client.ClientProperties),
                new UIPaneItemSubMode(this, ModeActionEnum.VerifyClient, this.client.VerifyClient),
                new UIPaneItemSubMode(this, ModeActionEnum.ImportClient, this.client.Import),
                new UIPaneItemSubMode(this, ModeActionEnum.ExportClient, this.client.Export),
                new UIPaneItemSubMode(this, ModeActionEnum.DeleteClient, this.client.DeleteClient)
            };
		}

		private void link_ClientWizard_Click(object sender, EventArgs e)
		{
			this.client.NewClient();
		}

		private void InitializeComponent()
		{
			this.link_ClientWizard = new PelriDor.TzLinkLabel();
			this.m_Panel.SuspendLayout();
			this.link_ClientWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.link_ClientWizard.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.link_ClientWizard.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.link_ClientWizard.Location = new System.Drawing.Point(3, 0);
			this.link_ClientWizard.Name = "link_ClientWizard";
			this.link_ClientWizard.Size = new System.Drawing.Size(210, 23);
			this.link_ClientWizard.TabIndex = 0;
			this.link_ClientWizard.TabStop = true;
			this.link_ClientWizard.Text = "Client Wizard";
			this.link_ClientWizard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_Panel.Controls.Add(this.link_ClientWizard);
			this.Name = "TzClientNavPane";
			this.Size = new System.Drawing.Size(216, 336);
			this.m_Panel.ResumeLayout(false);
		}
	}
	#endregion
}
