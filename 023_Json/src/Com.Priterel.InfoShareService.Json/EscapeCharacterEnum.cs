/*
 * Escape characters; Backslash (0) is the only member and the default.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum EscapeCharacterEnum
	{
		Backslash = 0,
	}
}
