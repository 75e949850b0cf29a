using IxtaVik;

namespace TelbeNix
{
    /// <summary>
    /// Befehlszeile des XML-Assistenten (zusätzlich zu TzCredentialCommandArg für Server und Anmeldung).
    /// </summary>
    public enum TzXMLWizardCommandArg
    {
        /// <summary>Passwortschlüssel einer gespeicherten Anmeldung</summary>
        [TzCommandLine(new string[] { "passkey", "pk" }, true)]
        passkey = 0,

        /// <summary>Vorlage (Name der gespeicherten Auswahl)</summary>
        [TzCommandLine(new string[] { "template", "tpl" }, true)]
        template = 1,

        /// <summary>ohne Unterordner mit dem Datum</summary>
        [TzCommandLine(new string[] { "nodatesubfolder", "nodate" }, false)]
        noDateSubFolder = 2,

        /// <summary>sofort starten</summary>
        [TzCommandLine(new string[] { "auto" }, false)]
        auto = 3,

        /// <summary>ohne Fenster</summary>
        [TzCommandLine(new string[] { "silent" }, false)]
        silent = 4,

        /// <summary>als ZIP-Archiv</summary>
        [TzCommandLine(new string[] { "zip" }, false)]
        zip = 5,

        /// <summary>ohne Rückfrage</summary>
        [TzCommandLine(new string[] { "force" }, false)]
        force = 6,

        /// <summary>alte Sicherungsdateien löschen</summary>
        [TzCommandLine(new string[] { "deletefiles", "del" }, false)]
        deleteFiles = 7,

        /// <summary>Kennzeichen der Sicherung</summary>
        [TzCommandLine(new string[] { "tag" }, true)]
        tag = 8
    }

    /// <summary>
    /// Übersetzungs-IDs der Texte des XML-Assistenten (Titel, Auswahl der Aktion, Begrüssung). Die Nummern sind
    /// hier vergeben (Bereich 3099xx), keine Datei nennt sie.
    /// </summary>
    public enum TzXMLWindowsCode
    {
        WZTITLETTXT = 309920,
        WZACCITION = 309921,
        WZACBAC = 309922,
        WZACREST = 309923,
        WZWELPAGEINFORMTXT = 309924,
        WZWELPAGEINFORMTXTT = 309925
    }
}
