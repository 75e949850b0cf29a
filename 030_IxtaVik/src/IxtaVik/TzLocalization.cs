/*
 * A static registry that localizes Windows Forms UI. Objects implementing ITzLocalization register
 * under a positive string ID, and objects sharing an ID form a doubly linked chain whose head is
 * stored in hashObjects. Load rebuilds the language list, selects a language on the shared
 * ObbenixLocalizer and pushes the new texts to the registered objects, between the
 * BeginLocalization and EndLocalization events. EndLocalization also re-applies text to components
 * recorded by Localize(Component). TzLocalizationString registers itself on construction and
 * unregisters on Dispose or when its context control is disposed, while a Forms timer flashes the
 * screen bounds of a chosen chain.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using IxtaVik;

namespace IxtaVik
{
    public static class TzLocalization
    {
        /// <summary>
        /// Cleared and refilled on every Load from LocLanguage.Languages, so references taken from
        /// Languages before a reload refer to discarded objects.
        /// </summary>
        static List<TzLocalizationLanguage> m_languages = new List<TzLocalizationLanguage>();
        /// <summary>
        /// Null until Load finds a language whose id matches the requested one. Register only
        /// pushes text to a new object immediately while this is set.
        /// </summary>
        static TzLocalizationLanguage m_currentLanguage;
        /// <summary>
        /// Head of the chain that Timer_Tick flashes. ShowLocalizationString sets it, and it keeps
        /// its value after the timer stops.
        /// </summary>
        static ITzLocalization m_LocalizationObject;
        /// <summary>
        /// Maps each component localized through Localize(Component) to the ID it used, so
        /// OnEndLocalization can localize it again after a language change. control_Disposed
        /// removes the entry.
        /// </summary>
        static ConcurrentDictionary<Component, string> dictComponents = new ConcurrentDictionary<Component, string>();
        static System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Scheduler that Refresh runs Load on. Load replaces it with one bound to the caller's
        /// synchronization context whenever such a context exists.
        /// </summary>
        public static TaskScheduler taskScheduler = TaskScheduler.Default;

        static TzLocalization()
        {
            // At 200 ms per tick, and with the counter advancing only on every second tick,
            // reaching m_countTicks = 5 takes 10 ticks, about 2 seconds. Ten reversible fills is
            // an even number, so the flashed area ends as it started.
            m_Timer.Interval = 200;
            m_Timer.Tick += new EventHandler(Timer_Tick);
        }

        public static List<TzLocalizationLanguage> Languages
        {
            get { return m_languages; }
        }

        /// <summary>
        /// BeginLocalization and EndLocalization are raised by Load with a null sender, around the
        /// re-localization of all registered objects.
        /// </summary>
        public static event EventHandler BeginLocalization;
        public static event EventHandler EndLocalization;
        public static event TzLocalizationInfoEventHadler LocalizationStringChanged;
        public static event TzLocalizationEventHadler SelectedLocalization;
        /// <summary>
        /// RegisteredObject and UnregisteredObject fire for every object. RegisteredString and
        /// UnregisteredString fire only when an ID gains its first object or loses its last one.
        /// </summary>
        public static event TzLocalizationEventHadler RegisteredObject;
        public static event TzLocalizationInfoEventHadler RegisteredString;
        public static event TzLocalizationEventHadler UnregisteredObject;
        public static event TzLocalizationInfoEventHadler UnregisteredString;

        /// <summary>
        /// Only Load takes this lock. Register, Unregister and LocalizeString do not use it.
        /// </summary>
        static object syncObj = new object();
        /// <summary>
        /// Key is the LocalizationID, and the value is the first object of that ID's chain. The
        /// others follow through LinkNext.
        /// </summary>
        static ConcurrentDictionary<int, ITzLocalization> hashObjects = new ConcurrentDictionary<int, ITzLocalization>();

        public static TzLocalizationLanguage CurrentLanguage
        {
            get { return m_currentLanguage; }
        }

        /// <summary>
        /// A null argument is ignored. A call made while flashing is already under way swaps the
        /// chain, but the tick counters carry on from where they were.
        /// </summary>
        public static void ShowLocalizationString(ITzLocalization LocalizationObject)
        {
            if (LocalizationObject != null)
            {
                m_LocalizationObject = LocalizationObject;
                m_Timer.Enabled = true;
            }

        }

        public static void ShowLocalizationString(int stringID)
        {
            // The dictionary indexer throws KeyNotFoundException when no object is registered
            // under stringID.
            ShowLocalizationString(hashObjects[stringID]);
        }

        /// <summary>
        /// Flash state for Timer_Tick: m_counterState alternates on each tick, and m_counterTicks
        /// counts the ticks on which it was true.
        /// </summary>
        static bool m_counterState = false;
        static int m_countTicks = 5;
        static int m_counterTicks = 0;

        static void LocalizationShow(Rectangle rect)
        {
            // Grows the rectangle by 2 pixels on each side and shifts it by 1. For example,
            // (10,10,100,20) becomes (8,8,104,24) and then (9,9,104,24). FillReversibleRectangle
            // works in screen coordinates.
            rect.Inflate(2, 2);
            rect.Offset(1, 1);
            ControlPaint.FillReversibleRectangle(rect, Color.Yellow);
        }

        /// <summary>
        /// Without an explicit ID, the ID is built from the form and control names. For example,
        /// form "MainForm" and control "btnOk" give "ID_MainForm_btnOk". A control with no form
        /// gives "ID__btnOk", because the null name concatenates as empty.
        /// </summary>
        public static string LocalizeControl(this Control control, string defaultText = null, string stringID = null)
        {
            if (String.IsNullOrEmpty(stringID))
            {
                var form = control.FindForm();
                stringID = "ID_" + form?.Name + "_" + control.Name;
            }
            return Localize(control, defaultText, stringID);
        }

        /// <summary>
        /// Works by reflection so any Component with TextID and Text properties can be localized.
        /// The ID comes from the argument, else from the Name (when byID is set), else from a
        /// defaultText beginning with "ID_". Text is written only when TextID is 0 or less. The
        /// method returns the ID it used, or defaultText when nothing was localized.
        /// </summary>
        public static string Localize(this Component component, string defaultText = null, string ID = null, bool byID = false)
        {
            // выясняем ID
            var props = component.GetType().GetProperties().ToList();
            // An ID passed in always wins. The branches below run only when none was given.
            if (String.IsNullOrEmpty(ID))
            {
                // у компоненты может быть Name, по этому имени можно будет потом найти компоненту и локализовать ее
                if (byID)
                {
                    var prop_Name = props.Where(p => (p.Name == "Name") && p.CanRead).FirstOrDefault();
                    if (prop_Name != null)
                    {
                        var name = prop_Name.GetValue(component);

                        // здесь требуется компонента, которая привязана к форме или является формой. Если это форма, то она уже есть, если нет, то
                        // пытаеся получить компоненту, к которой привязана компонента component
                        var control = component as Control;
                        if (control == null)
                        {
                            var prop_Parent = props.Where(p => (p.Name == "Parent") && p.CanRead).FirstOrDefault();
                            if (prop_Parent != null)
                            {
                                // Components that are not controls, such as menu items, are
                                // resolved through their Parent property to reach a form.
                                control = (Control)prop_Parent.GetValue(component);
                            }
                        }
                        if (control != null)
                        {
                            var form = control.FindForm();
                            // For example, form "MainForm" and component Name "menuFile" give
                            // "ID_MainForm_menuFile". Without a resolvable control, only
                            // "ID_menuFile" is produced.
                            ID = String.Format("ID_{0}_{1}", form.Name, name);
                        }
                        else
                        {
                            ID = String.Format("ID_{0}", name);
                        }
                    }
                }
                else
                {
                    // A defaultText such as "ID_MainForm_btnOk" is taken as the ID. The fallback
                    // text then comes from the component's current Text. OnEndLocalization relies
                    // on this when it passes the stored ID back in as defaultText.
                    if (!String.IsNullOrEmpty(defaultText) && defaultText.StartsWith("ID_"))
                    {
                        ID = defaultText;
                        defaultText = null;
                    }
                }
            }

            // локализуем и возвращаем ID

            var prop_TextID = props.Where(p => (p.Name == "TextID") && p.CanRead).FirstOrDefault();
            var prop_Text = props.Where(p => (p.Name == "Text") && p.CanRead && p.CanWrite).FirstOrDefault();

            if ((prop_TextID != null) && (prop_Text != null))
            {
                int textID = (int)prop_TextID.GetValue(component);
                // A positive TextID skips this block, so nothing is written or recorded and
                // defaultText is returned unchanged.
                if (textID <= 0) // если ID уже был задан, то будем считать, что локализация уже сделана из свойств объекта
                {
                    string text = defaultText ?? (string)prop_Text.GetValue(component);
                    // With no ID resolved, the text itself serves as the lookup key.
                    string id = ID ?? text;

                    // The text is only the fallback when the localizer has nothing for id.
                    var tooltip = LocalizeWithTooltip(id, text);
                    prop_Text.SetValue(component, tooltip.text);

                    var prop_ToolTip = props.Where(p => (p.Name == "ToolTipText") && p.CanRead && p.CanWrite).FirstOrDefault();
                    if (prop_ToolTip != null) prop_ToolTip.SetValue(component, tooltip.tooltip);

                    // Overwrites any earlier ID for the same component, so the latest call decides
                    // what OnEndLocalization re-applies.
                    dictComponents[ component]= id;
                    component.Disposed += control_Disposed;
                    return id;
                }
            }
            return defaultText;
        }

        /// <summary>
        /// Unsubscribes and forgets the component, so OnEndLocalization no longer touches a
        /// disposed object.
        /// </summary>
        private static void control_Disposed(object sender, EventArgs e)
        {
            var component = sender as Component;
            component.Disposed -= control_Disposed;

            string id;
            dictComponents.TryRemove(component, out id);
        }


        static void Timer_Tick(object sender, EventArgs e)
        {
            if (m_counterState)
            {
                m_counterTicks++;
            }
            m_counterState = !m_counterState;
            // Draws every object of the chain, following LinkNext from the head.
            for (var LocalizationObject = m_LocalizationObject; LocalizationObject != null; LocalizationObject = LocalizationObject.LinkNext)
            {
                LocalizationShow(LocalizationObject.LocalizationBounds);
            }
            if (m_counterTicks == m_countTicks)
            {
                m_counterTicks = 0;
                m_counterState = false;
                m_Timer.Enabled = false;
            }
        }

        /// <summary>
        /// Flattens all chains into one new list. Values is copied with ToList first, so concurrent
        /// registrations do not disturb the walk. The capacity covers only one entry per ID, and
        /// the list grows as chains are longer.
        /// </summary>
        public static List<ITzLocalization> RegisteredObjects
        {
            get
            {
                var strings = new List<ITzLocalization>(hashObjects.Count);
                foreach (var obj in hashObjects.Values.ToList())
                {
                    for (var item = obj; item != null; item = item.LinkNext)
                    {
                        strings.Add(item);
                    }
                }
                return strings;
            }
        }

        /// <summary>
        /// One entry per registered ID. GetLocalization(int) yields StringID -1 with empty texts
        /// for IDs the localizer does not know.
        /// </summary>
        public static List<TzLocalizationInfo> RegisteredStrings
        {
            get
            {
                return hashObjects.Keys.Select(i => GetLocalization(i)).ToList();
            }
        }

        public static string Localize(this string s)
        {
            // Passing null as the default leaves the fallback for unknown keys to
            // ObbenixLocalizer.
            return m_obbenixLocalizer.Localize(s, null);
        }


        public static string LocalizeWithArguments(this string s, params object[] args)
		{
			// The localized text becomes the pattern, and args are filled into it by
			// TzFormat.CreateText.
			return TzFormat.CreateText(m_obbenixLocalizer.Localize(s, null), args);
		}

        public static string LocalizeDef(this string s, string defaultText)
        {
            return m_obbenixLocalizer.Localize(s, defaultText);
        }

        public static string LocalizeDefBy(this string s, string defaultText, int locLanguageID)
        {
            // Passes an explicit language ID to LocalizeBy and keeps only the text part of the
            // result.
            return m_obbenixLocalizer.LocalizeBy(locLanguageID, s, defaultText).text;
        }


        public static LocalizationString LocalizeWithTooltip(this string s, string text = null)
        {
            // у этой функции первый аргумент - ID, но если text не задан, то ID принимается за text.
            // Это сделано, чтобы если не задана локализация, то вернулось что-то более менее осмысленное
            string txt = text ?? s;
            return m_obbenixLocalizer.LocalizeWithTooltip(s, txt);
        }

        /// <summary>
        /// A call with no arguments binds to the non-params Localize(string) overload, because C#
        /// prefers it. With arguments, string.Format throws FormatException when the localized
        /// pattern has placeholders beyond args.
        /// </summary>
        public static string Localize(this string s, params object[] args)
        {
            return string.Format(m_obbenixLocalizer.Localize(s, null), args);
        }

        /// <summary>
        /// IDs of 0 or less are refused with isBinded false. For any positive ID, isBinded is set
        /// true before the duplicate check, even when false is returned. The first object for an ID
        /// becomes the chain head, and later ones are appended at the tail.
        /// </summary>
        public static bool Register(ITzLocalization localizationString, out bool isBinded)
        {
            isBinded = false;

            if (localizationString.LocalizationID <= 0)
                return false;

            isBinded = true;
            ITzLocalization item = null;
            bool hashBind = false;

            if (!hashObjects.ContainsKey(localizationString.LocalizationID))
            {
                hashBind = true;
                // Links are cleared because the object may still carry pointers from an earlier
                // chain.
                localizationString.LinkPrev = null;
                localizationString.LinkNext = null;
                hashObjects.TryAdd(localizationString.LocalizationID, localizationString);
            }
            else
            {
                item = hashObjects[localizationString.LocalizationID];
                // Walks to the last object of the chain, returning false if it meets
                // localizationString on the way.
                while (item.LinkNext != null)
                {
                    if (item == localizationString)
                        return false;
                    item = item.LinkNext;
                }

                item.LinkNext = localizationString;
                localizationString.LinkPrev = item;
                localizationString.LinkNext = null;
            }

            // Objects registered before any Load keep their construction text until Load localizes
            // them.
            if (CurrentLanguage != null)
            {
                LocalizeString(localizationString.LocalizationID);
            }

            var localization = GetLocalization(localizationString.LocalizationID);
            if (hashBind)
            {
                OnRegisteredString(localization);
            }

            OnRegisteredObject(localizationString);

            return true;
        }

        /// <summary>
        /// Finds localizationString in its ID's chain by reference and unlinks it. Only the
        /// object's position decides how the chain and the hashObjects head are repaired. Returns
        /// false for IDs of 0 or less, and for objects not found in the chain.
        /// </summary>
        public static bool Unregister(ITzLocalization localizationString, out bool isBinded)
        {
            isBinded = false;
            int stringID = localizationString.LocalizationID;
            bool isFind = false;

            if (stringID <= 0)
                return false;

            bool hashRemove = false;

            ITzLocalization item = null;
            hashObjects.TryGetValue(stringID, out item);
            while (item != null)
            {
                if (item == localizationString)
                {
                    isFind = true;
                    break;
                }

                item = item.LinkNext;
            }
            if (!isFind) return false;

            // Four cases: the sole object removes the key, the tail is cut off, the head promotes
            // its successor to head, and a middle object is spliced out. For example, removing B
            // from A↔B↔C leaves A↔C.
            if ((item.LinkPrev == null) && (item.LinkNext == null))
            {
                ITzLocalization value;
                hashObjects.TryRemove(stringID, out value);
                hashRemove = true;
            }
            else if ((item.LinkPrev != null) && (item.LinkNext == null))
            {
                item.LinkPrev.LinkNext = null;
            }
            else if ((item.LinkPrev == null) && (item.LinkNext != null))
            {
                item.LinkNext.LinkPrev = null;
                hashObjects[stringID] = item.LinkNext;
            }
            else
            {
                item.LinkPrev.LinkNext = item.LinkNext;
                item.LinkNext.LinkPrev = item.LinkPrev;
            }

            localizationString.LinkPrev = null;
            localizationString.LinkNext = null;

            // Read after unlinking. The localizer still has the string even when the ID has no
            // objects left.
            var localization = GetLocalization(stringID);
            if (hashRemove)
            {
                OnUnregisteredString(localization);
            }

            OnUnregisteredObject(item);

            return true;
        }

        public static bool Load(string language)
        {
            // Converts the language name to its numeric ID through TzTypesSettings before loading.
            return Load(TzTypesSettings.GetLocLanguageID(language));
        }

        public static void Refresh()
        {
            // Load() with its default of -1 reloads the current language. The bool result is not
            // observed.
            Task.Factory.StartNew(() => Load(),
                CancellationToken.None,
                TaskCreationOptions.None,
                taskScheduler);
        }

        /// <summary>
        /// Rebuilds the language list and re-localizes with the requested language. -1 means keep
        /// the current one. When nothing matches, it retries once with language ID 1 and returns
        /// false if that also fails. Any exception yields false.
        /// </summary>
        public static bool Load(int locLanguageFID = -1)
        {
            // от имени потока, вызвавшего загрузку локализации, будет создаваться TaskScheduler
            // это нужно, чтобы быть уверенным в том, что клиенты узнают о загрузке локализации в нужном
            // потоке, и то, что в обработчике этого события (например, обновление локализации), не 
            // нужно будет повторно вызывать "Invoke"
            if ( SynchronizationContext.Current != null)
                taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            // Serializes concurrent loads. The fallback call Load(1) re-enters this lock on the
            // same thread, which Monitor allows.
            lock (syncObj)
            {
                try
                {
                    if (locLanguageFID == -1)
                    {
                        // With no current language, the ID stays -1, matches nothing, and the
                        // method falls through to the Load(1) retry.
                        locLanguageFID = CurrentLanguage?.languageID ?? -1;
                    }
                    // CurrentLanguage is null until a match is found below, so a Register running
                    // meanwhile will not localize immediately.
                    m_currentLanguage = null;
                    m_languages.Clear();
                    foreach (var lang in LocLanguage.Languages)
                    {
                        var language = new TzLocalizationLanguage(lang.id, lang.name, lang.version);
                        Languages.Add(language);
                        if (lang.id == locLanguageFID)
                        {
                            m_currentLanguage = language;
                            // The localizer's language is switched before the events fire, so
                            // handlers of BeginLocalization already see the new language.
                            m_obbenixLocalizer.LocLanguageID = CurrentLanguage.languageID;
                            OnBeginLocalization(EventArgs.Empty);

                            // LocalizeString walks a whole chain, so an ID with several objects is
                            // processed once per object.
                            foreach (var item in RegisteredObjects)
                                LocalizeString(item.LocalizationID);

                            OnEndLocalization(EventArgs.Empty);
                        }
                    }

                    if (m_currentLanguage != null)
                    {
                        return true;
                    }
                    else
                    {
                        // For example, requesting a language ID that LocLanguage.Languages lacks
                        // leads to one Load(1). If ID 1 is missing too, the method returns false.
                        if (locLanguageFID != 1)
                            return Load(1);
                        else
                            return false;
                    }
                }
                catch (Exception)
                {
                    // An exception can leave m_languages partly filled and CurrentLanguage null.
                    return false;
                }
            }
        }



        /// <summary>
        /// Values marked with TzLocTextEnum are replaced by their localized enum text. All other
        /// values pass through unchanged to String.Format.
        /// </summary>
        public static string Format(string str, params object[] values)
        {
            var _values = new ArrayList();
            foreach (var v in values)
            {
                if (v is TzLocTextEnum)   // подмена локализуемого enum на строку
                    _values.Add(GetEnumText((Enum)v));
                else
                    _values.Add(v);
            }
            return String.Format(str, _values.ToArray());
        }

        /// <summary>Text zur ID ohne Vorgabetext (leer, wenn die ID keinen Text hat)</summary>
        public static string CreateText(int contextId)
        {
            return CreateText(contextId, string.Empty);
        }

        public static string CreateText(int contextId, string defUserVal, params object[] args)
        {
            // withEmpty true makes an unknown ID return null, so the default text below is used.
            var str = TzLocalization.GetLocalization(contextId, true);
            // ohne Text der ID der Vorgabetext; fehlt auch er (Text eines neuen ToolStripItem ist unter Mono null): leer
            var text = (str == null) ? defUserVal : str.Text;
            return TzFormat.CreateText(text ?? string.Empty, args);
        }

        /// <summary>
        /// When the stored tooltip is empty, GetLocalization has already filled it with the text,
        /// so a known ID always yields something.
        /// </summary>
        public static string CreateToolTipText(int stringID, string defaultText, params object[] values)
        {
            var str = TzLocalization.GetLocalization(stringID, true);
            var text = (str == null) ? defaultText : str.ToolTipText;
            return TzFormat.CreateText(text, values);
        }

        public static string GetEnumText(Enum enumItem, bool autoLocalize = false)
        {
            bool localizable;
            return GetEnumText(enumItem, out localizable, autoLocalize);
        }

        public static string GetEnumText(Enum enumItem, out bool localizable, bool autoLocalize = false)
        {
            string toolTip;
            return GetEnumText(enumItem, out toolTip, out localizable, autoLocalize);
        }

        /// <summary>
        /// toolTip starts as the enum name. Without the attribute, the result is the name itself,
        /// or Localize(name) when autoLocalize is set. With LocalizationID 0, the key is attr.ID,
        /// otherwise attr.Text, otherwise attr.Prefix + attr.Text. For example, Prefix "Color_"
        /// with Text "Red" looks up "Color_Red" and falls back to "Red". A non-zero LocalizationID
        /// goes through the numeric lookups.
        /// </summary>
        public static string GetEnumText(Enum enumItem, out string toolTip, out bool localizable, bool autoLocalize = false)
        {
            localizable = false;
            toolTip = enumItem.ToString();
            var attr = TzAttributProvider.GetLocalizationAttribute(enumItem);
            if (attr == null)
            {
                if (autoLocalize)
                {
                    return Localize(enumItem.ToString());
                }
                else
                {
                    return enumItem.ToString();
                }
            }
            else
            {
                localizable = true;
                if (attr.LocalizationID == 0)
                {
                    if (attr.ID != null)
                    {
                        var loc = LocalizeWithTooltip(attr.ID, attr.Text);
                        toolTip = loc.tooltip;
                        return loc.text;
                    }
                    else if (attr.Prefix == null)
                    {
                        var loc = LocalizeWithTooltip(attr.Text);
                        toolTip = loc.tooltip;
                        return loc.text;
                    }
                    else
                    {
                        var loc = LocalizeWithTooltip(attr.Prefix + attr.Text, attr.Text);
                        toolTip = loc.tooltip;
                        return loc.text;
                    }
                }
                else
                {
                    toolTip = TzLocalization.CreateToolTipText(attr.LocalizationID, attr.ToolTip);
                    return TzLocalization.CreateText(attr.LocalizationID, attr.Text);
                }
            }
        }

        private static TzLocalizationLanguage FindLanguageByID(int languageID)
        {
            // Linear search by languageID. Returns null when the language is absent.
            return Languages.Find(delegate (TzLocalizationLanguage l) { return l.languageID == languageID; });
        }

        private static bool LocalizationContains(ITzLocalization obj, Point ScreenPoint)
        {
            // Bounds are compared with a screen point, so LocalizationBounds is expected in screen
            // coordinates.
            return obj.LocalizationBounds.Contains(ScreenPoint);
        }

        private static void OnBeginLocalization(EventArgs args)
        {
            if (BeginLocalization != null)
                BeginLocalization(null, args);
        }

        /// <summary>
        /// Subscribers run first, then every recorded component is localized again with its stored
        /// ID passed as defaultText.
        /// </summary>
        private static void OnEndLocalization(EventArgs args)
        {
            if (EndLocalization != null)
                EndLocalization(null, args);

            // Keys are copied, so components disposed during the loop cannot break it. TryGetValue
            // skips those already removed.
            foreach (var component in dictComponents.Keys.ToList())
            {
                string id;
                if (dictComponents.TryGetValue(component, out id))
                    Localize(component, id, null);
            }
            
        }

        private static void OnRegisteredString(TzLocalizationInfo localization)
        {
            if (RegisteredString != null)
                RegisteredString(localization);
        }

        private static void OnUnregisteredString(TzLocalizationInfo localization)
        {
            if (UnregisteredString != null)
                UnregisteredString(localization);
        }

        private static void OnRegisteredObject(ITzLocalization obj)
        {
            if (RegisteredObject != null)
                RegisteredObject(obj);
        }

        private static void OnUnregisteredObject(ITzLocalization obj)
        {
            if (UnregisteredObject != null)
                UnregisteredObject(obj);
        }

        private static void OnLocalizationStringChanged(TzLocalizationInfo localization)
        {
            if (LocalizationStringChanged != null)
                LocalizationStringChanged(localization);
        }

        private static void OnSelectedLocalization(ITzLocalization localizationObject)
        {
            if (SelectedLocalization != null)
                SelectedLocalization(localizationObject);
        }


        public static string GetLicenseLocalizationXML()
        {
            // Exports only strings whose IDs fall in this fixed inclusive range, without the
            // language table.
            return ExportLocalizations(false, 286601, 286766).GetXml();
        }

        /// <summary>
        /// Collects the localizer's strings with stringFID between the bounds, inclusive and in
        /// ascending order, into a Localization table. When exportAll is set, it adds a second
        /// table with the current language's ID and name.
        /// </summary>
        private static DataSet ExportLocalizations(bool exportAll, int startStringID, int stopStringID)
        {
            var dataSet = new DataSet("Localization");
            var locStringTable = new TzDataTable(TzTable.Localization);
            var strings = m_obbenixLocalizer.Strings
                .Where(s => ((s.stringFID >= startStringID) && (s.stringFID <= stopStringID)))
                .OrderBy(s => s.stringFID);

            foreach (var str in strings)
            {
                var row = locStringTable.NewRow();
                row[TzLocalizationFilter.stringID].Value = str.stringFID;
                row[TzLocalizationFilter.text].Value = str.text;
                row[TzLocalizationFilter.tooltip].Value = str.tooltip;
                locStringTable.Rows.Add(row);
            }
            dataSet.Tables.Add(locStringTable.Export(TzFilter.EmptyFilter | TzLocalizationFilter.stringID | TzLocalizationFilter.text | TzLocalizationFilter.tooltip));

            if (exportAll)
            {
                var locLanguageTable = new TzDataTable(TzTable.LocLanguage);
                var locLanguageRow = locLanguageTable.NewRow();
                locLanguageRow[TzLocLanguageFilter.locLanguageID].Value = m_obbenixLocalizer.LocLanguage.id;
                locLanguageRow[TzLocLanguageFilter.name].Value = m_obbenixLocalizer.LocLanguage.name;
                locLanguageTable.Rows.Add(locLanguageRow);
                dataSet.Tables.Add(locLanguageTable.Export(TzFilter.EmptyFilter | TzLocLanguageFilter.locLanguageID | TzLocLanguageFilter.name));
            }
            return dataSet;
        }

        /// <summary>
        /// Looks the string up by its ID in decimal form. An unknown ID returns null when withEmpty
        /// is set, otherwise an entry with StringID -1 and empty texts. An empty tooltip is
        /// replaced by the text.
        /// </summary>
        public static TzLocalizationInfo GetLocalization(int stringID, bool withEmpty)
        {
            var str = m_obbenixLocalizer[stringID.ToString()];
            if (str == null)
            {
                if (!withEmpty)
                    return new TzLocalizationInfo(-1, "", "");
                else
                    return null;
            }
            else
            {
                var tooltip = (String.IsNullOrEmpty(str.tooltip)) ? str.text : str.tooltip;
                return new TzLocalizationInfo(stringID, str.text, tooltip);
            }
        }

        public static TzLocalizationInfo GetLocalization(int stringID)
        {
            return GetLocalization(stringID, false);
        }

        /// <summary>
        /// Only an existing string is changed, but the chain is re-localized either way.
        /// </summary>
        public static void SetLocalization(TzLocalizationInfo localization)
        {
            var l = m_obbenixLocalizer[localization.StringID.ToString()];
            if (l != null)
            {
                l.text = localization.Text;
                l.tooltip = localization.ToolTipText;
            }
            LocalizeString(localization.StringID);
        }

        /// <summary>
        /// Copies the chain into a list before calling Localize, so an object that unregisters
        /// inside its handler does not break the walk. Text and tooltip are run through
        /// TzFormat.CreateText without arguments. LocalizationStringChanged fires even when no
        /// object is registered under the ID.
        /// </summary>
        public static void LocalizeString(int stringID)
        {
            var str = GetLocalization(stringID);

            if (str == null)
                throw new Exception("Localization string not registered");

            List<ITzLocalization> items = new List<ITzLocalization>();

            if (hashObjects.ContainsKey(stringID))
            {
                for (var item = hashObjects[stringID]; item != null; item = item.LinkNext)
                    items.Add(item);
            }

            foreach (var item in items)
                item.Localize(TzFormat.CreateText(str.Text), TzFormat.CreateText(str.ToolTipText));

            OnLocalizationStringChanged(str);
        }

        /// <summary>
        /// Picks the first registered object whose bounds contain the mouse position, or null if
        /// none does or an exception occurs. SelectedLocalization is raised either way, and the
        /// method always returns true.
        /// </summary>
        public static bool ProcessKeyDown()
        {
            ITzLocalization lc = null;

            try
            {
                Point p = Cursor.Position;
                foreach (var obj in RegisteredObjects)
                {
                    if (LocalizationContains(obj, p))
                    {
                        lc = obj;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                lc = null;
            }

            OnSelectedLocalization(lc);

            return true;
        }


        #region TzLocalizationInfoComparer

        /// <summary>
        /// Orders entries by StringID ascending.
        /// </summary>
        internal class TzLocalizationInfoComparer : IComparer<TzLocalizationInfo>
        {
            public int Compare(TzLocalizationInfo x, TzLocalizationInfo y)
            {
                return x.StringID.CompareTo(y.StringID);
            }
        }

        static TzLocalizationInfoComparer m_comparer = new TzLocalizationInfoComparer();

        #endregion

        #region ObbenixLocalizer
        /// <summary>
        /// Shared by every lookup method in this class. Load sets its LocLanguageID, so all lookups
        /// follow the current language.
        /// </summary>
        static readonly ObbenixLocalizer m_obbenixLocalizer = new ObbenixLocalizer();
        #endregion
    }

    public class TzLocalizationInfo
    {
        public int StringID;
        public string Text;
        public string ToolTipText;
        public TzLocalizationInfo(int StringID, string Text, string ToolTipText)
        {
            this.StringID = StringID;
            this.Text = Text;
            this.ToolTipText = ToolTipText;
        }
    }

    /// <summary>
    /// Two instances are equal when their languageIDs match. The == operator treats two nulls as
    /// equal and exactly one null as unequal.
    /// </summary>
    public class TzLocalizationLanguage
    {
        public int languageID;
        public string name;
        public string version;
        public TzLocalizationLanguage(int languageID, string name, string version)
        {
            this.languageID = languageID;
            this.name = name;
            this.version = version;
        }

        public static bool operator ==(TzLocalizationLanguage language1, TzLocalizationLanguage language2)
        {
            if (((object)language1 == null) && ((object)language2 == null))
                return true;

            if (((object)language1 == null) || ((object)language2 == null))
                return false;

            return language1.Equals(language2);
        }

        public static bool operator !=(TzLocalizationLanguage language1, TzLocalizationLanguage language2)
        {
            return !(language1 == language2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            return ((TzLocalizationLanguage)obj).languageID == languageID;
        }

        public override int GetHashCode()
        {
            return name.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }
    }



    /// <summary>
    /// Four fixed languages, IDs 1 to 4, each paired with the CultureInfo of its two-letter code.
    /// The private constructor means no other instances can exist. FromCode returns null for any
    /// other ID, and Default is English.
    /// </summary>
    public class LocalizationLanguage
    {
        private LocalizationLanguage(int id, string code, string regionalCode)
        {
            Id = id;
            Code = code;
            RegionalCode = regionalCode;
            CultureInfo = CultureInfo.GetCultureInfo(Code);
        }

        public static LocalizationLanguage Default
        {
            get { return English; }
        }

        public static LocalizationLanguage FromCode(int id)
        {
            switch (id)
            {
                case 1: return English;
                case 2: return French;
				case 3: return German;
				case 4: return Italy;
				default: return null;
            }
        }

        public static LocalizationLanguage English { get; } = new LocalizationLanguage(1, "en", "en-US");
        public static LocalizationLanguage French { get; } = new LocalizationLanguage(2, "fr", "fr-CH");
        public static LocalizationLanguage German { get; } = new LocalizationLanguage(3, "de", "de-CH");
        public static LocalizationLanguage Italy { get; } = new LocalizationLanguage(4, "it", "it-CH");
        public CultureInfo CultureInfo { get; }
        public int Id { get; }
        public string Code { get; }
        public string RegionalCode { get; }
    }

    /// <summary>
    /// A localizable text that registers itself under its ID on construction. It receives
    /// translations through Localize and forwards them to LocalizeString handlers, on the context's
    /// thread when one is given.
    /// </summary>
    public class TzLocalizationString : ITzLocalization, IDisposable
    {
        private Rectangle m_localizationBounds = Rectangle.Empty;
        protected string m_text = String.Empty;
        private string m_toolTipText = String.Empty;
        private ITzLocalization m_linkPrev;
        private ITzLocalization m_linkNext;
        private int m_localizationID;
        private readonly object _syncRoot = new object();
        /// <summary>
        /// Set through Register's out parameter, and cleared through Unregister's. Localize ignores
        /// calls while it is false.
        /// </summary>
        private bool isBinded;
        private ISynchronizeInvoke context;

        #region Events

        public event TzLocalizeStringEventHandler LocalizeString;
        public event TzLocalizeStringEventHandler UpdateBoundsRequired;
        public event EventHandler TextChanged;
        #endregion

        #region Methods

        private void Init()
        {
            Bind();
        }

        private void Done()
        {
            Unbind();
        }

        private void OnLocalizeString(object sender, TzLocalizeEventArgs args)
        {
            if (LocalizeString != null)
                LocalizeString(sender, args);
        }

        protected void OnTextChanged(EventArgs args)
        {
            if (TextChanged != null)
                TextChanged(this, args);
        }

        /// <summary>
        /// Handlers may write Bounds into args. Without handlers, the previous bounds are stored
        /// back unchanged.
        /// </summary>
        private void OnUpdateBoundsRequired(TzLocalizeEventArgs args)
        {
            if (args == null)
            {
                args = new TzLocalizeEventArgs(Text, ToolTipText);
                args.Bounds = m_localizationBounds;
            }
            if (UpdateBoundsRequired != null)
                UpdateBoundsRequired(this, args);

            m_localizationBounds = args.Bounds;
        }

        #endregion

        #region Constructors
        /// <summary>
        /// The ID stays 0, so Register refuses it and the object stays unbound until LocalizationID
        /// is set to a positive value.
        /// </summary>
        public TzLocalizationString(string text)
        {
            Text = text;
            Init();
        }

        /// <summary>
        /// Text is assigned before Init, so the construction text is in place before Register may
        /// overwrite it with a translation.
        /// </summary>
        public TzLocalizationString(int id, string text, ISynchronizeInvoke context = null)
        {
            m_localizationID = id;
            Text = text;
            this.context = context;
            Init();
        }

        #endregion
        #region Dispose method
        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                Done();
            }
        }

        public object Tag;
        public override string ToString() { return Text; }
        #endregion

        #region Interface ITzLocalization
        public ITzLocalization LinkPrev
        {
            get { return m_linkPrev; }
            set { m_linkPrev = value; }
        }

        public ITzLocalization LinkNext
        {
            get { return m_linkNext; }
            set { m_linkNext = value; }
        }

        /// <summary>
        /// Setting the ID moves the object out of its old chain and into the new one. Localization
        /// is pushed immediately if a language is loaded.
        /// </summary>
        public int LocalizationID
        {
            get { return m_localizationID; }
            set
            {
                Unbind();
                m_localizationID = value;
                Bind();
            }
        }


        public virtual string Text
        {
            get { return m_text; }
            set
            {
                m_text = value;
                OnTextChanged(EventArgs.Empty);
            }
        }

        public string ToolTipText
        {
            get { return m_toolTipText; }
            set { m_toolTipText = value; }
        }

        /// <summary>
        /// Each read raises UpdateBoundsRequired, so handlers can report the current on-screen
        /// position.
        /// </summary>
        public Rectangle LocalizationBounds
        {
            get
            {
                OnUpdateBoundsRequired(null);
                return m_localizationBounds;
            }
        }

        /// <summary>
        /// Text and tooltip are stored first, then handlers are raised. With a context that
        /// requires invoking, the call is marshalled synchronously. A disposed context disposes
        /// this object, which unbinds it. Other exceptions are logged instead of propagated.
        /// </summary>
        public void Localize(string Text, string ToolTipText)
        {
            if (!isBinded)
                return;

            this.Text = Text;
            this.ToolTipText = ToolTipText;
            var handler = new TzLocalizeStringEventHandler(OnLocalizeString);
            try
            {
                if (context != null && context.InvokeRequired)
                {
                    try
                    {
                        context.Invoke(handler, new object[] { this, new TzLocalizeEventArgs(Text, ToolTipText) });
                    }
                    catch (ObjectDisposedException)
                    {
                        Dispose();
                    }
                    return;
                }
                handler(this, new TzLocalizeEventArgs(Text, ToolTipText));
                return;
            }
            catch (Exception exception)
            {
                TzTypesSettings.LogException("TzLocalizationString.Localize", exception);
            }

        }

        public void Bind()
        {
            if (isBinded)
                return;

            // isBinded receives Register's out value, so it is true whenever the ID is positive,
            // even when Register returns false.
            if (TzLocalization.Register(this, out isBinded))
            {
                isBinded = true;
                // Ties the registration to the context control, so the object leaves its chain
                // when the control is disposed.
                if (context is Control)
                    (context as Control).Disposed += delegate (object s, EventArgs e) { this.Unbind(); };

            }
        }

        public void Unbind()
        {
            if (!isBinded)
                return;

            TzLocalization.Unregister(this, out isBinded);
        }

        /// <summary>
        /// Unbinding is the only cleanup. SuppressFinalize runs first, although no finalizer is
        /// declared.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }
        #endregion
    }

    public class TzLocalizeEventArgs : EventArgs
    {
        private Rectangle m_bounds;

        public readonly string Text;
        public readonly string ToolTipText;

        /// <summary>
        /// Writable so UpdateBoundsRequired handlers can report the bounds back to the sender.
        /// </summary>
        public Rectangle Bounds
        {
            get { return m_bounds; }
            set { m_bounds = value; }
        }

        public TzLocalizeEventArgs(string Text, string ToolTipText)
        {
            this.Text = Text;
            this.ToolTipText = ToolTipText;
        }
    }

    /// <summary>
    /// Uses a fixed string ID with a template whose placeholders take the build and the version.
    /// </summary>
    public class TzLocalizationVersionString : TzLocalizationString
    {
        public TzLocalizationVersionString()
            : base(250002, "Version {1}, build {0}", null)
        {
        }

        public override string Text
        {
            get { return m_text; }
            // Every assignment, including the one in the base constructor and later translations,
            // is rebuilt from SetupKind and the template. The template is formatted with the file
            // version and "11.2", and the process bitness is appended.
            set
            {
                m_text = TzTypesSettings.SetupKind + " " + TzFormat.CreateText(value, TzUtils.GetFileVersion(), "11.2") + " " + (Environment.Is64BitProcess ? "(x64)" : "(x86)");
                OnTextChanged(EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Marks enum fields with a default text and whether they are localized at all.
    /// </summary>
    public class TzLocalizationStringAttribute : Attribute
    {
        public readonly string text;
        public readonly bool localizable = true;

        public TzLocalizationStringAttribute(string text, bool localizable = true)
        {
            this.text = text;
            this.localizable = localizable;
        }

        /// <summary>
        /// T must be an enum type, or Enum.GetValues throws ArgumentException. The texts are looked
        /// up and then dropped.
        /// </summary>
        public static void Localize<T>()
        {
            foreach (var aggregateValue in Enum.GetValues(typeof(T)))
            {
                TzLocalizationStringHelper.Localize((Enum)aggregateValue);
            }
        }
    }

    public static class TzLocalizationStringHelper
    {
        /// <summary>
        /// A value marked not localizable yields an empty string. Otherwise the key is
        /// "&lt;EnumType&gt;_&lt;value&gt;", with the attribute text as the default. For example,
        /// value Circle of enum Shape looks up "Shape_Circle".
        /// </summary>
        public static string Localize(this Enum cnumValue)
        {
            var attr = TzAttributProvider.GetAttribute<TzLocalizationStringAttribute>(cnumValue);
            if (attr.localizable == false)
            {
                return string.Empty;
            }

            var enumName = cnumValue.GetType().Name;
            var cnumText = attr.text;
            return TzLocalization.LocalizeDef($"{enumName}_{cnumValue}", cnumText);
        }
    }


}
