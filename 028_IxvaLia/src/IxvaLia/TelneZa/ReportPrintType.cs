namespace IxvaLia.TelneZa
{
    /// <summary>
    /// Ausgabeformat eines Berichts, wie der REST-Aufruf es beim Namen nennt (pdf, xlsx, ...); der Wert geht als
    /// exportTarget an den Server (TzClientManager.PrintReport). Die Formate und ihre Reihenfolge sind die der
    /// Exportauswahl des Clients (TzFormReportExport).
    /// </summary>
    public enum ReportPrintType
    {
        Pdf,
        Html,
        Rtf,
        Csv,
        Txt,
        Xlsx,
        Png,
        Tif,
        Xml
    }
}
