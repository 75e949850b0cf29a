namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps the plugin command result as an array of data table contracts.
	/// </summary>
	public class ExecuteInvoicePluginCommandResultInternal
	{
	
		public DataTableContract[] ExecuteInvoicePluginCommandResult;
	}
}
