/*
 * Custom property value types; an unset field defaults to String (0).
 */
using System;

namespace Com.Priterel.InfoShareService.Json {
	public enum CustomPropertyTypeEnum
	{
		String = 0,
		Date = 1,
		Number = 2,
	}
}
