/*
 * Holds one file entry's kind, identifier and name, together with two name/version pairs: one
 * built from the given version string and one from the database version string, both carrying the
 * same name.
 */
namespace IxtaVik
{
    public class TzFileItem
    {
        public readonly string name;
        public readonly string ID;
        /// <summary>
        /// The constructor always overwrites this Xml default with its fileEnum argument.
        /// </summary>
        public readonly TzFileEnum fileEnum = TzFileEnum.Xml;
        public readonly TzNameVersion version;
        public readonly TzNameVersion dbVersion;
        /// <summary>
        /// Starts at -1; nothing in this class assigns it.
        /// </summary>
        public int DatabaseID = -1;
        public bool IsImport;

        public TzFileItem(TzFileEnum fileEnum, string ID, string name, string strVersion, string strDBVersion)
        {
            this.fileEnum = fileEnum;
            this.ID = ID;
            this.name = name;
            this.version = new TzNameVersion(name, strVersion);
            this.dbVersion = new TzNameVersion(name, strDBVersion);
        }

        public override string ToString()
        {
            return name;
        }
    }
}
