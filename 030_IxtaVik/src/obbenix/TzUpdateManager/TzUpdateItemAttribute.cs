using System;
using System.IO;
using System.Reflection;

using IxtaVik;
using IxtaVik.Ftp;

namespace EvriFen
{
    /// <summary>
    /// Gruppen der Update-Dateien. Gruppen mit TzUpdateFileGroupAttribute werden im Update angezeigt;
    /// NoneUpdatable wird nie aktualisiert. Der Wert ist zugleich der Gruppenindex (Other = 6).
    /// </summary>
    public enum TzUpdateGroupType
    {
        NoneUpdatable = 0,
        [TzUpdateFileGroup] Client,
        [TzUpdateFileGroup] Server,
        [TzUpdateFileGroup] Database,
        [TzUpdateFileGroup] UpdateManager,
        [TzUpdateFileGroup] Symbols,
        [TzUpdateFileGroup] Other,
    }

    /// <summary>
    /// Art einer Update-Datei; Gruppe und Namensmuster stehen im TzUpdateItemAttribute des Eintrags.
    /// File ist jede Datei ohne eigenes Muster.
    /// </summary>
    public enum TzUpdateItemType
    {
        [TzUpdateItem(TzUpdateGroupType.Other)]
        File = 0,
        [TzUpdateItem(TzUpdateGroupType.NoneUpdatable, "OBBENIX Update Configuration.xml")]
        updateConfig,
        [TzUpdateItem(TzUpdateGroupType.UpdateManager, "OBBENIX Update Manager.exe")]
        ManagerProgram,
        [TzUpdateItem(TzUpdateGroupType.Client, "PelvaTor.exe", IsLicenseVersionItem = true)]
        Client,
        [TzUpdateItem(TzUpdateGroupType.Server, "FenvaVik.exe", IsLicenseVersionItem = true)]
        Server,
        [TzUpdateItem(TzUpdateGroupType.Server, "AlmeDex.exe")]
        ServerExtraExecutable,
        [TzUpdateItem(TzUpdateGroupType.Database, "*.mdf", "*.ldf")]
        SysDB,
        [TzUpdateItem(TzUpdateGroupType.Database, "*.sql")]
        SysFile,
        [TzUpdateItem(TzUpdateGroupType.Symbols, "*.pdb")]
        Symbols,
    }

    /// <summary>
    /// Markiert die Gruppen, die TzUpdateConfig.GenerateGroupList liefert.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TzUpdateFileGroupAttribute : Attribute
    {
    }

    /// <summary>
    /// Beschreibt eine Update-Datei: am Enum TzUpdateItemType die Gruppe und die Namensmuster (*, ?),
    /// als Element (Create) die Datei selbst mit Name, Beschreibung und Version aus der Update-Konfiguration.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TzUpdateItemAttribute : Attribute, IComparable
    {
        private readonly TzUpdateGroupType m_updateGroup;
        private readonly string[] m_masks;
        private TzUpdateItemType m_type;
        private TzFileInfo m_fileInfo;
        private Version m_fileVersion;

        public TzUpdateItemAttribute(TzUpdateGroupType updateGroup, params string[] masks)
        {
            m_updateGroup = updateGroup;
            m_masks = masks;
        }

        /// <summary>Versionsnummer zählt für die Lizenzprüfung (Hauptversion)</summary>
        public bool IsLicenseVersionItem { get; set; }

        public TzUpdateItemType Type { get { return m_type; } }
        public TzUpdateGroupType UpdateGroup { get { return m_updateGroup; } }
        public int GroupIndex { get { return (int)m_updateGroup; } }
        public TzFileInfo FileInfo { get { return m_fileInfo; } }

        public string Name { get; set; }
        public string Description { get; set; }

        public Version FileVersion
        {
            get { return m_fileVersion; }
            set { m_fileVersion = value; }
        }

        public string FileName { get { return m_fileInfo.Name; } }
        public string Directory { get { return m_fileInfo.ParentDirectory; } }
        public string FullPath { get { return m_fileInfo.FullPath; } }

        private bool Matches(string fileName)
        {
            foreach (string mask in m_masks)
                if (new WildcardFilter(mask).Accept(fileName))
                    return true;
            return false;
        }

        /// <summary>
        /// Liefert das Element zur Datei: die Art, deren Muster auf den Namen (ohne .tzbackup) passt, sonst File.
        /// </summary>
        public static TzUpdateItemAttribute Create(TzFileInfo fileInfo)
        {
            TzUpdateItemType type = TzUpdateItemType.File;
            TzUpdateItemAttribute template = null;

            foreach (FieldInfo field in typeof(TzUpdateItemType).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                TzUpdateItemAttribute attribute = (TzUpdateItemAttribute)GetCustomAttribute(field, typeof(TzUpdateItemAttribute));
                TzUpdateItemType fieldType = (TzUpdateItemType)field.GetValue(null);

                if (fieldType == TzUpdateItemType.File)
                {
                    if (template == null)
                        template = attribute;
                }
                else if (attribute.Matches(fileInfo.NonArchivedName))
                {
                    type = fieldType;
                    template = attribute;
                    break;
                }
            }

            TzUpdateItemAttribute item = new TzUpdateItemAttribute(template.m_updateGroup, template.m_masks);
            item.IsLicenseVersionItem = template.IsLicenseVersionItem;
            item.m_type = type;
            item.m_fileInfo = fileInfo;
            item.m_fileVersion = fileInfo.FileVersion;
            item.Name = Path.GetFileNameWithoutExtension(fileInfo.NonArchivedName);
            item.Description = string.Empty;
            return item;
        }

        public int CompareTo(object obj)
        {
            return (int)this.Type - (int)((TzUpdateItemAttribute)obj).Type;
        }
    }
}
