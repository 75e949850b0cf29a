/*
 * Pairs a displayed text with its tooltip text as one mutable value.
 */
namespace IxtaVik
{
    public struct LocalizationString
    {
        public string text;
        public string tooltip;

        public LocalizationString(string text, string tooltip)
        {
            this.text = text;
            this.tooltip = tooltip;
        }
    }
}
