using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
	#region IControlsInfo

	/// <summary>
	/// Editor einer Gitterspalte (TzColumn.EditControl): wandelt, zeichnet und filtert die Zellwerte.
	/// </summary>
	public interface IControlsInfo
	{
		event EventHandler ValueChanged;
		string ToolTipText { get; }
		bool IsBindingGrid { get; set; }
		/// <summary>Ein Klick ändert den Wert direkt (z.B. CheckBox), ohne Editor.</summary>
		bool EmulateMouseClick { get; }
		TzFilterControl FilterControl { get; }
		bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty);
		/// <summary>ValueChanged beim Verlassen auslösen statt bei jeder Änderung.</summary>
		bool GenerateValueChangedOnLeaving { get; }
		object DefaultValue { get; set; }
		/// <summary>true: das Gitter zeichnet TextValue; false: der Editor zeichnet selbst (Draw).</summary>
		bool IsDefaultDrawing { get; }
		object Value { get; set; }
		string TextValue(object value);
		object IsCorrectValue(object value);
		void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable);
	}

	#endregion
	#region Event args

	/// <summary>Abbrechbares Ereignis des Gitters.</summary>
	public class GridEventArgs : CancelEventArgs
	{
		/// <summary>Das Gitter, das das Ereignis auslöst.</summary>
		public TzGrid grid;
	}

	/// <summary>Abbrechbares Ereignis für mehrere Zeilen (z.B. Löschen).</summary>
	public class GridRowsEventArgs : GridEventArgs
	{
	}

	/// <summary>Text und Symbol der Löschabfrage; die Handler können sie ändern.</summary>
	public class GridDeleteMessageEventArgs : EventArgs
	{
		public string caption;
		public string message;
		public MessageBoxIcon icon = MessageBoxIcon.Question;
		public object Tag;

		public GridDeleteMessageEventArgs(string caption, string message, object tag)
		{
			this.caption = caption;
			this.message = message;
			this.Tag = tag;
		}
		public string Caption { get { return caption; } set { caption = value; } }
		public string Message { get { return message; } set { message = value; } }
	}

	/// <summary>Art der Änderung einer Spalte.</summary>
	public enum TzColumnEventType
	{
		Move,
		Visibility,
		Width,
		Name,
		// Bilanz mit mehreren Beträgen (015 TzBalanceSheet): Reihenfolge der Spalten geändert
		OrderChanged = Move,
	}

	/// <summary>Wofür ein Export-Wert bestimmt ist.</summary>
	public enum ExportValueKind
	{
		CSV,
		Excel,
		Clipboard
	}

	/// <summary>Wann ein Eintrag des Gitter-Kontextmenüs aktiv ist.</summary>
	public enum TzContextMenuItemEnabled
	{
		Always,
		Never,
		OnRow,
		OnRows,
		OnCell,
		OnColumn,
		OnColumns,
		OnColumnCanSort,
		OnOneRow,
		// Namen der Aufrufer
		ALWAYS = Always, Allways = Always, AlwaysEnabled = Always, DefaultEnabled = Always, ENABLED = Always, Grid = Always,
		Row = OnRow, RowSelected = OnRow, OnRowSelected = OnRow, Selected = OnRow, OneSelected = OnRow, OneSelectedRow = OnRow,
		OnlyOneRow = OnRow, SingleRow = OnRow, OnDataChanged = OnRow,
		Rows = OnRows, MultiRow = OnRows, MultiRows = OnRows, MULTIPLE = OnRows, AtLeastOneRowSelected = OnRows,
		MinimumOneRowSelectedVisible = OnRows, OnSelection = OnRows, WhenMarked = OnRows, DefaultAndMultiEnabled = OnRows, EnableBoth = OnRows,
		CELL = OnCell, SelectedCells = OnCell,
		ALWAYS_ENABLED = Always, MULTIPLE_SELECTED_ROWS = OnRows, ENABLED_WHEN_ONE_ROW = OnRow, TZ_CONTEXT_MENU_ITEM_ENABLED_SINGLE_SELECT_ROW = OnRow,
		// Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden
		CompanyViewAccess = OnRow,
		// Kontenplan-Migration (MigrationGrid): Untermenü "Neu", auch ohne gewählte Zeile
		Move = Always,
		// Dokumentenliste des DMS (015 DocumentRetreiver): auch auf der leeren Liste
		EMPTY = Always,
	}

	/// <summary>Editor der Suchzeile.</summary>
	public enum TzSearchType
	{
		Edit,
		CheckBox,
		ComboBox,
		PersonRole
	}

	#endregion
	#region Delegates

	public delegate void RowEventHandler(TzRow row);
	public delegate void RowsEventHandler(TzRow[] rows);
	public delegate void RowBeforeEventHandler(GridEventArgs args, TzRow row);
	public delegate void RowsBeforeEventHandler(GridRowsEventArgs args, TzRow[] rows);
	public delegate void RowBeforeEditedEventHandler(GridEventArgs args, TzRow row, string columnName);
	public delegate void RowAfterEditedEventHandler(TzRow row, string columnName);
	public delegate void CellColumnEventHandler(TzCell cell, TzColumn column);
	public delegate void CellOverEventHandler(TzGrid sender, CellOverEventArgs args);
	public delegate void ColumnEventHandler(TzColumn column);
	public delegate void ColumnDeleteEventHandler(TzColumn column, int index);
	public delegate void ColumnChangedEventHandler(TzColumn column, TzColumnEventType eventType);
	public delegate void GridDeleteMessageEventHandler(GridDeleteMessageEventArgs args);

	#endregion

	/// <summary>
	/// Was EndUpdate des Grids neu aufbaut: nichts oder die Zeilen (Sortierung, Filter, Bildlauf).
	/// </summary>
	public enum TzGridRedrawObjectType
	{
		None,
		Rows,
		All,
		// Namen der Aufrufer
		NONE = None, ROWS = Rows,
		// 013 TzImportProtocol: nur die Zeilenliste neu zeichnen
		ListOnly = Rows,
		// Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Zeile und folgende neu zeichnen)
		ROW_AND_SUBSEQ = Rows,
	}
}
