namespace IxtaVik
{
    /// <summary>
    /// Liefert den Anzeigetext einer Datenzeile (TzDataRow.ToStringMethod).
    /// </summary>
    public delegate string ToStringDelegate(TzDataRow row);
}
