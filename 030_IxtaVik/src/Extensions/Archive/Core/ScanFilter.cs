using ICSharpCode.SharpZipLib.Core;

namespace IxtaVik.Archive.Core {
	public delegate void CompletedFileHandler(object sender, ScanEventArgs e);
	public delegate void DirectoryFailureHandler(object sender, ScanFailureEventArgs e);
	public delegate void FileFailureHandler(object sender, ScanFailureEventArgs e);
	public delegate void ProcessDirectoryHandler(object sender, DirectoryEventArgs e);
	public delegate void ProcessFileHandler(object sender, ScanEventArgs e);
	public delegate void ProgressHandler(object sender, ProgressEventArgs e);

	/// <summary>
	/// Scanning filters FileSystemScanner instance.
	/// </summary>
	public interface IScanFilter {
		/// <summary>
		/// Test a name to see if it 'matches' the filter.
		/// </summary>
		/// <param name="name">
		/// The name to test.
		/// </param>
		/// <returns>
		/// Returns true if a match is found.
		/// false
		/// if there is no match.
		/// </returns>
		bool IsMatch(string name);
	}

	/// <summary>
	/// A sample transform class that demonstrates whats expected to make a complete implementation.
	/// </summary>
	public interface INameTransform {
		/// <summary>
		/// Given a file name determine the corresponding entry name.
		/// </summary>
		/// <param name="name">
		/// The file name to convert.
		/// </param>
		/// <returns>
		/// The entry name.
		/// </returns>
		string TransformFile(string name);

		/// <summary>
		/// Given a directory name determine the directory entry name.
		/// </summary>
		/// <param name="name">
		/// The directory to convert.
		/// </param>
		/// <returns>
		/// The entry name.
		/// </returns>
		string TransformDirectory(string name);
	}
}
