namespace IxtaVik
{
    /// <summary>
    /// Vorlage-Mandanten (XML-Dateien im Ordner TzTypesSettings.TemaplateClientPath) mit Name und Version ihres
    /// Mandanten: die Prüfung der Datenbank (009 CheckDatabase) gleicht sie mit den Mandanten der Datenbank ab und
    /// ersetzt einen Mandanten, dessen Vorlage neuer ist (UpdateClients). Geschrieben wie TzReportFiles daneben.
    /// </summary>
    public class TzClientFiles : TzXMLFiles
    {
        protected override int ItemType
        {
            get
            {
                return (int)TzXMLFileType.ClientCollection;
            }
        }

        protected override TzXMLFile OnCreateInstance(string path)
        {
            return new TzClientFile(path);
        }

        protected override string InitDirectory
        {
            get
            {
                return TzTypesSettings.TemaplateClientPath;
            }
        }

        public override TzNameVersion GetNameVersion(TzDataRow dr)
        {
            return new TzNameVersion(
                dr[TzClientFilter.name].StringTrimValue,
                dr[TzClientFilter.version].StringTrimValue);
        }
    }

    /// <summary>
    /// Ein Vorlage-Mandant: Name und Version aus seiner Tabelle Client (TzVersionUtils.GetClientVersion)
    /// </summary>
    public class TzClientFile : TzXMLFile
    {
        public TzClientFile(string filePath) : base(filePath, TzFileEnum.ClientXML)
        {
        }

        public override bool OnGetVersion(string filePath, out TzNameVersion version)
        {
            return TzVersionUtils.GetClientVersion(filePath, out version);
        }
    }
}
