using System;

namespace PelriDor
{
	#region Delegates

	// Ereignisse von TzGridReadOnly (Zeilen einer DataView)
	public delegate void RowReadOnlyEventHandler(TzRowReadOnly row);
	public delegate void RowsReadOnlyEventHandler(TzRowReadOnly[] rows);
	public delegate void RowsReadOnlyBeforeEventHandler(GridEventArgs args, TzRowReadOnly[] rows);
	public delegate void RowReadOnlyBeforeEditedEventHandler(GridEventArgs args, int rowIndex, string columnName);
	public delegate void RowReadOnlyAfterEditedEventHandler(int rowIndex, string columnName);
	public delegate void CellROColumnEventHandler(TzRowReadOnly row, TzColumnReadOnly column);
	public delegate void ColumnReadOnlyCancelEventHandler(TzColumnReadOnly column, ref bool cancel);
	public delegate void GridReadOnlyRestoreEventHandler(TzGridReadOnly grid);

	#endregion
}
