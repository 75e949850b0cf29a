/*
 * Builds the list of XML data files of one kind from a directory and marks which of them should be
 * imported into the database. The first constructor call for a given ItemType scans InitDirectory,
 * keeps the files whose version could be read, and caches that list in a static dictionary shared
 * by all subclasses. Every instance then gets its own copies through CopyFrom. Synchronize
 * compares those copies with rows of a database table and sets IsImport, DatabaseID and
 * NeedUpdate.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.XPath;

namespace IxtaVik
{
    /// <summary>
    /// yabancı diller, rapor diller, storage nesnesi
    /// </summary>
    public abstract class TzXMLFiles
    {
        protected abstract int ItemType { get; }
        protected abstract TzXMLFile OnCreateInstance(string path);
        protected abstract string InitDirectory { get; }
        /// <summary>
        /// One lock guards the check-then-add on the cache, so threads building the same ItemType
        /// at the same time scan the directory only once.
        /// </summary>
        private static object syncObj = new object();
        private static ConcurrentDictionary<int, List<TzXMLFile>> dictList
           = new ConcurrentDictionary<int, List<TzXMLFile>>();

        public List<TzXMLFile> Files { get; } = new List<TzXMLFile>();
        public bool NeedUpdate { get; private set; }

        public TzXMLFiles()
        {
            List<TzXMLFile> list = null;
            // Abstract members are called from this base constructor, so the subclass overrides of
            // ItemType, InitDirectory and OnCreateInstance run before the subclass's own
            // constructor body.
            lock (syncObj)
            {
                if (dictList.ContainsKey(ItemType))
                {
                    list = dictList[ItemType];
                }
                else
                {
                    list = new List<TzXMLFile>();
                    if (Directory.Exists(InitDirectory))
                    {
                        // Only *.xml files directly in the directory are read, and files whose
                        // Init fails are left out.
                        foreach (var path in Directory.GetFiles(InitDirectory, "*.xml"))
                        {
                            var file = OnCreateInstance(path);
                            file.Init();
                            if (file.isValid)
                            {
                                // Names are compared upper-cased, so "english" also goes to the
                                // front; with several such files, the last one found ends up
                                // first.
                                if (file.Name.ToUpper() == "English".ToUpper())
                                    list.Insert(0, file);
                                else
                                    list.Add(file);
                            }
                        }
                        // CheckFiles is a hook called only when the directory exists; the base
                        // version does nothing.
                        CheckFiles(list);
                    }
                    // The list is cached even when it is empty, so a directory that appears later
                    // is not scanned again for this ItemType.
                    dictList.TryAdd(ItemType, list);
                }
            }

            // Creating fresh instances for each constructor call keeps IsImport and DatabaseID
            // separate between TzXMLFiles objects, while the file data comes from the cache.
            foreach (var file in list)
            {
                var newFile = OnCreateInstance(file.FilePath);
                newFile.CopyFrom(file);
                Files.Add(newFile);
            }
        }

        public virtual void Synchronize(DataTable dt)
        {
            Dictionary<string, TzXMLFile> maxVersionFiles = new Dictionary<string, TzXMLFile>(); ;

            NeedUpdate = false;
            var distDllList = new Dictionary<string, TzXMLFile>();
            foreach (var dLangFile in Files)
            {
                // Every file's database state is reset first so results from an earlier call do
                // not carry over.
                dLangFile.dbVersion.Value = new System.Version();
                dLangFile.DatabaseID = -1;
                dLangFile.IsImport = false;
                if (string.IsNullOrEmpty(dLangFile.DisplayName))
                {
                    dLangFile.IsImport = false;
                    continue;
                }
                if ((TzVersion)dLangFile.version == TzVersion.MinVersion)
                {
                    dLangFile.IsImport = false;
                    continue;
                }

                // Only the highest version per Name is kept, using an exact, case-sensitive key. A
                // newer file replaces and un-flags the earlier one, and an equal or older one is
                // skipped. For example, two "German" files at 1.2 and 1.5 leave only the 1.5 file
                // in play.
                if (distDllList.ContainsKey(dLangFile.Name))
                {
                    var max = distDllList[dLangFile.Name];
                    if ((TzVersion)dLangFile.version > (TzVersion)max.version)
                    {
                        max.IsImport = false;

                        maxVersionFiles.Remove(max.FilePath);
                        distDllList[dLangFile.Name] = dLangFile;

                        /// Yukarıda max attı 
                    }
                    else
                    {
                        dLangFile.IsImport = false;
                        continue;
                    }
                }
                else
                {
                    distDllList.Add(dLangFile.Name, dLangFile);
                }

                maxVersionFiles.Add(dLangFile.FilePath, dLangFile);
                // A file with no matching database row is imported according to DefImport.
                dLangFile.IsImport = dLangFile.DefImport;
                foreach (DataRow dbRow in dt.Rows)
                {
                    var drDbLangauge = new TzDataRow(dbRow);
                    var nv = GetNameVersion(drDbLangauge);
                    if (TzIxtaVikHelper.EqualNoCase(dLangFile.Name, nv.Name, false))
                    {
                        dLangFile.dbVersion.Value = nv.Value;
                        dLangFile.DatabaseID = drDbLangauge.ID;
                        // A file that is not newer than the database copy is not imported. A newer
                        // one ends up imported whether or not DefImport is set: with DefImport
                        // true IsImport is already true, otherwise it is set to true. For example,
                        // file 2.0 against database 1.5 imports, and 1.5 against 1.5 does not; the
                        // first matching row ends the scan.
                        if (dLangFile.version.CompareTo(dLangFile.dbVersion) <= 0)
                        {
                            dLangFile.IsImport = false;
                            break;
                        }
                        else
                        {
                            if (dLangFile.DefImport)
                                break;

                            dLangFile.IsImport = true;
                            break;
                        }
                    }
                }
                // NeedUpdate becomes true once any file is flagged, and nothing clears it later in
                // the loop.
                if (dLangFile.IsImport)
                    NeedUpdate = true;

            }
        }

        internal virtual void CheckFiles(List<TzXMLFile> files) { }

        /// <summary>
        /// Subclasses turn a database row into the name and version that Synchronize compares.
        /// </summary>
        public abstract TzNameVersion GetNameVersion(TzDataRow dr);
    }
}
