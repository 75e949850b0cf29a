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
	/// (CMD_COA_TREEITEM_GET; die Antwort geht auch an die Vorschau des Baums) und zeigt seine Felder. Für die Arten,
	/// zu denen es einen Editor gibt (Gruppe, Zähler, Erfolg, Kommentar, Kopie, Spiegel), zeigt es statt der Felder den Editor
	/// (TzCOAElementEditor), der den Eintrag mit CMD_COA_TREEITEM_SAVE speichert.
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
		private readonly TzCOATreeViewDataRow coaTreeItemInfo = new TzCOATreeViewDataRow();
		private TzCOAElementEditor editor;
		private Label lbl_ModifyInfo;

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
			lbl_ModifyInfo = new Label();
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

			lbl_ModifyInfo.Location = new Point(8, 312);
			lbl_ModifyInfo.Size = new Size(256, 20);
			lbl_ModifyInfo.Name = "lbl_ModifyInfo";

			ClientSize = new Size(360, 340);
			Controls.Add(lv_Properties);
			Controls.Add(btn_Close);
			Controls.Add(lbl_ModifyInfo);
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
		/// <summary>Die Vorschau des Baums, zu dem das Fenster gehört.</summary>
		public TzReadingPane Pane
		{
			get { return coaTreeView == null ? null : coaTreeView.ReadingPane; }
		}
		/// <summary>Der Eintrag, den das Fenster zeigt und sein Editor bearbeitet.</summary>
		public TzCOATreeViewDataRow COATreeItemInfo
		{
			get { return coaTreeItemInfo; }
		}
		/// <summary>Der Editor des gezeigten Eintrags (null: die Art hat keinen, das Fenster zeigt die Felder).</summary>
		public TzCOAElementEditor Editor
		{
			get { return editor; }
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
			ShowEditor((TzTreeItemType)Convert.ToInt32(table.Rows[0]["type"]), ds);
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

		/// <summary>Neuer Eintrag: keine Änderungsangaben.</summary>
		public void FillModifyInfo()
		{
			lbl_ModifyInfo.Text = String.Empty;
		}

		/// <summary>Zeigt, wer den Eintrag wann zuletzt geändert hat.</summary>
		public void FillModifyInfo(string user, DateTime date)
		{
			lbl_ModifyInfo.Text = (user ?? String.Empty).Trim() + (date == DateTime.MinValue ? String.Empty : "  " + date.ToString("g"));
		}

		/// <summary>
		/// Legt den Editor der Art an (einmal je Art) und füllt ihn mit der Antwort; ohne Editor bleiben die Felder.
		/// </summary>
		private void ShowEditor(TzTreeItemType type, DataSet ds)
		{
			if (editor == null || editor.ElementType != type)
			{
				TzCOAElementEditor created = CreateEditor(type);
				if (editor != null)
				{
					Controls.Remove(editor);
					editor.Dispose();
				}
				editor = created;
				if (editor != null)
				{
					editor.OwnerForm = this;
					editor.ElementType = type;
					editor.Dock = DockStyle.Fill;
					ClientSize = editor.MinimumSize;
					Controls.Add(editor);
					editor.BringToFront();
				}
				else
				{
					ClientSize = new Size(360, 340);
					AcceptButton = null;
					CancelButton = btn_Close;
					Text = TzLocalization.CreateText(506111, "Get chart of account element properties");
				}
				lv_Properties.Visible = btn_Close.Visible = editor == null;
			}
			if (editor == null)
				return;
			editor.Perepare();
			editor.GetData(ds);
			editor.FillElements(ds.Tables["COATreeView2"]);
			Text = TzLocalization.GetEnumText(type);
		}

		private static TzCOAElementEditor CreateEditor(TzTreeItemType type)
		{
			switch (type)
			{
				case TzTreeItemType.AccountGroup:	return new TzCOAAccountGroupEditor();
				case TzTreeItemType.Counter:		return new TzCOACounterEditor();
				case TzTreeItemType.Result:			return new TzCOAResultEditor();
				case TzTreeItemType.Comment:		return new TzCOACommentEditor();
				case TzTreeItemType.AccountCopy:	return new TzCOAAccountCopyEditor();
				case TzTreeItemType.AccountMirror:	return new TzCOAAccountMirrorEditor();
			}
			return null;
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
