/*
 * Trace switch entry with a name, a localized display name, a boolean-switch flag and an integer
 * value.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TraceSwitchConfigContract
	{
		public string Name;
		public StringGlobalContract DisplayName;
		public bool IsBooleanSwitch;
		public int Value;
	}
}
