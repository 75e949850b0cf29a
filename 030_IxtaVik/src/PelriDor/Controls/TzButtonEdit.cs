using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	#region TzButtonEditStyle

	/// <summary>Lage der Schaltfläche von TzButtonEdit.</summary>
	public enum TzButtonEditStyle
	{
		ButtonRight,
		ButtonLeft,
		// Namen der Aufrufer
		Default = ButtonRight, Standard = ButtonRight, Normal = ButtonRight, DropDown = ButtonRight, DropDownList = ButtonRight,
		// Name, unter dem der Client (015) die Auswahlliste eines Felds einstellt
		List = ButtonRight,
		// weitere Namen der 015-Designer: alle zeigen das Textfeld mit der Schaltfläche rechts
		ButtonEdit = ButtonRight, ByListType = ButtonRight, CheckCombo = ButtonRight, Chooser = ButtonRight,
		ComboBoxOnly = ButtonRight, ComboList = ButtonRight, DataGrid = ButtonRight, DropDownAndButton = ButtonRight,
		DropDownReadOnly = ButtonRight, Edit = ButtonRight, EditBeforeButton = ButtonRight, ListExpand = ButtonRight,
		LookupStyle = ButtonRight, None = ButtonRight, Plain = ButtonRight, Simple = ButtonRight, SimpleTextBox = ButtonRight,
		Text = ButtonRight, TextBoxReadOnly = ButtonRight, WindowsDialog = ButtonRight, WithFixedButton = ButtonRight,
		besFull = ButtonRight, besShowButton = ButtonRight, bsReadOnly = ButtonRight, dropDownList = ButtonRight,
		esList = ButtonRight, esOnlyClick = ButtonRight, BUTTON_EDITABLE = ButtonRight,
	}

	#endregion
	#region TzButtonEdit

	/// <summary>
	/// Auswahlfeld: Text mit Schaltfläche, die eine Liste (TzGrid mit Columns und Items) aufklappt;
	/// die gewählte Zeile ist SelectedItem, Tippen sucht in den Suchspalten.
	/// </summary>
	public class TzButtonEdit : System.Windows.Forms.UserControl, IControlsInfo
	{
		#region Fields

		private readonly TzTextBox edit = new TzTextBox();
		private readonly TzButton button = new TzButton();
		private readonly TzGrid grid = new TzGrid();
		private readonly ToolStripDropDown dropDown = new ToolStripDropDown();
		private readonly List<TzColumn> searchColumns = new List<TzColumn>();
		private TzLocalizationString m_Caption;
		private TzRow m_SelectedItem;
		private TzButtonEditStyle m_EditStyle = TzButtonEditStyle.ButtonRight;
		private int m_ButtonWidth = 27;
		private float m_ButtonWidthPercent = 20;
		private bool m_FixedButton = true;
		private bool m_Locked;
		/// <summary>True: die Schaltfläche klappt die Liste auf; false: sie öffnet das Auswahlfenster (CreateForm).</summary>
		protected bool isUsualForm = true;

		#endregion
		#region Events

		public event EventHandler SelectedItemChanged;
		public event EventHandler EditKeyDown;
		/// <summary>Der Text im Eingabefeld hat sich geändert (auch durch Programm; die Belegmasken erkennen so Änderungen des Kopfs).</summary>
		public event EventHandler EditTextChanged;

		#endregion
		#region Constructor

		public TzButtonEdit()
		{
			m_Caption = new TzLocalizationString(0, String.Empty);
			button.Text = "...";
			button.Click += delegate { ShowList(); };
			edit.TextChanged += new EventHandler(Edit_TextChanged);
			edit.KeyDown += delegate (object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Down && e.Alt) ShowList();
				else if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && !e.Alt && !m_Locked && SelectItem(e.KeyCode == Keys.Down)) e.Handled = true;
				if (EditKeyDown != null) EditKeyDown(this, e);
			};
			grid.ReadOnly = true;
			grid.AllowDelete = false;
			grid.Size = new Size(300, 200);
			grid.MouseDoubleClicked += delegate { ChooseFromList(); };
			grid.KeyDown += delegate (object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) ChooseFromList(); };
			ToolStripControlHost host = new ToolStripControlHost(grid);
			host.Margin = Padding.Empty;
			host.Padding = Padding.Empty;
			host.AutoSize = false;
			host.Size = grid.Size;
			dropDown.Padding = Padding.Empty;
			dropDown.Items.Add(host);
			this.Controls.Add(edit);
			this.Controls.Add(button);
			this.Size = new Size(150, 21);
			AutoComplete = true;
			Selectable = true;
			DefaultColumnIndex = -1;
			InitControl();
		}

		/// <summary>Aufbau in Nachfahren (Spalten, Suchspalten).</summary>
		protected virtual void InitControl()
		{
		}
		/// <summary>Abbau in Nachfahren.</summary>
		protected virtual void DoneControl()
		{
		}

		#endregion
		#region Properties

		/// <summary>Die Liste der Auswahl.</summary>
		[Browsable(false)]
		public TzGrid Grid
		{
			get { return grid; }
		}
		[Browsable(false)]
		public TzColumnCollection Columns
		{
			get { return grid.Columns; }
		}
		/// <summary>Die wählbaren Zeilen.</summary>
		[Browsable(false)]
		public TzRowCollection Items
		{
			get { return grid.Rows; }
		}
		/// <summary>Die gewählte Zeile; ihr Wert der Standardspalte steht im Textfeld.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TzRow SelectedItem
		{
			get { return m_SelectedItem; }
			set
			{
				if (value == m_SelectedItem)
					return;
				m_SelectedItem = value;
				m_Locked = true;
				edit.Text = value == null ? String.Empty : Convert.ToString(value[DefaultColumn].Value);
				m_Locked = false;
				OnSelectedItemChanged(EventArgs.Empty);
			}
		}
		/// <summary>Spalte, deren Wert im Textfeld steht (-1: die erste).</summary>
		[DefaultValue(-1)]
		public int DefaultColumnIndex { get; set; }
		private TzColumn DefaultColumn
		{
			get { return DefaultColumnIndex >= 0 && DefaultColumnIndex < grid.Columns.Count ? grid.Columns[DefaultColumnIndex] : grid.Columns[0]; }
		}
		/// <summary>Wert der gewählten Zeile, sonst der Text (leer: DefaultValue); setzen sucht die Zeile.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value
		{
			get
			{
				if (m_SelectedItem != null)
					return m_SelectedItem[DefaultColumn].Value;
				return edit.Text.Length == 0 ? DefaultValue : edit.Text;
			}
			set { SetValue(value); }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DefaultValue { get; set; }
		public string EditText
		{
			get { return edit.Text; }
			set { edit.Text = value; }
		}
		/// <summary>Tippen wählt die erste Zeile, deren Suchspalte mit dem Text beginnt.</summary>
		[DefaultValue(true)]
		public bool AutoComplete { get; set; }
		/// <summary>Zeilen der Liste können gewählt werden.</summary>
		[DefaultValue(true)]
		public bool Selectable { get; set; }
		[DefaultValue(false)]
		public bool IsBindingGrid { get; set; }
		/// <summary>Wird vor dem Aufklappen gerufen, um die Zeilen neu zu laden.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EventHandler UpdateDataHandler { get; set; }
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return edit.ReadOnly; }
			set { edit.ReadOnly = value; button.Enabled = !value; }
		}
		public string ButtonText
		{
			get { return button.Text; }
			set { button.Text = value; }
		}
		public int ButtonTextID
		{
			get { return button.TextID; }
			set { button.TextID = value; }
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
			get { return button.FlatStyle; }
			set { button.FlatStyle = value; }
		}
		public TzButtonEditStyle EditStyle
		{
			get { return m_EditStyle; }
			set { m_EditStyle = value; LayoutParts(); }
		}
		/// <summary>Breite der Schaltfläche, wenn FixedButton.</summary>
		public int ButtonWidth
		{
			get { return m_ButtonWidth; }
			set { m_ButtonWidth = value; LayoutParts(); }
		}
		/// <summary>Breite der Schaltfläche in Prozent, wenn nicht FixedButton.</summary>
		public float ButtonWidthPercent
		{
			get { return m_ButtonWidthPercent; }
			set { m_ButtonWidthPercent = value; LayoutParts(); }
		}
		public bool FixedButton
		{
			get { return m_FixedButton; }
			set { m_FixedButton = value; LayoutParts(); }
		}
		/// <summary>True: die Schaltfläche klappt die Liste auf; false: sie öffnet das Auswahlfenster.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsUsualForm
		{
			get { return isUsualForm; }
			set { isUsualForm = value; }
		}

		#endregion
		#region IControlsInfo

		// als Editor einer Gitterspalte (TzColumn.EditControl, z.B. das Ergebniskonto der Geschäftsjahre): die Zelle zeigt
		// den Wert als Text, die Suchzeile filtert wie ein Textfeld
		public event EventHandler ValueChanged;
		string IControlsInfo.ToolTipText { get { return String.Empty; } }
		bool IControlsInfo.EmulateMouseClick { get { return false; } }
		TzFilterControl IControlsInfo.FilterControl { get { return filterControl; } }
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

		public void BeginUpdate()
		{
			grid.BeginUpdate();
		}
		public void EndUpdate()
		{
			grid.EndUpdate();
			SetValue(edit.Text);
		}
		/// <summary>Beendet das Aktualisieren, ohne die Auswahl neu zu suchen.</summary>
		public void EndUpdateNone()
		{
			grid.EndUpdate();
		}
		public TzRow NewItem()
		{
			return grid.NewRow();
		}

		#region Zeilen aus Tabellen (Nachfahren: TzAccountButtonEdit, TzCostCenterButtonEdit)

		/// <summary>
		/// Filter der Datenansicht, der dieses Auswahlfeld für "von" und "bis" kopiert (TzButtonEditFilter);
		/// die Nachfahren übertragen neue Zeilen auch dorthin.
		/// </summary>
		protected internal TzButtonEditFilter filterControl;

		/// <summary>Leert die Auswahl: keine Zeilen, keine gewählte Zeile.</summary>
		public void Clear()
		{
			SelectedItem = null;
			grid.Rows.Clear();
		}

		/// <summary>Eine Zeile der Auswahl zu einer Datenzeile: gleichnamige Spalten, die Datenzeile als Tag.</summary>
		public virtual TzRow NewItem(TzDataRow dataRow)
		{
			TzRow row = grid.NewRow();
			FillRow(row, dataRow);
			return row;
		}

		/// <summary>Füllt die Zeile aus dem Datensatz (gleichnamige Spalten, der Datensatz als Tag); Nachfahren setzen ihre Spalten.</summary>
		protected virtual void FillRow(TzRow row, TzDataRow dataRow)
		{
			foreach (TzColumn column in grid.Columns)
			{
				TzDataCell cell = dataRow[column.Name];
				if (cell != null)
					row[column.Name].Value = cell.Value;
			}
			row.Tag = dataRow;
		}

		/// <summary>Auswahlfenster der Schaltfläche, wenn nicht IsUsualForm (null: die Liste).</summary>
		protected virtual TzButtonEditForm CreateForm()
		{
			return null;
		}

		/// <summary>Ersetzt die Zeilen durch die Zeilen der Tabelle.</summary>
		public virtual void ImportFromTable(DataTable dt)
		{
			string text = edit.Text;
			BeginUpdate();
			Clear();
			List<TzRow> rows = new List<TzRow>();
			foreach (DataRow dr in dt.Rows)
				rows.Add(NewItem(new TzDataRow(dr)));
			grid.Rows.AddRange(rows);
			EndUpdateNone();
			SetValue(text);
		}

		/// <summary>Ersetzt die Zeilen durch die Zeilen der Tabelle.</summary>
		public virtual void ImportFromTable(TzDataTable dt)
		{
			string text = edit.Text;
			BeginUpdate();
			Clear();
			List<TzRow> rows = new List<TzRow>();
			foreach (TzDataRow dr in dt.Rows)
				rows.Add(NewItem(dr));
			grid.Rows.AddRange(rows);
			EndUpdateNone();
			SetValue(text);
		}

		/// <summary>Wählt die nächste (forward) oder vorherige Zeile; false, wenn es keine gibt.</summary>
		protected virtual bool SelectItem(bool forward)
		{
			if (!Selectable || grid.Rows.Count == 0)
				return false;
			int index = m_SelectedItem == null ? -1 : grid.Rows.IndexOf(m_SelectedItem);
			int next = index < 0 ? (forward ? 0 : grid.Rows.Count - 1) : index + (forward ? 1 : -1);
			if (next < 0 || next >= grid.Rows.Count)
				return false;
			SelectedItem = grid.Rows[next];
			return true;
		}

		#endregion
		/// <summary>Spalte, in der Tippen und SetValue suchen.</summary>
		public void AddSearchColumn(TzColumn column)
		{
			if (!searchColumns.Contains(column))
				searchColumns.Add(column);
		}
		/// <summary>Wählt die Zeile mit dem Wert in einer Suchspalte; ohne Treffer steht der Wert als Text.</summary>
		public void SetValue(object value)
		{
			TzRow row = Find(Convert.ToString(value), false);
			if (row != null)
				SelectedItem = row;
			else
			{
				SelectedItem = null;
				m_Locked = true;
				edit.Text = Convert.ToString(value);
				m_Locked = false;
			}
		}
		/// <summary>Die Zeile, deren Tag das Objekt ist.</summary>
		public TzRow FindByTag(object tag)
		{
			foreach (TzRow row in grid.Rows)
				if (Equals(row.Tag, tag))
					return row;
			return null;
		}
		/// <summary>Überträgt Spalten, Zeilen und Einstellungen auf ein anderes Auswahlfeld.</summary>
		public void CopyTo(TzButtonEdit other)
		{
			other.BeginUpdate();
			other.Columns.Clear();
			other.Items.Clear();
			foreach (TzColumn column in grid.Columns)
			{
				TzColumn copy = column.Clone();
				other.Columns.Add(copy);
				if (searchColumns.Contains(column))
					other.AddSearchColumn(copy);
			}
			foreach (TzRow row in grid.Rows)
			{
				TzRow copy = other.NewItem();
				for (int i = 0; i < grid.Columns.Count; i++)
					copy[i].Value = row[i].Value;
				copy.Tag = row.Tag;
				other.Items.Add(copy);
			}
			other.DefaultColumnIndex = DefaultColumnIndex;
			other.UpdateDataHandler = UpdateDataHandler;
			other.EndUpdateNone();
		}
		private TzRow Find(string text, bool prefix)
		{
			if (String.IsNullOrEmpty(text) || grid.Columns.Count == 0)
				return null;
			List<TzColumn> columns = searchColumns.Count > 0 ? searchColumns : new List<TzColumn> { DefaultColumn };
			foreach (TzRow row in grid.Rows)
				foreach (TzColumn column in columns)
				{
					string value = Convert.ToString(row[column].Value);
					if (prefix ? value.StartsWith(text, StringComparison.CurrentCultureIgnoreCase) : String.Equals(value, text, StringComparison.CurrentCultureIgnoreCase))
						return row;
				}
			return null;
		}
		private void ShowList()
		{
			if (!isUsualForm && ShowForm())
				return;
			if (UpdateDataHandler != null)
				UpdateDataHandler(this, EventArgs.Empty);
			grid.SelectedRow = m_SelectedItem;
			grid.ScrollToSelectedRow();
			dropDown.Items[0].Size = new Size(Math.Max(this.Width, grid.Width), grid.Height);
			dropDown.Show(this, new Point(0, this.Height));
			grid.Focus();
		}
		private void ChooseFromList()
		{
			if (!Selectable || grid.SelectedRow == null)
				return;
			SelectedItem = grid.SelectedRow;
			dropDown.Close();
			edit.Focus();
		}
		/// <summary>Öffnet das Auswahlfenster; mit OK wird die Zeile seines Datensatzes gewählt.</summary>
		private bool ShowForm()
		{
			TzButtonEditForm form = CreateForm();
			if (form == null)
				return false;
			using (form)
			{
				if (form.ShowDialog(this.FindForm()) == DialogResult.OK && Selectable)
				{
					TzDataRow selected = form.SelectedRow;
					if (selected != null)
						foreach (TzRow row in grid.Rows)
						{
							TzDataRow dataRow = row.Tag as TzDataRow;
							if (dataRow != null && dataRow.ID == selected.ID)
							{
								SelectedItem = row;
								break;
							}
						}
				}
			}
			edit.Focus();
			return true;
		}
		void Edit_TextChanged(object sender, EventArgs e)
		{
			if (EditTextChanged != null)
				EditTextChanged(this, e);
			if (m_Locked || !AutoComplete)

				return;
			TzRow row = Find(edit.Text, false) ?? Find(edit.Text, true);
			if (row != m_SelectedItem)
			{
				m_SelectedItem = row;
				OnSelectedItemChanged(EventArgs.Empty);
			}
		}
		protected virtual void OnSelectedItemChanged(EventArgs e)
		{
			OnSelectedItemChanged();
		}
		/// <summary>Die Auswahl hat gewechselt: meldet SelectedItemChanged.</summary>
		protected virtual void OnSelectedItemChanged()
		{
			if (SelectedItemChanged != null)
				SelectedItemChanged(this, EventArgs.Empty);
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}
		private void LayoutParts()
		{
			int width = m_FixedButton ? m_ButtonWidth : (int)(this.Width * m_ButtonWidthPercent / 100);
			width = Math.Max(0, Math.Min(width, this.Width));
			bool left = m_EditStyle == TzButtonEditStyle.ButtonLeft;
			button.SetBounds(left ? 0 : this.Width - width, 0, width, this.Height);
			edit.SetBounds(left ? width : 0, 0, this.Width - width, this.Height);
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutParts();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DoneControl();
				dropDown.Dispose();
				if (m_Caption != null)
				{
					m_Caption.Dispose();
					m_Caption = null;
				}
			}
			base.Dispose(disposing);
		}

		#endregion
	}

	#endregion
}
