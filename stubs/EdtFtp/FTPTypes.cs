// Stand-in for the edtFTPnet enums and event-argument base that the 030 IxtaVik.Ftp files use
// (TransferDirection, FTPFilterType, FTPSyncFileAction, FTPCancelableEventArgs).
using System;

namespace IxtaVik.Ftp
{
	public enum TransferDirection
	{
		UPLOAD,
		DOWNLOAD
	}

	public enum FTPFilterType
	{
		Wildcard,
		RegularExpression
	}

	public enum FTPSyncFileAction
	{
		None,
		Upload,
		Download,
		DeleteLocal,
		DeleteRemote
	}

	public class FTPCancelableEventArgs : EventArgs
	{
		public FTPCancelableEventArgs(bool canBeCancelled, bool cancel, Exception ex)
		{
			CanBeCancelled = canBeCancelled;
			Cancel = cancel;
			Exception = ex;
		}

		public bool CanBeCancelled { get; }

		/// <summary>Set by a handler to stop the operation (only when it can be cancelled).</summary>
		public bool Cancel { get; set; }

		public Exception Exception { get; }
	}
}
