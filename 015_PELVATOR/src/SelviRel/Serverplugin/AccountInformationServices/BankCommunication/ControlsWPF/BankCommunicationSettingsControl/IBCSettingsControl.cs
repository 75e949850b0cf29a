/*
 * Contract for a settings panel with a display name, a help topic and settings it can create, plus
 * SaveKeysResult, an enum with three outcomes.
 */
using TelbeNix;
using IxtaVik;

namespace SelviRel
{
    public interface IBCSettingsControl
    {
        string DisplayName { get; }

        BankConnectionSettings Settings { get; set; }

        TreeViewPanel Control { get; }

        TzHelpTopic HelpTopic { get; }

        BankConnectionSettings CreateSettings();
    }

    public enum SaveKeysResult
    {
        SentToBank,
        SentAndSaved,
        Error
    }
}
