using Obbenix.Core.Common.Localization;

namespace Obbenix.Core.Infrastructure.Localization
{
    // Texte des Servers: die Schlüssel sind die englischen Texte selbst
    public class TextLocalizer : ITextLocalizer
    {
        public string Localize(string text) => text;

        public string LocalizeFormatted(string text, params object[] args) => string.Format(Localize(text), args);
    }
}
