/*
 * Builds the list of update items from a folder tree reached through an ITzUpdateFileProvider, and
 * merges names, descriptions, versions and a compatible version from an XML configuration file
 * found in that tree. Init runs fixed steps: gather files recursively, turn them into items, apply
 * the configuration in Configure, then compute the highest item version and license major version
 * in EvaluateVersion. SaveConfig writes the items and compatible version back as XML. The
 * installed version is read from and written to ProductVersion under the HKLM 32-bit registry
 * view. EvaluateConfig drops items that another provider already holds at an equal or newer
 * version. OnConfigItemsRefreshed is raised after the item list is filled, cleared or has an item
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Xml;

using Microsoft.Win32;

using IxtaVik;

namespace EvriFen
{
	public class TzUpdateConfigProvider
	{
        private const string updateConfigItemsName = "UpdateItems";
        private const string updateConfigInfoName = "UpdateConfigInfo";

        public event EventHandler OnConfigItemsRefreshed;
        /// <summary>
        /// GetRegKey appends its subKey to this path; with null the concatenation yields the path
        /// itself.
        /// </summary>
        public const string REG_OBBENIX = @"Software\Obbenix Software\Obbenix";

        private TzUpdateItemAttributeCollection m_items;
        private TzUpdateItemAttribute m_configItem;
        private Version m_systemUpdateVersion = new Version (0, 0, 0, 0);
        /// <summary>
        /// Highest FileVersion among the items, raised only by EvaluateVersion.
        /// </summary>
        private Version m_maxItemVersion = new Version (0, 0, 0, 0);
        private Version m_compatibleVersion = new Version (0, 0, 0, 0);
		private ITzUpdateFileProvider m_provider;
        private int m_majorVersion = 0;

        public TzUpdateConfigProvider (ITzUpdateFileProvider provider, string initDirectory)
        {
            // Defaults to scanning all subfolders.
            Init (provider, initDirectory, true);
        }

        public TzUpdateConfigProvider (ITzUpdateFileProvider provider, string initDirectory, bool allLevels)
        {
            Init (provider, initDirectory, allLevels);
        }

        public TzUpdateItemAttribute ConfigItem
        {
            get { return m_configItem; }
        }

        public TzUpdateItemAttributeCollection Items
        {
            get { return m_items; }
        }

        public Version UpdateVersion
        {
            get { return m_maxItemVersion; }
        }

        public int MajorVersion
        {
            get 
            {
                return m_majorVersion;
            }
        }

        public bool Compatible
        {
            get { return m_compatibleVersion <= m_systemUpdateVersion; }
        }

        public Version CompatibleVersion
        {
            get { return m_compatibleVersion; }
            set { m_compatibleVersion = value; }
        }

        public void DeleteItem (TzUpdateItemAttribute item)
        {
            // The provider is left pointing at the item's folder after the delete.
            m_provider.CurrentDirectory = item.Directory;
            m_provider.DeleteFile (item.FileName);
            this.Items.Remove (item);
            
            if (OnConfigItemsRefreshed != null)
                OnConfigItemsRefreshed(this, EventArgs.Empty);
        }

        public TzUpdateItemAttribute GetItem (TzFileInfo fileInfo)
        {
            // Matches FileName exactly, including case. The collection's TzFileInfo indexer
            // instead matches lowercased non-archived names.
            foreach (TzUpdateItemAttribute item in this.m_items)
                if (item.FileName == fileInfo.Name)
                    return item;

            return null;
        }

        public void Clear()
        {
            this.Items.Clear();

            if (OnConfigItemsRefreshed != null)
                OnConfigItemsRefreshed(this, EventArgs.Empty);
        }

        public void EvaluateConfig(TzUpdateConfigProvider targetConfig)
        {
            // After RemoveAt, i-- keeps the index on the item that shifted into slot i. For
            // example, removing index 2 of 5 makes the old index 3 the next one checked.
            for (int i=0; i<m_items.Count; i++)
            {
                //remove items which are up to date in the other config provider
                TzUpdateItemAttribute item = Items[i];
                // Looks up the item in the other provider by non-archived name, ignoring case.
                // When that copy is older, its FileVersion is raised to this item's, which changes
                // the other provider's item.
                TzUpdateItemAttribute targetItem = targetConfig.Items[item.FileInfo];

                if (targetItem != null)
                {
                    if (targetItem.FileVersion >= item.FileVersion)
                    {
                        this.m_items.RemoveAt(i);
                        i--;
                    }
                    else
                        targetItem.FileVersion = item.FileVersion;
                }
            }
        }

        public void SetSystemVersion()
        {
            // autoCreate opens the key writable and creates it if absent; the value stored is the
            // highest item version.
            RegistryKey key = GetRegKey(null, true);
            key.SetValue("ProductVersion", this.UpdateVersion.ToString());
            if (key != null)
                key.Close();
        }


        private void Init(ITzUpdateFileProvider provider, string directory, bool allLevels)
        {
            m_provider = provider;

            this.m_items = new TzUpdateItemAttributeCollection();
            // Read before EvaluateVersion, which compares against it.
            m_systemUpdateVersion = GetSystemVersion();
            // Starts empty; GetAllFilesFromDir grows it with each folder's files.
            TzFileInfo[] files = new TzFileInfo[0];

            GetAllFilesFromDir(m_provider, directory, ref files, allLevels);
            FillItems(m_provider, files);
        }

		private void FillItems(ITzUpdateFileProvider fileProvider, TzFileInfo[] files)
		{
			// Order matters: Configure needs m_configItem and the items set by FillItems, and
			// EvaluateVersion needs the versions Configure may raise.
			FillItems(files);
            Configure(fileProvider);
            EvaluateVersion();
		}

		private void FillItems (TzFileInfo[] files)
        {
            m_configItem = null;

            foreach (TzFileInfo file in files)
            {
                TzUpdateItemAttribute item = GetItemByFile(file);

                // The configuration file is kept apart from the items, and if several are found
                // the last one wins. NoneUpdatable items are dropped.
                if (item.Type == TzUpdateItemType.updateConfig)
                    m_configItem = item;
                else if (item.UpdateGroup != TzUpdateGroupType.NoneUpdatable)
                    this.m_items.Add (item);
            }

            this.m_items.Sort();

            if (OnConfigItemsRefreshed != null)
                OnConfigItemsRefreshed(this, EventArgs.Empty);
        }

        public void SaveConfig (ITzUpdateFileProvider fileProvider, string path)
        {
            DataSet dataSet = new DataSet ("ObbenixUpdateConfig");
            DataTable table = dataSet.Tables.Add(updateConfigItemsName);

            table.Columns.Add ("name", typeof (string));
            table.Columns.Add ("description", typeof (string));
            table.Columns.Add ("fileName", typeof (string));
            table.Columns.Add ("fileVersion", typeof (string));

            this.m_items.Sort();

            foreach (TzUpdateItemAttribute item in m_items)
            {
                DataRow dataRow = table.NewRow();

                dataRow ["name"] = item.Name;
                dataRow ["description"] = item.Description;
                // Stores the non-archived name, which is the name Configure tries first when
                // matching rows back to items.
                dataRow ["fileName"] = item.FileInfo.NonArchivedName;
                dataRow ["fileVersion"] = item.FileVersion.ToString();
                table.Rows.Add (dataRow);
            }

            DataTable table2 = dataSet.Tables.Add(updateConfigInfoName);
 
            table2.Columns.Add("CompatibleVersion", typeof(string));
            DataRow dataRow2 = table2.NewRow();
            dataRow2["CompatibleVersion"] = m_compatibleVersion.ToString();
            table2.Rows.Add(dataRow2);
           
            // The file goes next to the loaded configuration file if there was one, otherwise into
            // path.
            fileProvider.CurrentDirectory = (this.m_configItem == null ? path : this.m_configItem.Directory);

            string fileName = "OBBENIX Update Configuration.xml";
            using (MemoryStream stream = new MemoryStream())
            {
                // The schema is written inline ahead of the data.
                dataSet.WriteXml(stream, XmlWriteMode.WriteSchema);
                fileProvider.WriteStream(fileName, stream.ToArray());
            }
        }
        private RegistryKey GetRegKey (string subKey, bool autoCreate)
        {
            // The 32-bit view makes the key resolve to the same place for 32- and 64-bit
            // processes; autoCreate is also passed as the writable flag.
            RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(REG_OBBENIX + subKey, autoCreate);

            if (key == null & autoCreate)
                key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(REG_OBBENIX + subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
            return key;
        }

        public Version GetSystemVersion()
        {
            RegistryKey key = GetRegKey(null, false);

            string versionString = key != null ? (string)key.GetValue("ProductVersion", string.Empty) : string.Empty;

            if (key != null)
                key.Close();

            if (versionString.Split('.').Length == 3)
                versionString += ".0";

            return (versionString == string.Empty ? new Version(0, 0, 0, 0) : new Version(versionString));
        }


        private Version ExtractProductVersion(string versionString)
        {
            return new Version(versionString + ".0");
        }

        private void Configure(ITzUpdateFileProvider fileProvider)
        {
            // Without a configuration file, items keep the names and versions from their files.
            if (this.m_configItem == null)
                return;

            DataSet dataSet = new DataSet();

            fileProvider.CurrentDirectory = this.m_configItem.Directory;

            using (MemoryStream stream = new MemoryStream (fileProvider.ReadStream (this.m_configItem.FileName)))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // The reader neither processes DTDs nor resolves external resources.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;

                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    dataSet.ReadXml(reader);
                }
            }

            DataTable table2 = dataSet.Tables[updateConfigInfoName];
            if (table2 != null)
            {
                // Only the first row of UpdateConfigInfo is used.
                DataRow row = table2.Rows[0];
                m_compatibleVersion = new Version(row["CompatibleVersion"].ToString());
            }

            DataTable table = dataSet.Tables [updateConfigItemsName];
            if (table == null)
                return;

            foreach (TzUpdateItemAttribute item in this.m_items)
            {
                // Single quotes are doubled for DataTable.Select filter syntax; a name like
                // it's.dll becomes 'it''s.dll'.
                string filter = string.Format("fileName = '{0}'", item.FileInfo.NonArchivedName.Replace ("'", "''"));
                DataRow[] rows = table.Select (filter);

                // Falls back to the plain FileName when no row has the non-archived name.
                if (rows.Length == 0)
                {
                    filter = string.Format ("fileName = '{0}'", item.FileName.Replace ("'", "''"));
                    rows = table.Select (filter);
                }

                // Items with zero or several matching rows are left unchanged.
                if (rows.Length == 1)
                {
                    item.Description = rows[0]["description"].ToString();
                    item.Name = rows[0]["name"].ToString();

                    try
                    {
                        if (new Version(rows[0]["fileVersion"].ToString()) > item.FileInfo.FileVersion)
                        {
                            item.FileVersion = new Version(rows[0]["fileVersion"].ToString());
                        }
                    }
                    catch
                    {
                        item.FileVersion = item.FileInfo.FileVersion;
                    }
                }
            }
        }

        private void EvaluateVersion()
        {
            foreach (TzUpdateItemAttribute item in this.m_items)
            {
                if (item.FileVersion > m_maxItemVersion)
                    m_maxItemVersion = item.FileVersion;

                // Only items marked as license-version items count toward MajorVersion.
                if (item.IsLicenseVersionItem && item.FileVersion.Major > m_majorVersion)
                {
                    m_majorVersion = item.FileVersion.Major;
                }
            }

            // The items are emptied when a version is recorded and it is below the compatible
            // version. With no recorded version the check is skipped, even though Compatible then
            // reports false for a nonzero compatible version.
            if (m_systemUpdateVersion != new Version(0, 0, 0, 0) && m_systemUpdateVersion < m_compatibleVersion)
                Clear();
        }

		public static TzUpdateItemAttribute GetItemByFile(TzFileInfo fileInfo)
		{
			string fileName = fileInfo.NonArchivedName;
			string name = Path.GetFileNameWithoutExtension(fileName);
			string ext = Path.GetExtension(fileName);
	
			return TzUpdateItemAttribute.Create (fileInfo);
		}

        /// <summary>
        /// Depth-first: the current folder's files are appended, then each subfolder is visited.
        /// The provider's CurrentDirectory is left at the last folder scanned.
        /// </summary>
        public static void GetAllFilesFromDir (ITzUpdateFileProvider fileProvider, string currentDirectory, ref TzFileInfo[] files, bool allLevels)
        {
            fileProvider.CurrentDirectory = currentDirectory;
            TzFileInfo[] currentFiles = fileProvider.GetFileList();

            // The array grows by this folder's count, and the loop fills the new tail.
            Array.Resize(ref files, files.Length + currentFiles.Length);

            for (int i = 0; i < currentFiles.Length; i++)
                files[files.Length - currentFiles.Length + i] = currentFiles [i];

            if (allLevels)
            {
                // The subfolder list is taken before recursing, because each recursive call
                // changes the provider's CurrentDirectory.
                string [] dirList = fileProvider.GetDirectoryList ();

                foreach (string dir in dirList)
                {
                    // The local provider returns full paths; Path.Combine returns its second
                    // argument when that is rooted, so the full path passes through unchanged.
                    GetAllFilesFromDir(fileProvider, fileProvider.Combine (currentDirectory, dir), ref files, allLevels);
                }
            }
        }
    }
}
