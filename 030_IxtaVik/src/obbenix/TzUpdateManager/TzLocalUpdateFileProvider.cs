/*
 * Serves update files from the local file system: CurrentDirectory picks the folder that every
 * call acts on, and file names given to read, write and delete are joined to it with Path.Combine.
 * The two listing methods create the folder if it is missing. They return every file, tagged with
 * a version when TzVersionUtils finds one, and every subfolder without the System attribute.
 * Connect always reports success with an empty message, and Disconnect does nothing.
 */
using System.Collections.Generic;
using System.IO;

using IxtaVik;

namespace EvriFen
{
	public class TzLocalUpdateFileProvider : ITzUpdateFileProvider
	{
		string m_currentDirectoryPath = string.Empty;

		public string CurrentDirectory
		{
			get 
			{ 
				// An unset path is reported as "\\", the root of the current drive, so Directory
				// calls never receive an empty string.
				if (m_currentDirectoryPath == string.Empty)
					return "\\";
				else
				    return m_currentDirectoryPath; 
			}

			set 
			{
				m_currentDirectoryPath = value; 
			}
		}

		/// <summary>
		/// Uses whatever CurrentDirectory holds at call time, so callers set it first, as
		/// TzUpdateConfigProvider does before each read, write or delete.
		/// </summary>
		string GetFilePath (string fileName)
		{
			return Combine (CurrentDirectory, fileName);
		}

		TzFileInfo[] ITzUpdateFileProvider.GetFileList()
		{
			List<TzFileInfo> files = new List<TzFileInfo>();

			// Creating a missing folder here means a new location lists as an empty array instead
			// of throwing.
			if (!Directory.Exists(CurrentDirectory))
				Directory.CreateDirectory(CurrentDirectory);

			foreach (string file in Directory.GetFiles(CurrentDirectory))
			{
                TzVersion version;
                // Files get a TzFileInfo carrying the found version, or else one built from the
                // FileInfo alone.
                if (TzVersionUtils.GetVersion(file, out version))
                    files.Add(new TzFileInfo(new FileInfo(file), version.Value));
                else
				    files.Add (new TzFileInfo (new FileInfo (file)));
			}

			return files.ToArray (); 	
		}

		string [] ITzUpdateFileProvider.GetDirectoryList()
		{
			List<string> dirList = new List<string>();

			if (!Directory.Exists(CurrentDirectory))
				Directory.CreateDirectory(CurrentDirectory);

			foreach (string dir in Directory.GetDirectories (CurrentDirectory))
			{
				DirectoryInfo dirInfo = new DirectoryInfo (dir);

				// Only folders flagged System are skipped, so hidden folders are still listed;
				// entries are the full paths returned by Directory.GetDirectories.
				if ((dirInfo.Attributes & FileAttributes.System) == 0)
				    dirList.Add (dir);
			}

			return dirList.ToArray();
		}

		byte[] ITzUpdateFileProvider.ReadStream(string fileName)
		{
			return File.ReadAllBytes (GetFilePath (fileName));
		}

		void ITzUpdateFileProvider.WriteStream(string fileName, byte[] bytes)
		{
            string fullFilePath = GetFilePath(fileName);
            // Any existing file at the target is removed through TzUtils.DeleteFile before the new
            // bytes are written.
            TzUtils.DeleteFile(fullFilePath, true, false);

            File.WriteAllBytes(fullFilePath, bytes);
		}


		void ITzUpdateFileProvider.CreateDirectory()
		{
			Directory.CreateDirectory (CurrentDirectory);
		}

		#region ITzUpdateFileProvider Members


		public string Combine(string path1, string path2)
		{
			return Path.Combine (path1, path2);
		}

		public void DeleteDirectory()
		{
			// Directory.Delete without the recursive flag throws if the folder still holds files
			// or subfolders.
			Directory.Delete (CurrentDirectory);
		}

		public void DeleteFile(string fileName)
		{
			TzUtils.DeleteFile (GetFilePath(fileName));
		}

        public bool Connect (out string message)
        {
            message = string.Empty;
            return true;
        }

        public void Disconnect()
        {
        }

		#endregion
	}
}
