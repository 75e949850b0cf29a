/*
 * Wraps a single ConvertingSettingsContract field, which is null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetConvertingSettingsResultInternal
    {
        public ConvertingSettingsContract GetConvertingSettingsResult;

    }
}
