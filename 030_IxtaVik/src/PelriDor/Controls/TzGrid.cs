using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using IxtaVik;
using SortOrder = System.Windows.Forms.SortOrder;

namespace PelriDor
{
	/// <summary>
	/// Gitter der Formulare: Spalten (TzColumn) mit Editoren (IControlsInfo), Zeilen (TzRow) mit Zellen (TzCell),
	/// Kopfzeile mit Sortierung, Suchzeile mit Filter, Zeile für neue Einträge, Auswahl, Bearbeitung und Löschen.
	/// </summary>
	public class TzGrid : System.Windows.Forms.UserControl, ISupportInitialize
	{
		#region Fields

		private readonly TzRowBuilder rowBuilder;
		private readonly TzColumnCollection columns;
		private readonly TzRowCollection rows;
		private readonly TzRow rowSearch;
		private TzRow rowNew;
		private TzRow selectedRow;
		private readonly List<TzRow> selectedRows = new List<TzRow>();
		private readonly List<TzRow> viewRows = new List<TzRow>();
		private readonly VScrollBar vScroll = new VScrollBar();
		private readonly HScrollBar hScroll = new HScrollBar();
		private readonly Dictionary<ToolStripItem, TzContextMenuItemEnabled> menuItems = new Dictionary<ToolStripItem, TzContextMenuItemEnabled>();
		private TzContextMenuStrip contextMenu;
		private TzMenuItem itemSortUp, itemSortDown, itemCopyCell, itemExportCSV, itemExportExcel, itemDelete;
		private TzMenuItem itemRemove, itemFieldChooser;
		private TzLocalizationString str_NewRow;
		private int updateCount;
		private int firstVisibleRow;
		private TzColumn activeColumn;
		private TzColumn editingColumn;
		private TzRow editingRow;
		private TzColumn downColumn;
		private bool userMenu;
		private TzColumn selectAllColumn;
		private bool selectedAll;
		/// <summary>false: die Datenquelle (der Server) filtert; das Gitter zeigt alle Zeilen und meldet die Filter über OnSetFilter.</summary>
		protected bool isUsualFiltering = true;
		private bool virtualMode;
		private int virtualRowsCount;
		private bool scrollFromCode;
		private int scrollPosition;

		#endregion
		#region Constructor

		public TzGrid()
		{
			rowBuilder = new TzRowBuilder(this);
			columns = new TzColumnCollection();
			columns.Grid = this;
			rows = new TzRowCollection(this);
			rowSearch = new TzRow(rowBuilder);
			rowNew = new TzRow(rowBuilder);
			InitControl();
		}

		protected virtual void InitControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.UserPaint | ControlStyles.Selectable, true);
			this.BackColor = SystemColors.Window;
			vScroll.Dock = DockStyle.Right;
			vScroll.Visible = false;
			vScroll.ValueChanged += delegate { VScroll_ValueChanged(); };
			hScroll.Dock = DockStyle.Bottom;
			hScroll.Visible = false;
			hScroll.ValueChanged += delegate { Invalidate(); };
			this.Controls.Add(vScroll);
			this.Controls.Add(hScroll);

			LineColor = Color.FromArgb(224, 224, 224);
			DashStyle = DashStyle.Dot;
			UnFocusedSelectedColor = SystemColors.InactiveCaption;
			ColumnBackColor = Color.Empty;
			BorderColor = SystemColors.ControlDark;
			Sortable = true;
			ConfirmDelete = true;
			AllowDelete = true;
			AllowFiltering = true;
			SelectRowOnFocus = true;
			RowsCountToSendRequest = 5;
			DeleteCaption = TzLocalization.CreateText(520039, "Delete");
			DeleteMessage = TzLocalization.CreateText(520040, "Delete the selected rows?");
			str_NewRow = new TzLocalizationString(520041, "Click here to add a new row");

			contextMenu = new TzContextMenuStrip();
			contextMenu.Opening += new CancelEventHandler(ContextMenu_Opening);
			itemSortUp = new TzMenuItem(TzLocalization.CreateText(520042, "Sort Up"), delegate { if (activeColumn != null) Sort(activeColumn.Name, SortOrder.Ascending); });
			itemSortDown = new TzMenuItem(TzLocalization.CreateText(520043, "Sort Down"), delegate { if (activeColumn != null) Sort(activeColumn.Name, SortOrder.Descending); });
			itemCopyCell = new TzMenuItem(TzLocalization.CreateText(520044, "Copy"), delegate { CopyCellValue(); });
			itemExportCSV = new TzMenuItem(TzLocalization.CreateText(520045, "Export to CSV"), delegate { ExportToCSV(); });
			itemExportExcel = new TzMenuItem(TzLocalization.CreateText(520046, "Export to Excel"), delegate { ExportToExcel(); });
			itemDelete = new TzMenuItem(TzLocalization.CreateText(520047, "Delete Row"), delegate { RemoveSelectedRows(); });
			itemRemove = new TzMenuItem(TzLocalization.CreateText(520010, "Remove Column"), delegate { if (activeColumn != null) activeColumn.Visible = false; });
			itemFieldChooser = new TzMenuItem(TzLocalization.CreateText(520011, "Field Chooser"), delegate { ShowFieldChooser(); });
			AddMenuItemToBottom(itemSortUp, TzContextMenuItemEnabled.OnColumnCanSort, false);
			AddMenuItemToBottom(itemSortDown, TzContextMenuItemEnabled.OnColumnCanSort, false);
			AddMenuItemToBottom(itemRemove, TzContextMenuItemEnabled.OnColumn, true);
			AddMenuItemToBottom(itemFieldChooser, TzContextMenuItemEnabled.Always, false);
			AddMenuItemToBottom(itemCopyCell, TzContextMenuItemEnabled.OnCell, true);
			AddMenuItemToBottom(itemExportCSV, TzContextMenuItemEnabled.Always, true);
			AddMenuItemToBottom(itemExportExcel, TzContextMenuItemEnabled.Always, false);
			AddMenuItemToBottom(itemDelete, TzContextMenuItemEnabled.OnRows, true);
			userMenu = false;
			this.ContextMenuStrip = contextMenu;
		}
		protected virtual void DoneControl()
		{
			ControlLostFocus(false, true);
			if (str_NewRow != null)
			{
				str_NewRow.Dispose();
				str_NewRow = null;
			}
			rows.Clear();
			columns.Dispose();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				DoneControl();
			base.Dispose(disposing);
		}

		#endregion
		#region Properties: data

		/// <summary>Die Spalten des Gitters.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual TzColumnCollection Columns
		{
			get { return columns; }
		}

		/// <summary>Die senkrechte Bildlaufleiste (abgeleitete Gitter ziehen ihre Breite von der Spaltenbreite ab).</summary>
		protected VScrollBar vScrollBar
		{
			get { return vScroll; }
		}
		/// <summary>Die Zeilen des Gitters (sortiert).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TzRowCollection Rows
		{
			get { return rows; }
		}
		/// <summary>Die letzte angezeigte Zeile (in Reihenfolge und Filter der Anzeige), null ohne Zeilen.</summary>
		public TzRow GetLastRow()
		{
			return viewRows.Count == 0 ? null : viewRows[viewRows.Count - 1];
		}
		/// <summary>true, wenn row die letzte angezeigte Zeile ist.</summary>
		public bool IsLastRow(TzRow row)
		{
			return row != null && row == GetLastRow();
		}
		/// <summary>Der Editor der Zelle, die gerade bearbeitet wird (null, wenn keine bearbeitet wird).</summary>
		[Browsable(false)]
		public Control WorkControl
		{
			get { return editingRow == null || editingColumn == null ? null : editingColumn.EditControl; }
		}
		/// <summary>Die Suchzeile: ihre Zellen halten die Filter der Spalten.</summary>
		[Browsable(false)]
		public TzRow RowSearch
		{
			get { return rowSearch; }
		}
		/// <summary>Die Zeile für einen neuen Eintrag (CanAddNewRow).</summary>
		[Browsable(false)]
		public TzRow RowNew
		{
			get { return rowNew; }
		}
		/// <summary>Die aktuelle Zeile; setzen wählt sie allein aus.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TzRow SelectedRow
		{
			get { return selectedRow; }
			set
			{
				if (value != null && !rows.Contains(value))
					value = null;
				if (value == selectedRow && (value == null ? selectedRows.Count == 0 : selectedRows.Count == 1))
					return;
				SetSelection(value, false);
			}
		}
		/// <summary>Alle ausgewählten Zeilen in Anzeigereihenfolge.</summary>
		[Browsable(false)]
		public TzRow[] SelectedRows
		{
			get
			{
				List<TzRow> list = new List<TzRow>(selectedRows);
				list.Sort(new TzRowsComparer(rows));
				return list.ToArray();
			}
		}
		/// <summary>Anzahl der angezeigten (gefilterten) Zeilen; im virtuellen Modus die Gesamtzahl der Zeilen der
		/// Datenquelle (geladen ist nur ein Ausschnitt); sonst gesetzt vom Designer ohne Wirkung.</summary>
		[DefaultValue(0)]
		public int RowsCount
		{
			get { return virtualMode ? virtualRowsCount : viewRows.Count; }
			set
			{
				if (!virtualMode)
					return;
				virtualRowsCount = Math.Max(0, value);
				UpdateScrollBars();
				Invalidate();
			}
		}
		/// <summary>Unterdrückt im virtuellen Modus die Anforderung weiterer Zeilen (während die Datenquelle neu lädt).</summary>
		[Browsable(false), DefaultValue(false)]
		public bool LockVirtualRequest { get; set; }
		/// <summary>Position der gewählten Zeile unter den sichtbaren (0 = erste sichtbare; -1 ohne Auswahl).</summary>
		[Browsable(false)]
		public int OrientedSelectedRowIndex
		{
			get { return selectedRow == null ? -1 : viewRows.IndexOf(selectedRow) - firstVisibleRow; }
		}
		/// <summary>Virtueller Modus: die Zeilen sind ein Ausschnitt der Datenquelle; verlässt der Bildlauf ihn,
		/// fordert das Gitter den nächsten an (OnDataNeedRequest, OnGenerateDataNeedRequest).</summary>
		[DefaultValue(false)]
		public bool VirtualMode
		{
			get { return virtualMode; }
			set
			{
				virtualMode = value;
				UpdateScrollBars();
				Invalidate();
			}
		}
		/// <summary>Die erste sichtbare Zeile.</summary>
		[Browsable(false)]
		public TzRow FirstVisibleRow
		{
			get { return firstVisibleRow < viewRows.Count ? viewRows[firstVisibleRow] : null; }
		}
		/// <summary>Nummer der ersten sichtbaren Zeile (Bildlauf).</summary>
		[DefaultValue(0)]
		public int FirstVisibleRowNumber
		{
			get { return firstVisibleRow; }
			set
			{
				int max = Math.Max(0, viewRows.Count - VisibleRowsCount);
				value = Math.Max(0, Math.Min(value, max));
				if (value == firstVisibleRow)
					return;
				firstVisibleRow = value;
				// virtueller Modus: der Bildlauf zeigt die Position in der Datenquelle (SetVScrollValue)
				if (!virtualMode && vScroll.Visible && vScroll.Value != value)
					SetVScrollValue(value);
				Invalidate();
			}
		}
		/// <summary>Der Editor einer Zelle ist offen.</summary>
		[Browsable(false)]
		public bool NowEditing
		{
			get { return editingColumn != null; }
		}
		/// <summary>Eine Spalte ist gefiltert.</summary>
		[Browsable(false)]
		public bool Filtered
		{
			get
			{
				foreach (TzColumn column in columns)
					if (column.Filtered)
						return true;
				return false;
			}
		}
		/// <summary>Die aktive Spalte (zuletzt geklickt).</summary>
		[Browsable(false)]
		public TzColumn ColumnCurrentActive
		{
			get { return activeColumn; }
		}
		/// <summary>Spalte mit Kontrollkästchen im Kopf, das alle Zeilen an- oder abwählt.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TzColumn SelectAllColumn
		{
			get { return selectAllColumn; }
			set { selectAllColumn = value; Invalidate(); }
		}

		#endregion
		#region Properties: behaviour and look

		[DefaultValue(false)] public bool ReadOnly { get; set; }
		[DefaultValue(false)] public bool CanAddNewRow { get { return m_CanAddNewRow; } set { m_CanAddNewRow = value; UpdateView(); } }
		private bool m_CanAddNewRow;
		[DefaultValue(false)] public bool CanSearch { get { return m_CanSearch; } set { m_CanSearch = value; UpdateView(); } }
		private bool m_CanSearch;
		[DefaultValue(true)] public bool AllowFiltering { get; set; }
		[DefaultValue(true)] public bool AllowDelete { get; set; }
		[DefaultValue(false)] public bool AllowMultiSelect { get; set; }
		[DefaultValue(true)] public bool ConfirmDelete { get; set; }
		[DefaultValue(true)] public bool Sortable { get; set; }
		/// <summary>Sortierung übernimmt die Datenquelle (das Gitter sortiert nicht selbst).</summary>
		[DefaultValue(false)] public bool VirtualSorting { get; set; }
		[DefaultValue(false)] public bool ActivateFirstCellOnEnter { get; set; }
		[DefaultValue(true)] public bool SelectRowOnFocus { get; set; }
		/// <summary>Die Konfiguration (Spaltenbreiten, -reihenfolge) wird geladen und gespeichert.</summary>
		[DefaultValue(false)] public bool ConfigActive { get; set; }
		[DefaultValue(5)] public int RowsCountToSendRequest { get; set; }
		[DefaultValue(false)] public bool ShowExportExcel { get { return itemExportExcel.Visible; } set { itemExportExcel.Visible = value; } }
		[DefaultValue(false)] public bool CopyCellVisibleWhenCreateNewRow { get; set; }
		[DefaultValue(false)] public bool DoNotShowCaptionCreateNewRow { get; set; }
		[DefaultValue(false)] public bool RowSearchEditLikeColumn { get; set; }
		public Color ColumnBackColor { get; set; }
		public Color LineColor { get; set; }
		public Color BorderColor { get; set; }
		public Color UnFocusedSelectedColor { get; set; }
		public DashStyle DashStyle { get; set; }
		public string DeleteCaption { get; set; }
		public string DeleteMessage { get; set; }
		/// <summary>Übersetzungs-ID des Titels der Löschabfrage.</summary>
		public int DeleteCaptionID
		{
			get { return m_DeleteCaptionID; }
			set { m_DeleteCaptionID = value; DeleteCaption = TzLocalization.CreateText(value, DeleteCaption); }
		}
		private int m_DeleteCaptionID;
		/// <summary>Übersetzungs-ID des Texts der Löschabfrage.</summary>
		public int DeleteMessageID
		{
			get { return m_DeleteMessageID; }
			set { m_DeleteMessageID = value; DeleteMessage = TzLocalization.CreateText(value, DeleteMessage); }
		}
		private int m_DeleteMessageID;
		/// <summary>Text des Kontextmenüeintrags zum Löschen.</summary>
		public string MenuItemDelete { get { return itemDelete.Text; } set { itemDelete.Text = value; } }
		public int MenuItemDeleteID { get { return itemDelete.TextID; } set { itemDelete.TextID = value; } }
		/// <summary>Übersetzungs-IDs der Kontextmenüeinträge Sortieren, Spalte entfernen und Feldauswahl.</summary>
		public int MenuItemSortUpID { get { return itemSortUp.TextID; } set { itemSortUp.TextID = value; } }
		public int MenuItemSortDownID { get { return itemSortDown.TextID; } set { itemSortDown.TextID = value; } }
		public int MenuItemRemoveID { get { return itemRemove.TextID; } set { itemRemove.TextID = value; } }
		public int MenuItemFieldChooserID { get { return itemFieldChooser.TextID; } set { itemFieldChooser.TextID = value; } }
		public string MenuItemDeleteTooltip { get { return itemDelete.ToolTipText; } set { itemDelete.ToolTipText = value; } }

		/// <summary>Höhe einer Zeile.</summary>
		public int DefaultRowHeight
		{
			get { return this.Font.Height + 4; }
		}
		private int HeaderHeight
		{
			get { return this.Font.Height + 6; }
		}
		/// <summary>Oberkante der Datenzeilen (unter Kopf, Suchzeile und neuer Zeile).</summary>
		private int RowsTop
		{
			get { return HeaderHeight + (m_CanSearch ? DefaultRowHeight : 0) + (m_CanAddNewRow ? DefaultRowHeight : 0); }
		}
		protected int VisibleRowsCount
		{
			get { return Math.Max(1, (DataRectangle.Height - RowsTop) / DefaultRowHeight); }
		}
		private Rectangle DataRectangle
		{
			get
			{
				Rectangle r = this.ClientRectangle;
				if (vScroll.Visible) r.Width -= vScroll.Width;
				if (hScroll.Visible) r.Height -= hScroll.Height;
				return r;
			}
		}

		#endregion
		#region Events

		public event RowBeforeEditedEventHandler BeforeRowEdited;
		public event RowBeforeEditedEventHandler BeforeNewRowEdited;
		/// <summary>Vor dem Öffnen des Editors einer Zelle; Cancel verhindert das Bearbeiten.</summary>
		public event RowBeforeEditedEventHandler BeforeRowEditing;
		public event RowAfterEditedEventHandler AfterRowEdited;
		public event RowBeforeEventHandler BeforeRowCreated;
		public event RowEventHandler AfterRowCreated;
		public event RowsBeforeEventHandler BeforeRowsDeleted;
		public event RowsEventHandler AfterRowsDeleted;
		public event RowEventHandler SelectedIndexChanged;
		public event EventHandler MouseDoubleClicked;
		public event EventHandler RowsCountChanged;
		public event EventHandler DataChanged;
		public event CellColumnEventHandler CellActivated;
		public event CellOverEventHandler CellOver;
		public event ColumnChangedEventHandler ColumnChanged;
		public event GridDeleteMessageEventHandler DeleteMessageShowed;
		public new event CancelEventHandler ContextMenuOpening;
		public event Action<bool> SelectAllClicked;
		public event Action AfterLoadConfig;
		public event Action BeforeFilterRows;
		public event Action AfterFilterRows;

		protected virtual void OnBeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
		{
			if (BeforeRowEdited != null) BeforeRowEdited(args, row, columnName);
		}
		protected virtual void OnBeforeNewRowEdited(GridEventArgs args, TzRow row, string columnName)
		{
			if (BeforeNewRowEdited != null) BeforeNewRowEdited(args, row, columnName);
		}
		protected virtual void OnAfterRowEdited(TzRow row, string columnName)
		{
			if (AfterRowEdited != null) AfterRowEdited(row, columnName);
		}
		protected virtual void OnCellEndEdit(TzRow row, string columnName)
		{
		}
		protected virtual void OnBeforeRowCreated(ref GridEventArgs args, TzRow row)
		{
			if (BeforeRowCreated != null) BeforeRowCreated(args, row);
		}
		protected virtual void OnAfterRowCreated(TzRow row)
		{
			if (AfterRowCreated != null) AfterRowCreated(row);
		}
		protected virtual void OnBeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
		{
			if (BeforeRowsDeleted != null) BeforeRowsDeleted(args, rows);
		}
		protected virtual void OnAfterRowsDeleted(TzRow[] rows)
		{
			if (AfterRowsDeleted != null) AfterRowsDeleted(rows);
		}
		protected virtual void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (SelectedIndexChanged != null) SelectedIndexChanged(selectedRow);
		}
		protected virtual void OnMouseDoubleClicked(object sender, EventArgs args)
		{
			if (MouseDoubleClicked != null) MouseDoubleClicked(sender, args);
		}
		protected virtual void OnRowsCountChanged(object sender, EventArgs args)
		{
			if (RowsCountChanged != null) RowsCountChanged(sender, args);
		}
		protected virtual void OnCellActivated(TzCell cell, TzColumn column)
		{
			if (CellActivated != null) CellActivated(cell, column);
		}
		protected virtual void OnColumnChanged(TzColumn column, TzColumnEventType eventType)
		{
			if (ColumnChanged != null) ColumnChanged(column, eventType);
		}
		protected virtual void OnColumnSorted(TzColumn column)
		{
		}
		protected virtual void OnContextMenuOpening(object sender, CancelEventArgs e)
		{
			if (ContextMenuOpening != null) ContextMenuOpening(sender, e);
		}
		/// <summary>Die rechte Maustaste wurde im Gitter gedrückt, bevor das Kontextmenü erscheint (Menüpunkte anpassen).</summary>
		public event MouseEventHandler BeforeMouseRightButtonDown;
		protected virtual void OnBeforeRightMouseClick(MouseEventArgs e)
		{
			if (BeforeMouseRightButtonDown != null)
				BeforeMouseRightButtonDown(this, e);
		}
		/// <summary>Fragt vor dem Löschen nach; true: löschen.</summary>
		/// <summary>Der Filter einer Spalte wurde über die Suchzeile gesetzt oder aufgehoben.</summary>
		protected virtual void OnSetFilter(TzColumn column, TzSearchInfo value)
		{
		}
		/// <summary>Die Feldauswahl wurde geschlossen (Sichtbarkeit der Spalten geändert).</summary>
		protected virtual void OnFieldChooserClosed()
		{
		}
		/// <summary>Vor dem Export aller Zeilen: true, wenn die Zeilen dafür neu geladen wurden (danach folgt
		/// AfterExportAllRowsToExcelOrCSV).</summary>
		protected virtual bool BeforeExportAllRowsToExcelOrCSV(bool isCSV)
		{
			return false;
		}
		protected virtual void AfterExportAllRowsToExcelOrCSV()
		{
		}
		/// <summary>Virtueller Modus: der Bildlauf verlässt die geladenen Zeilen; processed = true, wenn die Datenquelle
		/// ab firstVisiblePosition neu laden soll (dann folgt OnGenerateDataNeedRequest).</summary>
		protected virtual void OnDataNeedRequest(int firstVisiblePosition, ref bool processed, bool moveDown)
		{
		}
		protected virtual void OnGenerateDataNeedRequest()
		{
		}
		public virtual bool OnShowDeleteMessage(GridDeleteMessageEventArgs args)
		{
			return ShowDeleteMessage(args);
		}
		/// <summary>Die Löschabfrage selbst (Nachfahren, die OnShowDeleteMessage umleiten, rufen sie zuletzt).</summary>
		public bool ShowDeleteMessage(GridDeleteMessageEventArgs args)
		{
			if (DeleteMessageShowed != null)
				DeleteMessageShowed(args);
			return MessageBox.Show(this, args.message, args.caption, MessageBoxButtons.OKCancel, args.icon) == DialogResult.OK;
		}

		#endregion
		#region Rows

		/// <summary>Erstellt eine Zeile mit den Zellen der Spalten (Standardwerte der Editoren); sie wird nicht eingefügt.</summary>
		public TzRow NewRow()
		{
			return new TzRow(rowBuilder);
		}
		/// <summary>Entfernt alle Zeilen.</summary>
		public void ClearRows()
		{
			ControlLostFocus(false, true);
			rows.Clear();
		}
		/// <summary>Fügt Zeilen an einer Position ein.</summary>
		public void InsertRows(int index, TzRow[] newRows)
		{
			rows.InsertAt(index, newRows);
		}
		/// <summary>Wählt die erste angezeigte Zeile.</summary>
		public void SelectFirstRow()
		{
			SelectedRow = viewRows.Count > 0 ? viewRows[0] : null;
		}
		/// <summary>Die angezeigte Zeile unter dem Punkt (Clientkoordinaten) oder null.</summary>
		public TzRow GetRowAt(Point point)
		{
			int index = GetRowIndexAt(point.Y);
			return index >= 0 ? viewRows[index] : null;
		}
		public TzRow GetRowAt(int x, int y)
		{
			return GetRowAt(new Point(x, y));
		}
		/// <summary>Die angezeigte Zeile auf der Höhe y (Clientkoordinaten) oder null.</summary>
		public TzRow GetRowAt(int y)
		{
			return GetRowAt(new Point(0, y));
		}
		/// <summary>true, wenn der Mauszeiger über den Spaltenköpfen steht.</summary>
		[Browsable(false)]
		public bool OnColumns
		{
			get
			{
				Point point = PointToClient(Cursor.Position);
				return point.Y >= 0 && point.Y < HeaderHeight && point.X >= 0 && point.X < Width;
			}
		}
		/// <summary>Die Zelle unter dem Mauszeiger (mit Spalte und Zeile) oder null.</summary>
		public TzCell FindCellByCursorPosition(out TzColumn column, out TzRow row)
		{
			Point point = PointToClient(Cursor.Position);
			row = GetRowAt(point);
			column = GetColumnAt(point.X);
			return row != null && column != null ? row[column] : null;
		}
		private int GetRowIndexAt(int y)
		{
			if (y < RowsTop)
				return -1;
			int index = firstVisibleRow + (y - RowsTop) / DefaultRowHeight;
			return index < viewRows.Count ? index : -1;
		}
		/// <summary>Bildlauf, bis die Zeile sichtbar ist.</summary>
		public void ScrollToRow(TzRow row)
		{
			int index = viewRows.IndexOf(row);
			if (index < 0)
				return;
			if (index < firstVisibleRow)
				FirstVisibleRowNumber = index;
			else if (index >= firstVisibleRow + VisibleRowsCount)
				FirstVisibleRowNumber = index - VisibleRowsCount + 1;
		}
		public void ScrollToRow(int index)
		{
			FirstVisibleRowNumber = index;
		}
		public void ScrollToSelectedRow()
		{
			if (selectedRow != null)
				ScrollToRow(selectedRow);
		}
		/// <summary>Setzt die aktive Zelle und wählt ihre Zeile.</summary>
		public void ActivateCell(TzRow row, TzColumn column)
		{
			SelectedRow = row;
			activeColumn = column;
			ScrollToRow(row);
			if (row != null && column != null)
				OnCellActivated(row[column], column);
			Invalidate();
		}
		public void ActivateCell(TzRow row, string columnName)
		{
			ActivateCell(row, columns[columnName]);
		}
		/// <summary>Aktiviert eine Zelle; edit öffnet ihren Editor. Eine Zelle der Suchzeile wird immer zur Eingabe
		/// geöffnet (Suche nach der Spalte, z.B. F3 der Mandantenauswahl).</summary>
		public void ActivateCell(TzCell cell, bool edit)
		{
			if (cell == null || cell.ParentRow == null)
				return;
			TzRow row = cell.ParentRow;
			TzColumn column = null;
			foreach (TzColumn c in columns)
				if (row[c] == cell)
				{
					column = c;
					break;
				}
			if (column == null)
				return;
			if (row == rowSearch || row == rowNew)
			{
				activeColumn = column;
				BeginEdit(row, column);
				return;
			}
			ActivateCell(row, column);
			if (edit)
				BeginEdit(row, column);
		}
		private void SetSelection(TzRow row, bool add)
		{
			if (!add)
			{
				foreach (TzRow r in selectedRows)
					r.Selected = false;
				selectedRows.Clear();
			}
			if (row != null && !selectedRows.Contains(row))
			{
				selectedRows.Add(row);
				row.Selected = true;
			}
			else if (row != null && add)
			{
				selectedRows.Remove(row);
				row.Selected = false;
				row = selectedRows.Count > 0 ? selectedRows[selectedRows.Count - 1] : null;
			}
			selectedRow = row;
			Invalidate();
			OnSelectedIndexChanged(this, EventArgs.Empty);
		}
		/// <summary>Löscht die ausgewählten Zeilen (mit Rückfrage, wenn ConfirmDelete).</summary>
		public void RemoveSelectedRows()
		{
			if (!AllowDelete || ReadOnly || selectedRows.Count == 0)
				return;
			if (ConfirmDelete && !OnShowDeleteMessage(new GridDeleteMessageEventArgs(DeleteCaption, DeleteMessage, null)))
				return;
			TzRow[] toDelete = SelectedRows;
			GridRowsEventArgs args = new GridRowsEventArgs { grid = this };
			OnBeforeRowsDeleted(args, toDelete);
			if (args.Cancel)
				return;
			rows.Remove(toDelete);
			OnAfterRowsDeleted(toDelete);
		}
		/// <summary>Löscht die ausgewählten Zeilen (Menü "Entfernen" der Nachfahren; wie RemoveSelectedRows).</summary>
		protected void RemoveRows()
		{
			RemoveSelectedRows();
		}

		#endregion
		#region Sort and filter

		/// <summary>Sortiert nach einer Spalte.</summary>
		public void Sort(string columnName, SortOrder order = SortOrder.Ascending)
		{
			if (!columns.Contains(columnName))
				return;
			TzColumn column = columns[columnName];
			foreach (TzColumn c in columns)
				if (c != column)
					c.SortType = SortOrder.None;
			if (column.SortType == order)
				Grid_Sorted(column);
			else
				column.SortType = order;
		}
		/// <summary>Sortiert erneut nach der sortierten Spalte.</summary>
		public void Sort()
		{
			foreach (TzColumn c in columns)
				if (c.SortType != SortOrder.None)
				{
					Grid_Sorted(c);
					return;
				}
		}
		/// <summary>Filtert eine Spalte nach einem Text der Suchzeile ("!" nicht, "=" genau, ">", "&lt;", "von..bis").</summary>
		public void Filter(TzColumn column, string text)
		{
			object value = null, min = null, max = null;
			bool isEqual = false, isInvert = false, isEmpty = false;
			if (String.IsNullOrEmpty(text))
				column.DisableFilter();
			else if (column.IEditInfo.ParseFilter(text, ref value, ref min, ref max, ref isEqual, ref isInvert, ref isEmpty))
			{
				if (value != null || isEmpty)
					column.SetFilter(value, isEqual, isInvert, isEmpty);
				else
					column.SetFilter(min, max, isEqual, isInvert, isEmpty);
			}
			rowSearch[column].Value = text;
			UpdateView();
			OnSetFilter(column, new TzSearchInfo(column.Filter, column.MinValue, column.MaxValue, false,
				column.IsEqual, column.IsInvert, column.IsEmpty));
		}
		/// <summary>Filtert eine Spalte nach dem Text einer Zelle; isEqual: genau dieser Wert.</summary>
		public void Filter(TzColumn column, string text, bool isEqual)
		{
			Filter(column, isEqual && !String.IsNullOrEmpty(text) && !text.StartsWith("=") ? "=" + text : text);
		}
		/// <summary>Setzt den Filter einer Spalte aus gespeicherten Kriterien (Wert oder Bereich), ohne OnSetFilter.</summary>
		public void Filter(TzColumn column, object value, object min, object max, bool isEqual, bool isInvert, bool isEmpty)
		{
			if (value != null || isEmpty)
				column.SetFilter(value, isEqual, isInvert, isEmpty);
			else if (min != null || max != null)
				column.SetFilter(min, max, isEqual, isInvert, isEmpty);
			else
				column.DisableFilter();
			if (!column.Filtered)
				rowSearch[column].Value = column.IEditInfo.DefaultValue;
			else if (column.Filter != null || isEmpty)
				rowSearch[column].Value = (isInvert ? "!" : "") + (isEqual ? "=" : "") + column.IEditInfo.TextValue(column.Filter);
			else
				rowSearch[column].Value = column.IEditInfo.TextValue(min) + ".." + column.IEditInfo.TextValue(max);
			UpdateView();
		}
		/// <summary>Setzt den Filter einer Spalte auf den Bereich min bis max, ohne OnSetFilter.</summary>
		public void Filter(TzColumn column, object min, object max, bool isEqual, bool isInvert, bool isEmpty)
		{
			Filter(column, null, min, max, isEqual, isInvert, isEmpty);
		}
		/// <summary>Filtert die Spalte mit dem Namen nach dem Text (wie die Suchzeile); ohne solche Spalte nichts.</summary>
		public void FilterColumn(string columnName, string text)
		{
			TzColumn column = columns[columnName];
			if (column != null)
				Filter(column, text);
		}
		/// <summary>Hebt alle Filter auf.</summary>
		public void FilterDisable()
		{
			foreach (TzColumn column in columns)
			{
				column.DisableFilter();
				rowSearch[column].Value = column.IEditInfo.DefaultValue;
			}
			UpdateView();
		}
		/// <summary>Hebt den Filter einer Spalte auf.</summary>
		public void FilterDisable(TzColumn column)
		{
			column.DisableFilter();
			rowSearch[column].Value = column.IEditInfo.DefaultValue;
			UpdateView();
			OnSetFilter(column, new TzSearchInfo(null, null, null, false, false, false, false));
		}
		/// <summary>true: die Zeile passt zu den Filtern der Spalten und wird angezeigt; abgeleitete Gitter können Zeilen immer zeigen.</summary>
		protected virtual bool FilterRow(TzRow row)
		{
			return Matches(row);
		}
		private bool Matches(TzRow row)
		{
			foreach (TzColumn column in columns)
			{
				if (!column.Filtered)
					continue;
				object value = row[column].Value;
				string text = column.IEditInfo.TextValue(value) ?? String.Empty;
				bool match;
				if (column.IsEmpty)
					match = text.Length == 0;
				else if (column.Filter != null)
				{
					string filter = column.Filter.ToString();
					match = column.IsEqual || !(value is string)
						? Compare(value, column.Filter) == 0 || String.Equals(text, filter, StringComparison.CurrentCultureIgnoreCase)
						: text.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0;
				}
				else
				{
					match = true;
					if (column.MinValue != null)
						match &= column.IsEqual ? Compare(value, column.MinValue) >= 0 : Compare(value, column.MinValue) > 0;
					if (column.MaxValue != null)
						match &= column.IsEqual ? Compare(value, column.MaxValue) <= 0 : Compare(value, column.MaxValue) < 0;
				}
				if (match == column.IsInvert)
					return false;
			}
			return true;
		}
		private static int Compare(object value, object filter)
		{
			if (value == null || value is DBNull)
				return -1;
			try
			{
				return Comparer.Default.Compare(value, Convert.ChangeType(filter, value.GetType(), CultureInfo.CurrentCulture));
			}
			catch (Exception)
			{
				return String.Compare(value.ToString(), filter.ToString(), StringComparison.CurrentCultureIgnoreCase);
			}
		}

		#endregion
		#region Update and refresh

		public void BeginUpdate()
		{
			updateCount++;
		}
		public void EndUpdate()
		{
			if (updateCount > 0 && --updateCount == 0)
				UpdateView();
		}
		/// <summary>Ende einer Änderung; redraw None: die Anzeige bleibt, wie sie ist (kein Neuaufbau).</summary>
		public void EndUpdate(TzGridRedrawObjectType redraw)
		{
			if (redraw != TzGridRedrawObjectType.None)
				EndUpdate();
			else if (updateCount > 0)
				updateCount--;
		}
		public virtual void BeginRefresh()
		{
			BeginUpdate();
		}
		public virtual void EndRefresh()
		{
			EndUpdate();
		}
		public void BeginInit()
		{
			BeginUpdate();
		}
		public void EndInit()
		{
			EndUpdate();
		}
		/// <summary>Baut die angezeigten Zeilen (Sortierung, Filter) und den Bildlauf neu auf.</summary>
		private void UpdateView()
		{
			if (updateCount > 0)
				return;
			bool filtered = false;
			if (isUsualFiltering)
				foreach (TzColumn column in columns)
					filtered |= column.Filtered;
			if (filtered && BeforeFilterRows != null)
				BeforeFilterRows();
			viewRows.Clear();
			for (int i = 0; i < rows.Count; i++)
				if (!filtered || FilterRow(rows[i]))
					viewRows.Add(rows[i]);
			if (filtered && AfterFilterRows != null)
				AfterFilterRows();
			UpdateScrollBars();
			Invalidate();
		}
		private void UpdateScrollBars()
		{
			int total = 0;
			foreach (TzColumn column in columns)
				if (column.Visible)
					total += column.Width;
			hScroll.Visible = total > this.ClientSize.Width;
			if (hScroll.Visible)
			{
				hScroll.Maximum = total;
				hScroll.LargeChange = Math.Max(1, this.ClientSize.Width);
			}
			else
				hScroll.Value = 0;
			int visible = VisibleRowsCount;
			int count = virtualMode ? Math.Max(virtualRowsCount, viewRows.Count) : viewRows.Count;
			vScroll.Visible = count > visible;
			if (vScroll.Visible)
			{
				vScroll.Maximum = count - 1;
				vScroll.LargeChange = visible;
			}
			if (firstVisibleRow > Math.Max(0, viewRows.Count - visible))
				firstVisibleRow = Math.Max(0, viewRows.Count - visible);
		}

		/// <summary>Setzt den Bildlauf (im virtuellen Modus die Position der ersten sichtbaren Zeile in der Datenquelle).</summary>
		public void SetVScrollValue(int value)
		{
			scrollPosition = value;
			scrollFromCode = true;
			try
			{
				vScroll.Value = Math.Max(vScroll.Minimum, Math.Min(value, vScroll.Maximum));
			}
			finally
			{
				scrollFromCode = false;
			}
		}
		private void VScroll_ValueChanged()
		{
			if (scrollFromCode)
				return;
			if (!virtualMode)
			{
				FirstVisibleRowNumber = vScroll.Value;
				return;
			}
			// innerhalb der geladenen Zeilen nur verschieben, sonst den Ausschnitt ab der neuen Position anfordern
			int position = vScroll.Value;
			int relative = position - (scrollPosition - firstVisibleRow);
			int last = Math.Max(0, viewRows.Count - VisibleRowsCount);
			bool allLoaded = viewRows.Count >= virtualRowsCount;
			if (relative >= 0 && (allLoaded || relative <= last - RowsCountToSendRequest))
			{
				firstVisibleRow = Math.Min(relative, last);
				scrollPosition = position;
				Invalidate();
				return;
			}
			bool processed = false;
			if (LockVirtualRequest)
				return;
			OnDataNeedRequest(position, ref processed, position > scrollPosition);
			scrollPosition = position;
			if (processed)
				OnGenerateDataNeedRequest();
		}

		#endregion
		#region Called by rows, cells and columns

		internal void OnAddRow(TzRow row)
		{
			UpdateView();
		}
		internal void OnAddRows(TzRow[] newRows)
		{
			UpdateView();
		}
		internal void OnRemoveRows(TzRow[] oldRows)
		{
			foreach (TzRow row in oldRows)
			{
				if (row == editingRow)
					ControlLostFocus(false, true);
				if (selectedRows.Remove(row))
					row.Selected = false;
			}
			UpdateView();
		}
		internal void OnClearRows()
		{
			selectedRows.Clear();
			UpdateView();
		}
		internal void Rows_CountChanged(bool added)
		{
			UpdateView();
			OnRowsCountChanged(this, EventArgs.Empty);
		}
		internal void Rows_Sorted()
		{
			UpdateView();
		}
		internal void Row_BackColorChanged(TzRow row)
		{
			if (updateCount == 0)
				Invalidate();
		}
		internal void Cell_ValueChanged(TzCell cell)
		{
			if (updateCount == 0)
				Invalidate();
			if (DataChanged != null && cell.ParentRow != rowSearch)
				DataChanged(this, EventArgs.Empty);
		}
		internal void Grid_Sorted(TzColumn column)
		{
			if (!VirtualSorting)
				rows.Sort(column);
			OnColumnSorted(column);
			Invalidate();
		}
		internal void Grid_AddedColumn(TzColumn column)
		{
			if (!this.Controls.Contains(column.EditControl))
			{
				column.EditControl.Visible = false;
				this.Controls.Add(column.EditControl);
			}
			rowBuilder.InvokeColumnAddEvent(column);
			UpdateView();
		}
		internal void Grid_RemovedColumn(TzColumn column, int index)
		{
			if (column == editingColumn)
				ControlLostFocus(false, true);
			if (column == activeColumn)
				activeColumn = null;
			rowBuilder.InvokeColumnDeleteEvent(column, index);
			UpdateView();
		}
		internal void Grid_ClearColumns()
		{
			ControlLostFocus(false, true);
			activeColumn = null;
			rowBuilder.InvokeColumnClearEvent();
			UpdateView();
		}
		internal void Grid_ColumnNameChanged(TzColumn column)
		{
			OnColumnChanged(column, TzColumnEventType.Name);
			Invalidate();
		}
		internal void Grid_ColumnWidthChanged(TzColumn column)
		{
			OnColumnChanged(column, TzColumnEventType.Width);
			UpdateView();
		}
		internal void Grid_ColumnVisibleChanged(TzColumn column)
		{
			OnColumnChanged(column, TzColumnEventType.Visibility);
			UpdateView();
		}
		internal void Grid_FilterAllowChanged(TzColumn column)
		{
			rowSearch[column].Editable = column.AllowFiltering;
		}
		internal void Grid_UpdateBounds(TzColumn column)
		{
			Invalidate();
		}
		internal void Columns_ChangedPlaces(TzColumn column)
		{
			OnColumnChanged(column, TzColumnEventType.Move);
			Invalidate();
		}
		/// <summary>Spalte aus dem Spaltenfenster (TzFormArrows) an der Stelle des Mauszeigers ablegen.</summary>
		internal void MakeDragDrop(DragEventArgs drgevent)
		{
			TzFieldInfo info = drgevent.Data.GetData(typeof(TzFieldInfo)) as TzFieldInfo;
			if (info == null || info.Grid != this || !columns.Contains(info.Name))
				return;
			TzColumn column = columns[info.Name];
			column.Visible = true;
			TzColumn target = GetColumnAt(PointToClient(new Point(drgevent.X, drgevent.Y)).X);
			if (target != null && target != column)
				columns.ChangePlace(columns.IndexOf(column), columns.IndexOf(target));
			info.IsMoved = true;
		}

		#endregion
		#region Editing

		/// <summary>Beendet die Bearbeitung einer Zelle; withUpdate übernimmt den Wert des Editors.</summary>
		public void ControlLostFocus(bool withUpdate, bool leaveEditor = true)
		{
			if (editingColumn == null)
				return;
			TzColumn column = editingColumn;
			TzRow row = editingRow;
			Control editor = column.EditControl;
			editingColumn = null;
			editingRow = null;
			if (leaveEditor)
				editor.Visible = false;
			if (withUpdate)
				CommitValue(row, column, column.IEditInfo.Value);
			if (this.ContainsFocus && leaveEditor)
				this.Focus();
			Invalidate();
		}
		/// <summary>
		/// Übernimmt die Zeile für einen neuen Eintrag (CanAddNewRow) mit ihren eingegebenen Werten als Zeile, wie
		/// beim Abschluss der Eingabe (BeforeRowCreated kann abbrechen).
		/// </summary>
		public void RaiseNewRow()
		{
			// eine offene Eingabe in der neuen Zeile legt die Zeile beim Übernehmen selbst an
			if (editingRow == rowNew && editingColumn != null)
			{
				ControlLostFocus(true);
				return;
			}
			if (!rows.Contains(rowNew))
			{
				GridEventArgs args = new GridEventArgs();
				OnBeforeRowCreated(ref args, rowNew);
				if (args.Cancel)
					return;
				TzRow created = rowNew;
				rowNew = NewRow();
				rows.Add(created);
				OnAfterRowCreated(created);
				SelectedRow = created;
			}
		}
		private void CommitValue(TzRow row, TzColumn column, object editorValue)
		{
			IControlsInfo info = column.IEditInfo;
			if (row == rowSearch)
			{
				Filter(column, info.TextValue(editorValue));
				return;
			}
			object value = info.IsCorrectValue(editorValue);
			GridEventArgs args = new GridEventArgs { grid = this };
			if (row == rowNew)
			{
				OnBeforeNewRowEdited(args, row, column.Name);
				if (args.Cancel)
					return;
				row[column].Value = value;
				OnBeforeRowCreated(ref args, row);
				if (args.Cancel)
					return;
				TzRow created = rowNew;
				rowNew = NewRow();
				rows.Add(created);
				OnAfterRowCreated(created);
				SelectedRow = created;
				return;
			}
			// die Handler (SaveRow der Datenansichten) lesen den neuen Wert aus der Zeile; abgebrochen gilt wieder der alte
			object oldValue = row[column].Value;
			row[column].Value = value;
			OnBeforeRowEdited(args, row, column.Name);
			if (args.Cancel)
			{
				row[column].Value = oldValue;
				return;
			}
			OnCellEndEdit(row, column.Name);
			OnAfterRowEdited(row, column.Name);
		}
		private bool CanEdit(TzRow row, TzColumn column)
		{
			if (row == null || column == null || !column.Visible)
				return false;
			if (row == rowSearch)
				return AllowFiltering && column.AllowFiltering && row[column].Editable;
			return !ReadOnly && column.AllowEdit && row[column].Editable && row[column].Enabled;
		}
		/// <summary>Zeigt den Editor der Spalte über der Zelle.</summary>
		private void BeginEdit(TzRow row, TzColumn column)
		{
			ControlLostFocus(true, true);
			if (!CanEdit(row, column))
				return;
			IControlsInfo info = column.IEditInfo;
			if (info.EmulateMouseClick && row != rowSearch)
			{
				info.Value = row[column].Value;
				Control c = column.EditControl;
				if (c is TzGridButton)
				{
					((TzGridButton)c).EmulateClick();
					return;
				}
				CheckBox checkBox = c as CheckBox;
				if (checkBox != null)
					checkBox.Checked = !checkBox.Checked;
				CommitValue(row, column, info.Value);
				return;
			}
			Rectangle rect = GetCellRectangle(row, column);
			if (rect.IsEmpty)
				return;
			GridEventArgs args = new GridEventArgs { grid = this };
			if (BeforeRowEditing != null && row != rowSearch)
				BeforeRowEditing(args, row, column.Name);
			if (args.Cancel)
				return;
			editingRow = row;
			editingColumn = column;
			Control editor = column.EditControl;
			if (!this.Controls.Contains(editor))
				this.Controls.Add(editor);
			info.Value = row == rowSearch ? (row[column].Value ?? String.Empty) : row[column].Value;
			editor.Bounds = rect;
			editor.Visible = true;
			editor.BringToFront();
			editor.Focus();
		}
		private Rectangle GetCellRectangle(TzRow row, TzColumn column)
		{
			int y;
			if (row == rowSearch)
				y = HeaderHeight;
			else if (row == rowNew)
				y = HeaderHeight + (m_CanSearch ? DefaultRowHeight : 0);
			else
			{
				int index = viewRows.IndexOf(row) - firstVisibleRow;
				if (index < 0 || index >= VisibleRowsCount)
					return Rectangle.Empty;
				y = RowsTop + index * DefaultRowHeight;
			}
			int x = -hScroll.Value;
			foreach (TzColumn c in VisibleColumns())
			{
				if (c == column)
					return new Rectangle(x, y, c.Width, DefaultRowHeight);
				x += c.Width;
			}
			return Rectangle.Empty;
		}

		#endregion
		#region Columns on screen

		private List<TzColumn> VisibleColumns()
		{
			List<TzColumn> list = new List<TzColumn>();
			for (int i = 0; i < columns.Count; i++)
				if (columns[i].Visible)
					list.Add(columns[i]);
			return list;
		}
		private TzColumn GetColumnAt(int x)
		{
			int left = -hScroll.Value;
			foreach (TzColumn column in VisibleColumns())
			{
				if (x >= left && x < left + column.Width)
					return column;
				left += column.Width;
			}
			return null;
		}

		#endregion
		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			Rectangle data = DataRectangle;
			List<TzColumn> visible = VisibleColumns();
			int rowHeight = DefaultRowHeight;

			// Kopfzeile
			int x = -hScroll.Value;
			foreach (TzColumn column in visible)
			{
				Rectangle rect = new Rectangle(x, 0, column.Width, HeaderHeight);
				ControlPaint.DrawButton(g, rect, ButtonState.Normal);
				Rectangle textRect = Rectangle.Inflate(rect, -3, 0);
				if (column == selectAllColumn)
				{
					CheckBoxRenderer.DrawCheckBox(g, new Point(rect.X + 3, rect.Y + (rect.Height - 13) / 2),
						selectedAll ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
					textRect.X += 16; textRect.Width -= 16;
				}
				TextRenderer.DrawText(g, column.Caption, this.Font, textRect, this.ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | Align(column.TextAlign));
				if (column.SortType != SortOrder.None && rect.Width > 16)
					DrawSortGlyph(g, rect, column.SortType);
				x += column.Width;
			}

			int y = HeaderHeight;
			if (m_CanSearch)
			{
				DrawRow(g, rowSearch, visible, y, SystemColors.Info, false);
				y += rowHeight;
			}
			if (m_CanAddNewRow)
			{
				if (DoNotShowCaptionCreateNewRow || editingRow == rowNew)
					DrawRow(g, rowNew, visible, y, this.BackColor, false);
				else
				{
					g.FillRectangle(SystemBrushes.Control, new Rectangle(0, y, data.Width, rowHeight));
					TextRenderer.DrawText(g, str_NewRow.Text, this.Font, new Rectangle(3, y, data.Width - 6, rowHeight), SystemColors.GrayText,
						TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
				}
				y += rowHeight;
			}
			for (int i = firstVisibleRow; i < viewRows.Count && y < data.Bottom; i++, y += rowHeight)
			{
				TzRow row = viewRows[i];
				Color back = row.Selected ? (this.ContainsFocus ? SystemColors.Highlight : UnFocusedSelectedColor)
					: (row.BackColor != Color.Empty ? row.BackColor : this.BackColor);
				DrawRow(g, row, visible, y, back, row.Selected && this.ContainsFocus);
			}
			using (Pen border = new Pen(BorderColor))
				g.DrawRectangle(border, 0, 0, data.Width - 1, data.Height - 1);
		}
		private void DrawRow(Graphics g, TzRow row, List<TzColumn> visible, int y, Color back, bool highlighted)
		{
			int x = -hScroll.Value;
			using (Pen line = new Pen(LineColor))
			{
				line.DashStyle = DashStyle;
				foreach (TzColumn column in visible)
				{
					Rectangle rect = new Rectangle(x, y, column.Width, DefaultRowHeight);
					TzCell cell = row[column];
					Color cellBack = back;
					if (!row.Selected)
					{
						if (cell.BackColor != Color.Empty) cellBack = cell.BackColor;
						else if (column.BackColor != Color.Empty) cellBack = column.BackColor;
						else if (ColumnBackColor != Color.Empty && !CanEdit(row, column) && row != rowSearch) cellBack = ColumnBackColor;
					}
					Color fore = highlighted ? SystemColors.HighlightText : (cell.ForeColor != Color.Empty ? cell.ForeColor : this.ForeColor);
					using (SolidBrush brush = new SolidBrush(cellBack))
						g.FillRectangle(brush, rect);
					if (!(row == editingRow && column == editingColumn) && cell.Visible)
					{
						IControlsInfo info = column.IEditInfo;
						if (!info.IsDefaultDrawing && row != rowSearch)
							info.Draw(g, rect, cell.Value, this.Font, this.ForeColor, cellBack, CanEdit(row, column));
						else
						{
							string text = row == rowSearch ? cell.Value as string : info.TextValue(cell.Value);
							TextRenderer.DrawText(g, text, this.Font, Rectangle.Inflate(rect, -2, 0), fore,
								TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | Align(column.TextAlign));
						}
					}
					if (row == selectedRow && column == activeColumn && this.ContainsFocus)
						ControlPaint.DrawFocusRectangle(g, rect);
					g.DrawLine(line, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
					g.DrawLine(line, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
					x += column.Width;
				}
			}
		}
		private static void DrawSortGlyph(Graphics g, Rectangle rect, SortOrder order)
		{
			int cx = rect.Right - 9, cy = rect.Top + rect.Height / 2;
			Point[] points = order == SortOrder.Ascending
				? new Point[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) }
				: new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) };
			g.FillPolygon(SystemBrushes.ControlDark, points);
		}
		private static TextFormatFlags Align(HorizontalAlignment alignment)
		{
			switch (alignment)
			{
				case HorizontalAlignment.Right: return TextFormatFlags.Right;
				case HorizontalAlignment.Center: return TextFormatFlags.HorizontalCenter;
				default: return TextFormatFlags.Left;
			}
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateScrollBars();
			Invalidate();
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (SelectRowOnFocus && selectedRow == null && viewRows.Count > 0)
				SelectFirstRow();
			if (ActivateFirstCellOnEnter && activeColumn == null && VisibleColumns().Count > 0)
				activeColumn = VisibleColumns()[0];
			Invalidate();
		}
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		#endregion
		#region Mouse and keyboard

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!this.Focused && !this.ContainsFocus)
				this.Focus();
			TzColumn column = GetColumnAt(e.X);
			if (e.Button == MouseButtons.Right)
				OnBeforeRightMouseClick(e);
			if (e.Y < HeaderHeight)
			{
				downColumn = column;
				activeColumn = column ?? activeColumn;
				return;
			}
			if (column == null)
				return;
			if (m_CanSearch && e.Y < HeaderHeight + DefaultRowHeight)
			{
				BeginEdit(rowSearch, column);
				return;
			}
			if (m_CanAddNewRow && e.Y < RowsTop)
			{
				activeColumn = column;
				BeginEdit(rowNew, column);
				return;
			}
			int index = GetRowIndexAt(e.Y);
			if (index < 0)
				return;
			TzRow row = viewRows[index];
			bool wasSelected = row == selectedRow && column == activeColumn;
			activeColumn = column;
			if (e.Button == MouseButtons.Left && AllowMultiSelect && (Control.ModifierKeys & Keys.Control) != 0)
				SetSelection(row, true);
			else if (e.Button == MouseButtons.Left && AllowMultiSelect && (Control.ModifierKeys & Keys.Shift) != 0 && selectedRow != null)
			{
				int from = viewRows.IndexOf(selectedRow);
				if (from < 0)
					from = index;
				SetSelection(null, false);
				for (int i = Math.Min(from, index); i <= Math.Max(from, index); i++)
					SetSelection(viewRows[i], true);
			}
			else if (!(e.Button == MouseButtons.Right && selectedRows.Contains(row)))
				SetSelection(row, false);
			OnCellActivated(row[column], column);
			if (e.Button == MouseButtons.Left && (wasSelected || column.IEditInfo.EmulateMouseClick))
				BeginEdit(row, column);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (downColumn == null || e.Y >= HeaderHeight || e.Button != MouseButtons.Left)
			{
				downColumn = null;
				return;
			}
			TzColumn column = GetColumnAt(e.X);
			TzColumn down = downColumn;
			downColumn = null;
			if (column != null && column != down)
			{
				columns.ChangePlace(columns.IndexOf(down), columns.IndexOf(column));
				return;
			}
			if (column == null)
				return;
			if (column == selectAllColumn)
			{
				selectedAll = !selectedAll;
				BeginUpdate();
				foreach (TzRow row in viewRows)
					if (row[column].Editable)
						row[column].Value = column.IEditInfo.IsCorrectValue(selectedAll);
				EndUpdate();
				if (SelectAllClicked != null)
					SelectAllClicked(selectedAll);
				return;
			}
			if (Sortable && column.AllowSort)
				Sort(column.Name, column.SortType == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (CellOver == null)
				return;
			TzRow row = GetRowAt(e.Location);
			TzColumn column = GetColumnAt(e.X);
			if (row != null && column != null)
				CellOver(this, new CellOverEventArgs() { Cell = row[column], Column = column });
		}
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (e.Button == MouseButtons.Left && GetRowIndexAt(e.Y) >= 0)
				OnMouseDoubleClicked(this, EventArgs.Empty);
		}
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			FirstVisibleRowNumber -= Math.Sign(e.Delta) * 3;
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (editingColumn != null)
			{
				if (keyData == Keys.Enter || keyData == Keys.Tab)
				{
					ControlLostFocus(true, true);
					return true;
				}
				if (keyData == Keys.Escape)
				{
					ControlLostFocus(false, true);
					return true;
				}
				return base.ProcessCmdKey(ref msg, keyData);
			}
			int index = selectedRow == null ? -1 : viewRows.IndexOf(selectedRow);
			switch (keyData)
			{
				case Keys.Up: MoveTo(index - 1); return true;
				case Keys.Down: MoveTo(index + 1); return true;
				case Keys.PageUp: MoveTo(index - VisibleRowsCount); return true;
				case Keys.PageDown: MoveTo(index + VisibleRowsCount); return true;
				case Keys.Control | Keys.Home: MoveTo(0); return true;
				case Keys.Control | Keys.End: MoveTo(viewRows.Count - 1); return true;
				case Keys.F2: BeginEdit(selectedRow, activeColumn); return true;
				case Keys.Delete: RemoveSelectedRows(); return true;
				case Keys.Control | Keys.C: CopyCellValue(); return true;
				case Keys.Enter:
					if (selectedRow != null)
						OnMouseDoubleClicked(this, EventArgs.Empty);
					return selectedRow != null || base.ProcessCmdKey(ref msg, keyData);
				case Keys.Control | Keys.A:
					if (AllowMultiSelect)
					{
						SetSelection(null, false);
						foreach (TzRow row in viewRows)
							SetSelection(row, true);
					}
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		private void MoveTo(int index)
		{
			if (viewRows.Count == 0)
				return;
			index = Math.Max(0, Math.Min(index, viewRows.Count - 1));
			SelectedRow = viewRows[index];
			ScrollToRow(selectedRow);
		}

		#endregion
		#region Context menu

		/// <summary>Fügt einen Eintrag oben ins Kontextmenü ein.</summary>
		public void AddMenuItem(TzMenuItem item, TzContextMenuItemEnabled menuEnabled, Image image = null)
		{
			AddMenuItem((ToolStripItem)item, menuEnabled, image);
		}
		/// <summary>Fügt einen beliebigen Eintrag (auch eine Trennlinie) oben ins Kontextmenü ein.</summary>
		public void AddMenuItem(ToolStripItem item, TzContextMenuItemEnabled menuEnabled, Image image = null)
		{
			if (!userMenu)
			{
				contextMenu.Items.Insert(0, new ToolStripSeparator());
				userMenu = true;
			}
			if (image != null)
				item.Image = image;
			contextMenu.Items.Insert(0, item);
			menuItems[item] = menuEnabled;
		}
		/// <summary>Fügt einen Eintrag im Kontextmenü direkt nach einem anderen ein (fehlt der andere: oben).
		/// Generisch, damit Aufrufe mit null als Bild eindeutig bleiben.</summary>
		public void AddMenuItem<T>(TzMenuItem item, TzContextMenuItemEnabled menuEnabled, T after) where T : ToolStripItem
		{

			int index = after != null ? contextMenu.Items.IndexOf(after) : -1;
			if (index < 0)
			{
				AddMenuItem(item, menuEnabled);
				return;
			}
			contextMenu.Items.Insert(index + 1, item);
			menuItems[item] = menuEnabled;
		}
		/// <summary>Fügt einen Eintrag unten ins Kontextmenü ein.</summary>
		public void AddMenuItemToBottom(TzMenuItem item)

		{
			AddMenuItemToBottom(item, TzContextMenuItemEnabled.Always, false);
		}
		public void AddMenuItemToBottom(TzMenuItem item, TzContextMenuItemEnabled menuEnabled, bool withSplitter)
		{
			if (withSplitter && contextMenu.Items.Count > 0)
				contextMenu.Items.Add(new ToolStripSeparator());
			contextMenu.Items.Add(item);
			menuItems[item] = menuEnabled;
		}
		/// <summary>Nimmt den Eintrag Excel-Export aus dem Kontextmenü und gibt ihn zurück (zum Einhängen anderswo).</summary>
		public TzMenuItem RemoveMenuItemExcelExport()
		{
			contextMenu.Items.Remove(itemExportExcel);
			return itemExportExcel;
		}
		public TzMenuItem RemoveMenuItemCSVExport()
		{
			contextMenu.Items.Remove(itemExportCSV);
			return itemExportCSV;
		}
		public void RemoveMenuItemCopyCellValue()
		{
			contextMenu.Items.Remove(itemCopyCell);
		}
		/// <summary>Das Kontextmenü, mit den Einträgen aktiv, die für die Zeile gelten.</summary>
		public TzContextMenuStrip GetContextMenu(TzRow row, bool onCell)
		{
			foreach (KeyValuePair<ToolStripItem, TzContextMenuItemEnabled> pair in menuItems)
			{
				switch (pair.Value)
				{
					case TzContextMenuItemEnabled.Never: pair.Key.Enabled = false; break;
					case TzContextMenuItemEnabled.OnRow:
					case TzContextMenuItemEnabled.OnOneRow: pair.Key.Enabled = row != null && selectedRows.Count <= 1; break;
					case TzContextMenuItemEnabled.OnRows: pair.Key.Enabled = row != null; break;
					case TzContextMenuItemEnabled.OnCell: pair.Key.Enabled = row != null && onCell && activeColumn != null; break;
					case TzContextMenuItemEnabled.OnColumn: pair.Key.Enabled = activeColumn != null; break;
					case TzContextMenuItemEnabled.OnColumnCanSort: pair.Key.Enabled = activeColumn != null && Sortable && activeColumn.AllowSort; break;
					default: pair.Key.Enabled = true; break;
				}
			}
			itemDelete.Visible = AllowDelete && !ReadOnly;
			return contextMenu;
		}
		private void ContextMenu_Opening(object sender, CancelEventArgs e)
		{
			GetContextMenu(selectedRow, selectedRow != null);
			OnContextMenuOpening(sender, e);
		}

		/// <summary>Feldauswahl: die Spalten mit Kästchen für ihre Sichtbarkeit.</summary>
		private void ShowFieldChooser()
		{
			using (Form form = new Form())
			using (CheckedListBox list = new CheckedListBox())
			{
				form.Text = itemFieldChooser.Text;
				form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ShowInTaskbar = false;
				form.Size = new Size(240, 320);
				list.Dock = DockStyle.Fill;
				list.CheckOnClick = true;
				List<TzColumn> shown = new List<TzColumn>();
				foreach (TzColumn column in columns)
				{
					if (String.IsNullOrEmpty(column.Caption))
						continue;
					shown.Add(column);
					list.Items.Add(column.Caption, column.Visible);
				}
				list.ItemCheck += delegate (object sender, ItemCheckEventArgs e)
				{
					shown[e.Index].Visible = e.NewValue == CheckState.Checked;
				};
				form.Controls.Add(list);
				form.ShowDialog(this);
			}
			OnFieldChooserClosed();
		}

		#endregion
		#region Copy and export

		private void CopyCellValue()
		{
			if (selectedRow == null || activeColumn == null)
				return;
			string text = activeColumn.IEditInfo.TextValue(selectedRow[activeColumn].Value);
			if (!String.IsNullOrEmpty(text))
				Clipboard.SetText(text);
		}
		/// <summary>Wert einer Zelle für den Export (der angezeigte Text).</summary>
		public virtual object GetCSVExportValue(TzRow row, TzColumn column)
		{
			return column.IEditInfo.TextValue(row[column].Value);
		}
		/// <summary>Die angezeigten Zeilen als Text mit Trennzeichen (Kopfzeile = Spaltentitel).</summary>
		public string GetCSVText(string separator)
		{
			return GetCSVText(separator, viewRows, VisibleColumns());
		}
		/// <summary>Die Zeilen exportRows mit den Spalten visible als Text mit Trennzeichen (Kopfzeile = Spaltentitel).</summary>
		private string GetCSVText(string separator, IEnumerable<TzRow> exportRows, List<TzColumn> visible)
		{
			StringBuilder sb = new StringBuilder();
			List<string> cells = new List<string>();
			foreach (TzColumn column in visible)
				cells.Add(Quote(column.Caption, separator));
			sb.AppendLine(String.Join(separator, cells.ToArray()));
			foreach (TzRow row in exportRows)
			{
				cells.Clear();
				foreach (TzColumn column in visible)
					cells.Add(Quote(Convert.ToString(GetCSVExportValue(row, column)), separator));
				sb.AppendLine(String.Join(separator, cells.ToArray()));
			}
			return sb.ToString();
		}
		private static string Quote(string text, string separator)
		{
			text = text ?? String.Empty;
			return text.Contains(separator) || text.Contains("\"") || text.Contains("\n") ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
		}
		private void ExportToCSV()
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "CSV (*.csv)|*.csv";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				// die Datenquelle lädt für den Export alle Zeilen (virtuelle Ansichten), danach wieder den Ausschnitt
				bool reloaded = BeforeExportAllRowsToExcelOrCSV(true);
				try
				{
					File.WriteAllText(dialog.FileName, GetCSVText(CultureInfo.CurrentCulture.TextInfo.ListSeparator), Encoding.UTF8);
				}
				finally
				{
					if (reloaded)
						AfterExportAllRowsToExcelOrCSV();
				}
			}
		}
		/// <summary>Exportiert die angezeigten Zeilen als Tabelle, die Excel öffnet (Tabulator-getrennt).</summary>
		public void ExportToExcel()
		{
			ExportToExcel(false, false);
		}
		/// <summary>
		/// Exportiert Zeilen als Tabelle, die Excel öffnet (Tabulator-getrennt); onlySelected: nur die ausgewählten
		/// Zeilen (sonst alle angezeigten), allColumns: auch die ausgeblendeten Spalten (sonst nur die sichtbaren).
		/// </summary>
		public void ExportToExcel(bool onlySelected, bool allColumns)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "Excel (*.xls)|*.xls";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				List<TzColumn> exportColumns = VisibleColumns();
				if (allColumns)
				{
					exportColumns.Clear();
					for (int i = 0; i < columns.Count; i++)
						exportColumns.Add(columns[i]);
				}
				// die ausgewählten Zeilen sind geladen; für alle Zeilen lädt die Datenquelle (virtuelle Ansichten) sie zuerst
				bool reloaded = !onlySelected && BeforeExportAllRowsToExcelOrCSV(false);
				try
				{
					IEnumerable<TzRow> exportRows = onlySelected ? (IEnumerable<TzRow>)SelectedRows : viewRows;
					File.WriteAllText(dialog.FileName, GetCSVText("\t", exportRows, exportColumns), Encoding.Unicode);
				}
				finally
				{
					if (reloaded)
						AfterExportAllRowsToExcelOrCSV();
				}
			}
		}

		#endregion
		#region Config

		/// <summary>Lädt Spaltenbreiten, -sichtbarkeit und -reihenfolge (TzConfigManager).</summary>
		public void LoadConfig(bool useDefault = false)
		{
			if (!useDefault && columns.Count > 0)
				SaveConfig(true);
			foreach (TzColumn column in columns)
				column.OrderNumber = columns.IndexOf(column);
			BeginUpdate();
			(useDefault ? TzConfigManager.DefaultInstance : TzConfigManager.Instance).LoadItem(this);
			List<TzColumn> moved = new List<TzColumn>();
			foreach (TzColumn column in columns)
				if (column.OrderNumber >= 0 && column.OrderNumber != columns.IndexOf(column))
					moved.Add(column);
			foreach (TzColumn column in moved)
				columns.ChangePlace(columns.IndexOf(column), Math.Min(column.OrderNumber, columns.Count - 1));
			EndUpdate();
			if (AfterLoadConfig != null)
				AfterLoadConfig();
		}
		/// <summary>Merkt die jetzige Anordnung der Spalten als Vorgabe (RestoreColumns kehrt zu ihr zurück).</summary>
		public void SaveColumnDefaults()
		{
			SaveConfig(true);
		}
		/// <summary>Stellt die Spalten auf die Vorgabe zurück (SaveColumnDefaults).</summary>
		public void RestoreColumns()
		{
			LoadConfig(true);
		}
		/// <summary>Speichert Spaltenbreiten, -sichtbarkeit und -reihenfolge (TzConfigManager).</summary>
		public void SaveConfig(bool useDefault = false)
		{
			foreach (TzColumn column in columns)
				column.OrderNumber = columns.IndexOf(column);
			(useDefault ? TzConfigManager.DefaultInstance : TzConfigManager.Instance).SaveItem(this);
		}

		#endregion
	}
}
