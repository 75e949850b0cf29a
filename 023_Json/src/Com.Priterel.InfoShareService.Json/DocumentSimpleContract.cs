/*
 * Light document summary: a name and ids, the check-out state as a string, a set of Has flags,
 * properties, access rights as strings, and the main file length as a long.
 */
namespace Com.Priterel.InfoShareService.Json
{
	using System;

	public class DocumentSimpleContract
	{
	
		public String Name;
	
		public String Id;
	
		public String FolderElementId;
	
		public String CheckOutStateEnum;
	
		public bool HasSignature;
	
		public bool HasBlog;
	
		public bool HasAnnotation;
	
		public bool HasLinks;
	
		public PropertyContract[] Properties;
	
		public bool HasTempAccess;
	
		public String[] AccessRightsEnumList;
	
		public long MainFileLength;
	
		public String VersionId;
	
		public bool HasReminders;
	}
}
