using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	#region TableButtonEditStyle

	/// <summary>Art der Eingabe eines TableButtonEdit.</summary>
	public enum TableButtonEditStyle
	{
		/// <summary>Text mit Suche in der Liste; die Liste klappt mit der Schaltfläche oder Alt+Ab auf.</summary>
		ComboList,
		/// <summary>Nur Auswahl aus der Liste, kein freier Text.</summary>
		DropDownList,
		// Namen der 015-Aufrufer: Text mit Suche und Liste
		Standard = ComboList, Default = ComboList, Normal = ComboList, Table = ComboList, Buttons = ComboList,
		DropDownButton = ComboList, EditEllipsis = ComboList, OnlyEdit = ComboList, AccountTransaction = ComboList,
		ExpressionOnly = ComboList, BUTTON_SEMI_EDITABLE = ComboList, StyleE = ComboList,
		// Namen der 015-Aufrufer: nur Auswahl aus der Liste
		StyleR = DropDownList,
	}

	#endregion
	#region TableButtonEdit

	/// <summary>
	/// Auswahlfeld über einer DataTable: Textfeld, Schaltfläche mit Menü (Neu, Eigenschaften) und aufklappende Liste
	/// (TableButtonEditGridView). Die gewählte Zeile ist SelectedRow (als TzDataRow: SelectedItem), ihr Schlüssel
	/// (Spalte IDColumn) SelectedID; im Textfeld steht der Wert der Spalte DefaultColumn.
	/// </summary>
	public class TableButtonEdit : UserControl, IControlsInfo
	{
		#region Fields

		private readonly TzTextBox edit = new TzTextBox();
		private readonly TableButtonEditGridView grid = new TableButtonEditGridView();
		private readonly ToolStripDropDown dropDown = new ToolStripDropDown();
		private readonly TzLocalizationString m_Caption = new TzLocalizationString(0, String.Empty);
		private readonly System.Collections.Generic.List<string[]> columns = new System.Collections.Generic.List<string[]>();

		/// <summary>Die Schaltfläche mit ihrem Menü.</summary>
		protected TableButtonEditButton m_Button;
		protected ToolStripMenuItem mi_New;
		protected ToolStripMenuItem mi_Properties;
		protected ToolStripSeparator mi_Separator;
		/// <summary>Die Zeilen der Auswahl.</summary>
		protected DataTable dt;

		private int m_SelectedIndex = -1;
		private TableButtonEditStyle m_EditStyle = TableButtonEditStyle.ComboList;
		private int m_ButtonWidth = 27;
		private int m_ButtonWidthPercent = 20;
		private bool m_FixedButton = true;
		private bool m_Locked;
		private ToolTip m_Hint;
		private string m_HintMessage = String.Empty;
		private string m_Filter;

		#endregion
		#region Events

		/// <summary>Die gewählte Zeile hat gewechselt.</summary>
		public event EventHandler SelectedItemChanged;
		/// <summary>Die Zeilen wurden neu gesetzt.</summary>
		public event NullEventHandler DataRefreshed;
		/// <summary>Das Feld wird verlassen (vor Leave; die Auswahl steht schon fest).</summary>
		public event EventHandler BeforeLeaved;

		#endregion
		#region Constructor

		public TableButtonEdit() : this(true)
		{
		}

		/// <param name="initControl">false: der Nachfahr ruft InitControl selbst (nach seinen eigenen Einstellungen).</param>
		public TableButtonEdit(bool initControl)
		{
			m_Button = new TableButtonEditButton();
			mi_New = new ToolStripMenuItem(TzLocalization.CreateText(100011, "New..."));
			mi_Properties = new ToolStripMenuItem(TzLocalization.CreateText(100012, "Properties..."));
			mi_Separator = new ToolStripSeparator();
			m_Button.Items.Add(mi_New);
			m_Button.Items.Add(mi_Properties);
			m_Button.Items.Add(mi_Separator);
			m_Button.Text = "...";
			m_Button.Click += delegate { PerformClick(); };
			mi_New.Click += delegate { NewData(); };
			mi_Properties.Click += delegate { GetProperties(SelectedDataID); };

			edit.TextChanged += new EventHandler(Edit_TextChanged);
			edit.KeyDown += delegate (object sender, KeyEventArgs e)
			{
				if ((e.KeyCode == Keys.Down && e.Alt) || e.KeyCode == Keys.F4)
					ShowList();
				else if (ShowUpDown && e.KeyCode == Keys.Down && dt != null && SelectedIndex < dt.Rows.Count - 1)
					SelectedIndex = SelectedIndex + 1;
				else if (ShowUpDown && e.KeyCode == Keys.Up && SelectedIndex > 0)
					SelectedIndex = SelectedIndex - 1;
			};
			grid.ReadOnly = true;
			grid.Size = new Size(320, 200);
			grid.CellDoubleClick += delegate { ChooseFromList(); };
			grid.KeyDown += delegate (object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) { ChooseFromList(); e.Handled = true; } };
			ToolStripControlHost host = new ToolStripControlHost(grid);
			host.Margin = Padding.Empty;
			host.Padding = Padding.Empty;
			host.AutoSize = false;
			host.Size = grid.Size;
			dropDown.Padding = Padding.Empty;
			dropDown.Items.Add(host);

			Controls.Add(edit);
			Controls.Add(m_Button);
			Size = new Size(150, 21);
			AllowRefresh = true;
			if (initControl)
				InitControl();
		}

		/// <summary>Aufbau in Nachfahren (Spalten, IDColumn, DefaultColumn).</summary>
		protected virtual void InitControl()
		{
		}
		/// <summary>Abbau in Nachfahren.</summary>
		protected virtual void DoneControl()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DoneControl();
				dropDown.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Properties

		/// <summary>Die Zeilen der Auswahl; setzen behält die gewählte ID, wenn sie in den neuen Zeilen steht (WithSelectLastValue).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTable DataTable
		{
			get { return dt; }
			set
			{
				object id = SelectedID;
				SetData(value);
				m_SelectedIndex = -1;
				if (id != null && WithSelectLastValue)
					SelectIndex(FindIndex(IDColumn, id), false);
				if (DataRefreshed != null)
					DataRefreshed();
			}
		}
		/// <summary>Spalte mit dem Schlüssel der Zeilen.</summary>
		public string IDColumn { get; set; }
		/// <summary>Spalte, deren Wert im Textfeld steht und in der Tippen sucht.</summary>
		public string DefaultColumn { get; set; }
		/// <summary>Spalte, nach der die Liste sortiert ist.</summary>
		public string SortedColumn { get; set; }
		/// <summary>Text, der bei leerer Auswahl im Feld steht.</summary>
		public string DefaultDrawingText { get; set; }
		/// <summary>Neue Zeilen (DataTable): die gewählte Zeile bleibt gewählt, wenn ihr Schlüssel darin steht.</summary>
		[DefaultValue(true)]
		public bool WithSelectLastValue { get; set; } = true;
		/// <summary>Auf und Ab im Textfeld wählen die vorige und nächste Zeile.</summary>
		public bool ShowUpDown { get; set; }
		/// <summary>False: RefreshDataTable lädt nicht neu.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowRefresh { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get { return m_SelectedIndex; }
			set { SelectIndex(value, true); }
		}
		/// <summary>Die gewählte Zeile (null: keine).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataRow SelectedRow
		{
			get { return dt != null && m_SelectedIndex >= 0 && m_SelectedIndex < dt.Rows.Count ? dt.Rows[m_SelectedIndex] : null; }
		}
		/// <summary>Die gewählte Zeile als TzDataRow ihrer Tabelle (null: keine).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TzDataRow SelectedItem
		{
			get
			{
				DataRow row = SelectedRow;
				return row == null ? null : new TzDataRow(row);
			}
		}
		/// <summary>Schlüssel (IDColumn) der gewählten Zeile, sonst null; setzen wählt die Zeile mit dem Schlüssel.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedID
		{
			get
			{
				DataRow row = SelectedRow;
				return row == null || String.IsNullOrEmpty(IDColumn) ? null : row[IDColumn];
			}
			set { SelectIndex(value == null ? -1 : FindIndex(IDColumn, value), true); }
		}
		/// <summary>Wert der Standardspalte der gewählten Zeile; setzen sucht die Zeile (SetValue).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value
		{
			get
			{
				DataRow row = SelectedRow;
				return row == null || String.IsNullOrEmpty(DefaultColumn) ? null : row[DefaultColumn];
			}
			set { SetValue(value); }
		}
		public string EditText
		{
			get { return edit.Text; }
			set { edit.Text = value ?? String.Empty; }
		}
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return edit.ReadOnly; }
			set { edit.ReadOnly = value; m_Button.Enabled = !value; }
		}
		public string ButtonText
		{
			get { return m_Button.Text; }
			set { m_Button.Text = value; }
		}
		public int ButtonTextID
		{
			get { return m_Button.TextID; }
			set { m_Button.TextID = value; }
		}
		/// <summary>Titel der Liste.</summary>
		public string Caption
		{
			get { return m_Caption.Text; }
			set { m_Caption.Text = value; }
		}
		public int CaptionID
		{
			get { return m_Caption.LocalizationID; }
			set { m_Caption.LocalizationID = value; }
		}
		public FlatStyle FlatStyle
		{
			get { return m_Button.FlatStyle; }
			set { m_Button.FlatStyle = value; }
		}
		public TableButtonEditStyle EditStyle
		{
			get { return m_EditStyle; }
			set { m_EditStyle = value; edit.ReadOnly = value == TableButtonEditStyle.DropDownList; }
		}
		public int ButtonWidth
		{
			get { return m_ButtonWidth; }
			set { m_ButtonWidth = value; LayoutParts(); }
		}
		public int ButtonWidthPercent
		{
			get { return m_ButtonWidthPercent; }
			set { m_ButtonWidthPercent = value; LayoutParts(); }
		}
		public bool FixedButton
		{
			get { return m_FixedButton; }
			set { m_FixedButton = value; LayoutParts(); }
		}
		/// <summary>Schlüssel der gewählten Zeile als Zahl (-1: keine); setzen wählt die Zeile mit dem Schlüssel.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedDataID
		{
			get
			{
				object id = SelectedID;
				return id == null || id is DBNull ? -1 : Convert.ToInt32(id);
			}
			set { SelectIndex(value == -1 ? -1 : FindIndex(IDColumn, value), true); }
		}
		/// <summary>
		/// Bedingung der wählbaren Zeilen (wie DataView.RowFilter, z. B. "[accountID]=5"); null: alle Zeilen.
		/// Zeilen ausserhalb der Bedingung stehen nicht in der Liste und können nicht gewählt werden.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Filter
		{
			get { return m_Filter; }
			set { m_Filter = String.IsNullOrEmpty(value) ? null : value; }
		}
		/// <summary>Hebt die Bedingung der wählbaren Zeilen auf.</summary>
		public void RemoveFilter()
		{
			m_Filter = null;
		}
				/// <summary>Anzahl der Zeilen der Auswahl.</summary>
		[Browsable(false)]
		public int Count
		{
			get { return dt == null ? 0 : dt.Rows.Count; }
		}
		/// <summary>True: nach der Auswahlliste (ShowEditForm) wird das Fenster des Felds wieder aktiviert.</summary>
		[DefaultValue(true)]
		public bool IsEnableOwnerWindow { get; set; } = true;
		/// <summary>Hinweis zum Feld (Tooltip des Textfelds).</summary>
		[DefaultValue("")]
		public string HintMessage
		{
			get { return m_HintMessage; }
			set
			{
				m_HintMessage = value ?? String.Empty;
				if (m_Hint == null && m_HintMessage.Length > 0)
					m_Hint = new ToolTip();
				if (m_Hint != null)
					m_Hint.SetToolTip(edit, m_HintMessage);
			}
		}
		/// <summary>Das Menü der Schaltfläche (Neu, Eigenschaften, ...).</summary>
		[Browsable(false)]
		public ToolStripItemCollection DropDownItems
		{
			get { return m_Button.Items; }
		}
		/// <summary>Das Feld oder seine Liste hat den Fokus.</summary>
		[Browsable(false)]
		public bool HasFocus
		{
			get { return ContainsFocus || grid.ContainsFocus; }
		}
		/// <summary>Zeilen, die nicht gewählt werden können (Index der Zeile; null: alle wählbar).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Func<int, bool> IsItemDisabledFunc { get; set; }

		#endregion
		#region IControlsInfo

		// als Editor einer Gitterspalte (TzColumn.EditControl, z.B. der Obbenix-MWST-Code der MWST-Umwandlung der
		// Sage-Migration): die Zelle zeigt den Wert als Text, die Suchzeile filtert wie ein Textfeld
		public event EventHandler ValueChanged;
		[DefaultValue(false)]
		public bool IsBindingGrid { get; set; }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DefaultValue { get; set; }
		string IControlsInfo.ToolTipText { get { return String.Empty; } }
		bool IControlsInfo.EmulateMouseClick { get { return false; } }
		TzFilterControl IControlsInfo.FilterControl { get { return null; } }
		bool IControlsInfo.GenerateValueChangedOnLeaving { get { return true; } }
		bool IControlsInfo.IsDefaultDrawing { get { return true; } }
		string IControlsInfo.TextValue(object value)
		{
			return value == null || value is DBNull ? String.Empty : value.ToString();
		}
		object IControlsInfo.IsCorrectValue(object value)
		{
			return value;
		}
		bool IControlsInfo.ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty)
		{
			value = (text ?? String.Empty).Trim();
			return ((string)value).Length > 0;
		}
		void IControlsInfo.Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
		{
		}

		#endregion
		#region Methods

		/// <summary>Spalte der Liste.</summary>
		public void AddColumn(string name, string caption, bool visible, int width)
		{
			columns.Add(new string[] { name, caption, visible ? "1" : "0", width.ToString() });
		}

		/// <summary>Setzt die Zeilen (Nachfahren ergänzen sie vorher).</summary>
		protected virtual void SetData(DataTable table)
		{
			dt = table;
		}

		/// <summary>Lädt die Zeilen neu; Nachfahren holen sie beim Server und geben sie an OnRefreshDataTable.</summary>
		public virtual bool RefreshDataTable()
		{
			return AllowRefresh;
		}
		protected void OnRefreshDataTable(DataTable table)
		{
			if (table != null)
				DataTable = table;
		}

		/// <summary>Index der ersten Zeile, deren Spalte den Wert hat (-1: keine).</summary>
		public int FindIndex(string column, object value)
		{
			if (dt == null || value == null || String.IsNullOrEmpty(column) || !dt.Columns.Contains(column))
				return -1;
			string text = Convert.ToString(value).Trim();
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				object cell = dt.Rows[i][column];
				if (cell is DBNull)
					continue;
				if (cell.Equals(value) || String.Equals(Convert.ToString(cell).Trim(), text, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			return -1;
		}
		public DataRow FindRow(string column, object value)
		{
			int index = FindIndex(column, value);
			return index < 0 ? null : dt.Rows[index];
		}

		/// <summary>Wert der Spalte column in der Zeile index (String.Empty: keine solche Zeile oder Spalte).</summary>
		protected object GetValue(int index, string column)
		{
			if (dt == null || index < 0 || index >= dt.Rows.Count || String.IsNullOrEmpty(column) || !dt.Columns.Contains(column))
				return String.Empty;
			object value = dt.Rows[index][column];
			return value is DBNull ? String.Empty : value;
		}

		/// <summary>Text der Zeile im Textfeld.</summary>
		protected virtual string ComboItem(int index)
		{
			if (dt == null || index < 0 || index >= dt.Rows.Count || String.IsNullOrEmpty(DefaultColumn))
				return String.Empty;
			return Convert.ToString(dt.Rows[index][DefaultColumn]).Trim();
		}

		/// <summary>Wählt die Zeile mit dem Wert in der Standardspalte; ohne Treffer steht der Wert als Text.</summary>
		public void SetValue(object value)
		{
			int index = FindIndex(DefaultColumn, value);
			SelectIndex(index, true);
			if (index < 0)
			{
				m_Locked = true;
				edit.Text = value == null ? String.Empty : Convert.ToString(value);
				m_Locked = false;
			}
		}

		/// <summary>
		/// Zeigt die Auswahlliste in einem eigenen Fenster (text: Suchtext der Standardspalte); OK wählt die Zeile.
		/// </summary>
		public virtual DialogResult ShowEditForm(string text = null)
		{
			if (dt == null)
				RefreshDataTable();
			if (dt == null)
				return DialogResult.Cancel;
			TableButtonEditGridView list = new TableButtonEditGridView();
			using (TableButtonEditForm form = new TableButtonEditForm(this, list))
			{
				list.ReadOnly = true;
				list.Dock = DockStyle.Fill;
				FillGrid(list);
				int index = text == null ? m_SelectedIndex : FindStartIndex(text);
				// die Zeilen der Liste entstehen erst mit dem Fenster: die Zeile beim Anzeigen wählen
				form.Shown += delegate
				{
					foreach (DataGridViewRow row in list.Rows)
						if (index >= 0 && RowIndex(row) == index)
						{
							list.CurrentCell = row.Cells[FirstVisibleColumn(list)];
							break;
						}
				};
				list.CellDoubleClick += delegate { form.DialogResult = DialogResult.OK; };
				list.KeyDown += delegate (object sender, KeyEventArgs e)
				{
					if (e.KeyCode == Keys.Enter) { form.DialogResult = DialogResult.OK; e.Handled = true; }
					else if (e.KeyCode == Keys.Escape) form.DialogResult = DialogResult.Cancel;
				};
				form.Text = Caption;
				form.ShowInTaskbar = false;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ClientSize = new Size(Math.Max(Width, 420), 300);
				form.Controls.Add(list);
				form.FormClosing += delegate (object sender, FormClosingEventArgs e)
				{
					if (form.DialogResult == DialogResult.OK && (list.CurrentRow == null || IsItemDisabled(RowIndex(list.CurrentRow))))
						e.Cancel = true;
				};
				Form owner = FindForm();
				DialogResult result;
				dataForm = _form = form;
				try
				{
					result = owner == null ? form.ShowDialog() : form.ShowDialog(owner);
				}
				finally
				{
					dataForm = _form = null;
				}
				if (result == DialogResult.OK)
					SelectIndex(RowIndex(list.CurrentRow), true);
				if (IsEnableOwnerWindow && owner != null)
					owner.Activate();
				SetEditFocus();
				return result;
			}
		}
		/// <summary>Klick auf die Schaltfläche: klappt die Liste auf.</summary>
		public virtual void PerformClick()
		{
			ShowList();
		}
		/// <summary>Menü Neu: Nachfahren öffnen das Fenster für einen neuen Datensatz.</summary>
		public virtual void NewData(bool isModal = true)
		{
		}
		/// <summary>Menü Eigenschaften: Nachfahren öffnen das Fenster des Datensatzes id.</summary>
		public virtual void GetProperties(int id, bool isModal = true)
		{
		}
		/// <summary>Entfernt Neu und Eigenschaften aus dem Menü der Schaltfläche.</summary>
		public void RemoveMenuItems()
		{
			m_Button.Items.Remove(mi_New);
			m_Button.Items.Remove(mi_Properties);
			m_Button.Items.Remove(mi_Separator);
		}
		/// <summary>Index der Zeile mit dem Schlüssel (Spalte column, vorgegeben IDColumn; -1: keine).</summary>
		public int FindID(object id, string column = null)
		{
			return FindIndex(column ?? IDColumn, id);
		}
		/// <summary>Hebt die Auswahl auf und leert das Textfeld.</summary>
		public void Clear()
		{
			SelectIndex(-1, true);
			m_Locked = true;
			edit.Text = String.Empty;
			m_Locked = false;
		}
		/// <summary>Setzt den Fokus ins Textfeld und markiert den Text.</summary>
		public void SetEditFocus()
		{
			edit.Focus();
			edit.SelectAll();
		}
		/// <summary>Die Zeile kann nicht gewählt werden (IsItemDisabledFunc).</summary>
		public bool IsItemDisabled(int index)
		{
			if (index >= 0 && m_Filter != null && dt != null && index < dt.Rows.Count && Array.IndexOf(dt.Select(m_Filter), dt.Rows[index]) < 0)
				return true;
			return IsItemDisabledFunc != null && index >= 0 && IsItemDisabledFunc(index);
		}

		/// <summary>Einstellung einer Spalte der Liste (Nachfahren richten Spalten aus).</summary>
		public virtual void OnGridColumnProcessing(DataGridViewColumn gridColumn)
		{
		}
		/// <summary>Die Liste ist neu gefüllt.</summary>
		public virtual void OnRefreshGrid(TableButtonEditGridView listGrid)
		{
		}

		protected virtual void OnSelectedItemChanged(EventArgs e)
		{
			if (SelectedItemChanged != null)
				SelectedItemChanged(this, e);
			if (ValueChanged != null)
				ValueChanged(this, e);
		}

		protected override void OnLeave(EventArgs e)
		{
			if (BeforeLeaved != null && m_ModalCount == 0)
				BeforeLeaved(this, EventArgs.Empty);
			base.OnLeave(e);
		}

		private void SelectIndex(int index, bool notify)
		{
			if (dt == null || index >= dt.Rows.Count)
				index = -1;
			bool changed = index != m_SelectedIndex;
			m_SelectedIndex = index;
			m_Locked = true;
			edit.Text = index < 0 ? String.Empty : ComboItem(index);
			m_Locked = false;
			if (changed && notify && m_LockIndex.Unlocked)
				OnSelectedItemChanged(EventArgs.Empty);
		}

		private void Edit_TextChanged(object sender, EventArgs e)
		{
			if (m_Locked || EditStyle == TableButtonEditStyle.DropDownList)
				return;
			// Tippen wählt die Zeile, deren Standardspalte dem Text gleicht
			int index = FindIndex(DefaultColumn, edit.Text);
			if (IsItemDisabled(index))
				index = -1;
			if (index != m_SelectedIndex)
			{
				m_SelectedIndex = index;
				OnSelectedItemChanged(EventArgs.Empty);
			}
		}

		private void ShowList()
		{
			if (dt == null || ReadOnly)
				return;
			FillGrid(grid);
			foreach (DataGridViewRow row in grid.Rows)
				if (m_SelectedIndex >= 0 && RowIndex(row) == m_SelectedIndex)
					row.Selected = true;
			dropDown.Show(this, new Point(0, Height));
			grid.Focus();
		}

		/// <summary>Spalten und Zeilen der Liste.</summary>
		private void FillGrid(TableButtonEditGridView grid)
		{
			grid.DataSource = null;
			grid.AutoGenerateColumns = false;
			grid.Columns.Clear();
			foreach (string[] c in columns)
			{
				if (!dt.Columns.Contains(c[0]))
					continue;
				DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
				col.Name = c[0];
				col.DataPropertyName = c[0];
				col.HeaderText = c[1];
				col.Visible = c[2] == "1";
				int width = int.Parse(c[3]);
				if (width > 0)
					col.FillWeight = width;
				OnGridColumnProcessing(col);
				grid.Columns.Add(col);
			}
			DataView view = new DataView(dt);
			if (!String.IsNullOrEmpty(SortedColumn) && dt.Columns.Contains(SortedColumn))
				view.Sort = SortedColumn;
			if (m_Filter != null)
				view.RowFilter = m_Filter;
			grid.DataSource = view;
			OnRefreshGrid(grid);
		}

		private void ChooseFromList()
		{
			if (grid.CurrentRow == null)
				return;
			int index = RowIndex(grid.CurrentRow);
			if (IsItemDisabled(index))
				return;
			dropDown.Close();
			if (index >= 0)
				SelectIndex(index, true);
			edit.Focus();
		}

		/// <summary>Index der Tabellenzeile hinter einer Zeile der Liste (-1: keine).</summary>
		private int RowIndex(DataGridViewRow row)
		{
			DataRowView view = row == null ? null : row.DataBoundItem as DataRowView;
			return view == null ? -1 : dt.Rows.IndexOf(view.Row);
		}
		/// <summary>Erste Zeile, deren Standardspalte mit dem Text beginnt (-1: keine).</summary>
		private int FindStartIndex(string text)
		{
			int index = FindIndex(DefaultColumn, text);
			if (index >= 0 || String.IsNullOrEmpty(DefaultColumn) || !dt.Columns.Contains(DefaultColumn))
				return index;
			for (int i = 0; i < dt.Rows.Count; i++)
				if (Convert.ToString(dt.Rows[i][DefaultColumn]).Trim().StartsWith(text.Trim(), StringComparison.CurrentCultureIgnoreCase))
					return i;
			return -1;
		}
		private static int FirstVisibleColumn(DataGridView grid)
		{
			foreach (DataGridViewColumn column in grid.Columns)
				if (column.Visible)
					return column.Index;
			return 0;
		}

		#endregion
		#region Members of the descendants (PartyButtonEdit)

		/// <summary>Gesperrt: die Wahl einer Zeile meldet kein SelectedItemChanged (Umbau der Spalten).</summary>
		protected TzEventLocker m_LockIndex = new TzEventLocker(true);
		/// <summary>Das offene Auswahlfenster (ShowEditForm), sonst null.</summary>
		protected TableButtonEditForm dataForm;
		/// <summary>Das offene Auswahlfenster, das ein Unterfenster nach OK schliesst (sonst null).</summary>
		protected TableButtonEditForm _form;

		/// <summary>Standardspalte (DefaultColumn).</summary>
		protected string defColumnName
		{
			get { return DefaultColumn; }
			set { DefaultColumn = value; }
		}
		/// <summary>Schlüsselspalte (IDColumn).</summary>
		protected string idColumnName
		{
			get { return IDColumn; }
			set { IDColumn = value; }
		}
		/// <summary>Schlüsselspalte, unter der die Auswahl gespeichert wird (IDColumn).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string IDColumnDef
		{
			get { return IDColumn; }
			set { IDColumn = value; }
		}
		/// <summary>True: neue Zeilen (DataTable) behalten die gewählte Sortierspalte.</summary>
		protected bool isRestoreSortColumn;

		/// <summary>Die Spalten der Liste (Nachfahren entfernen Spalten, die sie nicht zeigen).</summary>
		protected TableButtonEditColumns Columns
		{
			get { return new TableButtonEditColumns(columns); }
		}

		/// <summary>Das Fenster, über dem die Unterfenster stehen: das offene Auswahlfenster, sonst das eigene Formular.</summary>
		protected Form ActiveForm
		{
			get { return dataForm != null && !dataForm.IsDisposed ? (Form)dataForm : FindForm(); }
		}

		/// <summary>Ergebnis des zuletzt modal gezeigten Unterfensters.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DialogResult ModalResult { get; set; } = DialogResult.None;

		/// <summary>True, solange ein Unterfenster modal offen ist.</summary>
		[Browsable(false)]
		public bool IsModalDialog
		{
			get { return m_ModalCount > 0; }
		}
		private int m_ModalCount;

		/// <summary>Vor einem modalen Unterfenster: das Verlassen des Feldes meldet nichts, solange es offen ist.</summary>
		protected virtual void OnBeforeModalDialog()
		{
			m_ModalCount++;
		}
		/// <summary>Nach einem modalen Unterfenster: der Fokus kehrt ins Textfeld zurück.</summary>
		protected virtual void OnAfterModalDialog()
		{
			if (m_ModalCount > 0)
				m_ModalCount--;
			if (!IsDisposed)
				SetEditFocus();
		}

		/// <summary>Sortiert die Liste nach der Spalte (SortedColumn).</summary>
		protected void ChangeSort(string column)
		{
			if (dt != null && !String.IsNullOrEmpty(column) && !dt.Columns.Contains(column))
				return;
			SortedColumn = column;
		}

		/// <summary>Die Liste im Auswahlfenster neu füllen (nach dem Neuladen der Zeilen).</summary>
		internal void FillList(TableButtonEditGridView list)
		{
			if (dt != null)
				FillGrid(list);
		}

		#endregion
		#region Layout

		private void LayoutParts()
		{
			int bw = m_FixedButton ? m_ButtonWidth : Width * m_ButtonWidthPercent / 100;
			bw = Math.Max(0, Math.Min(bw, Width));
			m_Button.SetBounds(0, 0, bw, Height);
			edit.SetBounds(bw, 0, Width - bw, Height);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutParts();
		}

		#endregion
	}

	/// <summary>Die Spalten der Liste eines TableButtonEdit (Name, Text, sichtbar, Breite).</summary>
	public class TableButtonEditColumns
	{
		private readonly System.Collections.Generic.List<string[]> columns;

		internal TableButtonEditColumns(System.Collections.Generic.List<string[]> columns)
		{
			this.columns = columns;
		}
		public int Count
		{
			get { return columns.Count; }
		}
		public bool Contains(string name)
		{
			return columns.Exists(c => c[0] == name);
		}
		/// <summary>Entfernt die Spalte; true, wenn es sie gab.</summary>
		public bool Remove(string name)
		{
			return columns.RemoveAll(c => c[0] == name) > 0;
		}
	}

	/// <summary>
	/// Das Auswahlfenster eines TableButtonEdit (ShowEditForm): zeigt die Liste; Unterfenster (Neu, Eigenschaften)
	/// lassen es neu füllen, eine Zeile wählen oder es schliessen.
	/// </summary>
	public class TableButtonEditForm : Form
	{
		private readonly TableButtonEdit owner;
		private readonly TableButtonEditGridView list;

		public TableButtonEditForm(TableButtonEdit owner, TableButtonEditGridView list)
		{
			this.owner = owner;
			this.list = list;
		}

		/// <summary>Lädt die Zeilen des Feldes neu und füllt die Liste.</summary>
		public void RefreshGrid()
		{
			owner.RefreshDataTable();
			owner.FillList(list);
		}

		/// <summary>Wählt die Zeile mit dem Schlüssel (IDColumn).</summary>
		public void SelectRow(int id)
		{
			int index = owner.FindID(id);
			if (index < 0)
				return;
			foreach (DataGridViewRow row in list.Rows)
			{
				DataRowView view = row.DataBoundItem as DataRowView;
				if (view != null && owner.DataTable != null && owner.DataTable.Rows.IndexOf(view.Row) == index)
				{
					foreach (DataGridViewCell cell in row.Cells)
					{
						if (cell.Visible)
						{
							list.CurrentCell = cell;
							break;
						}
					}
					return;
				}
			}
		}

		/// <summary>Schliesst das Fenster: cancel false wählt die aktuelle Zeile (OK), true bricht ab.</summary>
		public void ToCloseForm(bool cancel)
		{
			DialogResult = cancel ? DialogResult.Cancel : DialogResult.OK;
			Close();
		}
	}

	#endregion
}
