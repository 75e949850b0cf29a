/*
 * Carries one read-only switch, MapUserNameToBarcode, which is fixed at construction.
 */
namespace Obbenix.Core.Migration
{
    public class MappingSettings
    {
        public MappingSettings(bool mapUserNameToBarcode)
        {
            MapUserNameToBarcode = mapUserNameToBarcode;
        }

        public bool MapUserNameToBarcode { get; }
    }
}
