/*
 * Holds a mode string and a caption, both empty by default, as configuration data.
 */
using IxtaVik;

namespace PelriDor
{
    [TzConfigClass]
    public class SpeedLinkItem
    {
        public string Mode = string.Empty;

        public string Caption = string.Empty;

        public SpeedLinkItem()
        {
        }
    }
}
