namespace IxtaVik
{
    /// <summary>
    /// Art eines Eintrags im Kontenplanbaum (TzCOATreeViewFilter.type: Account = 1, AccountGroup = 2, ...).
    /// </summary>
    public enum TzCOATreeViewTypeEnum
    {
        Account = 1
    }
}
