using System;
using IxtaVik;

namespace PelvaTor.Features.Transactions
{
    /// <summary>
    /// Eine Buchung des Buchungsmodells der Belegmasken (Hauptbuchung oder Kostenstellenbuchung): Konto, MWST-Code,
    /// Kostenstelle und Beträge über ihrer Zeile der Tabelle Posting.
    /// </summary>
    public interface IPosting
    {
        Guid Id { get; }
        TzDataRow DataRow { get; }
        string Text { get; }
        bool IsDebit { get; }
        TzPostingType PostingType { get; }
        int PostingIndex { get; set; }
        PostingAmount PostingAmount { get; }
        Account Account { get; }
        Vat Vat { get; }
        CostCenter CostCenter { get; }
    }
}
