/*
 * Wraps a Pain008SpecificationVersion for a selection list. The int conversions map a null item to
 * -1 and turn any int back into an item. ToString shows a localized version name, and None shows
 * as empty.
 */
using System;
using ZALVILIX;
using IxtaVik;
namespace PelvaTor
{
    internal class Pain008SpecificationVersionItem
    {
        public static implicit operator int(Pain008SpecificationVersionItem item)
        {
            // A null item converts to -1, so an empty selection still yields an int.
            return item == null ? -1 : (int)item.Version;
        }

        public static explicit operator Pain008SpecificationVersionItem(Pain008SpecificationVersion version)
        {
            return new Pain008SpecificationVersionItem(version);
        }

        public static explicit operator Pain008SpecificationVersionItem(int id)
        {
            // Any int is cast without a range check, so a value with no named member still makes
            // an item.
            return new Pain008SpecificationVersionItem((Pain008SpecificationVersion)id);
        }

        public Pain008SpecificationVersion Version { get; set; }

        public Pain008SpecificationVersionItem(Pain008SpecificationVersion version)
        {
            this.Version = version;
        }

        public override string ToString()
        {
            if (Version != Pain008SpecificationVersion.None)
            {
                // The localization key is the enum type name, a dot and the member name.
                return TzLocalization.Localize($"{nameof(Pain008SpecificationVersion)}.{Version}");
            }

            return "";
        }
    }
}
