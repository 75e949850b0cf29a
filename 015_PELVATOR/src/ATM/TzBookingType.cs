using IxtaVik;

namespace ATM
{
    /// <summary>
    /// Buchungsart der TAF-Buchungszeilen (Tabelle Bk), wie TAFBkObject und TAFBlgObject sie in
    /// TzPostingFilter.BookingType (Buchungstyp der Buchung) schreiben.
    /// </summary>
    public enum TzBookingType
    {
        // Valutabuchung: gewöhnliche Buchungszeile
        Valuta = (int)TzPostingType.None,
        // eigene Steuerbuchung (Steuerzeile eines Belegs)
        SB_Eigene = (int)TzPostingType.SubPosting,
        // Platzhalter der Rechnungszeile in einer Sammelbuchung
        PlaceHolder = (int)TzPostingType.Invoice,
    }
}
