/*
 * Carries the local and remote directories of a synchronization to event handlers, along with the
 * cancel flags and exception passed to the base class. Both directories can be replaced through
 * their setters.
 */
using System;

namespace IxtaVik.Ftp
{	
	/// <summary>
	/// Event arguments deliveres when a Synchronizing event has completed.
	/// </summary>
	public class FTPSyncEventArgs : FTPCancelableEventArgs
	{
		protected FTPFile local;
		protected FTPFile remote;

		public FTPSyncEventArgs(FTPFile local, FTPFile remote, 
										bool canBeCancelled, bool cancel, Exception ex)
			: base( canBeCancelled, cancel, ex )
		{
			this.local = local;
			this.remote = remote;
		}

		/// <summary>
		/// Wraps each path string in an FTPFile, passing 0, true and DateTime.MinValue, then
		/// delegates to the first constructor.
		/// </summary>
		public FTPSyncEventArgs(string local, string remote, 
										bool canBeCancelled, bool cancel, Exception ex)
			:	this( 
					new FTPFile( local, 0, true, DateTime.MinValue ),
					new FTPFile( remote, 0, true, DateTime.MinValue ),
					canBeCancelled, 
					cancel, 
					ex )
		{
		}

		public FTPFile LocalDirectory
		{
			get { return local; }
			set { local = value; }
		}
		

		public FTPFile RemoteDirectory
		{
			get { return remote; }
			set { remote = value; }
		}
	}
}
