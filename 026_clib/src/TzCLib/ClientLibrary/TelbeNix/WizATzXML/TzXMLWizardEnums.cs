namespace TelbeNix
{
    /// <summary>
    /// Art des XML-Assistenten: Sicherung oder Wiederherstellung der Mandanten als XML.
    /// </summary>
    public enum TzXMLWizardType
    {
        NONE,
        Backup,
        Restore
    }

    /// <summary>
    /// Schritte des XML-Assistenten, in der Reihenfolge, in der TzXMLWizardControl sie ausführt.
    /// </summary>
    public enum TzXMLWizardAction
    {
        None,
        ChooseBackup,
        ChooseRestore,
        Connect,
        Data,
        File,
        Options,
        Process
    }

    /// <summary>
    /// Ereignis eines Schritts des XML-Assistenten (Beginn, Ende, Abbruch).
    /// </summary>
    public delegate void ActionEventHandler(TzXMLWizardAction action);
}
