using System;

namespace IxtaVik
{
	/// <summary>
	/// Arguments of TzReportDesigner.NeedSaveImage event.
	/// </summary>
	public class TzNeedSaveImageEventArgs : EventArgs
	{
		#region Internal Fields

		/// <summary>
		/// reportID Guid.Empty if undefined.
		/// </summary>
		public Guid reportID = Guid.Empty;
		
		/// <summary>
		/// Define if documentFileName is an URL.
		/// </summary>
		public bool documentIsLink;
		
		/// <summary>
		/// documentFileName.
		/// </summary>
		public string documentFileName = string.Empty;

		/// <summary>
		/// documentImage byte array.
		/// </summary>
		public byte[] documentImage;

		#endregion
	}

}
