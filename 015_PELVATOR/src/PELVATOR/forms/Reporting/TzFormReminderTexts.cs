#region Using directives

using System;
using System.Data;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Mahntexte des Mandanten (Mahnungsfenster und Vorbelegungen): je Sprache und Mahnstufe Kopf, Anrede, Text und
	/// Fuss (Tabelle ReminderMessage), je Sprache die Spaltentitel der Mahnung (ReminderMessageTitle), dazu die
	/// Lage der Adresse im Bericht (inclAddressInReport, isLeftPosition). Die Texte kommen mit CMD_REMINDER_MESSAGE_GET
	/// und werden beim OK mit CMD_REMINDER_MESSAGE_SAVE gespeichert; saveWindowSettings: die Lage der Adresse geht als
	/// Tabelle IsDefault mit (sonst übernimmt sie der Aufrufer aus inclAddressInReport/isLeftPosition).
	/// </summary>
	public class TzFormReminderTexts : TzForm
	{
		#region Felder

		/// <summary>Adresse im Bericht drucken (nach OK).</summary>
		public bool inclAddressInReport;
		/// <summary>Adresse links statt rechts (nach OK).</summary>
		public bool isLeftPosition;

		private readonly bool saveWindowSettings;
		private DataTable dtMessages, dtTitles;
		private TabControl tabs;
		private DataGridView grid_Messages, grid_Titles;
		private TzCheckBox chb_InclAddress, chb_LeftPosition;
		private TzButton btn_OK, btn_Cancel;

		#endregion
		#region Erzeugen

		/// <summary>
		/// ds: Antwort von CMD_REMINDER_MESSAGE_GET; dtWindow: schon bearbeitete Lage der Adresse (Tabelle IsDefault),
		/// sonst gilt die der Antwort bzw. die Vorgabe des Mandanten.
		/// </summary>
		public TzFormReminderTexts(DataSet ds, bool saveWindowSettings, DataTable dtWindow)
		{
			this.saveWindowSettings = saveWindowSettings;
			dtMessages = CopyTable(ds, "ReminderMessage", "languageFID", "reminderFeeFID", "header", "salutation", "body", "footer");
			dtTitles = CopyTable(ds, "ReminderMessageTitle", "languageFID", "invoiceNum", "invoiceDate", "dueDate", "text", "currency",
				"totalAmount", "balance", "currentReminderLevel", "totalLine", "customerNum", "invoiceFreeNum", "paymentConsUntil", "reminderFee");
			grid_Messages.DataSource = dtMessages;
			grid_Titles.DataSource = dtTitles;
			grid_Messages.Columns["languageFID"].ReadOnly = grid_Messages.Columns["reminderFeeFID"].ReadOnly = true;
			grid_Titles.Columns["languageFID"].ReadOnly = true;

			DataTable window = dtWindow ?? (ds != null ? ds.Tables["IsDefault"] : null);
			if (window != null && window.Rows.Count > 0 && window.Columns.Contains("inclAddressInReport") && window.Columns.Contains("isLeftPosition"))
			{
				inclAddressInReport = Convert.ToBoolean(window.Rows[0]["inclAddressInReport"]);
				isLeftPosition = Convert.ToBoolean(window.Rows[0]["isLeftPosition"]);
			}
			else if (TzClient.Instance != null && TzClient.Instance.Client != null)
			{
				inclAddressInReport = TzClient.Instance.Client[TzClientFrnFilter.inclAddressInReport].BooleanValue;
				isLeftPosition = TzClient.Instance.Client[TzClientFrnFilter.isLeftPosition].BooleanValue;
			}
			chb_InclAddress.Checked = inclAddressInReport;
			chb_LeftPosition.Checked = isLeftPosition;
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

		// Kopie der Tabelle der Antwort mit mindestens den Spalten, die CMD_REMINDER_MESSAGE_SAVE verlangt
		private static DataTable CopyTable(DataSet ds, string name, params string[] columns)
		{
			DataTable table = ds != null && ds.Tables.Contains(name) ? ds.Tables[name].Copy() : new DataTable(name);
			for (int i = 0; i < columns.Length; i++)
			{
				if (!table.Columns.Contains(columns[i]))
					table.Columns.Add(columns[i], i == 0 || columns[i] == "reminderFeeFID" ? typeof(int) : typeof(string));
			}
			return table;
		}

		#endregion
		#region Speichern

		private void btn_OK_Click(object sender, EventArgs e)
		{
			Validate();
			grid_Messages.EndEdit();
			grid_Titles.EndEdit();
			inclAddressInReport = chb_InclAddress.Checked;
			isLeftPosition = chb_LeftPosition.Checked;

			using (TzQuery query = new TzQuery(this, this, TzCommand.CMD_REMINDER_MESSAGE_SAVE))
			{
				query.DS.Tables.Add(WithoutNulls(dtMessages));
				query.DS.Tables.Add(WithoutNulls(dtTitles));
				if (saveWindowSettings)
				{
					DataTable dt = query.DS.Tables.Add("IsDefault");
					dt.Columns.Add("inclAddressInReport", typeof(bool));
					dt.Columns.Add("isLeftPosition", typeof(bool));
					dt.Rows.Add(inclAddressInReport, isLeftPosition);
				}
				using (TzQuery answer = TzClient.Manager.ProcessQuery(query, false))
				{
					if (answer.Result != TzCommandError.OK)
					{
						answer.ShowMessage(this);
						return;
					}
				}
			}
			DialogResult = DialogResult.OK;
		}

		// der Server prüft die Texte als Zeichenketten: leere Zellen gehen als leere Texte
		private static DataTable WithoutNulls(DataTable source)
		{
			DataTable table = source.Copy();
			foreach (DataRow row in table.Rows)
			{
				if (row.RowState == DataRowState.Deleted)
					continue;
				foreach (DataColumn column in table.Columns)
				{
					if (column.DataType == typeof(string) && row.IsNull(column))
						row[column] = string.Empty;
				}
			}
			table.AcceptChanges();
			return table;
		}

		#endregion
		#region Aufbau

		private static DataGridView CreateGrid()
		{
			return new DataGridView
			{
				Dock = DockStyle.Fill,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
				RowHeadersVisible = false,
			};
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			grid_Messages = CreateGrid();
			grid_Titles = CreateGrid();
			tabs = new TabControl { Dock = DockStyle.Fill };
			TabPage page = new TabPage("Texts");
			page.Controls.Add(grid_Messages);
			tabs.TabPages.Add(page);
			page = new TabPage("Column Titles");
			page.Controls.Add(grid_Titles);
			tabs.TabPages.Add(page);

			Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 64 };
			chb_InclAddress = new TzCheckBox { Text = "Print address in report", Location = new System.Drawing.Point(8, 6), AutoSize = true };
			chb_LeftPosition = new TzCheckBox { Text = "Address on the left", Location = new System.Drawing.Point(8, 32), AutoSize = true };
			btn_OK = new TzButton { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			btn_OK.Click += btn_OK_Click;
			btn_Cancel = new TzButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			bottom.Controls.Add(chb_InclAddress);
			bottom.Controls.Add(chb_LeftPosition);
			bottom.Controls.Add(btn_OK);
			bottom.Controls.Add(btn_Cancel);

			ClientSize = new System.Drawing.Size(720, 480);
			btn_Cancel.Location = new System.Drawing.Point(ClientSize.Width - 103, 33);
			btn_OK.Location = new System.Drawing.Point(ClientSize.Width - 204, 33);
			Controls.Add(tabs);
			Controls.Add(bottom);
			CancelButton = btn_Cancel;
			MinimumSize = new System.Drawing.Size(520, 320);
			StartPosition = FormStartPosition.CenterParent;
			Name = "TzFormReminderTexts";
			Text = "Reminder Texts";
			ResumeLayout(false);
		}

		#endregion
	}
}
