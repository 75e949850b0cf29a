using System;

namespace IxtaVik.Ftp
{
	/// <summary>
	/// Event arguments delivered to LoadTransferringFile and SaveTransferringFile
	/// events.
	/// </summary>
	public class FTPLoadSaveEventArgs : EventArgs
	{
		/// <summary>
		/// Enumeration depicting whether this load or save.
		/// </summary>
		public enum LoadSaveType {Load, Save};

		private	string fileName;
		private	LoadSaveType type;

		internal FTPLoadSaveEventArgs(LoadSaveType type, string fileName)
		{
			this.type = type;
			this.fileName = fileName;
		}

		/// <summary>
		/// Returns the name of the file being loaded. 
		/// </summary>
		public string FileName
		{
			get { return fileName; }
		}

		/// <summary>
		/// Returns whether this is a load or save event.
		/// </summary>
		public LoadSaveType Type
		{
			get { return type; }
		}
	}
}
