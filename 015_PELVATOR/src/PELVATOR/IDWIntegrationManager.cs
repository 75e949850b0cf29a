namespace PelvaTor
{
    /// <summary>
    /// Besitzer der DocuWare-Einstellungen eines Mandanten (015 TzFormClientDetail): hält die Einstellungen als
    /// Zeichenkette in der Mandantenkonfiguration und sagt, ob DocuWare beim Mandanten aktiv ist.
    /// </summary>
    public interface IDWIntegrationManager
    {
        string Settings { get; set; }

        bool Activated { get; }
    }
}
