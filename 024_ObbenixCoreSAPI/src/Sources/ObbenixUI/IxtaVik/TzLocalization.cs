using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace IxtaVik
{

    /// <summary>
    /// Static localization engine
    /// 
    /// All localization strings and texts are backed in memory in hash table.
    /// Single string can have multiple [ITzLocalization] objects connected with prev/next relationships.
    /// 
    /// Localization engine subscribes all registered object when they are bound.
    /// Subscribed objects are triggering actual localization procesing using [TzLocalizationEventHadler] object to request localization services.
    /// 
    /// </summary>
    public static class TzLocalization
    {
        public static TaskScheduler taskScheduler = TaskScheduler.Default;

        private static Object               syncObj     = new Object();
        private static ConcurrentDictionary<Int32, ITzLocalization> hashObjects = new ConcurrentDictionary<Int32, ITzLocalization>();

        private static ITzLocalization      m_LocalizationObject;

        private static Boolean              m_counterState = false;
        private static Int32                m_countTicks = 5;
        private static Int32                m_counterTicks = 0;

        private static TzLocalizationInfoComparer m_comparer = new TzLocalizationInfoComparer();

        internal class TzLocalizationInfoComparer : IComparer<TzLocalizationInfo>
        {
            public int Compare(TzLocalizationInfo x, TzLocalizationInfo y)
            {
                return x.StringID.CompareTo(y.StringID);
            }
        }

        public static event EventHandler            BeginLocalization;
        public static event EventHandler            EndLocalization;
        public static event TzLocalizationInfoEventHadler LocalizationStringChanged;
        public static event TzLocalizationEventHadler   SelectedLocalization;
        public static event TzLocalizationEventHadler   RegisteredObject;
        public static event TzLocalizationInfoEventHadler RegisteredString;
        public static event TzLocalizationEventHadler   UnregisteredObject;
        public static event TzLocalizationInfoEventHadler UnregisteredString;

        public static TzLocalizationLanguage CurrentLanguage { get; private set; } = null;
        public static List<TzLocalizationLanguage> Languages { get; private set; } = new List<TzLocalizationLanguage>();
        public static List<ITzLocalization> RegisteredObjects
        {
            get 
            {
                var registeredObjects = new List<ITzLocalization>(hashObjects.Count);
                foreach(var item in hashObjects.Values.ToList())
                {
                    for(var localization = item; localization != null; localization = localization.LinkNext)
                    {
                        registeredObjects.Add(localization);
                    }
                }
                return registeredObjects;
            }
        }
        public static List<TzLocalizationInfo> RegisteredStrings
        {
            get { return hashObjects.Keys.Select(i => GetLocalization(i)).ToList(); }
        }

        private static readonly ObbenixLocalizer m_obbenixLocalizer = new ObbenixLocalizer();

        /// <summary>
        /// Localize string
        /// </summary>
        public static String Localize(this String s)
        {
            return m_obbenixLocalizer.Localize(s, null);
        }

        /// <summary>
        /// Localize and format text with arguments
        /// </summary>
        public static String LocalizeWithArguments(this String s, params object[] args)
        {
            var localizedString = m_obbenixLocalizer.Localize(s, null);
            return TzFormat.CreateText(localizedString, args);
        }

        /// <summary>
        /// Localize string using default value if localization could not be found
        /// </summary>
        public static String LocalizeDef(this String s, String defaultText)
        {
            return m_obbenixLocalizer.Localize(s, defaultText);
        }

        /// <summary>
        /// Localize string
        /// </summary>
        public static LocalizationString LocalizeWithTooltip(this String s, string text = null)
        {
            var tooltip = text ?? s;
            return m_obbenixLocalizer.LocalizeWithTooltip(s, tooltip);
        }

        /// <summary>
        /// Localize string and format it with arguments
        /// </summary>
        public static String Localize(this String s, params object[] args)
        {
            var localizedString = m_obbenixLocalizer.Localize(s, null);
            return String.Format(localizedString, args);
        }


        #region Public methods

        /// <summary>
        /// Registers localization string object into localization cache.
        /// first who registers string if considered as master of the string.
        /// If masted object does not trigger localization and does not unregister from cache then entire list of registered
        /// object remains the same as in the first registered object.
        /// </summary>
        /// <param name="localizationString"></param>
        /// <returns></returns>
        public static Boolean Register(ITzLocalization localizationString, out bool isBinded)
        {
            isBinded = false;

            Int32 stringID = localizationString.LocalizationID;
            if (stringID <= 0) { return false; }
            isBinded = true;

            ITzLocalization master = null;
            Boolean isFirstItem = false;

            if (!hashObjects.ContainsKey(stringID))
            {
                isFirstItem = true;

                localizationString.LinkPrev = null;
                localizationString.LinkNext = null;

                hashObjects.TryAdd(stringID, localizationString);
            }
            else
            {
                master = hashObjects[stringID];
                while (master.LinkNext != null) 
                {
                    if (master == localizationString)
                        return false;
                    else 
                       master = master.LinkNext;
                }

                // Attach new item at the end of links of master object
                master.LinkNext = localizationString;
                // Set up backlinks
                localizationString.LinkPrev = master;
                localizationString.LinkNext = null;
            }

            if (CurrentLanguage != null)
            {
                // Localize registered string
                LocalizeString(stringID);
            }

            TzLocalizationInfo localization = GetLocalization(stringID);

            if (isFirstItem)
            {
                OnRegisteredString(localization);
            }

            OnRegisteredObject(localizationString);

            return true;
        }

        /// <summary>
        /// Unregister localization string object from localization engine.
        /// If this is master object of string then other object will be set as a new master object.
        /// </summary>
        /// <param name="localizationString">Localization string object to be unregistered</param>
        /// <param name="isBinded"></param>
        /// <returns></returns>
        public static Boolean Unregister(ITzLocalization localizationString, out bool isBinded)
        {
            isBinded = false;

            Int32 stringID = localizationString.LocalizationID;
            var isRegistered = false;

            if (stringID <= 0) { return false; }

            Boolean state = false;

            ITzLocalization master = null;
            hashObjects.TryGetValue(stringID, out master);
            while (master != null)
            {
                if (master == localizationString)
                {
                    isRegistered = true;
                    break;
                }
                else
                    master = master.LinkNext;
            }

            if (!isRegistered) return false;

            if (master.LinkPrev == null && master.LinkNext == null)
            {
                // Remove string object from hash table if this is the only one
                ITzLocalization removed;
                hashObjects.TryRemove(stringID, out removed);
                state = true;
            }
            else if (master.LinkPrev != null && master.LinkNext == null)
            {
                // Last link item
                master.LinkPrev.LinkNext = null;
                // Do not change hash slot
            }
            else if (master.LinkPrev == null && master.LinkNext != null)
            {
                // First link item, master object
                master.LinkNext.LinkPrev = null;
                hashObjects[stringID] = master.LinkNext;
            }
            else // m_links.LinkPrev != null && m_links.LinkNext != null
            {
                // Inner link item
                master.LinkPrev.LinkNext = master.LinkNext;
                master.LinkNext.LinkPrev = master.LinkPrev;
                // Do not change hash slot
            }

            // Unlink removed localization string object
            localizationString.LinkPrev = null;
            localizationString.LinkNext = null;

            TzLocalizationInfo localization = GetLocalization(stringID);
            if (state)
            {
                OnUnregisteredString(localization);
            }
            OnUnregisteredObject(master);
            return true;
        }

        /// <summary>
        /// Load new localization language
        /// </summary>
        public static Boolean Load(String language)
        {
            return Load(TzTypesSettings.GetLocLanguageID(language));
        }

        public static void Refresh()
        {
            Task.Factory.StartNew<bool>(() => Load(-1), CancellationToken.None, TaskCreationOptions.None, taskScheduler);
        }
        
        /// <summary>
        /// Load new localization language
        /// </summary>
        /// <returns></returns>
        public static Boolean Load(int locLanguageFID = -1)
        {
            // If this is in the same thread then use it instead of default one
            if (SynchronizationContext.Current != null)
            {
                taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            }

            lock (syncObj)
            {
                try
                {
                    if (locLanguageFID == -1)
                    {
                        locLanguageFID = CurrentLanguage?.languageID ?? -1;
                    }

                    CurrentLanguage = null;
                    Languages.Clear();
                    foreach(var locLanguage in LocLanguage.Languages)
                    {
                        var localizationLanguage = new TzLocalizationLanguage(locLanguage.id, locLanguage.name, locLanguage.version);
                        Languages.Add(localizationLanguage);
                        if (locLanguage.id == locLanguageFID)
                        {
                            CurrentLanguage = localizationLanguage;
                            m_obbenixLocalizer.LocLanguageID = CurrentLanguage.languageID;

                            OnBeginLocalization(EventArgs.Empty);

                            foreach (ITzLocalization objectString in RegisteredObjects)
                            {
                                LocalizeString(objectString.LocalizationID);
                            }

                            OnEndLocalization(EventArgs.Empty);
                        }
                    }

                    if (CurrentLanguage != null) { return true; }

                    // Locale Language ID 1 is neutral
                    if (locLanguageFID != 1) { return Load(1); }
                    return false;
                }
                catch(Exception)
                {
#if DEBUG
                    throw;
#else
                    return false;
#endif
                }
            }
        }
        
        #endregion Public methods


        #region Public functionality
        
        /// <summary>
        /// Format string and enums
        /// Every enum will be localized and used for string replacements
        /// </summary>
        /// <param name="str"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static String Format(String str, params object[] values)
        {
            var list = new System.Collections.ArrayList();
            foreach (var item in values)
            {
                if (item is TzLocTextEnum) { list.Add(GetEnumText((TzLocTextEnum)item)); }
                else { list.Add(item); }
            }

            return String.Format(str, list.ToArray());
        }

        /// <summary>
        /// Create localized string using format with arguments
        /// </summary>
        /// <param name="stringID"></param>
        /// <param name="defaultText"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static String CreateText(Int32 stringID, String defaultText, params object[] values)
        {
            var localization = GetLocalization(stringID, true);
            if (localization == null) { return TzFormat.CreateText(defaultText, values); }
            return TzFormat.CreateText(localization.Text, values);
        }

        /// <summary>
        /// Create localized tooltip string using format with arguments
        /// </summary>
        /// <param name="stringID"></param>
        /// <param name="defaultText"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static String CreateToolTipText(Int32 stringID, String defaultText, params object[] values)
        {
            var localization = GetLocalization(stringID, true);
            if (localization == null) { return TzFormat.CreateText(defaultText, values); }
            return TzFormat.CreateText(localization.ToolTipText, values);
        }
        
        /// <summary>
        /// Localize Enum type by translating StringID to real language text
        /// </summary>
        /// <param name="enumItem"></param>
        /// <returns></returns>
        public static String GetEnumText(Enum enumItem, bool autoLocalize = false)
        {
            Boolean localizable;
            return GetEnumText(enumItem, out localizable, autoLocalize);
        }

        /// <summary>
        /// Localize Enum type by translating StringID to real language text
        /// </summary>
        /// <param name="enumItem"></param>
        /// <param name="localizable"></param>
        /// <returns></returns>
        public static String GetEnumText(Enum enumItem, out Boolean localizable, bool autoLocalize = false)
        {
            String toolTip;
            return GetEnumText(enumItem, out toolTip, out localizable, autoLocalize);
        }
        
        /// <summary>
        /// Localize Enum type by translating StringID to real language text
        /// </summary>
        /// <param name="enumItem"></param>
        /// <param name="localizable"></param>
        /// <returns></returns>
        public static String GetEnumText(Enum enumItem, out String toolTip, out Boolean localizable, bool autoLocalize = false)
        {
            localizable = false;
            toolTip     = enumItem.ToString();

            var kind = TzAttributProvider.GetLocalizationAttribute(enumItem);

            if (kind == null)
            {
                if (!autoLocalize) { return enumItem.ToString(); }

                // auto localize non localizable strings
                return enumItem.ToString().Localize();
            }

            // Identify field as localizable
            localizable = true;
            if (kind.LocalizationID == 0)
            {
                if (kind.Prefix == null)
                {
                    var loc = kind.Text.LocalizeWithTooltip();
                    toolTip = loc.tooltip;
                    return loc.text;
                }
                else
                {
                    var loc = (kind.Prefix + kind.Text).LocalizeWithTooltip(kind.Text);
                    toolTip = loc.tooltip;
                    return loc.text;
                }
            }
            else
            {
                toolTip = CreateToolTipText(kind.LocalizationID, kind.ToolTip);
                return CreateText(kind.LocalizationID, kind.Text);
            }
        }

        #endregion Public functionality


        #region Private functionality


        private static TzLocalizationLanguage FindLanguageByID(Int32 languageID) 
        {
            return Languages.Find(l => l.languageID == languageID);
        }

        private static Boolean LocalizationContains(ITzLocalization obj, Point ScreenPoint)
        {
            return obj.LocalizationBounds.Contains(ScreenPoint);
        }

        #endregion Private functionality


        #region Event invocation

        private static void OnBeginLocalization(EventArgs args)
        {
            if (BeginLocalization != null) { BeginLocalization(null, args); }
        }

        private static void OnEndLocalization(EventArgs args)
        {
            if (EndLocalization != null) { EndLocalization(null, args); }
        }

        private static void OnRegisteredString(TzLocalizationInfo localization)
        {
            if (RegisteredString != null) { RegisteredString(localization); }
        }

        private static void OnUnregisteredString(TzLocalizationInfo localization)
        {
            if (UnregisteredString != null) { UnregisteredString(localization); }
        }

        private static void OnRegisteredObject(ITzLocalization obj)
        {
            if (RegisteredObject != null) { RegisteredObject(obj); }
        }

        private static void OnUnregisteredObject(ITzLocalization obj)
        {
            if (UnregisteredObject != null) { UnregisteredObject(obj); }
        }

        private static void OnLocalizationStringChanged(TzLocalizationInfo localization)
        {
            if (LocalizationStringChanged != null) { LocalizationStringChanged( localization); }
        }

        private static void OnSelectedLocalization(ITzLocalization obj)
        {
            if (SelectedLocalization != null) { SelectedLocalization(obj); }
        }

        #endregion Event invocation


        #region XML Export 

        /// <summary>
        /// Export localizations to XML
        /// </summary>
        /// <returns></returns>
        public static string GetLicenseLocalizationXML()
        {
            const Int32 ACT_FirstStringID = 286601;
            const Int32 ACT_LastStringID  = 286766;
            
            var set = ExportLocalizations(false, ACT_FirstStringID, ACT_LastStringID);
            return set.GetXml();
        }

        /// <summary>
        /// Create DataSet from current localization state
        /// </summary>
        /// <param name="exportAll"></param>
        /// <returns></returns>
        private static DataSet ExportLocalizations(Boolean exportAll, Int32 startStringID, Int32 stopStringID)
        {
            // Set up export dataset
            DataSet dsLocalization = new DataSet("Localization");
            TzDataTable tableLocalization = new TzDataTable(TzTable.Localization);

            // Set up localizatrion strings
            foreach (LocString s in m_obbenixLocalizer.Strings.Where(s => s.stringFID >= startStringID && s.stringFID <= stopStringID).OrderBy(s => s.stringFID))
            {
                var row = tableLocalization.NewRow();
                row[TzLocalizationFilter.stringID].Value = s.stringFID;
                row[TzLocalizationFilter.text].Value = s.text;
                row[TzLocalizationFilter.tooltip].Value = s.tooltip;
                tableLocalization.Rows.Add(row);
            }

            // Add localization table
            dsLocalization.Tables.Add(tableLocalization.Export(TzFilter.EmptyFilter | TzLocalizationFilter.stringID | TzLocalizationFilter.text | TzLocalizationFilter.tooltip));

            if (exportAll)
            {
                // Set up localizatrion information
                TzDataTable tableLocTable = new TzDataTable(TzTable.LocLanguage);
                TzDataRow dbmRow = tableLocTable.NewRow();

                dbmRow[TzLocLanguageFilter.locLanguageID].Value = m_obbenixLocalizer.LocLanguage.id;
                dbmRow[TzLocLanguageFilter.name].Value = m_obbenixLocalizer.LocLanguage.name;
                tableLocTable.Rows.Add(dbmRow);

                // Add localization table
                dsLocalization.Tables.Add(tableLocTable.Export(TzFilter.EmptyFilter | TzLocLanguageFilter.locLanguageID | TzLocLanguageFilter.name));
            }

            return dsLocalization;
        }

        #endregion XML Export


        #region Localization string API 

        /// <summary>
        /// Get localization by specific ID
        /// </summary>
        /// <param name="stringID"></param>
        /// <returns></returns>
        public static TzLocalizationInfo GetLocalization(Int32 stringID, Boolean withEmpty)
        {
            var locString = m_obbenixLocalizer[stringID.ToString()];

            if (locString == null) { 
                return withEmpty ? null : new TzLocalizationInfo(-1, "", ""); 
            }
            else
            {
                String tooltip = String.IsNullOrEmpty(locString.tooltip) ? locString.text : locString.tooltip;
                return new TzLocalizationInfo(stringID, locString.text, tooltip);
            }
        }

        /// <summary>
        /// Get localization by specific ID
        /// </summary>
        /// <param name="stringID"></param>
        /// <returns></returns>
        public static TzLocalizationInfo GetLocalization(Int32 stringID)
        {
            return GetLocalization(stringID, false);
        }

        /// <summary>
        /// Set localization and localize all bound controls with the same localization ID
        /// </summary>
        /// <param name="localization"></param>
        public static void SetLocalization(TzLocalizationInfo localization)
        {
            LocString toBeModified = m_obbenixLocalizer[localization.StringID.ToString()];
            if (toBeModified != null)
            {
                toBeModified.text       = localization.Text;
                toBeModified.tooltip    = localization.ToolTipText;
            }

            // Localize binded controls
            LocalizeString(localization.StringID);
        }

        public static void LocalizeString(Int32 stringID)
        {
            // Validate registered ID
            var localization = GetLocalization(stringID);
            if (localization == null) { throw new Exception("Localization string not registered"); }

            List<ITzLocalization> toBeLocalized = new List<ITzLocalization>();

            // Subscribe localization objects
            if (hashObjects.ContainsKey(stringID))
            {
                var localizationString = hashObjects[stringID];
                while (localizationString != null)
                {
                    toBeLocalized.Add(localizationString);
                    localizationString = localizationString.LinkNext;
                }
            }
            

            // Client Invoke Both objects need to be assigned to the same UI thread Context Synchronizer
            // to get proper invoke to the Client Thread and not block other
            foreach (var localizationString in toBeLocalized)
            {
                localizationString.Localize(TzFormat.CreateText(localization.Text), TzFormat.CreateText(localization.ToolTipText));
            }

            OnLocalizationStringChanged(localization);
        }

		public static Boolean ProcessKeyDown()
        {
            return true;
        }

        #endregion Localization string API 
    }
}
