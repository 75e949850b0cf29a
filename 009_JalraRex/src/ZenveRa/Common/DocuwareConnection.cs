using DocuWare.Platform.ServerClient;

namespace RenvaVex
{
	/// <summary>
	/// Verbindung des DocuWare-Proxys zum Server (DocuwareFilesProxy: new DocuwareConnection(connection).Connection)
	/// </summary>
	public class DocuwareConnection
	{
		public DocuwareConnection(ServiceConnection connection)
		{
			Connection = connection;
		}

		public ServiceConnection Connection { get; }
	}
}
