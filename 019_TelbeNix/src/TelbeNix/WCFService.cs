using IxtaVik;

namespace TelbeNix
{
	/// <summary>
	/// This is the service class that implements the system operations that can be called by the client.
	/// </summary>
	public class WCFService : IWCFService
	{
		public bool StartObbenixService(out string msg)
		{
			return TzUtility.StartObbenixService(false, out msg);
		}

		public bool StopObbenixService(out string msg)
		{
			return TzUtility.StopObbenixService(false, out msg);
		}

		public bool PauseObbenixService(out string msg)
		{
			return TzUtility.PauseObbenixService(false, out msg);
		}

		public bool RestartObbenixService(out string msg)
		{
			return TzUtility.RestartObbenixService(false, out msg, true);
		}

		public bool ObbenixInstall(out string msg)
		{
			return TzUtility.ObbenixInstall(out msg);
		}

		public bool ObbenixUninstall(out string msg)
		{
			return TzUtility.ObbenixUninstall(out msg);
		}
	}
}
