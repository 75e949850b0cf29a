/*
 * Plugin property value types; Unknown (0) is the default value.
 */
using System;

namespace Com.Priterel.InfoShareService.Json {
	public enum PropertyTypePluginTypeEnum
	{
		Unknown = 0,
		String = 1,
		Number = 2,
		Guid = 3,
		Date = 4,
		DateTime = 5,
		Enum = 6,
	}
}
