using System;
using System.IO;

namespace IxtaVik
{
	/// <summary>
	/// Angaben zu einer Datei eines Update-Anbieters (lokaler Ordner oder FTP).
	/// Gesicherte Dateien tragen die Endung .tzbackup (Archived).
	/// </summary>
	public class TzFileInfo
	{
		public const string ArchiveExtension = ".tzbackup";

		public TzFileInfo(FileInfo fileInfo)
			: this(fileInfo, null)
		{
		}

		public TzFileInfo(FileInfo fileInfo, Version version)
			: this(fileInfo.DirectoryName, fileInfo.FullName, fileInfo.Name, fileInfo.Length, fileInfo.LastWriteTime, version)
		{
		}

		public TzFileInfo(string parentDirectory, string fullPath, string name, long size, DateTime timeStamp, Version version)
		{
			ParentDirectory = parentDirectory;
			FullPath = fullPath;
			Name = name;
			Size = size;
			TimeStamp = timeStamp;
			FileVersion = version ?? new Version(0, 0, 0, 0);
		}

		public string ParentDirectory { get; private set; }
		public string FullPath { get; private set; }
		public string Name { get; private set; }
		public long Size { get; private set; }
		public DateTime TimeStamp { get; private set; }
		public Version FileVersion { get; private set; }

		/// <summary>Gesicherte Datei (Name endet auf .tzbackup)</summary>
		public bool Archived
		{
			get { return Name.EndsWith(ArchiveExtension, StringComparison.OrdinalIgnoreCase); }
		}

		/// <summary>Dateiname ohne die Endung der Sicherung</summary>
		public string NonArchivedName
		{
			get { return Archived ? Name.Substring(0, Name.Length - ArchiveExtension.Length) : Name; }
		}
	}
}
