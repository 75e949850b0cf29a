namespace Com.Priterel.InfoShareService.Json
{
	using System;

	/// <summary>
	/// Pairs a configuration id with a StringGlobalContract value.
	/// </summary>
	public class EnumConfigurationContract
	{
	
		public String Id;
	
		public StringGlobalContract Value;
	}
}
