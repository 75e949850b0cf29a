namespace IxtaVik
{
    /// <summary>
    /// Art eines Eintrags im Kontenplanbaum, wie sie im Feld type (TzCOATreeViewFilter.type) steht:
    /// 2 ist eine Kontengruppe (wie TzCOAMode.AccountGroup). Nur der Wert, den IxvaLia abfragt.
    /// </summary>
    public enum TzCOAType
    {
        Group = 2
    }
}
