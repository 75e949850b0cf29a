/*
 * Tenant name paired with an integer server port.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TenantInfoContract
	{
		public string Name;
		public int ServerPort;
	}
}
