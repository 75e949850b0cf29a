namespace IxtaVik
{
    /// <summary>
    ///     <para>Liste der Zugriffsart</para>
    /// </summary>
    public enum TzAccessKind
    {
        NONE, // 0
        GROUP, // 1
        ITEM // 2
    }
}
