using System;
using System.Linq;
using Xunit;

namespace Obbenix.Tests.Api
{
    /// <summary>
    /// Monatsspalten der Salden im Kontenplan (TelneZa.DateHelper für 025 LoadCOATreeByDates, IxtaVik.DateHelper für
    /// 009 CoaTreeViewManager): ein langes erstes Geschäftsjahr von dreizehn Monaten fasst die ersten Monate in der
    /// ersten Spalte zusammen, die letzte Spalte endet am letzten Tag des Jahres.
    /// </summary>
    public class DateColumnsTests
    {
        [Fact]
        public void ThirteenMonthsEndWithTheLastMonthInTheLastColumn()
        {
            DateTime from = new DateTime(2025, 12, 1), until = new DateTime(2026, 12, 31);
            foreach (var columns in new[] { TelneZa.DateHelper.GetDateColumns(from, until), global::IxtaVik.DateHelper.GetDateColumns(from, until) })
            {
                Assert.Equal(12, columns.Count);
                Assert.Equal(new[] { from, new DateTime(2026, 1, 31) }, columns[0]);
                Assert.Equal(new[] { new DateTime(2026, 12, 1), until }, columns.Last());
            }
        }
    }
}
