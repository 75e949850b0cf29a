/*
 * Holds one grid cell's row, column, search item and display value, all fixed at construction.
 */
using PelvaTor.Controls.SearchBox.Model;

namespace PelvaTor.Controls.SearchBox.ViewModel
{
    public class SearchViewValue
    {
        public int RowIndex { get; }
        public int ColumnIndex { get; }
        public SearchItem SearchItem { get; }
        public string Value { get; }

        public SearchViewValue(int rowIndex, int columnIndex, SearchItem searchItem, GridColumn[] columns)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
            SearchItem = searchItem;
            // A null search item gives a null Value, and columnIndex must be a valid index into
            // columns.
            Value = searchItem?.GetValue(columns[columnIndex].ColumnName);
        }
    }
}
