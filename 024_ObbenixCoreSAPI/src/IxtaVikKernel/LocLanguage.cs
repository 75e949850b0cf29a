/*
 * Loads per-language string tables from JSON files, keeps one in-memory dictionary per language,
 * answers lookups, and keeps those tables in step with JSON files in a shared localization folder.
 * At type initialization, every *.json in LocalizationPath is deserialized and the languages are
 * sorted by id. Each is then filled, English first, merges its matching file from
 * CommonLocalizationPath and, when saving is allowed, is written back there. English is the master
 * table: each key it gains is copied into every other language that lacks it. English also adds
 * hidden entries keyed by its own text and tooltip, so lookups by English text find translations.
 * A FileSystemWatcher on the shared folder queues changed files for a delayed background reload,
 * and saving uses the same delayed pattern; both take _syncRoot and a TzUtils mutex lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Linq;
using System.Dynamic;
using System.Text;
using System.Threading.Tasks;

namespace IxtaVik
{
    public class LocLanguage
    {
        /// <summary>
        /// Id of the English table, the master that other languages are filled from.
        /// </summary>
        private const int _englishID = 1;
        /// <summary>
        /// Milliseconds the load and save workers wait before running, so a burst of file events or
        /// save requests is handled in one pass.
        /// </summary>
        private const int _delay = 1000;

        /// <summary>
        /// Identifier passed to TzUtils.SetMutexLock so that loading and saving of localization
        /// files are serialized beyond this process's own lock.
        /// </summary>
        private static readonly Guid _mutexID = Guid.Parse("{3EE7E648-2E68-469A-A97D-29464C15DA57}");
        private static FileSystemWatcher _watcher = null;
        /// <summary>
        /// Guards the dictionaries for Localize, the reload worker and the save worker.
        /// </summary>
        private static readonly object _syncRoot = new object();
        /// <summary>
        /// Paths reported by the watcher that still wait to be reloaded; the single reload worker
        /// drains it.
        /// </summary>
        private static ConcurrentQueue<string> queue = new ConcurrentQueue<string>();
        /// <summary>
        /// Used as a flag, tested with WaitOne(0): set while a reload worker is scheduled or
        /// running, so further events only enqueue paths.
        /// </summary>
        private static ManualResetEvent loadLocalizeEvent = new ManualResetEvent(false);
        /// <summary>
        /// Same flag role for the save worker in SaveLocLanguages.
        /// </summary>
        private static ManualResetEvent saveLocalizeEvent = new ManualResetEvent(false);
        /// <summary>
        /// Static initializers run in textual order, so this is computed once, before
        /// _allowSaveLocalization copies it; localization is enabled only if the shared folder
        /// existed at type load.
        /// </summary>
        private static bool _allowLocalization = Directory.Exists(TzTypesSettings.CommonLocalizationPath);
        /// <summary>
        /// Turned off when the watcher cannot be created or a reload fails; HandleFileEvent
        /// re-enables events only while it is true.
        /// </summary>
        private static bool _allowLoadLocalization = true;
        /// <summary>
        /// Turned off permanently when a save fails, so later save requests return at once.
        /// </summary>
        private static bool _allowSaveLocalization = _allowLocalization;

        /// <summary>
        /// Sorted by id after loading; each lookup, the English fan-out and the watcher search this
        /// list.
        /// </summary>
        public static readonly IReadOnlyCollection<LocLanguage> Languages;
        /// <summary>
        /// Stays null when no loaded file has id 1; FillDictionary then throws for every other
        /// language.
        /// </summary>
        public static readonly LocLanguage EngLocLanguage;
        /// <summary>
        /// Set when the in-memory table differs from what was loaded or saved; ProcessEngString
        /// also sets it on other languages when English gains a visible key.
        /// </summary>
        private bool _existChanges;

        public static LocLanguage FindById(int locLanguageID)
        {
            // Returns null when no loaded language has that id.
            return Languages.FirstOrDefault(l => l.id == locLanguageID);
        }

        public int id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Defaults to the running assembly's file version; Load compares it with the version
        /// stored in the shared file.
        /// </summary>
        public string version { get; set; } = TzUtils.GetFileVersion();
        /// <summary>
        /// Incremented by Save before each real write; the static constructor resets it to 0 when
        /// the assembly version is newer.
        /// </summary>
        public int revision { get; set; }
        /// <summary>
        /// Only read by Init; after that _dictionary is the working store and SaveFile writes
        /// GetStrings output, not this array.
        /// </summary>
        public LocString[] strings { get; set; }
        private string _fileName;
        /// <summary>
        /// Path of this language's file under CommonLocalizationPath; the watcher and Load both
        /// match on it.
        /// </summary>
        private string _filePath;
        private string _initFilePath;
        /// <summary>
        /// True until Init has filled the table from its own file, so that first fill never marks
        /// changes.
        /// </summary>
        private bool init = true;
        /// <summary>
        /// Last write time of the file as last read or written; HandleFileEvent and Load skip the
        /// file while it matches.
        /// </summary>
        private DateTime _modifyTime = DateTime.MinValue;
        /// <summary>
        /// Keyed by stringID, plus hidden entries keyed by English text and tooltip that map
        /// English wording to this language's wording.
        /// </summary>
        private ConcurrentDictionary<string, LocString> _dictionary = new ConcurrentDictionary<string, LocString>();

        static LocLanguage()
        {
            // Languages points to the empty list first, so it is never null even if loading throws
            // before the sorted list is assigned.
            var result = new List<LocLanguage>();
            Languages = result;
            Guid mutex = Guid.Empty;
            try
            {
                // The cross-process lock is held for the whole load-and-write pass and released in
                // the finally block.
                mutex = TzUtils.SetMutexLock(_mutexID);
                if (Directory.Exists(TzTypesSettings.LocalizationPath))
                {
                    var files = Directory.GetFiles(TzTypesSettings.LocalizationPath, "*.json", SearchOption.TopDirectoryOnly);
                    foreach (var file in files)
                    {
                        var language = GetFromJson(file);
                        if (language == null)
                            continue;
                        if (language.id == _englishID)
                            EngLocLanguage = language;
                        language._fileName = Path.GetFileName(file);
                        // The table is read from LocalizationPath but tracked, merged and saved at
                        // the shared path.
                        language._filePath = language.GetJsonPath(false);
                        result.Add(language);
                    }
                }
                // Sorting ascending puts English (id 1) ahead of every language with a higher id,
                // which FillDictionary needs because non-English entries copy visibility and order
                // from English.
                Languages = result.OrderBy(i => i.id).ToList();
                foreach (var item in Languages)
                    item.Init();

                // Writing back happens only when the shared folder existed at type load.
                if (_allowSaveLocalization)
                {
                    foreach (var item in Languages)
                    {
                        if (item._existChanges)
                        {
                            item._existChanges = false;
                            var sourceVers = new Version(TzUtils.GetFileVersion());
                            var locVers = new Version(item.version);
                            if (sourceVers > locVers)
                            {
                                item.revision = 0;
                                item.version = sourceVers.ToString();
                            }
                        }
                        if (File.Exists(item._filePath))
                        {
                            var tempFile = TzTypesSettings.GetTempFileName(false);
                            try
                            {
                                // The table is first written to a temp file, so the shared file is
                                // replaced only by a complete write.
                                SaveFile(item, tempFile, false);
                                if (File.Exists(item._filePath))
                                {
                                    // A differing file is kept as .bak before being replaced; an
                                    // identical one is simply deleted and replaced by the temp
                                    // copy.
                                    if (!TzUtils.FilesAreEqual(item._filePath, tempFile))
                                    {
                                        var backup = item._filePath + ".bak";
                                        TzUtils.DeleteFile(backup);
                                        File.Move(item._filePath, backup);
                                    }
                                    else
                                        TzUtils.DeleteFile(item._filePath);
                                }
                                else
                                {
                                    string directory = Path.GetDirectoryName(item._filePath);
                                    if (!Directory.Exists(directory))
                                        TzUtils.CreateUserRightsDirectory(directory);
                                }
                                File.Move(tempFile, item._filePath);
                            }
                            finally
                            {
                                TzUtils.DeleteFile(tempFile, false);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("LocLanguage.CCtor", e);
            }
            finally
            {
                if (mutex != Guid.Empty)
                    TzUtils.ReleaseMutexLock(_mutexID);
            }

            try
            {
                // The watcher is only attached when the shared folder existed at type load; if
                // setting it up throws, auto reload is turned off and the partial watcher
                // disposed.
                if (_allowLocalization)
                {
                    _allowLoadLocalization = true;
                    _watcher = new FileSystemWatcher();
                    _watcher.Path = TzTypesSettings.CommonLocalizationPath;
                    _watcher.Filter = "*.json";
                    _watcher.IncludeSubdirectories = false;
                    _watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName;
                    // Changed, Created and Renamed all funnel into HandleFileEvent with the full
                    // path of the affected file.
                    FileSystemEventHandler handler = (s, a) => HandleFileEvent(_watcher, a.FullPath);
                    _watcher.Changed += new FileSystemEventHandler(handler);
                    _watcher.Created += new FileSystemEventHandler(handler);
                    _watcher.Renamed += (s, a) => HandleFileEvent(_watcher, a.FullPath);
                    _watcher.EnableRaisingEvents = true;
                }
            }
            catch (Exception e)
            {
                _allowLoadLocalization = false;
                TzTypesSettings.LogException("LocLanguage.CCtor.FileSystemWatcher", e);
                if (_watcher != null)
                {
                    _watcher.Dispose();
                    _watcher = null;
                }
            }
        }

        /// <summary>
        /// Calling any static member runs the static constructor first, so calling this forces the
        /// tables to load and the watcher to start.
        /// </summary>
        public static void Nop() { }

        public LocLanguage()
        {
        }

        private LocLanguage(int id, string name, string fileName)
        {
            this.id = id;
            this.name = name;
            this._fileName = fileName;
            // The file path points into the shared folder, matching what the static constructor
            // assigns to loaded tables.
            this._filePath = this.GetJsonPath(false);
        }

        /// <summary>
        /// Reads a table from a temp copy of the file and records the source path and its last
        /// write time. Returns null when the file is missing or anything fails, including a
        /// deserialization that yields no LocLanguage, since the null dereference that follows is
        /// caught and logged.
        /// </summary>
        public static LocLanguage GetFromJson(string jsonPath)
        {
            if (!File.Exists(jsonPath))
                return null;

            FileInfo fi = new FileInfo(jsonPath);
            LocLanguage result = null;
            try
            {
                string tmp = TzTypesSettings.GetTempFileName(false);
                File.Copy(jsonPath, tmp);
                var data = File.ReadAllText(tmp, Encoding.UTF8);
                result = new ObbenixObjectSerializer().Deserialize(data, typeof(LocLanguage)) as LocLanguage;
                result._initFilePath = jsonPath;
                result._modifyTime = fi.LastWriteTimeUtc;
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("LocLanguage.GetFromJson", e);
                TzTypesSettings.LogMessage("LocLanguage.GetFromJson", "Path: " + jsonPath);
            }
            return result;
        }

        /// <summary>
        /// Returns null for an unknown key; a null key makes ConcurrentDictionary throw
        /// ArgumentNullException.
        /// </summary>
        public LocString this[string index]
        {
            get
            {
                if (!this._dictionary.ContainsKey(index))
                    return null;
                else
                    return this._dictionary[index];
            }
        }

        /// <summary>
        /// true selects LocalizationPath and false the shared CommonLocalizationPath; the calls
        /// shown all pass false.
        /// </summary>
        private String GetJsonPath(bool init = true)
        {
            return Path.Combine(init ? TzTypesSettings.LocalizationPath : TzTypesSettings.CommonLocalizationPath, this._fileName);
        }

        private static string GetContent(LocLanguage language)
        {
            return new ObbenixObjectSerializer().Serialize(language);
        }

        /// <summary>
        /// Returns visible entries, or all entries when full is true. Distinct compares by
        /// reference because LocString does not override object.Equals. The first sort key is false
        /// for verified true or null and true for verified false, so explicitly unverified strings
        /// come last. Within each group, entries are ordered by stringFID, then by stringID.
        /// </summary>
        public LocString[] GetStrings(bool full = false)
        {
            var result = this._dictionary.Values.Where(s => full || !s.hidden).Distinct()
                .OrderBy(i => i.verified.HasValue && !i.verified.Value)
                .ThenBy(i => i.stringFID)
                .ThenBy(i => i.stringID).ToArray();
            return result;
        }

        /// <summary>
        /// Runs under _syncRoot. A known key returns its text, with the tooltip falling back to the
        /// text. An unknown key is added to English and, through ProcessEngString, to every other
        /// language; the caller gets defaultText, or stringId when it is null, as both text and
        /// tooltip.
        /// </summary>
        public LocalizationString Localize(string stringId, string defaultText = null)
        {
            lock (_syncRoot)
            {
                if (defaultText == null)
                    defaultText = stringId;
                if (this._dictionary.ContainsKey(stringId))
                {
                    var item = this._dictionary[stringId];
                    // A hidden entry that is looked up becomes visible in every language. It is
                    // moved to the end of the FID order and has every '&' removed, so "&Open"
                    // becomes "Open". This language's own entry is reached by the loop when it is
                    // in Languages, so the text returned is already stripped.
                    if (item.hidden)
                    {
                        foreach (var language in Languages)
                        {
                            var locItem = language._dictionary[stringId];
                            locItem.hidden = false;
                            locItem.stringFID = int.MaxValue;
                            locItem.text = locItem.text.Replace("&", String.Empty);
                            language._existChanges = true;
                        }
                    }
                    return new LocalizationString(item.text, item.tooltip == null ? item.text : item.tooltip);
                }
                else
                {
                    var locItem = new LocString() { id = stringId, text = defaultText, tooltip = null, verified = false };
                    EngLocLanguage.ProcessEngString(locItem, true);
                    return new LocalizationString(defaultText, defaultText);
                }
            }
        }

        private void Init()
        {
            // The own file's strings are filled with init still true, so they count as the
            // baseline. Clearing init before Load means a newer shared file then marks changes.
            this.FillDictionary(this.strings);
            this.init = false;
            this._existChanges = false;
            this.Load(true);
        }

        /// <summary>
        /// Merges the shared file into this table and returns true only when something changed. An
        /// unchanged timestamp returns false unless init is set. A file with another id throws
        /// inside the try, so it is logged and ignored.
        /// </summary>
        private bool Load(bool init = false)
        {
            bool result = false;
            try
            {
                var lang = GetFromJson(this._filePath);
                if (lang == null)
                    return false;
                if (lang.id != this.id)
                    throw new Exception("Invalid localization language");
                if (!init && lang._modifyTime == this._modifyTime)
                    return false;
                var verifySet = new System.Collections.Generic.HashSet<string>();
                // verifySet holds ids whose visible entry here has verified set; backupVerifySet
                // holds ids whose entry in the file has verified set.
                this.GetStrings().Where(s => s.verified.HasValue).ToList().ForEach(s => verifySet.Add(s.stringID));
                var backupVerifySet = new System.Collections.Generic.HashSet<string>();
                lang.strings.Where(s => s.verified.HasValue).ToList().ForEach(s => backupVerifySet.Add(s.stringID));
                // File entries qualify when either side tracks verification for the id and the
                // file's value is null or true, so entries the file marks unverified are skipped.
                var updateVerifiedStrings = lang.strings.Where(s => (verifySet.Contains(s.stringID) || backupVerifySet.Contains(s.stringID)) && (!s.verified.HasValue || s.verified.Value)).ToArray();
                var backupVersion = new Version();
                if (!string.IsNullOrEmpty(lang.version))
                {
                    backupVersion = new Version(lang.version);
                }
                var version = new Version(this.version);
                // A file with an equal or newer version wins: its version, revision and timestamp
                // are adopted and its strings merged over the current ones. Keys absent from the
                // file are kept, not removed.
                if (backupVersion >= version)
                {
                    result = backupVersion > version;
                    var current = new ObbenixObjectSerializer().Serialize(this.GetStrings());
                    this.version = lang.version;
                    this.revision = lang.revision;
                    _modifyTime = lang._modifyTime;
                    this.FillDictionary(lang.strings);
                    updateVerifiedStrings = null;
                    var backup = new ObbenixObjectSerializer().Serialize(this.GetStrings());
                    // After this step result is true exactly when the serialized visible strings
                    // changed; a newer version with identical content returns false.
                    if (current == backup)
                        result = false;
                    else
                    {
                        if (!result)
                            result = true;
                    }
                }
                else if (updateVerifiedStrings != null && updateVerifiedStrings.Length > 0)
                {
                    result = true;
                    this.FillDictionary(updateVerifiedStrings);
                }
                this._existChanges = result;
                return result;
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("LocLanguage.Load", e);
                return false;
            }
        }

        private void FillDictionary(LocString[] strings)
        {
            // Non-English tables depend on English for visibility, ordering and the text-keyed
            // entries, so English must be loaded first.
            if (this.id != _englishID && EngLocLanguage == null)
                throw new Exception("English loc language not exist");
            foreach (var str in strings)
            {
                // Each string is copied, so the caller's array is never modified by the processing
                // below.
                var item = str.Copy();
                if (this.id == _englishID)
                {
                    this.ProcessEngString(item);
                    // Only entries with a numeric id get text-keyed twins. Example: id "42" with
                    // text "Open" and tooltip "Open file" adds hidden keys "Open" and "Open file",
                    // unless those keys already exist.
                    if (item.stringFID > 0 && item.stringFID < int.MaxValue && !string.IsNullOrEmpty(item.text) && !this._dictionary.ContainsKey(item.text))
                    {
                        var tooltipItem = item.Copy();
                        tooltipItem.id = item.text;
                        tooltipItem.text = item.text;
                        tooltipItem.tooltip = null;
                        tooltipItem.hidden = true;
                        tooltipItem.stringFID = int.MaxValue;
                        this.ProcessEngString(tooltipItem);
                    }
                    if (item.stringFID > 0 && item.stringFID < int.MaxValue && !string.IsNullOrEmpty(item.tooltip) && !this._dictionary.ContainsKey(item.tooltip) && item.text != item.tooltip)
                    {
                        var tooltipItem = item.Copy();
                        tooltipItem.id = item.tooltip;
                        tooltipItem.text = item.tooltip;
                        tooltipItem.tooltip = null;
                        tooltipItem.hidden = true;
                        tooltipItem.stringFID = int.MaxValue;
                        this.ProcessEngString(tooltipItem);
                    }
                }
                else
                {
                    this.ProcessItem(item);
                }
            }
        }

        /// <summary>
        /// When stringFID is unset (int.MaxValue) it is taken from a numeric stringID, e.g. "42"
        /// gives 42 while "Open" stays int.MaxValue. Outside the initial fill, a replaced entry
        /// that differs in id, text, tooltip or verified, or a new key, marks English changed.
        /// </summary>
        private void ProcessEngString(LocString item, bool fromLocalize = false)
        {
            var id = item.stringID;
            if (item.stringFID == int.MaxValue)
            {
                int intID = item.stringFID;
                if (int.TryParse(id, out intID))
                    item.stringFID = intID;
            }
            bool isNewKey = false;
            if (this._dictionary.ContainsKey(id))
            {
                var cur = this._dictionary[id];
                if (!init && !cur.Equals(item))
                    this._existChanges = true;
                // An existing key takes the item itself, while a new key below stores a copy.
                this._dictionary[id] = item;
            }
            else if (this._dictionary.TryAdd(id, item.Copy()))
            {
                if (!init)
                {
                    this._existChanges = true;
                    isNewKey = true;
                }
            }
            // Every other language lacking the key gets a copy of the English entry as its
            // placeholder. It is marked changed only for a new, visible key.
            foreach (var lang in Languages.Where(l => l.id != _englishID))
                if (!lang._dictionary.ContainsKey(id))
                {
                    lang._dictionary.TryAdd(id, item.Copy());
                    if (isNewKey && !item.hidden)
                        lang._existChanges = true;
                }
        }

        /// <summary>
        /// Applies one translated entry to a non-English table. A key unknown here is first passed
        /// to English, whose fan-out adds a placeholder to every other language lacking it. Then
        /// the lookup below finds the key.
        /// </summary>
        private void ProcessItem(LocString item)
        {
            string id = item.stringID;
            if (item.stringFID == int.MaxValue)
            {
                int intID = item.stringFID;
                if (int.TryParse(id, out intID))
                    item.stringFID = intID;
            }
            if (!this._dictionary.ContainsKey(id))
                EngLocLanguage.ProcessEngString(item.Copy());
            var cur = this._dictionary[id];
            if (!init && !cur.Equals(item))
                this._existChanges = true;
            this._dictionary[id] = item;
            var eng = EngLocLanguage._dictionary[id];
            // Visibility and FID always come from the English entry, so English decides what is
            // shown and how it is ordered.
            item.hidden = eng.hidden;
            item.stringFID = eng.stringFID;
            if (eng == null)
                throw new Exception("English stringID not found: " + id);
            // Builds the hidden text-keyed entry so that a lookup by English wording returns this
            // language's wording. Example: English 42 "Open" with French "Ouvrir" stores key
            // "Open" with text "Ouvrir". The English table must hold a key equal to its text, or
            // KeyNotFoundException is thrown.
            if (item.stringFID > 0 && item.stringFID < int.MaxValue && !string.IsNullOrEmpty(eng.text))
            {
                var engTooltipItem = EngLocLanguage._dictionary[eng.text];
                var tooltipItem = eng.Copy();
                tooltipItem.id = eng.text;
                tooltipItem.text = item.text;
                tooltipItem.tooltip = null;
                tooltipItem.hidden = true;
                tooltipItem.stringFID = engTooltipItem.stringFID;
                tooltipItem.verified = item.verified;
                this._dictionary[eng.text] = tooltipItem;
            }
            // Same mapping for the tooltip, skipped when the English tooltip equals its text.
            if (item.stringFID > 0 && item.stringFID < int.MaxValue && !string.IsNullOrEmpty(eng.tooltip) && eng.text != eng.tooltip)
            {
                var engTooltipItem = EngLocLanguage._dictionary[eng.tooltip];
                var tooltipItem = eng.Copy();
                tooltipItem.id = eng.tooltip;
                tooltipItem.text = item.tooltip;
                tooltipItem.tooltip = null;
                tooltipItem.hidden = true;
                tooltipItem.stringFID = engTooltipItem.stringFID;
                tooltipItem.verified = item.verified;
                this._dictionary[eng.tooltip] = tooltipItem;
            }
        }

        /// <summary>
        /// Runs on the watcher's thread with events switched off while it runs. Files not tracked
        /// in Languages and writes whose timestamp is already recorded are ignored. Other paths are
        /// queued, and only the first event starts a worker; later events only enqueue while
        /// loadLocalizeEvent is set.
        /// </summary>
        private static void HandleFileEvent(FileSystemWatcher sender, string filePath)
        {
            try
            {
                sender.EnableRaisingEvents = false;
                var fi = new FileInfo(filePath);
                var cachedItem = Languages.Where(l => l._filePath == filePath).FirstOrDefault();
                if (cachedItem == null || cachedItem._modifyTime == fi.LastWriteTimeUtc)
                    return;
                queue.Enqueue(filePath);
                if (loadLocalizeEvent.WaitOne(0, false))
                    return;
                loadLocalizeEvent.Set();
                // The worker waits _delay, then reloads each queued path under _syncRoot and the
                // cross-process lock. It calls TzLocalization.Refresh once, only if the current
                // language changed. Any failure turns auto reload off.
                Task.Factory.StartNew(async () =>
                {
                    await Task.Delay(_delay);
                    bool needRefresh = false;
                    try
                    {
                        while (queue.Count > 0)
                        {
                            if (queue.TryDequeue(out string path))
                            {
                                lock (_syncRoot)
                                {
                                    Guid mutex = Guid.Empty;
                                    try
                                    {
                                        mutex = TzUtils.SetMutexLock(_mutexID);
                                        var item = Languages.FirstOrDefault(l => l._filePath == path);
                                        if (item != null && item.Load() && item.id == TzLocalization.CurrentLanguage?.languageID)
                                            needRefresh = true;
                                        // continue still runs the finally block, so the lock is
                                        // released before the next path is taken.
                                        continue;
                                    }
                                    finally
                                    {
                                        if (mutex != Guid.Empty)
                                            TzUtils.ReleaseMutexLock(mutex);
                                    }
                                }
                            }
                        }
                        if (needRefresh)
                            TzLocalization.Refresh();
                    }
                    catch (Exception e)
                    {
                        _allowLoadLocalization = false;
                        TzTypesSettings.LogMessage("LocLanguage.HandleFileEvent", $"Exception '{e.Message}'. Auto load is off");
                        TzTypesSettings.LogException("LocLanguage.HandleFileEvent", e);
                    }
                    finally
                    {
                        loadLocalizeEvent.Reset();
                    }
                });
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("LocLanguage.HandleFileEvent", e);
            }
            finally
            {
                // Runs before the worker finishes; once a worker has turned loading off, the next
                // handled event leaves the watcher disabled.
                sender.EnableRaisingEvents = _allowLoadLocalization;
            }
        }

        /// <summary>
        /// Returns false when the shared folder is missing and saving is not allowed. When Load
        /// merged newer content from disk and rewriting would give an identical file, that file is
        /// accepted as saved. Otherwise the revision is raised, e.g. 4 to 5, and the table is
        /// written.
        /// </summary>
        private bool Save()
        {
            var tempFile = TzTypesSettings.GetTempFileName(false);
            try
            {
                if (!Directory.Exists(TzTypesSettings.CommonLocalizationPath))
                {
                    if (!_allowSaveLocalization)
                        return false;
                    TzUtils.CreateUserRightsDirectory(TzTypesSettings.CommonLocalizationPath);
                }
                if (File.Exists(this._filePath) && this.Load())
                {
                    SaveFile(this, tempFile);
                    if (TzUtils.FilesAreEqual(this._filePath, tempFile))
                        return true;
                    else
                        TzUtils.DeleteFile(tempFile);
                }
                this.revision++;
                return SaveFile(this, this._filePath);
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("LocLanguage.Save", e);
                return false;
            }
            finally
            {
                TzUtils.DeleteFile(tempFile, false);
            }
        }

        private static void SaveLocLanguages()
        {
            // Returns at once when saving is off or a save worker is already scheduled, so
            // repeated requests within the delay collapse into one pass.
            if (!_allowSaveLocalization || saveLocalizeEvent.WaitOne(0, false))
                return;
            saveLocalizeEvent.Set();
            Task.Factory.StartNew(async () =>
            {
                await SaveLocLanguagesMethod();
            });
        }

        /// <summary>
        /// Waits _delay, then saves every language under the cross-process lock and _syncRoot. Any
        /// exception, or a language that cannot be saved, turns auto save off, and later languages
        /// in that pass are not written. The flag is always cleared at the end.
        /// </summary>
        private static async Task SaveLocLanguagesMethod()
        {
            try
            {
                await Task.Delay(_delay);
                Guid mutex = Guid.Empty;
                try
                {
                    mutex = TzUtils.SetMutexLock(_mutexID);
                    lock (_syncRoot)
                    {
                        foreach (var item in Languages)
                        {
                            var saved = false;
                            // The pre-increment gives i = 1 and 2, so each language gets two
                            // attempts, sleeping 100 ms and then 200 ms after failures.
                            for (int i = 0; ++i < 3; )
                            {
                                if (item.Save())
                                {
                                    saved = true;
                                    break;
                                }
                                else
                                    Thread.Sleep(100 * i);
                            }
                            if (!saved)
                            {
                                TzTypesSettings.LogMessage("LocLanguage.SaveLocLanguagesMethod", $"Can't save locLanguage {item.name}. Auto save is off");
                                _allowSaveLocalization = false;
                                return;
                            }
                        }
                    }
                }
                finally
                {
                    if (mutex != Guid.Empty)
                        TzUtils.ReleaseMutexLock(mutex);
                }
            }
            catch (Exception e)
            {
                _allowSaveLocalization = false;
                TzTypesSettings.LogMessage("LocLanguage.SaveLocLanguagesMethod", $"Save locLanguage exception '{e.Message}'. Auto save is off");
                TzTypesSettings.LogException("LocLanguage.SaveLocLanguagesMethod", e);
            }
            finally
            {
                saveLocalizeEvent.Reset();
            }
        }

        /// <summary>
        /// An existing target is first moved to a .bak beside it, replacing any older backup. The
        /// written object carries the current assembly version and the sorted GetStrings output,
        /// which holds visible entries only unless full is set. The new write time is stored in
        /// _modifyTime so the watcher skips this write.
        /// </summary>
        private static bool SaveFile(LocLanguage locLanguage, string path, bool full = false)
        {
            try
            {
                if (File.Exists(path))
                {
                    var backup = path + ".bak";
                    TzUtils.DeleteFile(backup);
                    File.Move(path, backup);
                    TzUtils.DeleteFile(path);
                }
                else
                {
                    var directory = Path.GetDirectoryName(path);
                    if (!Directory.Exists(directory))
                        TzUtils.CreateUserRightsDirectory(directory);
                }
                var newLocLanguage = new LocLanguage() { id = locLanguage.id, name = locLanguage.name, version = TzUtils.GetFileVersion(), strings = locLanguage.GetStrings(full), revision = locLanguage.revision };
                string content = GetContent(newLocLanguage);
                File.WriteAllText(path, content, Encoding.UTF8);
                var fi = new FileInfo(path);
                locLanguage._modifyTime = newLocLanguage._modifyTime = fi.LastWriteTimeUtc;
                return true;
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("SaveFile", e);
                return false;
            }
        }
    }

    /// <summary>
    /// One localized entry; id may be any object and is compared and keyed through its string form.
    /// </summary>
    public class LocString
    {
        public object id { get; set; }
        public string text { get; set; }
        public string tooltip { get; set; }
        public bool? verified { get; set; }

        /// <summary>
        /// int.MaxValue means "no numeric id"; ProcessEngString and ProcessItem replace it when the
        /// id parses as an int.
        /// </summary>
        internal int stringFID { get; set; } = int.MaxValue;

        internal bool hidden { get; set; }
        /// <summary>
        /// Throws NullReferenceException when id is null.
        /// </summary>
        internal string stringID { get { return id.ToString(); } }

        public LocString Copy()
        {
            // Copies all six properties member by member; the strings themselves are shared.
            return new LocString { id = id, text = text, tooltip = tooltip, stringFID = stringFID, verified = verified, hidden = hidden };
        }

        /// <summary>
        /// Ignores stringFID and hidden, so a change in either is not reported as a change. This
        /// overload does not replace object.Equals, so Distinct and dictionaries still compare by
        /// reference.
        /// </summary>
        public bool Equals(LocString item)
        {
            return this.stringID == item.stringID && this.text == item.text && this.tooltip == item.tooltip && this.verified == item.verified;
        }

        public override string ToString()
        {
            // Example output: id: '42' text: 'Open'.
            return String.Format("id: '{0}' text: '{1}'", id, this.text);
        }
    }
}
