// Stand-in for edtFTPnet's AbstractRecursiveOperations: the recursive and multiple-file operations (listing trees,
// uploading/downloading/deleting directories and filtered files, pausing after n transfers, cancelling) on top of
// the single-file operations that ConnRecursiveOperations/ClientRecursiveOperations hand on to the connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace IxtaVik.Ftp
{
	public abstract class AbstractRecursiveOperations
	{
		private volatile bool cancelled;
		private int transferCount;

		public int CountBeforeSleep { get; set; } = 100;

		public bool SleepEnabled { get; set; }

		public int SleepTime { get; set; } = 60;

		internal abstract void ChangeWorkingDirectory(string directory);

		internal abstract void ChangeWorkingDirectoryUp();

		internal abstract string[] ClientDir();

		internal abstract FTPFile[] ClientDirDetails(string directory);

		internal abstract void CreateDirectory(string directory);

		internal abstract void DeleteDirectory(string directory);

		internal abstract void DeleteFile(string filename);

		internal abstract void DownloadFile(string path, string remotefile);

		internal abstract void UploadFile(string path, string remotefile);

		internal abstract FTPTransferType TransferType { get; set; }

		/// <summary>Cancels the running multiple-file operation.</summary>
		public void Cancel()
		{
			cancelled = true;
		}

		/// <summary>Counts a transfer.</summary>
		public void IncrementTransferCount()
		{
			transferCount++;
		}

		/// <summary>Sleeps SleepTime seconds after every CountBeforeSleep transfers, if SleepEnabled.</summary>
		public void PauseIfRequired()
		{
			if (SleepEnabled && CountBeforeSleep > 0 && transferCount >= CountBeforeSleep)
			{
				transferCount = 0;
				Thread.Sleep(SleepTime * 1000);
			}
		}

		/// <summary>Lists a local directory; with recurse the directories carry their Children.</summary>
		public FTPFile[] LocalDirDetails(string localDir, bool recurse)
		{
			List<FTPFile> files = new List<FTPFile>();
			foreach (string dir in Directory.GetDirectories(localDir))
			{
				FTPFile f = new FTPFile(dir, 0, true, Directory.GetLastWriteTime(dir));
				if (recurse)
				{
					f.Children = LocalDirDetails(dir, true);
				}
				files.Add(f);
			}
			foreach (string file in Directory.GetFiles(localDir))
			{
				FileInfo info = new FileInfo(file);
				files.Add(new FTPFile(file, info.Length, false, info.LastWriteTime));
			}
			return files.ToArray();
		}

		/// <summary>Lists a server directory and all its subdirectories (in Children).</summary>
		public FTPFile[] DirDetails(string remoteDir)
		{
			List<FTPFile> files = new List<FTPFile>();
			foreach (FTPFile f in ClientDirDetails(remoteDir))
			{
				if (f.Name == "." || f.Name == "..")
				{
					continue;
				}
				if (f.Dir)
				{
					f.Children = DirDetails(f.Path);
				}
				files.Add(f);
			}
			return files.ToArray();
		}

		/// <summary>Deletes a server directory with all its files and subdirectories.</summary>
		public void Delete(string remoteDir)
		{
			DeleteFiles(remoteDir, (FileFilter) null, true);
			DeleteDirectory(remoteDir);
		}

		public void DeleteFilesCurrentDir(FileFilter filter)
		{
			DeleteFiles(null, filter, false);
		}

		public void DeleteFilesCurrentDir(string wildcard)
		{
			DeleteFiles(null, new WildcardFilter(wildcard).Accept, false);
		}

		public void DeleteFiles(string remoteDir, string wildcard, bool recurse)
		{
			DeleteFiles(remoteDir, new WildcardFilter(wildcard).Accept, recurse);
		}

		public void DeleteFiles(string remoteDir, FileFilter filter, bool recurse)
		{
			cancelled = false;
			foreach (FTPFile f in ClientDirDetails(remoteDir))
			{
				CheckCancelled();
				if (f.Name == "." || f.Name == "..")
				{
					continue;
				}
				if (f.Dir)
				{
					if (recurse)
					{
						DeleteFiles(f.Path, filter, true);
						if (filter == null)
						{
							DeleteDirectory(f.Path);
						}
					}
				}
				else if (filter == null || filter(f))
				{
					DeleteFile(f.Path);
				}
			}
		}

		public void GetFilesFromCurrentDir(string localDir, FileFilter filter, bool detectTransferMode)
		{
			Get(localDir, null, filter, detectTransferMode, false);
		}

		public void GetFilesFromCurrentDir(string localDir, string wildcard, bool detectTransferMode)
		{
			Get(localDir, null, new WildcardFilter(wildcard).Accept, detectTransferMode, false);
		}

		public void Get(string localDir, string remoteDir, string wildcard, bool detectTransferMode, bool recurse)
		{
			Get(localDir, remoteDir, new WildcardFilter(wildcard).Accept, detectTransferMode, recurse);
		}

		/// <summary>Downloads the files of a server directory that pass the filter into a local directory.</summary>
		public void Get(string localDir, string remoteDir, FileFilter filter, bool detectTransferMode, bool recurse)
		{
			cancelled = false;
			Directory.CreateDirectory(localDir);
			foreach (FTPFile f in ClientDirDetails(remoteDir))
			{
				CheckCancelled();
				if (f.Name == "." || f.Name == "..")
				{
					continue;
				}
				string localPath = Path.Combine(localDir, f.Name);
				if (f.Dir)
				{
					if (recurse)
					{
						Get(localPath, f.Path, filter, detectTransferMode, true);
					}
				}
				else if (filter == null || filter(f))
				{
					PauseIfRequired();
					SetTransferType(detectTransferMode, f.Name);
					DownloadFile(localPath, f.Path);
					IncrementTransferCount();
				}
			}
		}

		public void PutFilesIntoCurrentDir(string localDir, FileFilter filter, bool detectTransferMode)
		{
			Put(localDir, null, filter, detectTransferMode, false);
		}

		public void PutFilesIntoCurrentDir(string localDir, string wildcard, bool detectTransferMode)
		{
			Put(localDir, null, new WildcardFilter(wildcard).Accept, detectTransferMode, false);
		}

		public void Put(string localDir, string remoteDir, string wildcard, bool detectTransferMode, bool recurse)
		{
			Put(localDir, remoteDir, new WildcardFilter(wildcard).Accept, detectTransferMode, recurse);
		}

		/// <summary>Uploads the files of a local directory that pass the filter into a server directory.</summary>
		public void Put(string localDir, string remoteDir, FileFilter filter, bool detectTransferMode, bool recurse)
		{
			cancelled = false;
			string prefix = string.IsNullOrEmpty(remoteDir) ? "" : remoteDir.TrimEnd('/') + "/";
			if (prefix.Length > 0)
			{
				try
				{
					CreateDirectory(remoteDir);
				}
				catch (FTPException)
				{
					// existiert schon
				}
			}
			foreach (FTPFile f in LocalDirDetails(localDir, false))
			{
				CheckCancelled();
				if (f.Dir)
				{
					if (recurse)
					{
						Put(f.Path, prefix + f.Name, filter, detectTransferMode, true);
					}
				}
				else if (filter == null || filter(f))
				{
					PauseIfRequired();
					SetTransferType(detectTransferMode, f.Name);
					UploadFile(f.Path, prefix + f.Name);
					IncrementTransferCount();
				}
			}
		}

		private void SetTransferType(bool detectTransferMode, string fileName)
		{
			if (detectTransferMode)
			{
				TransferType = FileTypes.IsASCII(new FileInfo(fileName)) ? FTPTransferType.ASCII : FTPTransferType.BINARY;
			}
		}

		private void CheckCancelled()
		{
			if (cancelled)
			{
				throw new FTPTransferCancelledException("Operation cancelled.");
			}
		}
	}
}
