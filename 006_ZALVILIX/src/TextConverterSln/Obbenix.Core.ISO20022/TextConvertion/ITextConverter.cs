namespace Obbenix.Core.ISO20022.TextConvertion
{
    public interface ITextConverter
    {
        string Convert(string text);
    }

    public interface IUnicodeConvertionDictionary
    {
        string[] GetConvertionUnicodes(string unicode);
    }
}
