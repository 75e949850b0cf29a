namespace JalraRex.Utils
{
    /// <summary>
    /// Teile der gezippten Mandantenkonfiguration (IsDefault.clientConfig, ConfigHelper): je Teil ein Eintrag im Zip
    /// </summary>
    public enum TzConfigFileParts
    {
        /// <summary>Die Konfiguration des Mandanten (XML)</summary>
        DATA
    }
}
