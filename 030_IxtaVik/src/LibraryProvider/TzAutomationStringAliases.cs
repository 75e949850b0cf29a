namespace IxtaVik
{
    /// <summary>
    /// Aliase ([Name]) der Automatisierungstexte, die der DS-String-Builder der Automation zusätzlich kennt.
    /// Die Einträge sind nicht überliefert; die Aliase der Tabellen-Builder gelten weiter.
    /// </summary>
    public enum TzAutomationStringAliases
    {
    }
}
