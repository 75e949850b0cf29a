namespace IxtaVik
{
    /// <summary>
    /// Teil der Berichtsausgabe, den der Client (015 TzReportManagerCoreExt) braucht: die laufende Aktion
    /// (Entwurf, Export, Druck ...), mit TzReportPrintAction aus 027.
    /// </summary>
    public partial class TzReportManagerCore
    {
        /// <summary>Was die Berichtsausgabe gerade tut</summary>
        protected TzReportPrintAction action = TzReportPrintAction.Print;
    }
}
