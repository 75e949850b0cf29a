/*
 * Base for lists of versioned XML resource files of one kind, found in a folder and compared with
 * version rows from the database. The first instance for a given ItemType scans InitDirectory
 * under a lock and stores the valid files in a static cache shared by every later instance with
 * that ItemType; each instance then works on its own copies. Synchronize decides per copy whether
 * it should be imported by matching file names against table rows through the subclass's
 * GetNameVersion, and NeedUpdate reports whether any copy was marked.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace IxtaVik
{
    public abstract class TzXMLFiles
    {
        private static object syncObj = new object();
        private List<TzXMLFile> files=new List<TzXMLFile>();
        /// <summary>
        /// Entries are only added, never refreshed: files added to the folder later, or a folder
        /// created after the first scan, are not seen by new instances.
        /// </summary>
        private static ConcurrentDictionary<int, List<TzXMLFile>> dictList = new ConcurrentDictionary<int, List<TzXMLFile>>();

        protected abstract int ItemType { get; }
        protected abstract TzXMLFile OnCreateInstance(string path);
        protected abstract string InitDirectory { get; }

        public abstract TzNameVersion GetNameVersion(TzDataRow dr);

        public bool NeedUpdate { get; private set; }

        /// <summary>
        /// ItemType, InitDirectory and OnCreateInstance are called from this base constructor,
        /// before a subclass constructor body runs, so they must not depend on state set there.
        /// </summary>
        public TzXMLFiles()
        {
            List<TzXMLFile> cacheList = null;
            lock (syncObj)
            {
                if (dictList.ContainsKey(ItemType))
                {
                    cacheList = dictList[ItemType];
                }
                else
                {
                    cacheList = new List<TzXMLFile>();
                    if (Directory.Exists(InitDirectory))
                    {
                        foreach (string path in Directory.GetFiles(InitDirectory, "*.xml"))
                        {
                            TzXMLFile file = OnCreateInstance(path);
                            file.Init();
                            if (file.isValid)
                            {
                                // English is matched without regard to case and kept at the front;
                                // the other files follow in directory order.
                                if (file.Name.ToUpper() == TzLocLanguageUtils.English.ToUpper())
                                {
                                    cacheList.Insert(0, file);
                                }
                                else
                                {
                                    cacheList.Add(file);
                                }
                            }
                        }
                        CheckFiles(cacheList);
                    }
                    dictList.TryAdd(ItemType, cacheList);
                }
            }

            foreach(TzXMLFile file in cacheList)
            {
                // Each instance gets its own copies so the flags Synchronize sets never alter the
                // cached originals.
                TzXMLFile fileNew = OnCreateInstance(file.FilePath);
                fileNew.CopyFrom(file);
                files.Add(fileNew);
            }
        }

        /// <summary>
        /// Rebuilds every file's import decision from dt: database version and ID are reset, files
        /// without a display name or with the minimum version are never imported, and among files
        /// sharing a Name only the highest version stays a candidate.
        /// </summary>
        public virtual void Synchronize(DataTable dt)
        {
            Dictionary<string, TzXMLFile> dict = new Dictionary<string, TzXMLFile>();
            NeedUpdate = false;

            Dictionary<string, TzXMLFile> dictTmp = new Dictionary<string, TzXMLFile>();
            foreach (TzXMLFile file in files)
            {
                file.dbVersion.Value = new Version();
                file.DatabaseID = -1;
                file.IsImport = false;
                if (string.IsNullOrEmpty(file.DisplayName)||file.version==TzVersion.MinVersion)
                {
                    file.IsImport = false;
                    continue;
                }
                if (dictTmp.ContainsKey(file.Name))
                {
                    TzXMLFile t = dictTmp[file.Name];
                    // A newer duplicate replaces the earlier one, which loses its import flag; an
                    // equal or older one is skipped, so of two equal versions the first one listed
                    // wins.
                    if (file.version > t.version)
                    {
                        t.IsImport = false;
                        dict.Remove(t.FilePath);
                        dictTmp[file.Name] = file;
                    }
                    else
                    {
                        file.IsImport = false;
                        continue;
                    }
                }
                else
                    dictTmp.Add(file.Name, file);
                dict.Add(file.FilePath, file);
                // A file with no matching row keeps its default import flag.
                file.IsImport = file.DefImport;
                foreach (DataRow r in dt.Rows)
                {
                    TzDataRow dr = new TzDataRow(r);
                    TzNameVersion ver = GetNameVersion(dr);
                    if (TzIxtaVikHelper.EqualNoCase(file.Name, ver.Name, false))
                    {
                        file.dbVersion.Value = ver.Value;
                        file.DatabaseID = dr.ID;
                        // Only the first matching row counts. Example: file 2.1 against database
                        // 2.0 is imported, while file 2.0 against 2.0 or 2.1 is not.
                        if (file.version.CompareTo(file.dbVersion) <= 0)
                        {
                            file.IsImport = false;
                            break;
                        }
                        else
                        {
                            if (file.DefImport)
                            {
                                break;
                            }
                            else
                            {
                                file.IsImport = true;
                                break;
                            }
                        }
                    }
                }
                if (file.IsImport)
                {
                    NeedUpdate = true;
                }
            }
        }

        /// <summary>
        /// Called once on the freshly scanned list before it is cached, letting a subclass adjust
        /// it; the base does nothing.
        /// </summary>
        internal virtual void CheckFiles(List<TzXMLFile> files)
        {
            return;
        }

        /// <summary>
        /// Returns the instance's own list, not a copy.
        /// </summary>
        public List<TzXMLFile> Files
        {
            get
            {
                return files;
            }
        }
    }
}
