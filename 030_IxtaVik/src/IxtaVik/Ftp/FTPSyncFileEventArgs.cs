using System;

namespace IxtaVik.Ftp
{
	/// <summary>
	/// Represents event-arguments for TransferringFile events.
	/// </summary>
	public class FTPSyncFileEventArgs : EventArgs
	{
		private FTPSyncFileAction action;
		private FTPFileSyncPair pair;

		private FTPSyncRules syncRules;

		public FTPSyncFileEventArgs(FTPSyncRules syncRules, FTPFileSyncPair pair, FTPSyncFileAction action)
		{
			this.syncRules = syncRules;
			this.pair = pair;
			this.action = action;
		}

		/// <summary>
		/// Returns or sets the default action to be applied.
		/// </summary>
		public FTPSyncFileAction Action
		{
			get { return this.action; }
			set { this.action = value; }
		}

		/// <summary>
		/// Returns the local file.
		/// </summary>
		public FTPFile LocalFile
		{
			get { return pair.LocalFile; }
		}

		/// <summary>
		/// Returns true if the local file exists, false otherwise.
		/// </summary>
		public bool LocalFileExists
		{
			get { return pair.LocalFile != null; }
		}
		
		/// <summary>
		/// Returns the remote file.
		/// </summary>
		public FTPFile RemoteFile
		{
			get { return pair.RemoteFile; }
		}

		/// <summary>
		/// Returns true if the remote file exists, false otherwise.
		/// </summary>
		public bool RemoteFileExists
		{
			get { return pair.RemoteFile != null; }
		}

		/// <summary>
		/// Returns the synchronization rules.
		/// </summary>
		public FTPSyncRules SynchronizationRules
		{
			get { return this.syncRules; }
		}
	}
}
