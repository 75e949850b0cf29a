namespace IxtaVik {

    /// <summary>
    /// Art eines Eintrags im Kontenplanbaum (Spalte "type" von COATreeView), wie der Client (024) sie unterscheidet.
    /// Der Server schreibt die Spalte als <see cref="TzTreeItemType"/>.
    /// </summary>
    public enum TzCoaTreeType {

        // Konto
        ET_ACCOUNT = (int)TzTreeItemType.Account,

        // Zähler (Differenz aus den Zeilen von CounterDetail)
        ET_DIF_COUNTER = (int)TzTreeItemType.Counter,

        // Spiegelkonto: Saldo eines Kontos auf der Gegenseite
        ET_SALDO_COLUMN = (int)TzTreeItemType.AccountMirror,

        // Kontokopie: verkürzte Wiederholung eines Kontos
        ET_ABBR_COLUMN = (int)TzTreeItemType.AccountCopy,
    }
}
