namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps the exported configuration as a single byte array.
	/// </summary>
	public class ExportConfigurationResultInternal
	{
	
		public byte[] ExportConfigurationResult;
	}
}
