/*
 * Shows an order report's state and content, rendering the content as an XML tree in a hosted WPF
 * viewer when it parses, and as plain text otherwise.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Xml;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public partial class FormOrderReport : TzForm
	{
		public FormOrderReport()
		{
			InitializeComponent();
		}

		public FormOrderReport(string state, string content) : this()
		{
			this.lbl_State.Text = state;
			this.content = content;
		}

		protected override void Localization()
		{
			base.Localization();
			this.TextID = 316320;
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad(e);

			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while loading.
			xmlDocument.XmlResolver = null;
			try
			{
				xmlDocument.LoadXml(content);
				xmlViewer.xmlDocument = xmlDocument;
				((System.Windows.Forms.Integration.ElementHost)this.wpfHost).Child = (UIElement)xmlViewer;
				tb_Content.Visible = false;
				wpfHost.Visible = true;
			}
			catch
			{
				wpfHost.Visible = false;
				tb_Content.Visible = true;
				tb_Content.Dock = DockStyle.Fill;
				tb_Content.Text = content;
			}
		}

		private XMLViewer.XMLViewer xmlViewer = new XMLViewer.XMLViewer();
		private string content = null;
	}
}
