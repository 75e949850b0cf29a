namespace IxtaVik
{
    /// <summary>
    /// Rolle einer Partei in der Lieferanten-Abfrage des BizBus (SupplierQueryMsgHandler: Settings.personRoleFID); die
    /// Kunden-Abfrage setzt dort 2 (Debitor), der Lieferant ist der Kreditor
    /// </summary>
    public enum TzPartyRoles
    {
        vendor = TzPersonRole.CreditorPerson,
    }
}
