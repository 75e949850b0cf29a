#region Using directives

using System;
using System.Windows.Forms;
using DradaVel;
using IxtaVik;
using PelriDor;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Stammdaten eines Mandanten für "Neuer Mandant" des Hauptfensters (TzClient.NewClient; die Mandanteneigenschaften
	/// zeigt TzFormClientDetail): Kürzel, Name, Adresse, Kontaktperson, Telefon, MWST-Nummer und -Pflicht, Bemerkungen.
	/// Das Formular schreibt die Werte beim OK in den Mandanten (Client); speichern tut der Aufrufer.
	/// </summary>
	public class TzFormClientProperties : TzForm
	{
		#region Felder

		private readonly Client client;
		private TableLayoutPanel layout;
		private TzTextBox tb_Code, tb_Name, tb_Street, tb_Zip, tb_City, tb_Person, tb_Telephone, tb_VATNumber, tb_Remarks;
		private TzCheckBox chb_VATRequired, chb_VATSimplified;
		private TzButton btn_OK, btn_Cancel;

		#endregion
		#region Erzeugen

		/// <summary>Formular für den Mandanten client; isNew: Titel und Hilfe des neuen Mandanten.</summary>
		public TzFormClientProperties(Client client, bool isNew)
		{
			this.client = client ?? new Client();
			Text = isNew ? TzLocalization.CreateText(0, "New Client") : TzLocalization.CreateText(0, "Client Properties");
			tb_Code.Text = this.client.Code;
			tb_Name.Text = this.client.Name;
			tb_Street.Text = this.client.Street;
			tb_Zip.Text = this.client.Zip;
			tb_City.Text = this.client.City;
			tb_Person.Text = this.client.Person;
			tb_Telephone.Text = this.client.Telephone;
			tb_VATNumber.Text = this.client.VatNumber;
			tb_Remarks.Text = this.client.Remarks;
			chb_VATRequired.Checked = this.client.VatRequired;
			chb_VATSimplified.Checked = this.client.VatSimplefied;
		}

		/// <summary>Der Mandant mit den Werten des Formulars (nach OK).</summary>
		public Client Client
		{
			get { return client; }
		}

		public override TzHelpTopic HelpTopic
		{
			get { return TzHelpTopic.KlientenVorbelegung; }
		}

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();
		}

		#endregion
		#region Ereignisse

		// Kürzel und Name sind Pflicht (der Server prüft sie ebenso); die Werte gehen in den Mandanten
		private void btn_OK_Click(object sender, EventArgs e)
		{
			if (tb_Code.Text.Trim().Length == 0 || tb_Name.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, TzLocalization.CreateText(0, "Please enter the number and the name of the client."),
					Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				(tb_Code.Text.Trim().Length == 0 ? tb_Code : tb_Name).Focus();
				return;
			}
			client.Code = tb_Code.Text.Trim();
			client.Name = tb_Name.Text.Trim();
			client.Street = tb_Street.Text.Trim();
			client.Zip = tb_Zip.Text.Trim();
			client.City = tb_City.Text.Trim();
			client.Person = tb_Person.Text.Trim();
			client.Telephone = tb_Telephone.Text.Trim();
			client.VatNumber = tb_VATNumber.Text.Trim();
			client.Remarks = tb_Remarks.Text.Trim();
			client.VatRequired = chb_VATRequired.Checked;
			client.VatSimplefied = chb_VATSimplified.Checked;
			DialogResult = DialogResult.OK;
		}

		#endregion
		#region Aufbau

		private TzTextBox AddText(string caption, int maxLength, ref int row)
		{
			TzTextBox box = new TzTextBox { Dock = DockStyle.Fill, MaxLength = maxLength };
			layout.Controls.Add(new TzLabel { Text = caption, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, row);
			layout.Controls.Add(box, 1, row++);
			return box;
		}

		private TzCheckBox AddCheck(string caption, ref int row)
		{
			TzCheckBox box = new TzCheckBox { Text = caption, Dock = DockStyle.Fill };
			layout.Controls.Add(box, 1, row++);
			return box;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			int row = 0;
			tb_Code = AddText("Client #", 10, ref row);
			tb_Name = AddText("Name", 100, ref row);
			tb_Street = AddText("Street", 100, ref row);
			tb_Zip = AddText("ZIP Code", 10, ref row);
			tb_City = AddText("City", 50, ref row);
			tb_Person = AddText("Contact Person", 100, ref row);
			tb_Telephone = AddText("Telephone", 50, ref row);
			tb_VATNumber = AddText("VAT Number", 50, ref row);
			chb_VATRequired = AddCheck("VAT Required", ref row);
			chb_VATSimplified = AddCheck("VAT Simplified", ref row);
			tb_Remarks = AddText("Remarks", 255, ref row);

			btn_OK = new TzButton { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			btn_OK.Click += btn_OK_Click;
			btn_Cancel = new TzButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			ClientSize = new System.Drawing.Size(440, 380);
			btn_Cancel.Location = new System.Drawing.Point(ClientSize.Width - 103, ClientSize.Height - 31);
			btn_OK.Location = new System.Drawing.Point(ClientSize.Width - 204, ClientSize.Height - 31);
			Controls.Add(layout);
			Controls.Add(btn_OK);
			Controls.Add(btn_Cancel);
			AcceptButton = btn_OK;
			CancelButton = btn_Cancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "TzFormClientProperties";
			ResumeLayout(false);
		}

		#endregion
	}
}
