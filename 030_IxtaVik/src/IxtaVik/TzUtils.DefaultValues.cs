using System;
using System.Data;

namespace IxtaVik
{
    public static partial class TzUtils
    {
        /// <summary>
        /// Setzt die leeren Zellen (DBNull) der vorhandenen Zeilen auf den Vorgabewert ihrer Spalte, wo die Spalte einen hat
        /// (009 TzCOABaseReport: Spalten, die erst nach dem Lesen der Zeilen mit Vorgabewert angefügt werden).
        /// </summary>
        public static void SetDefaultValues(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                foreach (DataColumn column in table.Columns)
                {
                    if (Convert.IsDBNull(row[column]) && !Convert.IsDBNull(column.DefaultValue))
                        row[column] = column.DefaultValue;
                }
            }
        }
    }
}
