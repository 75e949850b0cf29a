namespace PelvaTor
{
    /// <summary>
    /// Übersetzungs-IDs der Meldungen des Berichtsdrucks (TzReportManager). Für diese Meldungen gibt es keine eigene
    /// Übersetzung (keine ID mit diesem Text und diesem Tooltip): 0 lässt den Vorgabetext des Aufrufers stehen.
    /// </summary>
    public static class CommonModules
    {
        /// <summary>"Do you want to create new report document template?"</summary>
        public const int MessageDoYouWantToCreateDocumentTemplate = 0;
        /// <summary>Titel "Print report", Tooltip: das Berichtsdatum passt nicht zur MWST-Periode</summary>
        public const int InformationPrintReportHead = 0;
        /// <summary>Tooltip: der Bericht passt nicht zu den gespeicherten MWST-Perioden</summary>
        public const int VATProjectMessageReportFormatIsNotSupportedInVATPeriod = 0;
    }
}
