using System;
using System.Collections.Generic;

namespace IxtaVik
{
    /// <summary>
    /// Zugriffsprüfung der Oberfläche: ein Element (ITzAccessItem) ist zugänglich, wenn jeder seiner Bereiche
    /// (Lizenzgruppe, Rechtegruppe, Rechtebereich) lizenziert und dem angemeldeten Benutzer erlaubt ist.
    /// Ohne übergebene Rechte ist nur "kein Bereich" (NONE) zugänglich.
    /// </summary>
    public class TzAccessManager
    {
        static readonly TzAccessManager instance = new TzAccessManager();

        readonly object sync = new object();
        Dictionary<Enum, TzSarInfo> sarInfos = new Dictionary<Enum, TzSarInfo>();

        public static TzAccessManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Wird ausgelöst, wenn die Zugriffsrechte erneuert wurden.
        /// </summary>
        public event NullEventHandler AccessUpdated;

        /// <summary>
        /// Übernimmt die Rechte des angemeldeten Benutzers (je Bereich ein TzSarInfo) und meldet die Änderung.
        /// </summary>
        public void UpdateAccess(IEnumerable<TzSarInfo> rights)
        {
            Dictionary<Enum, TzSarInfo> items = new Dictionary<Enum, TzSarInfo>();
            foreach (TzSarInfo sarInfo in rights)
                items[sarInfo.area] = sarInfo;

            lock (sync)
                sarInfos = items;

            AccessUpdated?.Invoke();
        }

        /// <summary>
        /// true, wenn das Element zugänglich ist; ein Objekt ohne ITzAccessItem ist es immer.
        /// </summary>
        public static bool Accessed(object item)
        {
            ITzAccessItem accessItem = item as ITzAccessItem;
            if (accessItem == null || accessItem.ItemEnums == null)
                return true;

            foreach (Enum area in accessItem.ItemEnums)
            {
                if (!instance.Access(area))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// true, wenn der Bereich zugänglich ist und der Benutzer darin die Methode (z.B. INSERT, DELETE) ausführen darf.
        /// </summary>
        public static bool Accessed(Enum area, TzAccessMethod method)
        {
            if (!instance.Access(area))
                return false;
            if (!(area is TzAccessArea) || area.Equals(TzAccessArea.NONE))
                return true;

            List<TzSarInfo> items;
            lock (instance.sync)
                items = new List<TzSarInfo>(instance.sarInfos.Values);
            foreach (TzSarInfo sarInfo in items)
            {
                if (sarInfo.area.Equals(area) && sarInfo.Access(method))
                    return true;
            }
            return false;
        }

        bool Access(Enum area)
        {
            if (area == null)
                return true;

            // kein Bereich, keine Lizenzgruppe: keine Einschränkung
            if (area.Equals(TzLicenseGroupType.NONE) || area.Equals(TzLicenseGroupType.All) || area.Equals(TzLicenseItemType.NONE) ||
                area.Equals(TzGroupAccessArea.NONE) || area.Equals(TzAccessArea.NONE) || area.Equals(TzReportType.NONE))
                return true;

            if (area is TzLicenseGroupType || area is TzLicenseItemType)
                return TzLicenseManager.IsLicensed(area);

            List<TzSarInfo> items;
            lock (sync)
                items = new List<TzSarInfo>(sarInfos.Values);

            // Rechtegruppe: zugänglich, wenn einer ihrer Bereiche es ist (wie TzSarGroup.Access())
            foreach (TzSarInfo sarInfo in items)
            {
                if ((sarInfo.area.Equals(area) || sarInfo.groupArea.Equals(area)) && Access(sarInfo))
                    return true;
            }
            return false;
        }

        static bool Access(TzSarInfo sarInfo)
        {
            ITzLicenseItem module = TzAttributProvider.GetAttribute(sarInfo.module, typeof(TzLicenseAccessModule)) as ITzLicenseItem;
            return sarInfo.Access(TzAccessMethod.VISIBLE) && (module == null || module.Licensed);
        }
    }
}
