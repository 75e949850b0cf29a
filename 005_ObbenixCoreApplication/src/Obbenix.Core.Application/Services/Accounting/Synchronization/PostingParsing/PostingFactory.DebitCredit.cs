using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public partial class PostingFactory
    {
        // Gibt es in der Zeile eine Soll- oder Haben-Spalte mit Wert, bestimmt sie die Seite, nicht das Vorzeichen des Betrags
        private static bool IsDebitCreditExists(ref bool? isDebitCreditExists, IEnumerable<ICell> cells)
        {
            if (!isDebitCreditExists.HasValue)
                isDebitCreditExists = cells.Any(c => c.IsValid && (c.Type == ColumnType.Debit || c.Type == ColumnType.Credit
                    || c.Type == ColumnType.FcDebit || c.Type == ColumnType.FcCredit));

            return isDebitCreditExists.Value;
        }
    }
}
