using System;
using System.Windows.Forms;
using IxtaVik;

namespace ATM
{
	public partial class TzFormTypeImportChoose : PelriDor.TzForm
	{
		public int ClientFID
		{
            get { return (this.rb_GLClient.Checked ? -1 : (this.cmb_Clients.SelectedItem as TzClientDataRow).PKey.IntValue); }
		}

		public Guid ClientGuid
		{
            get { return (this.rb_GLClient.Checked ? Guid.Empty : (this.cmb_Clients.SelectedItem as TzClientDataRow)[TzClientFilter.OriginalGuid].GuidValue); }
		}

		public TzFormTypeImportChoose(System.Data.DataTable dtClient)
		{
			InitializeComponent();
			
			FillClients(dtClient);
		}

		protected override void Localization()
		{
			base.Localization();

			TextID  = 155200;//Choose import kind
			rb_GLClient.TextID = 155201;//GL Client import
			rb_FullClient.TextID = 155202;//Full Client import
			lbl_Description.TextID  = 155203;//Bank file does not exist. Please choose possible import kind
			lbl_GLDescription.TextID  = 155204;//Client will be imported without banks,parties,invoices if they exists.
            lbl_FullClientDescription.TextID  = 155205;//Choose banks from which client to use
			btn_OK.TextID  = 520000;//OK
			btn_Cancel.TextID  = 520001;//Cancel
		}

        private void rb_CheckedChanged(object sender, EventArgs e)
		{
            this.cmb_Clients.Enabled = this.rb_FullClient.Checked;

			CheckOKEnabled();
		}
		
		private void cmb_Clients_SelectedIndexChanged(object sender, EventArgs e)
		{
			CheckOKEnabled();
		}

		private void CheckOKEnabled()
		{
            this.btn_OK.Enabled = this.rb_GLClient.Checked || (this.cmb_Clients.SelectedItem != null);
		}

		private void FillClients(System.Data.DataTable dt)
		{
            foreach (System.Data.DataRow row in dt.Rows)
            {
				var client = new TzClientDataRow();
				client.Import(row);
				this.cmb_Clients.Items.Add(client);
            }
		}
	}
}
