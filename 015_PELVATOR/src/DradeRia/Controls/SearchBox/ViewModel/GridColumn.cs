using DynamicData;

namespace PelvaTor.Controls.SearchBox.ViewModel
{
    /// <summary>
    /// Класс, описывающий ширину столбца таблицы
    /// </summary>
    public class GridColumn
    {
        /// <summary>
        /// Класс, описывающий ширину столбца таблицы
        /// </summary>
        /// <param name="columnName">Имя столбца</param>
        /// <param name="columnCaption">Название на кнопке столбца</param>
        /// <param name="columnWidth">Доля ширины столбца</param>
        public GridColumn(string columnName, string columnCaption, int columnWidth = 0)
        {
            ColumnName = columnName;
            ColumnCaption = columnCaption;
            ColumnWidth = columnWidth;
        }

        /// <summary>
        /// Имя столбца
        /// </summary>
        public string ColumnName { get; }

        /// <summary>
        /// Название на кнопке столбца
        /// </summary>
        public string ColumnCaption { get; }

        /// <summary>
        /// Доля ширины столбца
        /// </summary>
        public int ColumnWidth { get; }
    }
}
