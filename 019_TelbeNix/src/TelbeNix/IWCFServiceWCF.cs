using System.ServiceModel;

namespace TelbeNix
{
	/// <summary>
	/// This interface points the service signature to be called from the client, as well as the service contract to be used to generate every operation.
	/// </summary>
	[ServiceContract]
	public interface IWCFService
	{
		[OperationContract]
		bool StartObbenixService(out string msg);

		[OperationContract]
		bool StopObbenixService(out string msg);

		[OperationContract]
		bool PauseObbenixService(out string msg);

		[OperationContract]
		bool RestartObbenixService(out string msg);

		[OperationContract]
		bool ObbenixInstall(out string msg);

		[OperationContract]
		bool ObbenixUninstall(out string msg);
	}
}
