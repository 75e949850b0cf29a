namespace Obbenix.Core.Common.Localization
{
    public interface ITextLocalizer
    {
        string Localize(string text);
        string LocalizeFormatted(string text, params object[] args);
    }
}
