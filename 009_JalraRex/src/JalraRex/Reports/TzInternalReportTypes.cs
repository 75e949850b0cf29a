using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Die Berichtsklassen je Berichtstyp (TzReportsManager.GetReportByType über das Attribut), soweit sie gebaut sind.
    /// Die ganze Liste mit allen Berichtsklassen steht in DTA/IDocumentProvider.cs (nicht im Build: die meisten
    /// Berichtsklassen übersetzen noch nicht); ein Typ kommt hierher, sobald seine Klasse gebaut ist.
    /// </summary>
    internal enum TzInternalReportTypes
    {
        [TzVATOfficialReport] GL_VAT_OFFICIAL = 32,
        [TzVATOfficialSavedReport] GL_VAT_OFFICIAL_SAVED = 59,
        [TzVATControlReport] GL_VAT_CONTROL = 33,
        [TzGLBalanceSheetReport] GL_BALANCE_SHEET = 36,
        [TzGLProfitLossReport] GL_PROFIT_LOSS = 37,
    }
}
