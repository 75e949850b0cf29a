/*
 * Template settings objects. Each keeps its configuration as a serialized body string through
 * TzConfigManager. Name and Description changes raise cancelable PropertyChanged events unless the
 * event locker is locked, and Restore locks it while deserializing. CopyTo moves properties marked
 * with TzCopyProperty between instances, and the comparer sorts default templates ahead of others.
 */
using System;
using System.ComponentModel;
using IxtaVik;

namespace TelbeNix
{
    public class TzTemplateSettingsComparer : System.Collections.IComparer
    {
        // implementation of IComparer.compare

        public int Compare(object _x, object _y)
        {
            // Casting fails with InvalidCastException for other types, and a null argument throws
            // NullReferenceException at IsDefault.
            TzTemplateSettings x = (TzTemplateSettings)_x;
            TzTemplateSettings y = (TzTemplateSettings)_y;
            // String.Compare is culture-sensitive and orders a null name before any string.
            if (!x.IsDefault && !y.IsDefault)
                return String.Compare(x.Name, y.Name);
            if (x.IsDefault && !y.IsDefault)
                return -1;
            if (!x.IsDefault && y.IsDefault)
                return 1;
            // Both are defaults here, so SystemIndex decides, and Name breaks ties. For example,
            // index 2 against index 1 returns 1, placing y first.
            int index1 = x.SystemIndex;
            int index2 = y.SystemIndex;
            if (index1 == index2)
                return String.Compare(x.Name, y.Name);
            return index1.CompareTo(index2);
        }
    }

    /// <summary>
    /// Marker read by CopyTo on the destination property. Only destination properties carrying it
    /// receive values.
    /// </summary>
    public class TzCopyPropertyAttribute : Attribute
    {
    }

    #region TzTemplateSettings

    /// <summary>
    /// Describes a pending property change for PropertyChanged handlers. Setting Cancel to true
    /// makes CheckEvent return false, and the setter then leaves the old value.
    /// </summary>
    public class TzTemplateSettingsEventArgs
    {
        public readonly TzTemplateSettings Sender;
        public readonly System.Reflection.PropertyInfo Property;
        public readonly object OldValue;
        public readonly object NewValue;
        public TzTemplateSettingsEventArgs(TzTemplateSettings sender, System.Reflection.PropertyInfo property, object oldValue, object newValue)
        {
            this.Sender = sender;
            this.Property = property;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }
        private bool canceled;
        public bool Cancel
        {
            get { return canceled; }
            set { canceled = value; }
        }
        public void ChangeValue()
        {
            ChangeValue(Sender);
        }
        public void ChangeValue(TzTemplateSettings settings)
        {
            // Looks the property up by name on the target's runtime type; if that type lacks it,
            // GetProperty returns null and the call throws.
            settings.GetType().GetProperty(this.Property.Name).SetValue(settings, this.NewValue, null);
        }
    }

    /// <summary>
    /// Template Settings Items.
    /// </summary>
    [TzCustomConfigClass]
    public class TzTemplateSettingsItems<T> : TzConfigItems<T>
    {
        public override string Name
        {
            get
            {
                return "TzTemplateSettingsItems";
            }
        }


        /// <summary>
        /// GUID of the default template, stored as a config item; it is Guid.Empty until assigned.
        /// </summary>
        [TzConfigItem()]
        public Guid Default
        {
            get { return _default; }
            set { _default = value; }
        }


        private Guid _default = Guid.Empty;
    }

    [TzCustomConfigClass("Root")]
    public class TzTemplateSettings : ICloneable
    {
        /// <summary>
        /// When true, isModified always reads true, whatever was stored in _isModified.
        /// </summary>
        public bool isVirtual;


        public bool isModified
        {
            get { return isVirtual ? true : _isModified; }
            set { _isModified = value; }
        }
        public bool _isModified = false;
        /// <summary>
        /// A fresh GUID per instance, replaced by FillData, the GUID setter or Clone.
        /// </summary>
        private Guid guid = Guid.NewGuid();
        
        public event TzTemplateSettingsEventHandler PropertyChanged;

        public readonly string Root = "Body";

        public TzTemplateSettings()
        {

        }
        /// <summary>
        /// The fields are set directly, so no PropertyChanged event is raised. Init is a virtual
        /// call from the constructor, so an override runs before the derived constructor body. The
        /// parameterless constructor does not call Init.
        /// </summary>
        public TzTemplateSettings(string name, string description)
        {
            this.name = name;
            this.description = description;
            this.Init();
        }
        /// <summary>
        /// Serialized configuration text; Save writes it, and Load and Restore read it.
        /// </summary>
        public string body = string.Empty;

        #region Config properties

        public void Load()
        {
            // Deserializes at most once per isLoaded cycle. An empty body is skipped and leaves
            // isLoaded false.
            if (!string.IsNullOrEmpty(body) && !isLoaded)
            {
                Restore();
                isLoaded = true;
            }
        }

        public string Save()
        {
            // Serializes the whole object, keeps the text in body and returns it.
            return body = TzConfigManager.Serialize(this);
        }

        public void Restore()
        {
            // Events are locked so that setters called during deserialization do not raise
            // PropertyChanged.
            Lock();
            TzConfigManager.Deserialize(this, body);
            Unlock();
        }
        private bool isLoaded;

        
        protected virtual void Init() { }
        #endregion

        /// <summary>
        ///  Fill all props from DataRow
        /// </summary>
        /// <param name="row"></param>
        public void FillData(TzDataRow row)
        {
            // Clearing isLoaded forces Load to deserialize the new body even if the object was
            // loaded before.
            isLoaded = false;
            body = row[TzTemplateSettingsFilter.body].StringValue;
            Load();
            // The GUID and name are set after Load, so the row's values override those
            // deserialized from body. The name goes to the field, so no event is raised.
            guid = row.Guid;
            name = row[TzTemplateSettingsFilter.name].StringValue;
        }

        #region Event Locker

        TzEventLocker lockEvents = new TzEventLocker(true, null);
        /// <summary>
        /// Obtains an event locker. The object blocks events until destructor is called.  
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public TzEventLocker EventLocker
        {
            get { return lockEvents; }
        }
        [Browsable(false)]
        public bool Locked
        {
            get { return lockEvents.Locked; }
        }
        [Browsable(false)]
        public bool Unlocked
        {
            get { return lockEvents.Unlocked; }
        }


        #endregion

        #region Base properties
        [TzConfigItem()]
        [Browsable(false)]
        public Guid GUID
        {
            get { return guid; }
            set { guid = value; }
        }

        private string name = "Settings";
        private string description = string.Empty;

        /// <summary>
        /// The comparer uses this index only when ordering two default templates.
        /// </summary>
        [TzConfigItem()]
        [Browsable(false)]
        [Description("System Index. Required for sorting")]
        [Category("Main")]
        public int SystemIndex
        {
            get { return systemIndex; }
            set { systemIndex = value; }
        }

        [TzConfigItem()]
        [Description("Name of Template")]
        [Category("Main")]
        public string Name
        {
            get { return name; }
            set
            {
                // The value is stored only when CheckEvent allows it; when locked, unchanged or
                // without subscribers, it always allows it.
                if (CheckEvent(name, value, "Name"))
                    name = value;
            }
        }
        [TzConfigItem()]
        [Description("Description of Template")]
        [Category("Main")]
        public string Description
        {
            get { return description; }
            set
            {
                if (CheckEvent(description, value, "Description"))
                    description = value;
            }
        }

        private int systemIndex;


        /// <summary>
        /// In this class, only this property carries TzCopyProperty, so CopyTo transfers it.
        /// </summary>
        [TzConfigItem]
        [TzCopyProperty]
        [Description("Skip Wizard Flag")]
        [Category("Main")]
        public bool IsSkipWizard
        {
            get
            {
                return isSkipWizard;
            }
            set
            {
                isSkipWizard = value;
            }
        }

        #endregion
        /// <summary>
        /// Always false here, and the setter discards its value.
        /// </summary>
        public virtual bool IsBeam
        {
            get
            {
                return false;
            }
            set
            {

            }
        }
        public bool isShowed;

        private bool isSkipWizard;


        #region Virtual functions

        public void Lock()
        {
            lockEvents.Lock();
        }
        public void Unlock()
        {
            lockEvents.Unlock();
        }

        public override string ToString()
        {
            return this.GetLocalizeName();
        }
        #endregion

        #region Helper function

        protected bool CheckEvent(object oldValue, object newValue, string propertyName)
        {
            bool ret = true;
            // Short-circuit order matters: oldValue.Equals is reached only while unlocked, and
            // then oldValue must be non-null.
            if (lockEvents.Unlocked && !oldValue.Equals(newValue) && PropertyChanged != null)
            {
                // Locking around the handler stops setters called inside it from raising nested
                // events.
                lockEvents.Lock();
                System.Reflection.PropertyInfo info = this.GetType().GetProperty((propertyName));
                // If no property of that name exists, no event is raised and the change is
                // allowed.
                if (info != null)
                {
                    TzTemplateSettingsEventArgs args = new TzTemplateSettingsEventArgs(this, info, oldValue, newValue);
                    PropertyChanged(this, args);
                    // For example, with Name "A" set to "B" and a handler that sets Cancel, this
                    // returns false and Name stays "A".
                    ret = !args.Cancel;
                }
                lockEvents.Unlock();
            }
            return ret;
        }
        public void CopyTo(TzTemplateSettings settings)
        {
            System.Reflection.PropertyInfo[] props = this.GetType().GetProperties();
            System.Reflection.PropertyInfo[] settingProps = settings.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo srcInfo in props)
            {

                // Matching is by name against the destination's runtime type, so source and
                // destination can be different template classes.
                System.Reflection.PropertyInfo destInfo = settings.GetType().GetProperty(srcInfo.Name);
                if (destInfo == null)
                    continue;
                object[] attribs = destInfo.GetCustomAttributes(typeof(TzCopyPropertyAttribute), false);

                if (attribs.Length > 0)
                {
                    try
                    {
                        // Null source values are skipped. Any exception from reading or writing,
                        // such as a destination without a setter, is swallowed for that property
                        // only.
                        object value = srcInfo.GetValue(this, null);
                        if (value != null)
                            destInfo.SetValue(settings, value, null);
                    }
                    catch { }
                }
            }
        }
        #endregion

        /// <summary>
        /// When set, these delegates replace Name and Description in GetLocalizeName and
        /// GetLocalizeDescription, and so also in ToString.
        /// </summary>
        public TzTemplateSettingsNameEventHandler LocalizeName;
        public TzTemplateSettingsNameEventHandler LocalizeDescription;

        public string GetLocalizeName()
        {
            if (LocalizeName != null)
            {
                return LocalizeName(this);
            }
            return Name;
        }
        public string GetLocalizeDescription()
        {
            if (LocalizeDescription != null)
            {
                return LocalizeDescription(this);
            }
            return Description;
        }

        protected string LocalizeDefaultName(TzTemplateSettings settings)
        {
            // Ignores its argument and returns the localized "Default" text wrapped in angle
            // brackets.
            return string.Format("< {0} >", TzLocalization.CreateText(157515, "Default"));
        }


        protected string LocalizeDefaultDescription(TzTemplateSettings settings)
        {
            return TzLocalization.CreateText(157516, "Use Default Template");
        }

        public bool IsDefault
        {
            get
            {
                // Guid.ToString produces the lowercase hyphenated form, so DefaultGUID only
                // matches if it is written in that form.
                return this.GUID.ToString() == TzTypesSettings.DefaultGUID;
            }
        }

        public virtual bool IsClientDependent()
        {
            return false;
        }
        #region ICloneable Members

        public object Clone()
        {
            // MemberwiseClone is shallow, so reference fields such as the event locker object are
            // shared with the original.
            TzTemplateSettings res = MemberwiseClone() as TzTemplateSettings;
            // Clearing the delegates and the event stops the copy from calling the original's
            // handlers.
            res.LocalizeName = null;
            res.LocalizeDescription = null;
            res.PropertyChanged = null;
            // A new GUID gives the copy its own identity, so it is never treated as the default
            // template.
            res.GUID = Guid.NewGuid();
            return res;
        }

        #endregion
    }
    #endregion

}
