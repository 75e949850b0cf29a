/*
 * Holds one license: its info fields, status and error list, plus tables of group and item objects
 * that answer licensing queries. Init fills the tables with one object per group-type and
 * item-type enum value and links each back to this instance. It then loads the license, either by
 * replaying the last XML given to FromXmlString or through TzLicenseServer.InitLicense. Setting
 * ProtectResult to anything but OK forces demo status, and IsLicensed grants everything while the
 * status is OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace IxtaVik
{
    [TzCustomConfigClass]
    public sealed class TzLicenseInstance
    {
        private const string xmlRootName = "ObbenixLicense";

        public TzLicenseType LicenseType { get; set; }
       
        public int MobilityExpieredDays { get; set; } = -1;

        public TzErrorManager ErrorManager { get; private set; } = new TzErrorManager();

        public string LicenseFilePath { get; } = string.Empty;

        public string NativeInstallCode { get; set; } = string.Empty;

        /// <summary>
        /// A non-blank file path marks a group license; GroupName is then the file name without
        /// extension, e.g. "dir/Sales.lic" gives "Sales".
        /// </summary>
        public bool IsGroupLicense
        {
            get { return LicenseFilePath.Trim() != string.Empty; }
        }

        public string GroupName
        {
            get { return Path.GetFileNameWithoutExtension(Path.GetFileName(LicenseFilePath)).Trim(); }
        }
     
        /// <summary>
        /// Groups are keyed by TzLicenseGroupType, items by TzLicenseItemType, and m_allItemsHash
        /// holds both; keys from the two enums never collide because enum equality includes the
        /// type.
        /// </summary>
        Hashtable m_groupHash = new Hashtable();
        Hashtable m_itemHash = new Hashtable();
        Hashtable m_allItemsHash = new Hashtable();
        readonly object syncHash = new object();

        /// <summary>
        /// Returns the live table rather than a copy; GetAllLicenseItemsValues gives a snapshot
        /// instead.
        /// </summary>
        public Hashtable Groups
        {
            get
            {
                lock (syncHash)
                    return m_groupHash;

            }
        }

        [TzConfigItem]
        public Hashtable AllLicenseItems
        {
            get
            {
                lock (syncHash)
                    return m_allItemsHash;
            }
        }

        /// <summary>
        /// Builds a new list under the lock, so a later Init does not change the returned list.
        /// </summary>
        public List<ITzServerLicenseItem> GetAllLicenseItemsValues()
        {
            lock (syncHash)
                return m_allItemsHash.Values.Cast<ITzServerLicenseItem>().ToList();
        }

        [TzConfigItem]
        public TzLicenseStatus Status { get; set; }

        #region License Info

        [TzConfigItem]
        public string Company { get; set; } = string.Empty;
        [TzConfigItem]
        public DateTime LicenseDate { get; set; } = DateTime.Now;
        [TzConfigItem]
        public DateTime ExpirationDate { get; set; } = DateTime.Now;
        [TzConfigItem]
        public string InstallCode { get; set; } = string.Empty;
        [TzConfigItem]
        public string LicenseCode { get; set; } = string.Empty;
        [TzConfigItem]
        public string Email { get; set; } = string.Empty;
        /// <summary>Version des SQL-Servers der Instanz (Support-Anfrage, TzForm_ZendeskRequest).</summary>
        [TzConfigItem]
        public string SqlServerVersion { get; set; } = string.Empty;

        #endregion License Info

        [TzConfigItem]
        public int ExpireDays { get; set; }
        [TzConfigItem]
        public bool IsExpired { get; set; }
        [TzConfigItem]
        public TzLicenseAction LicenseAction { get; set; }
        [TzConfigItem]
        public TzLicenseRole LicenseRole { get; set; }
        [TzConfigItem]
        public bool IsForcedDemo { get; set; }
        public TzLicenseInstance(bool isMain, string licenseFilePath) : this(licenseFilePath)
        {
        }

        /// <summary>
        /// The path is set before Init because Init hands it to TzLicenseServer.InitLicense.
        /// </summary>
        public TzLicenseInstance(string licenseFilePath)
        {
            LicenseFilePath = licenseFilePath;
            Init();
        }

        void Init()
        {
            lock (syncHash)
            {
                m_groupHash.Clear();
                m_itemHash.Clear();
                m_allItemsHash.Clear();

                // Distinct drops enum names that share a value, which would otherwise make
                // Hashtable.Add throw on a duplicate key.
                foreach (TzLicenseGroupType type in Enum.GetValues(typeof(TzLicenseGroupType)).Cast<TzLicenseGroupType>().Distinct())
                {
                    TzLicenseGroup lic = TzAttributProvider.GetAttribute(type, typeof(TzLicenseGroup)) as TzLicenseGroup;
                    // Each object gets this instance as owner; an item's Group lookup and
                    // RestrictionCount go through it.
                    lic.LicenseInstance = this;

                    m_groupHash.Add(type, lic);
                    m_allItemsHash.Add(type, lic);
                }

                foreach (TzLicenseItemType type in Enum.GetValues(typeof(TzLicenseItemType)).Cast<TzLicenseItemType>().Distinct())
                {
                    TzLicenseItem lic = TzAttributProvider.GetAttribute(type, typeof(TzLicenseItem)) as TzLicenseItem;
                    lic.LicenseInstance = this;

                    m_itemHash.Add(type, lic);
                    m_allItemsHash.Add(type, lic);
                }

                ErrorManager.Clear();

                #region init license form xml

                // At construction m_initXML is still null, so the server loads the license; once
                // FromXmlString has run, Reset replays that cached XML instead.
                if (!string.IsNullOrEmpty(m_initXML))
                    FromXmlString(m_initXML);
                else
                    TzLicenseServer.InitLicense(this, LicenseFilePath);

                #endregion
            }
        }

        /// <summary>
        /// Writes a "LicenseError" table only when an error is set; GetErrorTable reads it back and
        /// clears the errors when the table is absent.
        /// </summary>
        public void AddErrorTable(DataSet ds)
        {
            if (ErrorManager.Error != TzCommandError.NONE)
                ds.Tables.Add(ErrorManager.GetDataTable("LicenseError"));
        }

        public void GetErrorTable(DataSet ds)
        {
            if (ds.Tables.Contains("LicenseError"))
                ErrorManager.SetDataTable(ds.Tables["LicenseError"]);
            else
                ErrorManager.Clear();
        }

        private string m_initXML = null;

        private TzLicenseProtectResult m_protectResult;

        public List<ITzAccessItem> GetAccessItems()
        {
            return GetAllLicenseItemsValues().Cast<ITzAccessItem>().ToList();
        }

        /// <summary>
        /// Caches the string for replay by Init, then deserializes into this instance.
        /// </summary>
        public void FromXmlString(string licenseString)
        {
            if (m_initXML != licenseString)
                m_initXML = licenseString;

            TzConfigManager.Deserialize(this, licenseString);
        }

        public string ToXmlString()
        {
            lock (syncHash)
            {
                return TzConfigManager.Serialize(xmlRootName, this);
            }
            

        }
        #region license protection

        [TzConfigItem]
        public TzLicenseProtectResult ProtectResult
        {
            get { return m_protectResult; }
            // Any non-OK result switches to demo status with LICENSE_STARTED_IN_DEMO_MODE and adds
            // the mapped command error only if no item with that error exists yet. Setting OK just
            // stores the value and leaves Status and errors as they are.
            set
            {
                m_protectResult = value;

                if (value != TzLicenseProtectResult.OK)
                {
                    Status = TzLicenseStatus.Demo;
                    ErrorManager.Error = TzCommandError.LICENSE_STARTED_IN_DEMO_MODE;

                    TzCommandError err = TzAttributProvider.GetCommandError(value);

                    foreach (TzErrorItemAttribute item in ErrorManager.ErrorItems)
                        if (item.Error == err)
                            return;

                    ErrorManager.ErrorItems.Add(new TzErrorItemAttribute(err));
                }
            }
        }

        #endregion

        /// <summary>
        /// True when the status is OK, the type is null, or nothing is registered for it; otherwise
        /// the stored object's Licensed decides, and for items that also needs their group
        /// licensed.
        /// </summary>
        public bool IsLicensed(Enum itemType)
        {
            if (Status == TzLicenseStatus.OK || itemType == null)
                return true;

            lock (syncHash)
            {
                if (!m_allItemsHash.Contains(itemType))
                    return true;

                return (m_allItemsHash[itemType] as ITzLicenseItem).Licensed;
            }
        }

        /// <summary>
        /// Reruns Init: clears the tables, refills them from TzAttributProvider and reloads the
        /// license.
        /// </summary>
        public void Reset()
        {
            Init();
        }
    }
}
