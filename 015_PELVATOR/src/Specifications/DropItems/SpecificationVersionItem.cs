/*
 * Wraps a SpecificationVersion for a selection list. A null item converts to -1, and an int
 * converts back without a check.
 */
using System;
using ZALVILIX;
using IxtaVik;

namespace PelvaTor
{
    public class SpecificationVersionItem
    {
        public static implicit operator int (SpecificationVersionItem item)
        {
            // The -1 given for null matches the value that ToString shows as empty.
            return item == null ? -1 : (int)item.Version;
        }

        public static explicit operator SpecificationVersionItem(SpecificationVersion version)
        {
            return new SpecificationVersionItem(version);
        }

        public static explicit operator SpecificationVersionItem(int id)
        {
            return new SpecificationVersionItem((SpecificationVersion)id);
        }

        public SpecificationVersion Version { get; set; }

        public SpecificationVersionItem(SpecificationVersion version)
        {
            this.Version = version;
        }

        public override string ToString()
        {
            // The version -1 means no choice, so (SpecificationVersionItem)(-1) shows as an empty
            // string, and every other value is localized as "SpecificationVersion." plus its name.
            if ((int)Version != -1)
            {
                return TzLocalization.Localize($"{nameof(SpecificationVersion)}.{Version}");
            }

            return "";
        }
    }
}
