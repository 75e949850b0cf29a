using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Common.Helpers
{
    public static class TemplateHelper
    {
        // Spaltenköpfe (erste Zeile) auf Spaltenarten abbilden; unbekannte Spalten bleiben weg
        private static readonly Dictionary<string, ColumnType> _names = new Dictionary<string, ColumnType>(StringComparer.OrdinalIgnoreCase)
        {
            { "Datum", ColumnType.Date }, { "Valuta", ColumnType.Date }, { "Konto", ColumnType.AccountCode }, { "Buchungstext", ColumnType.Text },
            { "Betrag", ColumnType.Amount }, { "Belastung", ColumnType.Debit }, { "Gutschrift", ColumnType.Credit }, { "Saldo", ColumnType.Balance },
            { "Kurs", ColumnType.ExchangeRate }, { "MWST", ColumnType.VatCode }, { "Währung", ColumnType.Currency },
        };

        public static Template CreateDefaultTemplateMapping(DataSet dataSet)
        {
            var columns = new List<TemplateColumn>();
            var table = dataSet.Tables.Cast<DataTable>().FirstOrDefault(t => t.Rows.Count > 0);
            if (table != null)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    var name = Convert.ToString(table.Rows[0][i])?.Trim() ?? string.Empty;
                    if (_names.TryGetValue(name, out var type) || Enum.TryParse(name, true, out type) && type != ColumnType.Unknown)
                        columns.Add(new TemplateColumn { Index = i, Type = type });
                }
            }
            return new Template { TemplateColumns = columns.ToArray() };
        }
    }
}
