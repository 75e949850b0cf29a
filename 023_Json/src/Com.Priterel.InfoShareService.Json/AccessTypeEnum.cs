/*
 * Lists nine kinds of content and property access; an unset field holds UnknownAccess (0).
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum AccessTypeEnum
	{
		UnknownAccess = 0,
		ContentExportForPreview = 1,
		ContentExportForView = 2,
		ContentExportForPrint = 3,
		PropertyExportForView = 4,
		ContentSend = 5,
		ContentSendZipped = 6,
		ContentExport = 7,
		GrantAdditionalAccess = 8,
	}
}
