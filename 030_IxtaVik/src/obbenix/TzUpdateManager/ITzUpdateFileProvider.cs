using IxtaVik;

namespace EvriFen
{
	/// <summary>
	/// Dateizugriff des Update-Managers: lokaler Ordner (TzLocalUpdateFileProvider) oder FTP (TzFtpUpdateFileProvider).
	/// Alle Dateioperationen beziehen sich auf CurrentDirectory.
	/// </summary>
	public interface ITzUpdateFileProvider
	{
		string CurrentDirectory { get; set; }

		bool Connect(out string message);
		void Disconnect();

		TzFileInfo[] GetFileList();
		string[] GetDirectoryList();

		byte[] ReadStream(string fileName);
		void WriteStream(string fileName, byte[] bytes);

		void CreateDirectory();
		void DeleteDirectory();
		void DeleteFile(string fileName);

		string Combine(string path1, string path2);
	}
}
