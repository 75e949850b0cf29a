/*
 * Serves as the base for settings stored as XML: a derived type names its file through
 * SettingsPath, and LoadSettings creates the object. If the file exists, LoadSettings deserializes
 * it and calls OnLoad; if it is missing, it returns defaults and calls Init. Save serializes the
 * object with the member overrides from SetXMLOverrides, using a serializer cache keyed by which
 * members are overridden. It replaces the file only when the content has changed and keeps the
 * previous file as .bak. OnLoad copies the loaded values into the static TzTypesSettings defaults,
 * which the constructor reads for the next object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using IxtaVik;

namespace IxtaVik
{
    public class TzSettings : IXmlAttributeOverrides
    {
        // TzSettings instance
        static TzSettings _Settings = null;

        // XmlSerializer mit overrides: jeder neue erzeugt eine Assembly, die geladen bleibt; daher einer je Typ und ausgeblendeten Feldern
        static readonly Dictionary<string, XmlSerializer> _Serializers = new Dictionary<string, XmlSerializer>();

        /// <summary>
        /// XmlSerializer des Typs mit overrides, einmal gebaut. Die overrides hängen vom Inhalt ab (SetXMLOverrides der ersten Instanz,
        /// des ersten Servers...): der Schlüssel nennt die Felder der erreichbaren Typen, die sie ausblenden.
        /// </summary>
        internal static XmlSerializer GetSerializer(Type type, XmlAttributeOverrides overrides)
        {
            // The key starts with the type name and gains one part for each overridden member.
            // Example: TzServerSettings with only TraceEnabled ignored under TzSettings gives
            // "IxtaVik.TzServerSettings;IxtaVik.TzServerSettings.TraceEnabled", because the lookup
            // falls back to the member's declaring type.
            var key = new StringBuilder(type.FullName);
            var types = new List<Type> { type };
            // The list grows while the loop runs, which gives a breadth-first walk over member
            // types; the Contains check visits each type once, so cyclic type graphs still end.
            for (int i = 0; i < types.Count; i++)
                foreach (MemberInfo m in types[i].GetMembers(BindingFlags.Public | BindingFlags.Instance))
                {
                    Type t = (m as FieldInfo)?.FieldType ?? (m as PropertyInfo)?.PropertyType;
                    if (t == null)
                        continue;
                    // The key records only which members are overridden, not which attributes they
                    // get, so one type must always receive the same overrides for the same
                    // members.
                    if ((overrides[types[i], m.Name] ?? overrides[m.DeclaringType, m.Name]) != null)
                        key.Append(';').Append(types[i].FullName).Append('.').Append(m.Name);
                    // Generic arguments (the element type of a List) and array element types are
                    // followed; types from other assemblies, such as System types, are not.
                    foreach (Type n in t.IsGenericType ? t.GetGenericArguments() : new[] { t.IsArray ? t.GetElementType() : t })
                        if ((n.Assembly == type.Assembly || n.Assembly == typeof(TzSettings).Assembly) && !types.Contains(n))
                            types.Add(n);
                }
            // Lookup and insertion happen under one lock, so concurrent callers with the same key
            // share one serializer.
            lock (_Serializers)
            {
                XmlSerializer serializer;
                if (!_Serializers.TryGetValue(key.ToString(), out serializer))
                    _Serializers.Add(key.ToString(), serializer = new XmlSerializer(type, overrides));
                return serializer;
            }
        }
        /// <summary>
        /// Returns the object that LoadSettings last stored with init set; the cast throws
        /// InvalidCastException for a different type, and the result is null if nothing has been
        /// loaded yet.
        /// </summary>
        public static T GetInstance<T>() where T : TzSettings
        {
            return (T)_Settings;
        }

        /// <summary>
        /// A new object starts with the current process-wide values, and deserialization then
        /// replaces those that appear in the file.
        /// </summary>
        protected TzSettings()
        {
            BufferSize = TzTypesSettings.BufferSize;
            BufferFileSize = TzTypesSettings.BufferFileSize;

            NetTimeout = TzTypesSettings.NetTimeout;
            LogLevel = TzTypesSettings.LogLevel;
            LogQuery = TzTypesSettings.LogQuery;
            QuerySendAll = TzTypesSettings.QuerySendAll;
            QueryMergeHeader = TzTypesSettings.QueryMergeHeader;
        }

        public static T LoadSettings<T>(bool init = true, string filePath = null, bool noException = false) where T : TzSettings
        {
            T settings;
            settings = null;
            try
            {
                Type type = typeof(T);
                settings = (T)Activator.CreateInstance(type);

                // An empty path means the type's own file. The base SettingsPath is empty, so a
                // type that does not override it is never read from disk here and always receives
                // defaults.
                if (String.IsNullOrEmpty(filePath))
                {
                    filePath = settings.SettingsPath;
                    if (!File.Exists(filePath))
                    {
                        // When the file is missing, the fresh object is returned without OnLoad,
                        // so TzTypesSettings is left unchanged; with init set, the object becomes
                        // the shared one before Init runs.
                        if (init)
                        {
                            _Settings = settings;
                            settings.Init();
                        }
                        return settings;
                    }
                    else
                        filePath = settings.SettingsPath;
                }

                // Reads without overrides. A filePath that is given but does not exist makes the
                // reader below throw.
                XmlSerializer serializer = new XmlSerializer(type);

                using (StreamReader reader = new StreamReader(filePath))
                {
                    settings = (T)serializer.Deserialize(reader);
                    settings.OnLoad();
                    if (init)
                        _Settings = settings;
                    return settings;
                }
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("TzSettings.Load", ex);
                // Every failure is logged; noException turns it into a null result instead of a
                // rethrow.
                if (noException)
                    return null;
                else
                    throw;
            }
        }

        /// <summary>
        /// Lädt die Einstellungen aus ihrer Datei im Profilordner (useProfileFolder: SettingsPath der Klasse)
        /// oder aus filePath.
        /// </summary>
        public static T LoadSettings<T>(bool useProfileFolder, string filePath) where T : TzSettings
        {
            // A true useProfileFolder discards filePath. init is always true here, so the result
            // becomes the shared object.
            return LoadSettings<T>(true, useProfileFolder ? null : filePath, false);
        }

        public virtual void Create()
        {
            Save();
        }

        public static string ToXML(TzSettings settings)
        {
            // Unlike Save, this adds no TraceEnabled override, so the XML text includes that
            // field.
            var overrides = new XmlAttributeOverrides();
            settings.SetXMLOverrides(overrides);

            XmlSerializer serializer = GetSerializer(settings.GetType(), overrides);
            using (StringWriter writer = new Utf8StringWriter())
            {
                serializer.Serialize(writer, settings);
                return writer.ToString();
            }
        }

        public static T FromXML<T>(string xml) where T : TzSettings
        {
            Type type = typeof(T);
            T settings = (T)Activator.CreateInstance(type);

            // Deserializes only: OnLoad is not called and the shared object is not replaced.
            XmlSerializer serializer = new XmlSerializer(type);
            using (StringReader reader = new StringReader(xml))
                return (T)serializer.Deserialize(reader);
        }

        /// <summary>
        /// When set, Save returns false at once without writing anything.
        /// </summary>
        [XmlIgnore]
        public bool IsReadOnly;

        #region Variables
        /// <summary>
        /// Read on load, but Save leaves it out, so a value written by hand into the file is gone
        /// after the next Save.
        /// </summary>
        public bool TraceEnabled;
        public int BufferSize { get; set; }
        public int BufferFileSize { get; set; }

        public bool Exists
        {
            get
            {
                return File.Exists(SettingsPath);
            }
        }

        /// <summary>
        /// Empty here; derived types return their file path, which Save, Exists and Delete also
        /// use.
        /// </summary>
        protected virtual string SettingsPath
        {
            get
            {
                return String.Empty;
            }
        }

        protected virtual string REG_KEY
        {
            get
            {
                return @"Software\Obbenix Software\Obbenix";
            }
        }

        protected virtual Guid ID
        {
            get { return Guid.Empty; }
        }
        /// <summary>
        /// Chooses the hive for OpenKey: the current user when true, the local machine when false.
        /// </summary>
        protected virtual bool HKCU
        {
            get { return true; }
        }

        /// <summary>Registry-Schlüssel der Einstellungen (REG_KEY unter HKCU oder HKLM); null, wenn er fehlt.</summary>
        protected Microsoft.Win32.RegistryKey OpenKey(bool writable)
        {
            return (HKCU ? Microsoft.Win32.Registry.CurrentUser : Microsoft.Win32.Registry.LocalMachine).OpenSubKey(REG_KEY, writable);
        }
        public int NetTimeout { get; set; }
        public int LogLevel { get; set; }
        public bool LogQuery { get; set; }
        public bool QuerySendAll { get; set; }
        public bool QueryMergeHeader { get; set; }
        #endregion Variables

        #region Constructors

        public virtual bool Save(bool throwException = false, string settingsPath = null)
        {
            // Without settingsPath the type's own file is written; a given path applies only to
            // this call.
            if (String.IsNullOrEmpty(settingsPath))
                settingsPath = SettingsPath;

            string tempFile = null;

            try
            {
                if (IsReadOnly)
                    return false;

                XmlAttributeOverrides xcls = new XmlAttributeOverrides();

                XmlAttributes attrs = new XmlAttributes();

                attrs.XmlIgnore = true;

                if (xcls[typeof(TzSettings), "TraceEnabled"] == null)
                    xcls.Add(typeof(TzSettings), "TraceEnabled", attrs);

                SetXMLOverrides(xcls);
                XmlSerializer serializer = GetSerializer(GetType(), xcls);

                // Writing to a temporary file first means a serialization failure leaves the
                // existing settings file untouched.
                tempFile = TzTypesSettings.GetTempFileFullPath(Path.GetFileName(settingsPath), true);

                using (TextWriter writer = new StreamWriter(tempFile, false, Encoding.UTF8))
                    serializer.Serialize(writer, this);

                if (File.Exists(settingsPath))
                {
                    // Identical content returns true without replacing the file or touching .bak;
                    // the finally block still removes the temporary file.
                    if (TzUtils.FilesAreEqual(tempFile, settingsPath))
                        return true;

                    // The old .bak is deleted and the current file moved onto it first, because
                    // File.Move does not overwrite. If the final move fails, the previous settings
                    // remain only in .bak.
                    string bak = settingsPath + ".bak";
                    if (File.Exists(bak))
                        TzUtils.DeleteFile(bak);
                    File.Move(settingsPath, bak);
                }
                File.Move(tempFile, settingsPath);
                return true;
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("TzSettings.Save", ex);
                // Errors are logged; throwException decides between a rethrow and a false result.
                if (throwException)
                    throw;
                return false;
            }
            finally
            {
                // After a successful move the temporary file no longer exists, so this removes it
                // only on the equal-content path or the error path.
                if (!String.IsNullOrEmpty(tempFile) && File.Exists(tempFile))
                    TzUtils.DeleteFile(tempFile, false);
            }
        }


        /// <summary>
        /// Derived types add XmlAttributeOverrides here; Save and ToXML call this before choosing a
        /// serializer.
        /// </summary>
        public virtual void SetXMLOverrides(XmlAttributeOverrides overrides, params TzSettingsKey[] keys)
        {
        }

        #endregion Constructors

        public virtual void OnLoad()
        {
            // Switches tracing and debug mode on when set, but never switches them off.
            if (TraceEnabled)
            {
                TzTypesSettings.isDebugMode = true;
                TzTypesSettings.TraceEnabled = true;
            }
            TzTypesSettings.BufferSize = BufferSize;
            TzTypesSettings.BufferFileSize = BufferFileSize;

            TzTypesSettings.NetTimeout = NetTimeout;
            TzTypesSettings.LogLevel = LogLevel;
            TzTypesSettings.LogQuery = LogQuery;
            TzTypesSettings.QuerySendAll = QuerySendAll;
            TzTypesSettings.QueryMergeHeader = QueryMergeHeader;
        }

        /// <summary>
        /// The two deletions are attempted separately, so a failure on the main file still lets the
        /// .bak be removed; errors are logged, never thrown.
        /// </summary>
        public void Delete()
        {
            try
            {
                if (File.Exists(SettingsPath))
                    TzUtils.DeleteFile(SettingsPath);
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("TzServerSettings.Delete.3", ex);
            }

            try
            {
                string bak = SettingsPath + ".bak";
                if (File.Exists(bak))
                    TzUtils.DeleteFile(bak);
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("TzServerSettings.Delete.4", ex);
            }
        }
        /// <summary>
        /// Hook that LoadSettings runs only when the file is missing and init is true.
        /// </summary>
        protected virtual void Init()
        {
        }
    }
}
