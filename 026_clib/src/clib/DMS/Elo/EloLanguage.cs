namespace TelbeNix.DMS.Elo
{
    /// <summary>
    /// Sprache der ELO-Sitzung (Auswahl im EloLoginControl); Name ist der Sprachcode, den EloLoginSettings.Language speichert
    /// </summary>
    public class EloLanguage
    {
        public EloLanguage(string name, string caption)
        {
            Name = name;
            Caption = caption;
        }

        /// <summary>
        /// Sprachcode (ISO 639-1)
        /// </summary>
        public string Name { get; private set; }

        public string Caption { get; private set; }

        /// <summary>
        /// Die Sprachen zur Auswahl
        /// </summary>
        public static readonly EloLanguage[] AllLanguages =
        {
            new EloLanguage("de", "Deutsch"),
            new EloLanguage("en", "English"),
            new EloLanguage("fr", "Français"),
            new EloLanguage("it", "Italiano")
        };

        public override string ToString()
        {
            return Caption;
        }
    }
}
