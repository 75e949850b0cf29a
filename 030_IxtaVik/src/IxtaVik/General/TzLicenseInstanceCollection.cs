/*
 * Maps logins, compared without regard to case, to license instances built from files, and falls
 * back to the shared TzLicenseManager.LicenseInstance for a null or empty login. Add overwrites an
 * existing login's entry, and Reset empties the map and also resets the shared instance.
 */
using System;
using System.Collections.Generic;

namespace IxtaVik
{
    /// <summary>
    /// Колекция от активните пространства от лицензи. Всяка сметкоплановка има една инстанция
    /// </summary>
    public class TzLicenseInstanceCollection
    {
        private Dictionary<string, TzLicenseInstance> m_items;

        #region constructors
        public TzLicenseInstanceCollection()
        {
            // Case-insensitive keys make "User" and "user" resolve to the same instance.
            m_items = new Dictionary<string, TzLicenseInstance>(StringComparer.OrdinalIgnoreCase);
        }
        #endregion

        /// <summary>
        /// Връща пространството отговарящо на съответната сметкоплановка
        /// </summary>
        public TzLicenseInstance this[string login]
        {
            get
            {
                if (string.IsNullOrEmpty(login))
                    return TzLicenseManager.LicenseInstance;

                // A login that was never added throws KeyNotFoundException.
                return m_items[login];
            }
        }

        public void Add(string login, string fileName)
        {
            TzLicenseInstance licenseInstance = new TzLicenseInstance(true, fileName);

            // A duplicate login replaces the old instance instead of throwing.
            if (m_items.ContainsKey(login))
                m_items[login] = licenseInstance;
            else
                m_items.Add(login, licenseInstance);
        }

        public void Reset()
        {
            m_items.Clear();
            TzLicenseManager.LicenseInstance.Reset();
        }

    }
}
