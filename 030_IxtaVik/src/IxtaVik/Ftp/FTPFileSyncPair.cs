using System;
using System.Collections;

namespace IxtaVik.Ftp
{
	/// <summary>
	/// Represents a file-synchronization pair, which consists of a local file
	/// and a remote file path. The object is guaranteed to be either complete
	/// (all fields set), or an orphan (the local or remote file being null).
	/// </summary>
	public class FTPFileSyncPair
	{
		private FTPFile local;
		private string relativePath;
		private FTPFile remote;

		public FTPFileSyncPair(string relativePath, FTPFile localFile, FTPFile remoteFile)
		{
			this.relativePath = relativePath;
			this.local = localFile;
			this.remote = remoteFile;
		}

		/// <summary>
		/// Compares two sync-pairs for equality. 
		/// Two sync-pairs are deemed equal if their relative paths are the
		/// same.
		/// </summary>
		public override bool Equals(object obj)
		{
			FTPFileSyncPair	other = (FTPFileSyncPair) obj;
			
			return ( relativePath == other.relativePath );
		}

		/// <summary>
		/// Returns a hash code to use in Hashtables
		/// </summary>
		public override int GetHashCode()
		{
			return relativePath.GetHashCode();
		}

		/// <summary>
		/// Returns or sets the local file for this pair
		/// </summary>
		public FTPFile LocalFile
		{
			get { return local; }
			set { local = value; }
		}

		/// <summary>
		/// Returns the name (without the path) of the file.
		/// </summary>
		public string Name
		{
			get 
			{ 
				if (local == null)
					return remote.Name; 
				else
					return local.Name;
			}
		}

		/// <summary>
		/// Returns the relative path of the file pair.
		/// </summary>
		public string RelativePath
		{
			get { return relativePath; }
		}
		

		/// <summary>
		/// Returns or sets the remote file for this pair
		/// </summary>
		public FTPFile RemoteFile
		{
			get { return remote; }
			set { remote = value; }
		}


		internal class Comparer : IComparer
		{
			public int Compare(object x, object y)
			{
				if (!(x is FTPFileSyncPair) || !(y is FTPFileSyncPair))
				{
					throw new ArgumentException();
				}
			
				FTPFileSyncPair	left = (FTPFileSyncPair) x;
				FTPFileSyncPair	right = (FTPFileSyncPair) y;

				return String.Compare(left.RelativePath, right.RelativePath);
			}
		}
	}
}
