/*
 * Object field value types; an unset field defaults to Text (0).
 */
using System;

namespace Com.Priterel.InfoShareService.Json {
	public enum ObjectFieldTypeEnum
	{
		Text = 0,
		Number = 1,
		Check = 2,
		Date = 3,
		DateTime = 4,
	}
}
