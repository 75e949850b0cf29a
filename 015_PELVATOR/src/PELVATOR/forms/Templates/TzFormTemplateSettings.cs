#region Using directives

using System;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using TelbeNix;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Bearbeitung einer Import- oder Exportvorlage (TzClient.Import/Export mit edit): Name und Beschreibung, darunter
	/// die Einstellungen der Vorlage in einem Eigenschaftenfenster (die Vorlagen tragen dafür Kategorie und
	/// Beschreibung je Einstellung). Mit OK bleiben die Werte in der Vorlage; speichern tut der Aufrufer.
	/// </summary>
	public class TzFormTemplateSettings : TzForm
	{
		private TzTemplateSettings settings;
		private TzTextBox tb_Name, tb_Description;
		private PropertyGrid propertyGrid;
		private TzButton btn_OK, btn_Cancel;

		/// <summary>Formular für die Vorlage settings (wird beim OK verändert).</summary>
		public TzFormTemplateSettings(TzTemplateSettings settings)
		{
			Template = settings;
		}

		/// <summary>Formular ohne Vorlage: die Eigenschaften der Vorlagenleiste (015 TzTemplateBar) setzen sie mit Template.</summary>
		public TzFormTemplateSettings()
		{
		}

		/// <summary>Die bearbeitete Vorlage (wird beim OK verändert).</summary>
		public TzTemplateSettings Template
		{
			set
			{
				settings = value;
				tb_Name.Text = settings.Name;
				tb_Description.Text = settings.Description;
				propertyGrid.SelectedObject = settings;
			}
		}

		public override TzHelpTopic HelpTopic
		{
			get { return TzHelpTopic.TemplateSettings; }
		}

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();
		}

		// ohne Namen keine Vorlage
		private void btn_OK_Click(object sender, EventArgs e)
		{
			if (tb_Name.Text.Trim().Length == 0)
			{
				tb_Name.Focus();
				return;
			}
			settings.Name = tb_Name.Text.Trim();
			settings.Description = tb_Description.Text.Trim();
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			TableLayoutPanel header = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
			header.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
			header.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			tb_Name = new TzTextBox { Dock = DockStyle.Fill };
			tb_Description = new TzTextBox { Dock = DockStyle.Fill };
			header.Controls.Add(new TzLabel { Text = "Name", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 0);
			header.Controls.Add(tb_Name, 1, 0);
			header.Controls.Add(new TzLabel { Text = "Description", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 1);
			header.Controls.Add(tb_Description, 1, 1);

			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 39 };
			btn_OK = new TzButton { Text = "OK", Anchor = AnchorStyles.Top | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			btn_OK.Click += btn_OK_Click;
			btn_Cancel = new TzButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			buttons.Controls.Add(btn_OK);
			buttons.Controls.Add(btn_Cancel);

			propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

			ClientSize = new System.Drawing.Size(480, 520);
			btn_Cancel.Location = new System.Drawing.Point(ClientSize.Width - 103, 8);
			btn_OK.Location = new System.Drawing.Point(ClientSize.Width - 204, 8);
			Controls.Add(propertyGrid);
			Controls.Add(header);
			Controls.Add(buttons);
			AcceptButton = btn_OK;
			CancelButton = btn_Cancel;
			MinimumSize = new System.Drawing.Size(400, 360);
			StartPosition = FormStartPosition.CenterParent;
			Name = "TzFormTemplateSettings";
			Text = "Template Settings";
			ResumeLayout(false);
		}
	}
}
