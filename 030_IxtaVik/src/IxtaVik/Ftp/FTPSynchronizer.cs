using System;
using System.IO;
using System.Collections;
using System.Text.RegularExpressions;

using IxtaVik.Util.Debug;

namespace IxtaVik.Ftp
{
	/// <summary>
	/// Contains logic for synchronizing wholly some local directory
	/// with a FTP server directory.
	/// </summary>
	internal class FTPSynchronizer
	{
		private object			cancelMutex = new object();
		private bool			cancel;

		private Logger log = Logger.GetLogger("FTPSynchronizer");

		private ExFTPConnection		ftp;

		private Hashtable			remoteFileDates = new Hashtable();

		public FTPSynchronizer(ExFTPConnection ftp)
		{
			this.ftp = ftp;
		}

		/// <summary>
		/// Cancels the current operation.
		/// </summary>
		public void Cancel()
		{
			lock (this.cancelMutex)
			{
				this.cancel = true;
			}
			
			this.ftp.RecursiveOperations.Cancel();
		}
		
		private int CompareDates(DateTime l, DateTime r)
		{
			if (this.ftp.TimeIncludesSeconds)
			{
				return DateTime.Compare(l, r);
			}
			else
			{
				DateTime	ignoreSeconds = new DateTime(l.Year, l.Month, l.Day, l.Hour, 
																l.Minute, 0);
				DateTime	ignoreSeconds2 = new DateTime(r.Year, r.Month, r.Day, r.Hour, 
																r.Minute, 0);
				
				if (ignoreSeconds < ignoreSeconds2) return -1;
				if (ignoreSeconds <= ignoreSeconds2) return 0;

				return 1;
			}
		}

		/// <summary>
		/// Ensures the supplied local directory exists. Creating all parents 
		/// directories if required.
		/// </summary>
		protected virtual void CreateLocalDir(string dirPath)
		{
			if (!Directory.Exists(dirPath))
			{
				CreateLocalDir(Path.GetDirectoryName(dirPath));

				log.Log(Level.DEBUG, "Creating local directory {0}", dirPath);

				Directory.CreateDirectory(dirPath);
			}
			else
			{
				log.Log(Level.DEBUG, "Local directory {0} exists", dirPath);
			}
		}

		/// <summary>
		/// Ensures the supplied remote directory exists. Creating all parents 
		/// directories if required.
		/// </summary>
		protected virtual void CreateRemoteDir(string dirPath, ArrayList existingDirs, string rootDir)
		{
			if (dirPath.Length > 1 && dirPath.EndsWith("/"))
			{
				dirPath = dirPath.Substring(0, dirPath.Length - 1);
			}

			if (rootDir.Length > 1 && rootDir.EndsWith("/"))
			{
				rootDir = rootDir.Substring(0, rootDir.Length - 1);
			}

			if (!existingDirs.Contains(dirPath))
			{
				if (dirPath != rootDir)
				{
					if (dirPath.LastIndexOf("/") > 0)
					{
						string	parentDir = dirPath.Substring(0, dirPath.LastIndexOf("/"));			

						this.CreateRemoteDir(parentDir, existingDirs, rootDir);
					}

					log.Log(Level.DEBUG, "Creating remote directory {0}", dirPath);

					try
					{
						ftp.ServerDirectory = dirPath;
					}
					catch (FTPException)
					{
						ftp.CreateDirectory(dirPath);
					}
					
					existingDirs.Add(dirPath);
				}
				else
				{
					// Check for the top-level directory in the tree. If it 
					// can't be set, create it
					try
					{
						ftp.ServerDirectory = rootDir;
					}
					catch (FTPException)
					{
						ftp.CreateDirectory(rootDir);
					}
				}
			}
			else
			{
				log.Log(Level.DEBUG, "Remote directory {0} exists", dirPath);
			}
		}

		/// <summary>
		/// Deletes the specified local file
		/// </summary>
		protected virtual void DeleteLocalFile(FTPFile localFile)
		{
			if (localFile == null || !File.Exists(localFile.Path))
			{
				throw new FTPException("Cannot delete null local file.");
			}

			File.Delete(localFile.Path);
		}

		/// <summary>
		/// Deletes the specified remote file
		/// </summary>
		protected virtual void DeleteRemoteFile(FTPFile remoteFile)
		{
			if (remoteFile == null)
			{
				throw new FTPException("Cannot delete null remote file.");
			}

			ftp.DeleteFile(remoteFile.Path);
		}

		/// <summary>
		/// Downloads the specified file into the local directory.
		/// </summary>
		protected virtual void DownloadFile(string localDir, 
											string relativePath, 
											FTPFile remoteFile, 
											bool syncLocalDateAfterDownload)
		{
			log.Log(Level.DEBUG, "DownloadFile({0},{1},{2})", localDir, relativePath, remoteFile.Path);

			string  localPath = Path.Combine(localDir, relativePath);

			ftp.DownloadFile(localPath, remoteFile.Path);

			if ( !ftp.LastTransferCancelled )
			{
				ftp.RecursiveOperations.IncrementTransferCount();
			}
		}

		private FTPFile[] FilterOutDotDirs(FTPFile[] files)
		{
			ArrayList filtered = new ArrayList();

			for (int i = 0; i < files.Length; i++)
			{
				if (files[i].Name != "." && files[i].Name != "..")
				{
					filtered.Add(files[i]);
				}
			}

			return (FTPFile[]) filtered.ToArray(typeof(FTPFile));
		}

		/// <summary>
		/// Workhorse method that determines what the default file-action to
		/// apply should be based on file-differences and synchronization
		/// rules.
		/// </summary>
		protected virtual FTPSyncFileAction GetDefaultFileAction(FTPSyncRules syncRules, FTPFileSyncPair pair)
		{
			string			fileName = (pair.LocalFile != null ? pair.LocalFile.Name : pair.RemoteFile.Name);

			FTPFile			srcFile = (syncRules.Direction == TransferDirection.UPLOAD ? pair.LocalFile : pair.RemoteFile);
			FTPFile			dstFile = (syncRules.Direction == TransferDirection.DOWNLOAD ? pair.LocalFile : pair.RemoteFile);

			bool			dstIsOrphan = (dstFile == null);
			bool			srcIsOrphan = (srcFile == null);

			bool			srcIsOlder = (!dstIsOrphan && !srcIsOrphan && (this.CompareDates(srcFile.LastModified, dstFile.LastModified) > 0));
			bool			srcAndDstAreDifferent = (!dstIsOrphan && !srcIsOrphan && (srcFile.Size != dstFile.Size));

			FTPSyncFileAction	transferAction = (syncRules.Direction == TransferDirection.UPLOAD) ? 
												FTPSyncFileAction.Upload : FTPSyncFileAction.Download;

			if (!this.ShouldIncludeFile(syncRules, fileName))
			{
				log.Debug("Skipping since file-name filtered out: {0}", pair.RelativePath);

				return FTPSyncFileAction.None;
			}

			if (syncRules.TransferNewOnly)
			{
				if (dstIsOrphan)
				{
					log.Debug("Transferring since target absent: {0}", pair.RelativePath);

					return transferAction;
				}
				else
				{
					log.Debug("Skipping since target present: {0}", pair.RelativePath);

					return FTPSyncFileAction.None;
				}
			}
			else if (syncRules.TransferMatchingOnly)
			{
				if (        !dstIsOrphan && !srcIsOrphan   )
				{
					log.Debug("Transferring since target present: {0}", pair.RelativePath);

					return transferAction;
				}
				else
				{
					log.Debug("Skipping since target absent: {0}", pair.RelativePath);

					return FTPSyncFileAction.None;
				}
			}
			else if (syncRules.DeleteIfSourceAbsent && srcIsOrphan)
			{
				log.Debug("Deleting target since source absent: {0}", pair.RelativePath);

				return (syncRules.Direction == TransferDirection.UPLOAD ? 
						FTPSyncFileAction.DeleteRemote : FTPSyncFileAction.DeleteLocal);
			}
			else if (dstIsOrphan)
			{
				log.Debug("Transferring since target absent: {0}", pair.RelativePath);

				return transferAction;
			}
			else if (!syncRules.IgnoreDate && srcIsOlder)
			{
				log.Debug("Transferring since target older: {0} (local={1}, remote={2})", 
										  pair.RelativePath,
										  pair.LocalFile.LastModified,
										  pair.RemoteFile.LastModified);

				return transferAction;
			}
			else if (syncRules.IgnoreDate && srcAndDstAreDifferent)
			{
				log.Debug("Transferring since target has different size: {0} (local={1}, remote={2})", 
					pair.RelativePath,
					pair.LocalFile.Size,
					pair.RemoteFile.Size);

				return transferAction;
			}
			else
			{
				log.Debug("Skipping: {0}", pair.RelativePath);

				return FTPSyncFileAction.None;
			}
		}

		/// <summary>
		/// Calls the default-file action method and allows the response to be
		/// overriden by a TransferringFile event.
		/// </summary>
		protected virtual FTPSyncFileAction GetFileAction(FTPSyncRules syncRules, FTPFileSyncPair pair)
		{
			// Allow client's event to override action

			FTPSyncFileEventArgs syncEvent = 
				new FTPSyncFileEventArgs(syncRules, 
										 pair, 
										 this.GetDefaultFileAction(syncRules, pair));

			ftp.OnTransferringFile(syncEvent);

			return syncEvent.Action;
		}

		/// <summary>
		/// Maps the files in the supplied array and adds them either to
		/// the specified file-hashtable or the directory list depending on
		/// whether the file is a directory or not. The directories
		/// are recursively mapped too.
		/// </summary>
		private void MapFiles(string rootDir, FTPFile[] fileArray, Hashtable fileMap, ArrayList dirs)
		{
			if (fileArray != null)
			{
				for (int i = 0; i < fileArray.Length; i ++)
				{
					string	key = fileArray[i].Path.Replace(rootDir, "").Replace(Path.DirectorySeparatorChar, '/');

					log.Debug("  " + fileArray[i].Path + " - " + key);

					if (fileArray[i].Dir)
					{
						// Add to list of directord
						dirs.Add( fileArray[i].Path );

						// Process files in the directory too.
						this.MapFiles(rootDir, fileArray[i].Children, fileMap, dirs);
					}
					else
					{
						fileMap[key] = fileArray[i];
					}
				}
			}
		}

		/// <summary>
		/// Pairs up the supplied remote and local files. The pairs are returned
		/// using the supplied pairs array-list. The matching logic is based on
		/// the relative paths - the original paths don't need to be similar
		/// (eg. in the case of comparing D:\test, and
		/// /var/www/myvhost/myproject/test). The pairs may be orphans (ie.
		/// may contain a null local file or null remote file if the
		/// corresponding file is not found in the other directory-tree.
		/// </summary>
		protected virtual void MatchFiles(string localDir, FTPFile[] localFileArray, 
												string remoteDir, FTPFile[] remoteFileArray, 
												ArrayList pairs, ArrayList remoteDirs)
		{
			Hashtable		localFiles = new Hashtable ();
			ArrayList		localDirs = new ArrayList ();

			if (!localDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				localDir += Path.DirectorySeparatorChar;
			}

			log.Debug("Local files:");

			MapFiles(localDir, localFileArray, localFiles, localDirs);

			Hashtable	remoteFiles = new Hashtable ();

			if (!remoteDir.EndsWith("/"))
			{
				remoteDir += "/";
			}

			log.Debug("Remote files:");

			MapFiles(remoteDir, remoteFileArray, remoteFiles, remoteDirs);

			foreach (string key in localFiles.Keys)
			{
				pairs.Add(new FTPFileSyncPair(key, (FTPFile) localFiles[key], (FTPFile) remoteFiles[key]));

				remoteFiles.Remove(key);
			}

			foreach (string key in remoteFiles.Keys)
			{
				pairs.Add(new FTPFileSyncPair(key, null, (FTPFile) remoteFiles[key]));
			}

			pairs.Sort(new FTPFileSyncPair.Comparer());
		}

		/// <summary>
		/// Determines whether the supplied file-name passes the file-name
		/// filters of the synchronization rules.
		/// </summary>
		private bool ShouldIncludeFile(FTPSyncRules syncRules, string fileName)
		{
			if (syncRules.FileRegEx == null)
			{
				return true;
			}

			foreach (Regex filter in syncRules.FileRegEx)
			{
				if (syncRules.IncludeFilesInFilter == filter.IsMatch(fileName))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Synchronizes the supplied local directory with the director on the
		/// supplied remote/server directory. If both or either directory is null
		/// then the current working directories for local operations and the
		/// server will be used (in the case of a null server file - the remote
		/// working directory).
		/// The 'syncRules' control whether files only present in the local and 
		/// remote directories are transferred, whether files are checked for
		/// content differences when determining whether remote files are
		/// newer etc.
		/// </summary>
		public void Synchronize(FTPSyncRules syncRules, string localDirectory, string serverDirectory)
		{
			Exception		error = null;

			this.cancel = false;
			
			// Save remote working directory
			string			remoteWorkingDir = this.ftp.ServerDirectory;

			try
			{
				if (localDirectory == null || localDirectory.Trim () == "" || localDirectory == ".")
				{
					localDirectory = ftp.LocalDirectory;
				}
				else if (!Path.IsPathRooted(localDirectory))
				{
					localDirectory = Path.Combine(ftp.LocalDirectory, localDirectory);
				}

				FTPFile[] localFiles = ftp.RecursiveOperations.LocalDirDetails (
					localDirectory,
					syncRules.IncludeSubdirectories);


				if (serverDirectory == null || serverDirectory.Trim () == "" || serverDirectory == ".")
				{
					serverDirectory = ftp.ServerDirectory;
				}
				else if (!serverDirectory.StartsWith("/"))
				{
					serverDirectory = this.ftp.ServerDirectory + 
						       (this.ftp.ServerDirectory.EndsWith("/") ? "" : "/") + 
							   serverDirectory;
				}

				if (!serverDirectory.EndsWith("/"))
				{
					serverDirectory += "/";
				}

				FTPFile[] remoteFiles = FilterOutDotDirs(ftp.GetFileInfos (
					serverDirectory,
					syncRules.IncludeSubdirectories));

				ArrayList syncPairCollection = new ArrayList();
				ArrayList remoteDirs = new ArrayList();

				this.MatchFiles(localDirectory, 
								localFiles, 
								serverDirectory, 
								remoteFiles, 
								syncPairCollection,
								remoteDirs);

				// Determine actions to perform on matched files

				Hashtable actions = new Hashtable();

				foreach (FTPFileSyncPair pair in syncPairCollection)
				{
					ftp.RecursiveOperations.PauseIfRequired();

					// Check if operation has been cancelled. Check within loop to
					// give more responsive feel.

					lock (this.cancelMutex)
					{
						if (this.cancel)
						{
							throw new FTPTransferCancelledException (
								"Synchronize operation cancelled.");
						}
					}
					
					actions[pair] = this.GetFileAction(syncRules, pair);
				}

				if (ftp.OnSynchronizing (localDirectory, serverDirectory))
				{
					// Perform actions

					foreach (FTPFileSyncPair pair in actions.Keys)
					{
						FTPSyncFileAction action = (FTPSyncFileAction) actions[pair];

						if (pair.RemoteFile != null)
						{
							this.remoteFileDates[pair.RemoteFile.Path] = pair.RemoteFile.LastModified;
						}

						log.Log(Level.DEBUG, "Applying action {0} to {1} <=> {2}", action, 
							pair.LocalFile != null ? pair.LocalFile.Path : "null",
							pair.RemoteFile != null ? pair.RemoteFile.Path : "null");

						switch (action)
						{
							case FTPSyncFileAction.Download :
							{
								string			localFile = Path.Combine(localDirectory, pair.RelativePath.Replace('/', Path.DirectorySeparatorChar));

								// Make sure destination folder exists
								CreateLocalDir(Path.GetDirectoryName(localFile));

								// Perform transfer

								bool	syncLocalDateAfterDownload = false;

								// Now download pair.RemoteFile
								DownloadFile(localDirectory, pair.RelativePath, pair.RemoteFile, syncLocalDateAfterDownload);

								break;
							}
							case FTPSyncFileAction.Upload:
							{
								string			remoteFile = serverDirectory + pair.RelativePath;
								string			remoteDirectory = remoteFile.Substring(
									0, remoteFile.LastIndexOf("/")+1);
								
								CreateRemoteDir(remoteDirectory, remoteDirs, serverDirectory);

								UploadFile(pair.LocalFile, serverDirectory, pair.RelativePath);

								break;
							}
							case FTPSyncFileAction.DeleteLocal:
							{
								DeleteLocalFile(pair.LocalFile);
								break;
							}
							case FTPSyncFileAction.DeleteRemote:
							{
								DeleteRemoteFile(pair.RemoteFile);
								break;
							}
						}
					}
				}
				else
				{
					cancel = true;
				}
			}
			catch (Exception outer)
			{
				error = outer;

				throw;
			}
			finally
			{
				this.remoteFileDates.Clear();

				if (ftp.ServerDirectory != remoteWorkingDir)
				{
					ftp.ServerDirectory = remoteWorkingDir;
				}

				ftp.OnSynchronized (localDirectory, serverDirectory, cancel, error);

			}
		}

		/// <summary>
		/// Uploads the specified local file to the specified remote directory
		/// with the supplied relativePath appended. 
		/// </summary>
		protected virtual void UploadFile(FTPFile localFile, string remoteDir, string relativePath)
		{
			log.Log(Level.DEBUG, "UploadFile({0},{1},{2})", localFile.Path, remoteDir, relativePath);

			string			remoteFile = remoteDir + (remoteDir.EndsWith("/") ? "" : "/") + 
				relativePath;

			ftp.UploadFile(localFile.Path, remoteFile);

			if ( !ftp.LastTransferCancelled )
			{
				ftp.RecursiveOperations.IncrementTransferCount();
			}
		}
	}
}
