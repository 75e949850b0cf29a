namespace IxtaVik
{
    /// <summary>
    /// Art einer Zeile der wiederkehrenden Buchung (TzRecurrentPostingFilter.PostingClassFID, Spalte accountFID):
    /// die Abgrenzungszeile trägt kein eigenes Konto (-1), sie bucht auf das Abgrenzungskonto des Kopfs.
    /// </summary>
    public enum TzRecurrentPostingClass
    {
        /// <summary>Abgrenzungszeile (Konto aus dem Kopf: Soll transitorische Passiven, Haben transitorische Aktiven).</summary>
        DefaultPostings = -1,
    }
}
