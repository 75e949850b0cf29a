namespace Com.Priterel.InfoShareService.Json
{
	using System;

	/// <summary>
	/// File parameter for one rendition. It covers names and file ids, the content protection files
	/// and their names, signature settings, a file-reference flag and an update action as a string.
	/// It also holds a page count and a hash as raw bytes.
	/// </summary>
	public class FileParameterContract
	{
	
		public String RenditionId;
	
		public String Name;
	
		public String FileId;
	
		public String ContentProtectionFileId;
	
		public String SignatureTypeEnum;
	
		public StringGlobalContract SignatureProfileName;
	
		public String CertificateId;
	
		public String ContentProtectionReportFileId;
	
		/// <summary>
		/// FileReference is a bool, separate from the FileId string above.
		/// </summary>
		public bool FileReference;
	
		public String UpdateActionEnum;
	
		public int PageCount;
	
		public byte[] HashValue;
	
		public String ContentProtectionFileName;
	
		public String ContentProtectionReportFileName;
	}
}
