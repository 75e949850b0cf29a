namespace IxtaVik
{
    /// <summary>
    /// Einstellungen, die als XML serialisiert werden (TzIxtaVikHelper.Serialize/Deserialize).
    /// </summary>
    public interface IXmlSettings
    {
    }
}
