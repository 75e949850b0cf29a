namespace IxtaVik
{
    /// <summary>
    /// Berichtsgruppen, die der Client (024 TzClientManager.LoadReports) beim Server abfragt.
    /// Der Server liest die Spalte "reportGroup" als <see cref="TzReportGroup"/>.
    /// </summary>
    public static class TzReport
    {
        /// <summary>
        /// Die Berichte, die die API verwaltet und druckt: Kontenplan-, Hauptbuch- und MWST-Berichte und die übrigen Gruppen
        /// </summary>
        public const TzReportGroup MANAGEMENT = TzReportGroup.ALL;
    }
}
