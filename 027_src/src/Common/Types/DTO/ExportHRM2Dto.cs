/*
 * Bundles the exportable areas with the area choices made for the export.
 */
namespace DradeRia.Types.DTO
{
    public class ExportHRM2Dto
    {
        public ExportHRM2AreaDto[] Areas { get; set; }
        public ExportHRM2SettingsDto Settings { get; set; }
    }
}
