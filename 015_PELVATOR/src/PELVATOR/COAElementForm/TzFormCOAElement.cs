using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Eigenschaften eines Eintrags des Kontenplan-Baums. Hält die Auswahl des Baums (Kontenplan, Ansicht,
	/// Kontenbereich: COASettings) und den Stand des Ziehens (COADragSettings), fragt den Eintrag beim Server ab
	/// (CMD_COA_TREEITEM_GET; die Antwort geht auch an die Vorschau des Baums) und zeigt seine Felder.
	/// </summary>
	public class TzFormCOAElement : TzForm
	{
		#region Fields

		private readonly TzCOASettingsInfo coaSettings = new TzCOASettingsInfo();
		private TzCOADragInfo coaDragSettings = new TzCOADragInfo();
		private TzCOATreeView coaTreeView;
		private ListView lv_Properties;
		private TzButton btn_Close;
		private bool showOnAnswer;

		#endregion
		#region Initialization

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			lv_Properties = new ListView();
			btn_Close = new TzButton();
			SuspendLayout();

			lv_Properties.Dock = DockStyle.Top;
			lv_Properties.Size = new Size(360, 300);
			lv_Properties.View = View.Details;
			lv_Properties.FullRowSelect = true;
			lv_Properties.HeaderStyle = ColumnHeaderStyle.None;
			lv_Properties.Columns.Add("name", 140);
			lv_Properties.Columns.Add("value", 200);
			lv_Properties.Name = "lv_Properties";

			btn_Close.Location = new Point(272, 308);
			btn_Close.Size = new Size(80, 24);
			btn_Close.Name = "btn_Close";
			btn_Close.TextID = 520000;
			btn_Close.Click += delegate { Hide(); };

			ClientSize = new Size(360, 340);
			Controls.Add(lv_Properties);
			Controls.Add(btn_Close);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			CancelButton = btn_Close;
			Text = TzLocalization.CreateText(506111, "Get chart of account element properties");
			ResumeLayout(false);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// das Fenster bleibt für den nächsten Eintrag erhalten
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
			base.OnFormClosing(e);
		}

		#endregion
		#region Properties

		/// <summary>Der Baum, dessen Einträge das Fenster zeigt (null beim Abbau des Baums).</summary>
		public TzCOATreeView COATreeView
		{
			get { return coaTreeView; }
			set
			{
				if (coaTreeView == value)
					return;
				TzClient manager = TzClient.Instance;
				if (manager != null)
				{
					manager.OnCOAGetCOATreeItem -= Manager_OnCOAGetCOATreeItem;
					if (value != null)
						manager.OnCOAGetCOATreeItem += Manager_OnCOAGetCOATreeItem;
				}
				coaTreeView = value;
			}
		}
		/// <summary>Gewählter Kontenplan, seine Ansicht und der Kontenbereich (coaID, coaViewID, accAreaID, isMaster).</summary>
		public TzCOASettingsInfo COASettings
		{
			get { return coaSettings; }
		}
		/// <summary>Stand des Ziehens oder Einfügens eines Eintrags (Quelle, neues Elternelement).</summary>
		public TzCOADragInfo COADragSettings
		{
			get { return coaDragSettings; }
			set { coaDragSettings = value ?? new TzCOADragInfo(); }
		}

		#endregion
		#region Tree item

		/// <summary>Fragt den Eintrag neu ab; ein offenes Fenster zeigt ihn.</summary>
		public void GetTreeItem(int coaTreeViewID)
		{
			GetTreeItem(Visible, false, coaTreeViewID);
		}
		/// <summary>
		/// Fragt den Eintrag beim Server ab (die Antwort kommt über TzClient.OnCOAGetCOATreeItem);
		/// showForm: das Fenster mit seinen Feldern zeigen; withElements: mit den Elementen darunter.
		/// </summary>
		public void GetTreeItem(bool showForm, bool withElements, int coaTreeViewID)
		{
			TzClient manager = TzClient.Instance;
			if (manager == null)
				return;
			showOnAnswer = showForm;
			TzQuery query = new TzQuery(this, TzCommand.CMD_COA_TREEITEM_GET);
			DataTable table = query.DS.Tables.Add(TzTableProvider.Instance.GetTableName(TzTable.COATreeView));
			table.Columns.Add("coaTreeViewID", typeof(int));
			table.Columns.Add("withElements", typeof(bool));
			table.Rows.Add(coaTreeViewID, withElements);
			manager.Query(query);
		}

		private void Manager_OnCOAGetCOATreeItem(DataSet ds)
		{
			DataTable table = ds.Tables["COATreeView"];
			if (table == null || table.Rows.Count == 0)
				return;
			lv_Properties.BeginUpdate();
			try
			{
				lv_Properties.Items.Clear();
				foreach (DataColumn column in table.Columns)
				{
					object value = table.Rows[0][column];
					lv_Properties.Items.Add(new ListViewItem(new string[] { column.ColumnName,
						value is DBNull ? String.Empty : Convert.ToString(value) }));
				}
			}
			finally
			{
				lv_Properties.EndUpdate();
			}
			if (showOnAnswer && !Visible)
			{
				showOnAnswer = false;
				Show(Owner);
			}
		}

		#endregion
		#region Done

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				COATreeView = null;
			base.Dispose(disposing);
		}

		#endregion
	}
}
