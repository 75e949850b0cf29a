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
	/// Neue Vorlage der Vorlagenleiste (TzTemplateBar.NewTemplate): Name und Beschreibung, dazu die Vorlage der Leiste,
	/// von der die neue ihre Einstellungen übernimmt. Mit OK ist Template die neue Vorlage (eigene Kennung); in die
	/// Leiste nimmt sie der Aufrufer.
	/// </summary>
	public class TzFormNewTemplate : TzForm
	{
		#region Fields

		private TzTextBox tb_Name, tb_Description;
		private ComboBox cb_Base;
		private TzButton btn_OK, btn_Cancel;

		private bool isImport;
		private TzTemplateSettingsItems<TzTemplateSettings> templates;
		private TzTemplateSettings template;

		#endregion
		#region Properties

		/// <summary>Die neue Vorlage (nach OK).</summary>
		public TzTemplateSettings Template
		{
			get { return template; }
		}

		#endregion
		#region Methods

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();
		}

		/// <summary>
		/// Füllt die Auswahl der Vorlagen, von denen die neue ausgeht (gewählt: die aktuelle der Leiste); onlyCustom: nur
		/// Vorlagen des Imports in einen Mandanten und die Standardvorlage.
		/// </summary>
		public void FillData(bool isImport, bool onlyCustom, TzTemplateSettingsItems<TzTemplateSettings> templates)
		{
			this.isImport = isImport;
			this.templates = templates;
			cb_Base.Items.Clear();
			foreach (TzTemplateSettings ts in templates)
			{
				if (onlyCustom && ts.GUID != Guid.Empty && !ts.IsClientDependent())
					continue;
				cb_Base.Items.Add(ts);
				if (ts.GUID == templates.Default)
					cb_Base.SelectedItem = ts;
			}
			if (cb_Base.SelectedItem == null && cb_Base.Items.Count > 0)
				cb_Base.SelectedIndex = 0;
		}

		// ohne Namen oder mit dem Namen einer anderen Vorlage keine neue Vorlage
		private void btn_OK_Click(object sender, EventArgs e)
		{
			string name = tb_Name.Text.Trim();
			bool exists = false;
			if (templates != null)
				foreach (TzTemplateSettings ts in templates)
					exists |= ts.GUID != Guid.Empty && String.Equals(ts.Name, name, StringComparison.OrdinalIgnoreCase);
			if (name.Length == 0 || exists)
			{
				tb_Name.Focus();
				return;
			}

			TzTemplateSettings source = cb_Base.SelectedItem as TzTemplateSettings;
			if (source != null)
				template = (TzTemplateSettings)source.Clone();
			else if (isImport)
				template = new TzImportSettings();
			else
				template = new TzExportSettings();
			template.Name = name;
			template.Description = tb_Description.Text.Trim();
			DialogResult = DialogResult.OK;
		}

		#endregion
		#region Designer

		private void InitializeComponent()
		{
			SuspendLayout();
			TableLayoutPanel fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
			fields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
			fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			tb_Name = new TzTextBox { Dock = DockStyle.Fill, Name = "tb_Name" };
			tb_Description = new TzTextBox { Dock = DockStyle.Fill, Name = "tb_Description" };
			cb_Base = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, Name = "cb_Base" };
			fields.Controls.Add(new TzLabel { Text = "Name", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 0);
			fields.Controls.Add(tb_Name, 1, 0);
			fields.Controls.Add(new TzLabel { Text = "Description", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 1);
			fields.Controls.Add(tb_Description, 1, 1);
			fields.Controls.Add(new TzLabel { Text = "Based on", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 2);
			fields.Controls.Add(cb_Base, 1, 2);

			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 39 };
			btn_OK = new TzButton { Text = "OK", Name = "btn_OK", Anchor = AnchorStyles.Top | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			btn_OK.Click += btn_OK_Click;
			btn_Cancel = new TzButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			buttons.Controls.Add(btn_OK);
			buttons.Controls.Add(btn_Cancel);

			ClientSize = new System.Drawing.Size(420, 150);
			btn_Cancel.Location = new System.Drawing.Point(ClientSize.Width - 103, 8);
			btn_OK.Location = new System.Drawing.Point(ClientSize.Width - 204, 8);
			Controls.Add(fields);
			Controls.Add(buttons);
			AcceptButton = btn_OK;
			CancelButton = btn_Cancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			Name = "TzFormNewTemplate";
			Text = "New Template";
			ResumeLayout(false);
		}

		#endregion
	}
}
