// Steht für das Paket ExcelDataReader.DataSet (wird nicht angeboten): AsDataSet() liest jedes Blatt
// des IExcelDataReader in eine DataTable (Spalten Column0, Column1, ...; Zellwerte wie gelesen).
using System.Data;

namespace ExcelDataReader
{
    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader)
        {
            var dataSet = new DataSet();
            do
            {
                var table = new DataTable(reader.Name);
                while (reader.Read())
                {
                    while (table.Columns.Count < reader.FieldCount)
                        table.Columns.Add("Column" + table.Columns.Count, typeof(object));

                    var values = new object[table.Columns.Count];
                    for (int i = 0; i < reader.FieldCount; i++)
                        values[i] = reader.GetValue(i) ?? System.DBNull.Value;
                    table.Rows.Add(values);
                }
                dataSet.Tables.Add(table);
            }
            while (reader.NextResult());

            return dataSet;
        }
    }
}
