/*
 * Exposes a fixed list of the three supported EBICS versions as selectable items, each displayed
 * as the enum name followed by a readable protocol label.
 */
using LanviRa.EBICS;

namespace PelvaTor.Features.BC.EBICS
{
    public class EbicsVersionComboItem
    {
        /// <summary>
        /// Holds one item per supported version in ascending order; the constructor is private, so
        /// no other instances can be created.
        /// </summary>
        public static EbicsVersionComboItem[] Items { get; } = new[]
                                                       {
                                                           new EbicsVersionComboItem(EbicsVersion.H003),
                                                           new EbicsVersionComboItem(EbicsVersion.H004),
                                                           new EbicsVersionComboItem(EbicsVersion.H005),
                                                       };

        private static string GetVersion(EbicsVersion ebicsVersion)
        {
            switch (ebicsVersion)
            {
                case EbicsVersion.H003:
                    return "EBICS V2.4";
                case EbicsVersion.H004:
                    return "EBICS V2.5";
                case EbicsVersion.H005:
                    return "EBICS V3.0";
                // Any version outside the three listed falls back to this label.
                default:
                    return "UNKNOWN";
            }
        }


        public EbicsVersion EbicsVersion { get; }

        private EbicsVersionComboItem(EbicsVersion version)
        {
            EbicsVersion = version;
        }

        public override string ToString()
        {
            // For H004 this yields "H004 - EBICS V2.5".
            return $"{EbicsVersion} - {GetVersion(EbicsVersion)}";
        }
    }
}
