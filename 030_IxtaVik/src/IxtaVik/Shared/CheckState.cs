namespace IxtaVik.Shared
{
    /// <summary>
    /// Auswahlzustand (z. B. ob die Systemdaten beim Anlegen eines Mandanten übernommen werden).
    /// </summary>
    public enum CheckState
    {
        Unchecked = 0,
        Checked = 1,
        Indeterminate = 2
    }
}
